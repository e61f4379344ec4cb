namespace StardewModdingAPI.Framework;

using System.IO;
using StardewModdingAPI.Toolkit.Utilities.PathLookups;

/// <summary>A toolkit file lookup which resolves paths through SMAPI's file abstraction.</summary>
internal sealed class ArchiveFileLookup : IFileLookup
{
    /*********
    ** Fields
    *********/
    /// <summary>The root folder in which this lookup resolves files.</summary>
    private readonly string Root;

    /*********
    ** Public methods
    *********/
    /// <summary>Construct an instance.</summary>
    /// <param name="root">The root folder in which to resolve files.</param>
    public ArchiveFileLookup(string root)
    {
        // Stored as given; each lookup combines with it instead of caching resolved files.
        this.Root = root;
    }

    /// <summary>Get a file from the lookup.</summary>
    /// <param name="relativePath">The relative path to the file to find.</param>
    /// <returns>Returns the file at the resolved path.</returns>
    public FileInfo GetFile(string relativePath)
    {
        // Path.Combine returns relativePath unchanged when it is rooted, so the root only applies
        // to relative input.
        return new FileInfo(ModFiles.ResolvePath(Path.Combine(this.Root, relativePath)));
    }

    /// <summary>Add a file to the lookup. This lookup ignores added files.</summary>
    /// <param name="relativePath">The relative path to the file to add.</param>
    public void Add(string relativePath)
    {
    }
}
