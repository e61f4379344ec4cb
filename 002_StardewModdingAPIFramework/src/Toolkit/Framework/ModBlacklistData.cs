namespace StardewModdingAPI.Toolkit.Framework.ModBlacklistData
{
    /// <summary>The mods and loose files which may not be loaded.</summary>
    public class ModBlacklist
    {
        /// <summary>The blacklist entries.</summary>
        public ModBlacklistModel Blacklist { get; set; } = new();
    }

    /// <summary>The blacklist entries, as stored in the blacklist file.</summary>
    public class ModBlacklistModel
    {
        /// <summary>The blacklisted mods.</summary>
        public ModBlacklistEntryModel[] Blacklist { get; set; } = Array.Empty<ModBlacklistEntryModel>();

        /// <summary>The blacklisted loose files.</summary>
        public LooseFileBlacklistEntryModel[] LooseFileBlacklist { get; set; } = Array.Empty<LooseFileBlacklistEntryModel>();
    }

    /// <summary>A blacklisted mod, matched by its ID and/or entry DLL hash.</summary>
    public class ModBlacklistEntryModel
    {
        /// <summary>The mod ID, or null to match any ID.</summary>
        public string? Id { get; set; }

        /// <summary>The MD5 hash of the mod's entry DLL, or null to match any DLL.</summary>
        public string? EntryDllHash { get; set; }
    }

    /// <summary>A blacklisted loose file, matched by its name, extension and/or hash.</summary>
    public class LooseFileBlacklistEntryModel
    {
        /// <summary>The file name, or null to match any name.</summary>
        public string? Name { get; set; }

        /// <summary>The file extension with its dot, or null to match any extension.</summary>
        public string? Extension { get; set; }

        /// <summary>The MD5 hash of the file, or null to match any content.</summary>
        public string? Hash { get; set; }
    }
}
