using StardewModdingAPI.Toolkit.Serialization.Models;

namespace StardewModdingAPI
{
    /// <summary>Metadata for a loaded mod.</summary>
    internal interface IModMetadata
    {
        /// <summary>The mod's display name.</summary>
        string DisplayName { get; }

        /// <summary>The mod manifest.</summary>
        Manifest Manifest { get; }
    }

    /// <summary>Metadata for a mod read from its manifest.</summary>
    internal record ModMetadata(Manifest Manifest) : IModMetadata
    {
        /// <inheritdoc />
        public string DisplayName => $"{this.Manifest.Name} {this.Manifest.Version}";
    }
}
