/*
 * Presents a directory of ZIP mod packages as a read-only file system, as if their contents were
 * extracted under the root. The constructor opens each top-level .zip in name order, validates
 * every entry (path segments, entry type, sizes, one case-exact package root per archive, a
 * manifest.json) and records files and implied directories in case-insensitive maps keyed by full
 * local paths. Lookups, reads and enumeration then use only those maps. Reads decompress an entry
 * under its package's lock, and small results go into a shared LRU cache bounded by total bytes,
 * while enumeration results are memoized per query. Dispose empties both caches and closes every
 * archive, after which reads throw ObjectDisposedException.
 */
using System.Collections.Concurrent;
using System.IO.Compression;
using System.IO.Enumeration;

namespace StardewModdingAPI.Framework
{
    internal sealed class ArchiveFileSystem : IDisposable
    {
        /// <summary>
        /// Per-entry uncompressed limit; at 512 MiB it also keeps the checked int cast in
        /// ReadMember from overflowing.
        /// </summary>
        internal const long MaximumEntryBytes = 512L * 1024 * 1024;
        /// <summary>
        /// Sum of declared entry lengths allowed in one archive.
        /// </summary>
        private const long MaximumPackageBytes = 4096L * 1024 * 1024;
        private const int MaximumEntries = 100_000;
        /// <summary>
        /// Reads longer than 256 KiB bypass the read cache entirely.
        /// </summary>
        private const int MaximumCachedEntryBytes = 256 * 1024;
        /// <summary>
        /// Total cache budget; for example, 32 entries of the full 256 KiB fill it exactly.
        /// </summary>
        private const long MaximumReadCacheBytes = 8L * 1024 * 1024;
        /// <summary>
        /// Sum of the cached arrays' lengths, changed only under ReadCacheGate.
        /// </summary>
        private long ReadCacheBytes;
        /// <summary>
        /// Updated in TryGetCached; an uncached OpenRead counts two misses, one per cache check.
        /// </summary>
        internal long ReadCacheHits { get; private set; }
        internal long ReadCacheMisses { get; private set; }

        public string Root { get; }
        /// <summary>
        /// Keys are full local paths matched case-insensitively; each Member keeps the same path
        /// string with the casing from the archive.
        /// </summary>
        private readonly Dictionary<string, Member> Files = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Maps each directory to itself so the stored value preserves the first capitalization
        /// seen, which AddDirectory compares against.
        /// </summary>
        private readonly Dictionary<string, string> Directories = new(StringComparer.OrdinalIgnoreCase);
        private readonly List<Package> Packages = new();
        private readonly object ReadCacheGate = new();
        /// <summary>
        /// Each node lives in ReadCacheLru, so a hit can move it to the front without a search.
        /// </summary>
        private readonly Dictionary<string, LinkedListNode<ReadCacheItem>> ReadCache = new(StringComparer.OrdinalIgnoreCase);
        private readonly LinkedList<ReadCacheItem> ReadCacheLru = new();
        private readonly object EnumerationCacheGate = new();
        /// <summary>
        /// Ordinal keys, so the same query with different casing is cached separately.
        /// </summary>
        private readonly Dictionary<string, string[]> EnumerationCache = new(StringComparer.Ordinal);

        public ArchiveFileSystem(string root)
        {
            // The trailing separator is trimmed so prefix checks can append exactly one separator.
            this.Root = Path.TrimEndingDirectorySeparator(Path.GetFullPath(root));
            FjordProfile.AssertNoLinks(this.Root, Path.GetDirectoryName(this.Root));
            if (!Directory.Exists(this.Root))
                throw new DirectoryNotFoundException(this.Root);
            // The root is registered first so AddDirectory's upward walk stops there and
            // DirectoryExists reports the root.
            this.Directories.Add(this.Root, this.Root);
            try
            {
                // Names starting with '.' are skipped here and below; any other subdirectory is
                // rejected.
                if (Directory.EnumerateDirectories(this.Root).Any(path => !Path.GetFileName(path).StartsWith('.')))
                    throw new InvalidDataException("ZIP mod profiles cannot contain extracted mod directories.");
                if (Directory.EnumerateFiles(this.Root).Any(path => !Path.GetFileName(path).StartsWith('.') && !Path.GetExtension(path).Equals(".zip", StringComparison.OrdinalIgnoreCase)))
                    throw new InvalidDataException("The v2 mod directory can only contain ZIP packages.");
                // Sorting makes the processing order, and so which archive claims a root first,
                // the same on every run.
                string[] archives = Directory.EnumerateFiles(this.Root, "*", SearchOption.TopDirectoryOnly).Where(path => Path.GetExtension(path).Equals(".zip", StringComparison.OrdinalIgnoreCase) && !Path.GetFileName(path).StartsWith('.')).OrderBy(path => path, StringComparer.OrdinalIgnoreCase).ToArray();
                if (archives.Length > 128)
                    throw new InvalidDataException("Too many mod archives.");
                if (archives.Select(Path.GetFileName).Distinct(StringComparer.OrdinalIgnoreCase).Count() != archives.Length)
                    throw new InvalidDataException("Case-colliding mod archive filenames.");
                HashSet<string> roots = new(StringComparer.OrdinalIgnoreCase);
                foreach (string archivePath in archives)
                {
                    FjordProfile.AssertNoLinks(archivePath, this.Root);
                    ValidateSegment(Path.GetFileName(archivePath));
                    // The package joins Packages before validation so the catch block also closes
                    // it if validation fails.
                    Package package = new(archivePath);
                    this.Packages.Add(package);
                    if (package.Archive.Entries.Count > MaximumEntries)
                        throw new InvalidDataException("Too many entries in " + Path.GetFileName(archivePath) + ".");
                    HashSet<string> seen = new(StringComparer.OrdinalIgnoreCase);
                    string? packageRoot = null;
                    long packageBytes = 0;
                    bool manifest = false;
                    foreach (ZipArchiveEntry item in package.Archive.Entries)
                    {
                        bool directory = item.FullName.EndsWith('/');
                        string path = directory ? item.FullName[..^1] : item.FullName;
                        // "." and ".." segments are rejected later by ValidateSegment because they
                        // end with '.', and "a//b" fails on its empty segment.
                        if (path.Contains('\\') || path.StartsWith('/') || string.IsNullOrWhiteSpace(path))
                            throw new InvalidDataException("Unsafe ZIP entry path.");
                        string[] parts = path.Split('/');
                        foreach (string part in parts)
                            ValidateSegment(part);
                        // Shift binds tighter than &, so this takes the Unix file-type bits from
                        // the high 16 bits; 0 means no Unix mode, 0x4000 is a directory and 0x8000
                        // a regular file.
                        int type = item.ExternalAttributes >> 16 & 0xF000;
                        if (type != 0 && type != (directory ? 0x4000 : 0x8000))
                            throw new InvalidDataException("Unsupported ZIP entry type: " + path + ".");
                        // 0x400 is the Windows reparse-point attribute bit.
                        if ((item.ExternalAttributes & 0x400) != 0)
                            throw new InvalidDataException("ZIP links are not allowed: " + path + ".");
                        // The path is compared without its trailing slash, so "Mod/a/" and "Mod/A"
                        // collide within one archive.
                        if (!seen.Add(path))
                            throw new InvalidDataException("Duplicate/case-colliding ZIP entry: " + path + ".");
                        if (packageRoot == null)
                        {
                            // The first entry's top segment becomes the package root. roots is
                            // shared across all archives, so no two ZIPs may claim the same root,
                            // compared case-insensitively.
                            packageRoot = parts[0];
                            if (!roots.Add(packageRoot))
                                throw new InvalidDataException("Multiple ZIPs own package root " + packageRoot + ".");
                        }
                        // Case-exact, so after the root "Mod" an entry "mod/x" fails here, even
                        // though roots compares case-insensitively.
                        if (!string.Equals(parts[0], packageRoot, StringComparison.Ordinal))
                            throw new InvalidDataException("Each ZIP must contain exactly one case-exact package root.");
                        // Directory entries such as "Mod/" may sit at the top level, but files
                        // must be at least one level inside the root.
                        if (!directory && parts.Length < 2)
                            throw new InvalidDataException("ZIP files must be inside their package root.");
                        // Short-circuiting means bytes are added only after the earlier checks
                        // pass; nine 500 MiB entries reach 4500 MiB and fail on the ninth.
                        if (item.Length < 0 || (directory && item.Length != 0) || item.Length > MaximumEntryBytes || (packageBytes += item.Length) > MaximumPackageBytes)
                            throw new InvalidDataException("Mod archive exceeds uncompressed size limits.");
                        string local = Path.Combine(this.Root, Path.Combine(parts));
                        if (directory)
                            this.AddDirectory(local);
                        else
                        {
                            // A file may not take the path of an existing directory or of a file
                            // already recorded from any archive.
                            if (this.Directories.ContainsKey(local) || !this.Files.TryAdd(local, new Member(local, package, item)))
                                throw new InvalidDataException("File/directory collision in mod archive: " + path + ".");
                            // Registers every ancestor up to the root, which also fails if an
                            // ancestor was recorded as a file.
                            this.AddDirectory(Path.GetDirectoryName(local)!);
                            // Any case-exact manifest.json at any depth counts, for example
                            // "Mod/sub/manifest.json".
                            manifest |= parts[^1].Equals("manifest.json", StringComparison.Ordinal);
                        }
                    }
                    if (!manifest)
                        throw new InvalidDataException("No manifest in mod archive " + Path.GetFileName(archivePath) + ".");
                }
            }
            catch
            {
                // Closes every package opened so far before the exception propagates.
                this.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Purely lexical: true for the root or anything below it, whether or not it exists; the
        /// appended separator stops "C:\Mods2" from matching root "C:\Mods".
        /// </summary>
        public bool ContainsPath(string path) { path = Path.TrimEndingDirectorySeparator(Path.GetFullPath(path)); return path.Equals(this.Root, StringComparison.OrdinalIgnoreCase) || path.StartsWith(this.Root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase); }
        /// <summary>
        /// No trailing separator is trimmed, so a file path given with a trailing separator is not
        /// found.
        /// </summary>
        public bool FileExists(string path) { return this.Files.ContainsKey(Path.GetFullPath(path)); }
        public bool DirectoryExists(string path) { return this.Directories.ContainsKey(Path.TrimEndingDirectorySeparator(Path.GetFullPath(path))); }
        /// <summary>
        /// Returns the archive's casing for a known file, otherwise just the full path.
        /// </summary>
        public string ResolvePath(string path) { return this.Files.TryGetValue(Path.GetFullPath(path), out Member? member) ? member.Path : Path.GetFullPath(path); }
        public long GetLength(string path) { return this.GetMember(path).Entry.Length; }
        /// <summary>
        /// Double-checked: after taking the package lock the cache is checked again, so a second
        /// thread waiting on the same entry reuses the first one's bytes; the stream is read-only
        /// because the cached array is shared.
        /// </summary>
        public Stream OpenRead(string path) { Member member = this.GetMember(path); if (this.TryGetCached(member.Path, out byte[] cached)) return new MemoryStream(cached, writable: false); lock (member.Package.Gate) { if (member.Package.Disposed) throw new ObjectDisposedException(nameof(ArchiveFileSystem)); if (this.TryGetCached(member.Path, out cached)) return new MemoryStream(cached, writable: false); byte[] data = this.ReadMember(member); this.AddToCache(member.Path, data); return new MemoryStream(data, writable: false); } }
        /// <summary>
        /// A cached array is cloned because callers get a mutable array; a fresh read is not
        /// cached, so it is returned directly.
        /// </summary>
        public byte[] ReadAllBytes(string path) { Member member = this.GetMember(path); if (this.TryGetCached(member.Path, out byte[] cached)) return (byte[])cached.Clone(); lock (member.Package.Gate) { if (member.Package.Disposed) throw new ObjectDisposedException(nameof(ArchiveFileSystem)); if (this.TryGetCached(member.Path, out cached)) return (byte[])cached.Clone(); return this.ReadMember(member); } }
        public string ReadAllText(string path) { using Stream stream = this.OpenRead(path); using StreamReader reader = new(stream); return reader.ReadToEnd(); }
        public IEnumerable<string> EnumerateFiles(string directory, string pattern = "*", SearchOption search = SearchOption.TopDirectoryOnly) { return this.Enumerate(this.Files.Values.Select(value => value.Path), directory, pattern, search, false); }
        public IEnumerable<string> EnumerateDirectories(string directory, string pattern = "*", SearchOption search = SearchOption.TopDirectoryOnly) { return this.Enumerate(this.Directories.Values, directory, pattern, search, true); }
        /// <summary>
        /// Package.Dispose takes each package's Gate, so a read already holding it finishes before
        /// the archive closes.
        /// </summary>
        public void Dispose() { lock (this.ReadCacheGate) { this.ReadCache.Clear(); this.ReadCacheLru.Clear(); this.ReadCacheBytes = 0; } lock (this.EnumerationCacheGate) this.EnumerationCache.Clear(); foreach (Package package in this.Packages) package.Dispose(); }
        private IEnumerable<string> Enumerate(IEnumerable<string> paths, string directory, string pattern, SearchOption search, bool isDirectory)
        {
            directory = Path.TrimEndingDirectorySeparator(Path.GetFullPath(directory));
            if (!this.DirectoryExists(directory)) throw new DirectoryNotFoundException(directory);
            // The kind prefix keeps file and directory results for the same query apart.
            string key = (isDirectory ? 'd' : 'f') + "|" + directory + "|" + pattern + "|" + search;
            lock (this.EnumerationCacheGate)
                if (this.EnumerationCache.TryGetValue(key, out string[]? cachedResult))
                    return cachedResult;
            string prefix = directory + Path.DirectorySeparatorChar;
            // In TopDirectoryOnly mode a path whose remainder after the prefix holds a separator
            // is dropped, so "Mod\a\b.json" is not listed for "Mod"; the pattern is matched only
            // against the name, ignoring case.
            string[] result = paths.Where(path => path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && (search == SearchOption.AllDirectories || !path[prefix.Length..].Contains(Path.DirectorySeparatorChar)) && FileSystemName.MatchesSimpleExpression(pattern, Path.GetFileName(path), ignoreCase: true)).OrderBy(path => path, StringComparer.OrdinalIgnoreCase).ToArray();
            // Two threads may compute the same key at once; the later store wins with an equal
            // result.
            lock (this.EnumerationCacheGate)
                this.EnumerationCache[key] = result;
            return result;
        }
        private byte[] ReadMember(Member member)
        {
            // Throws OverflowException instead of truncating if a length ever exceeds
            // int.MaxValue.
            int length = checked((int)member.Entry.Length);
            byte[] data = new byte[length];
            int offset = 0;
            using Stream stream = member.Entry.Open();
            while (offset < data.Length)
            {
                int read = stream.Read(data, offset, data.Length - offset);
                // A stream ending before the declared length is treated as corruption rather than
                // returned short.
                if (read == 0) throw new InvalidDataException("Truncated ZIP member.");
                offset += read;
            }
            // One extra byte past the declared length means the header understated the data.
            if (stream.ReadByte() != -1) throw new InvalidDataException("ZIP member expands beyond its declared size.");
            return data;
        }
        private bool TryGetCached(string path, out byte[] data)
        {
            lock (this.ReadCacheGate)
            {
                if (!this.ReadCache.TryGetValue(path, out LinkedListNode<ReadCacheItem>? node))
                {
                    this.ReadCacheMisses++;
                    data = null!;
                    return false;
                }
                // A hit moves the node to the front, so eviction from the tail removes the least
                // recently used entry.
                this.ReadCacheLru.Remove(node);
                this.ReadCacheLru.AddFirst(node);
                this.ReadCacheHits++;
                data = node.Value.Data;
                return true;
            }
        }
        private void AddToCache(string path, byte[] data)
        {
            if (data.Length > MaximumCachedEntryBytes)
                return;
            lock (this.ReadCacheGate)
            {
                // Another thread may have cached the same path first; its entry is kept and the
                // byte count stays correct.
                if (this.ReadCache.ContainsKey(path))
                    return;
                ReadCacheItem item = new(path, data);
                LinkedListNode<ReadCacheItem> node = this.ReadCacheLru.AddFirst(item);
                this.ReadCache[path] = node;
                this.ReadCacheBytes += data.Length;
                // The new entry sits at the front and is at most 256 KiB, so older entries are
                // evicted before it.
                while (this.ReadCacheBytes > MaximumReadCacheBytes && this.ReadCacheLru.Last is { } eviction)
                {
                    this.ReadCacheLru.RemoveLast();
                    this.ReadCache.Remove(eviction.Value.Path);
                    this.ReadCacheBytes -= eviction.Value.Data.Length;
                }
            }
        }

        private Member GetMember(string path)
        {
            return this.Files.TryGetValue(Path.GetFullPath(path), out Member? member) ? member : throw new FileNotFoundException("File is not present in the mod archive.", path);
        }

        private void AddDirectory(string path)
        {
            // Walks from the given directory up to the root; every path passed in lies under the
            // root.
            while (!path.Equals(this.Root, StringComparison.OrdinalIgnoreCase))
            {
                if (this.Files.ContainsKey(path)) throw new InvalidDataException("ZIP file/directory collision.");
                // For example, "Mod/Assets/a.png" followed by "Mod/assets/b.png" fails here.
                if (this.Directories.TryGetValue(path, out string? existing) && existing != path) throw new InvalidDataException("ZIP directory names have inconsistent capitalization.");
                this.Directories[path] = path;
                path = Path.GetDirectoryName(path)!;
            }
        }

        private static void ValidateSegment(string part)
        {
            // Rejects empty segments, trailing dots or spaces, control characters and characters
            // Windows forbids in names.
            if (part.Length == 0 || part.EndsWith('.') || part.EndsWith(' ') || part.Any(c => c < ' ' || "<>:\"|?*".Contains(c)))
                throw new InvalidDataException("ZIP paths must use portable relative filenames.");
            // Only the text before the first dot is tested, so "con.txt" and "COM1.json" are
            // rejected but "COM0" is not.
            string stem = part.Split('.')[0].ToUpperInvariant();
            if (stem is "CON" or "PRN" or "AUX" or "NUL" or "CONIN$" or "CONOUT$" || (stem.Length == 4 && (stem.StartsWith("COM") || stem.StartsWith("LPT")) && stem[3] is >= '1' and <= '9'))
                throw new InvalidDataException("ZIP contains a Windows device filename.");
            // Whole segments are compared, so a file or directory named "bin" anywhere in the
            // archive is rejected.
            if (part.ToLowerInvariant() is ".git" or "__pycache__" or ".ds_store" or "thumbs.db" or "__macosx" or ".build-info.json" or "bin" or "obj")
                throw new InvalidDataException("ZIP contains build-only or metadata files.");
        }
        private sealed class Package : IDisposable
        {
            public readonly ZipArchive Archive;
            public bool Disposed;
            public readonly object Gate = new();

            public Package(string path)
            {
                // Other processes may still read, rename or delete the archive while it is open.
                FileStream file = new(path, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Delete);
                try
                {
                    this.Archive = new ZipArchive(file, ZipArchiveMode.Read);
                }
                catch
                {
                    // The archive never took ownership of the stream, so it is closed here.
                    file.Dispose();
                    throw;
                }
            }

            public void Dispose()
            {
                lock (this.Gate)
                {
                    // Set under Gate so a reader holding the lock sees either an open archive or
                    // the flag.
                    this.Disposed = true;
                    this.Archive.Dispose();
                }
            }
        }
        /// <summary>
        /// Ties a full local path to the archive and entry it is read from.
        /// </summary>
        private sealed record Member(string Path, Package Package, ZipArchiveEntry Entry);
        private sealed record ReadCacheItem(string Path, byte[] Data);
    }

    internal static class CommandExecutionPolicy
    {
        public static bool CanExecute(bool isWorldReady, bool isMainPlayer)
        {
            // Before the world is ready any caller may run commands; afterwards only the main
            // player may, so (true, false) is the only refused case.
            return !isWorldReady || isMainPlayer;
        }
    }
}
