namespace StardewModdingAPI.Toolkit.Serialization.Models
{
    /// <summary>A manifest which describes a mod.</summary>
    public class Manifest
    {
        /// <summary>The mod name.</summary>
        public string Name { get; set; } = "";

        /// <summary>The mod version.</summary>
        public string Version { get; set; } = "";

        /// <summary>The unique mod ID.</summary>
        public string UniqueID { get; set; } = "";

        /// <summary>The mod's entry DLL, relative to its folder; null for a content pack.</summary>
        public string? EntryDll { get; set; }

        /// <summary>The mod which will read this as a content pack, if any.</summary>
        public ManifestContentPackFor? ContentPackFor { get; set; }
    }

    /// <summary>Indicates which mod can read a content pack.</summary>
    public class ManifestContentPackFor
    {
        /// <summary>The unique ID of the mod which can read this content pack.</summary>
        public string UniqueID { get; set; } = "";
    }
}
