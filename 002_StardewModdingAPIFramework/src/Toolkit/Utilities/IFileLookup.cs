namespace StardewModdingAPI.Toolkit.Utilities.PathLookups
{
    /// <summary>An API for file lookups within a folder.</summary>
    internal interface IFileLookup
    {
        /// <summary>Get a file from the lookup.</summary>
        /// <param name="relativePath">The file path relative to the lookup's root.</param>
        FileInfo GetFile(string relativePath);

        /// <summary>Add a file to the lookup.</summary>
        /// <param name="relativePath">The file path relative to the lookup's root.</param>
        void Add(string relativePath);
    }
}
