using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using StardewModdingAPI.Toolkit.Framework.ModBlacklistData;
using StardewModdingAPI.Toolkit.Framework.ModScanning;
using StardewModdingAPI.Toolkit.Serialization;
using StardewModdingAPI.Toolkit.Serialization.Models;

namespace StardewModdingAPI.Framework.ModLoading
{
    /// <summary>Reads mod manifests from archived mod folders and checks them against the mod blacklist.</summary>
    internal static class ArchiveModScanner
    {
        /*********
        ** Public methods
        *********/
        /// <summary>Read the manifest from every directory under the archive that contains a <c>manifest.json</c>, wrapped as mod folders for processing.</summary>
        /// <param name="root">The archive directory.</param>
        /// <param name="json">The JSON helper to use.</param>
        public static IEnumerable<ModFolder> ReadManifests(string root, JsonHelper json)
        {
            foreach (string path in ModFiles.EnumerateFiles(root, "manifest.json", System.IO.SearchOption.AllDirectories))
            {
                // Both start null so each file's result is independent of the previous iteration.
                Manifest? manifest = null;
                string? error = null;
                try
                {
                    if (!ModFiles.ReadJsonFileIfExists(json, path, out manifest))
                        error = "its archived manifest is empty.";
                }
                catch (Exception ex)
                {
                    error = $"its archived manifest is invalid: {ex.Message}";
                }

                string? modPath = System.IO.Path.GetDirectoryName(path);
                // A manifest with a ContentPackFor value is treated as a content pack. When
                // reading failed, the manifest may be null and the error is carried with the
                // folder rather than thrown.
                yield return new ModFolder(new System.IO.DirectoryInfo(root), new System.IO.DirectoryInfo(modPath!), manifest?.ContentPackFor != null ? ModType.ContentPack : ModType.Smapi, manifest, error != null ? ModParseError.ManifestInvalid : ModParseError.None, error);
            }
        }

        /// <summary>Get the blacklist entry which matches a given mod ID, or null if it's not blacklisted.</summary>
        /// <param name="blacklist">The mod blacklist.</param>
        /// <param name="id">The mod's unique ID.</param>
        /// <param name="entryPath">The path to the mod's entry DLL, if any.</param>
        public static ModBlacklistEntryModel? CheckMod(ModBlacklist blacklist, string id, string? entryPath)
        {
            string? hash = null;
            foreach (ModBlacklistEntryModel entry in blacklist.Blacklist.Blacklist)
            {
                // An entry with no ID matches every mod; an entry with both ID and hash must match
                // both.
                if (entry.Id != null && !id.Equals(entry.Id, StringComparison.OrdinalIgnoreCase))
                    continue;
                if (entry.EntryDllHash != null)
                {
                    // A hash-only entry can't match a mod with no readable entry DLL, so it's
                    // skipped rather than treated as a match.
                    if (entryPath == null || !ModFiles.FileExists(entryPath))
                        continue;
                    // The hash is computed lazily and cached per call, so the entry DLL is read at
                    // most once however many entries specify a hash.
                    hash ??= Hash(entryPath);
                    if (!hash.Equals(entry.EntryDllHash, StringComparison.OrdinalIgnoreCase))
                        continue;
                }
                return entry;
            }
            return null;
        }

        /// <summary>Get the files within an archived mod folder which match any blacklist entry, with the matching entry.</summary>
        /// <param name="blacklist">The mod blacklist.</param>
        /// <param name="root">The mod's directory.</param>
        public static IEnumerable<(string File, LooseFileBlacklistEntryModel Entry)> CheckFiles(ModBlacklist blacklist, string root)
        {
            foreach (string path in ModFiles.EnumerateFiles(root, "*", System.IO.SearchOption.AllDirectories))
            {
                string? hash = null;
                foreach (LooseFileBlacklistEntryModel entry in blacklist.Blacklist.LooseFileBlacklist)
                {
                    // Each non-null criterion must match; an entry with no name, extension or hash
                    // matches every file.
                    if (entry.Name != null && !System.IO.Path.GetFileName(path).Equals(entry.Name, StringComparison.OrdinalIgnoreCase))
                        continue;
                    if (entry.Extension != null && !System.IO.Path.GetExtension(path).Equals(entry.Extension, StringComparison.OrdinalIgnoreCase))
                        continue;
                    if (entry.Hash != null)
                    {
                        // Cached per file, so each file is hashed at most once and only if some
                        // entry that passed the name and extension filters has a hash.
                        hash ??= Hash(path);
                        if (!hash.Equals(entry.Hash, StringComparison.OrdinalIgnoreCase))
                            continue;
                    }
                    yield return (path, entry);
                    // Only the first matching entry is reported per file, so entry order in the
                    // blacklist decides which entry is returned.
                    break;
                }
            }
        }


        /*********
        ** Private methods
        *********/
        /// <summary>Get the MD5 hash for a file.</summary>
        /// <param name="path">The file path.</param>
        private static string Hash(string path)
        {
            using MD5 md5 = MD5.Create();
            using System.IO.Stream stream = ModFiles.OpenRead(path);
            // Lowercase hex, e.g. bytes 0xAB 0x01 give "ab01"; comparisons ignore case anyway.
            return Convert.ToHexString(md5.ComputeHash(stream)).ToLowerInvariant();
        }
    }
}
