using StardewModdingAPI.Toolkit.Serialization.Models;

namespace StardewModdingAPI.Toolkit.Framework.ModScanning
{
    /// <summary>The type of a mod folder.</summary>
    public enum ModType
    {
        /// <summary>A mod with an entry DLL.</summary>
        Smapi,

        /// <summary>A content pack read by another mod.</summary>
        ContentPack
    }

    /// <summary>Why a mod folder's manifest couldn't be used.</summary>
    public enum ModParseError
    {
        /// <summary>No error.</summary>
        None,

        /// <summary>The manifest is empty or invalid.</summary>
        ManifestInvalid
    }

    /// <summary>The info about a mod read from its folder.</summary>
    public class ModFolder
    {
        /// <summary>The folder which contains the mods.</summary>
        public DirectoryInfo Root { get; }

        /// <summary>The mod's own folder.</summary>
        public DirectoryInfo Directory { get; }

        /// <summary>The mod type.</summary>
        public ModType Type { get; }

        /// <summary>The mod manifest, if it was read.</summary>
        public Manifest? Manifest { get; }

        /// <summary>The error which prevented reading the manifest, if any.</summary>
        public ModParseError ManifestParseError { get; }

        /// <summary>A human-readable message for <see cref="ManifestParseError"/>, if any.</summary>
        public string? ManifestParseErrorText { get; }

        /// <summary>Construct an instance.</summary>
        public ModFolder(DirectoryInfo root, DirectoryInfo directory, ModType type, Manifest? manifest, ModParseError manifestParseError, string? manifestParseErrorText)
        {
            this.Root = root;
            this.Directory = directory;
            this.Type = type;
            this.Manifest = manifest;
            this.ManifestParseError = manifestParseError;
            this.ManifestParseErrorText = manifestParseErrorText;
        }
    }
}
