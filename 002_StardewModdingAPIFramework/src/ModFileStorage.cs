/*
 * Keeps a per-game overlay for a mod package's files under ModData-v2, where a copy in "files"
 * replaces the shipped file and a marker in "deleted" hides it. Create builds an instance only
 * when the package sits inside the game's Mods-v2 folder. ReadPath and Write resolve each relative
 * path through Paths and hold a lock shared by instances for the same package. Writes go through
 * AtomicWrite, which fills a temporary file and then moves it over the target.
 */
#nullable enable
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace StardewModdingAPI.Framework;

internal sealed class ModFileStorage
{
    /// <summary>
    /// Sixty-four shared lock stripes; instances whose PackageRelative is equal ignoring case
    /// always pick the same stripe.
    /// </summary>
    private static readonly object[] Locks = CreateLocks();
    private readonly string GameRoot;
    private readonly string PackageRoot;
    private readonly string PackageRelative;
    private readonly object Gate;
    private static StringComparison PathComparison => OperatingSystem.IsWindows() ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

    private ModFileStorage(string gameRoot, string packageRoot, string packageRelative)
    {
        GameRoot = gameRoot;
        PackageRoot = packageRoot;
        PackageRelative = packageRelative;
        // Masking with int.MaxValue clears the sign bit so the modulo lands in 0..63, e.g. hash -5
        // becomes 2147483643, which gives slot 59.
        Gate = Locks[(StringComparer.OrdinalIgnoreCase.GetHashCode(packageRelative) & int.MaxValue) % Locks.Length];
    }

    public static ModFileStorage? Create(string gameRoot, bool isV2, string packageRoot)
    {
        if (!isV2) return null;
        gameRoot = Path.GetFullPath(gameRoot);
        packageRoot = Path.GetFullPath(packageRoot);
        string mods = Path.Combine(gameRoot, "Mods-v2");
        // Appending the separator stops a sibling such as "Mods-v2Extra" from matching; the
        // Mods-v2 folder itself or an outside path yields null.
        return packageRoot.StartsWith(mods + Path.DirectorySeparatorChar, PathComparison) ? new(gameRoot, packageRoot, Path.GetRelativePath(mods, packageRoot)) : null;
    }

    public string? ReadPath(string relative, string? packagePath = null)
    {
        lock (this.Gate) // Reads, cleanup, and writes publish one coherent extracted path
        {
            var (packageSource, virtualFile, tombstone) = this.Paths(relative, packagePath);
            if (File.Exists(tombstone)) return null; // The package contract hides this original file
            // The tombstone is checked first, so a deletion wins even if an overlay copy is also
            // present.
            if (File.Exists(virtualFile)) return virtualFile;
            string logicalPath = $"{this.PackageRelative}/{relative}".Replace('\\', '/'); // App-owned runtime state must not freeze fresh original bundles
            // Paths under runtime-state prefixes never fall back to the package copy and read as
            // null until an overlay exists.
            return !IsRuntimeState(logicalPath) && ModFiles.FileExists(packageSource) ? packageSource : null;
        }
    }

    public void Write(string relative, string? contents, string? packagePath = null)
    {
        lock (this.Gate) // Competing saves must not patch an older virtual baseline
        {
            var (_, virtualFile, tombstone) = this.Paths(relative, packagePath);
            // Null contents means delete: the tombstone is written before the overlay copy is
            // removed, so an interrupted delete still reads as deleted.
            if (contents is null)
            {
                if (!File.Exists(tombstone))
                    this.AtomicWrite(tombstone, pending => File.WriteAllText(pending, "deleted\n"));
                if (File.Exists(virtualFile)) File.Delete(virtualFile);
            }
            else
            {
                // Identical contents skip the rewrite. The tombstone is removed only after the new
                // copy exists, so an interruption still reads as deleted.
                if (!File.Exists(virtualFile) || File.ReadAllText(virtualFile) != contents)
                    this.AtomicWrite(virtualFile, pending => File.WriteAllText(pending, contents, new UTF8Encoding(false)));
                if (File.Exists(tombstone)) File.Delete(tombstone);
            }
        }
    }

    /// <summary>
    /// Matched case-insensitively against the forward-slash path that ReadPath builds from
    /// PackageRelative.
    /// </summary>
    internal static bool IsRuntimeState(string path) // Runtime profiles and defaults rediscover from the shipped bundle
        => path.StartsWith("FarmTypeManager/data/", StringComparison.OrdinalIgnoreCase)
        || path.StartsWith("Stardew Valley Expanded/[FTM] Stardew Valley Expanded/data/", StringComparison.OrdinalIgnoreCase)
        || path.StartsWith("FjordInfo/modules/GiftTasteHelper/DB/", StringComparison.OrdinalIgnoreCase);

    private (string Package, string Virtual, string Tombstone) Paths(string relative, string? packagePath = null)
    {
        relative = relative.Replace('\\', '/'); // Mod code may use either separator spelling on Windows
        if (string.IsNullOrWhiteSpace(relative) || Path.IsPathRooted(relative)) throw new ArgumentException("Mod data paths must be relative.");
        foreach (string part in relative.Split('/')) // Mods are trusted, but every coherent save backend must remain portable
        {
            // Rejects empty segments (from "a//b" or a trailing slash), names ending in a dot or
            // space, and characters Windows forbids; ".." ends with a dot, so it is rejected too.
            if (part.Length == 0 || part.EndsWith('.') || part.EndsWith(' ') || part.IndexOfAny(new[] { '<', '>', ':', '"', '|', '?', '*' }) >= 0)
                throw new ArgumentException("Mod data paths must use portable relative filenames.");
            if (part.Any(character => character < 32)) throw new ArgumentException("Mod data filenames cannot contain control characters.");
            // Only the text before the first dot is tested, so "con.txt" counts as CON.
            string deviceName = part.Split('.')[0].ToUpperInvariant();
            // COM1 to COM9 and LPT1 to LPT9 are rejected; COM0 and COM10 pass.
            if (deviceName is "CON" or "PRN" or "AUX" or "NUL" or "CONIN$" or "CONOUT$"
                || (deviceName.Length == 4 && (deviceName.StartsWith("COM", StringComparison.Ordinal) || deviceName.StartsWith("LPT", StringComparison.Ordinal)) && deviceName[3] is >= '1' and <= '9'))
                throw new ArgumentException("Mod data filenames cannot use Windows device names.");
        }
        // An explicit packagePath replaces the combined source path, but it must still lie inside
        // PackageRoot.
        string package = Path.GetFullPath(packagePath ?? Path.Combine(this.PackageRoot, relative));
        if (!package.StartsWith(this.PackageRoot + Path.DirectorySeparatorChar, PathComparison)) throw new IOException("Mod data source escaped its package.");
        // The relative path is recomputed from that source so the overlay and tombstone mirror its
        // real location.
        if (packagePath is not null) relative = Path.GetRelativePath(this.PackageRoot, package);
        string data = Path.Combine(this.GameRoot, "ModData-v2");
        string virtualPath = Path.Combine(data, "files", this.PackageRelative, relative);
        string tombstonePath = Path.Combine(data, "deleted", this.PackageRelative, relative);
        foreach (string path in new[] { package, virtualPath, tombstonePath }) FjordProfile.AssertNoLinks(path, this.GameRoot);
        return (package, virtualPath, tombstonePath);
    }

    private void AtomicWrite(string target, Action<string> write)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(target)!);
        // A unique temporary name beside the target keeps parallel writers apart; the finally
        // block deletes it if writing or moving fails.
        string pending = target + "." + Guid.NewGuid().ToString("N") + ".tmp";
        try
        {
            write(pending);
            // Reopening the file and flushing to disk makes the contents durable before the rename
            // publishes them.
            using (var stream = new FileStream(pending, FileMode.Open, FileAccess.Write, FileShare.None))
                stream.Flush(flushToDisk: true);
            File.Move(pending, target, overwrite: true);
        }
        finally { if (File.Exists(pending)) File.Delete(pending); }
    }

    private static object[] CreateLocks()
    {
        var result = new object[64];
        for (int i = 0; i < result.Length; ++i) result[i] = new();
        return result;
    }
}
