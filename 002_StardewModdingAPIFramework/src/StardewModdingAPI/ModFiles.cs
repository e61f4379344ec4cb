using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using StardewModdingAPI.Framework;
using StardewModdingAPI.Toolkit.Serialization;

namespace StardewModdingAPI
{
    /// <summary>Provides file operations that work with both real directories and mod archives, as if they were normal directories.</summary>
    public static class ModFiles
    {
        /*********
        ** Accessors
        *********/
        /// <summary>The mod archive file system instance, if archives are indexed.</summary>
        internal static ArchiveFileSystem? Archives { get; set; }


        /*********
        ** Public methods
        *********/
        /// <summary>Get whether the given path is within a mod archive that's currently indexed.</summary>
        /// <param name="path">The absolute file path to check.</param>
        public static bool IsArchivePath(string path)
        {
            // When no archives are indexed, every path counts as a normal path, so each method
            // here falls through to the plain System.IO call.
            return Archives?.ContainsPath(path) ?? false;
        }

        /// <summary>Get whether a file exists at the given path. Unlike <see cref="File.Exists"/>, this will return <c>true</c> for files within a mod archive.</summary>
        /// <param name="path">The absolute file path to check.</param>
        public static bool FileExists(string path)
        {
            // The null-forgiving operator relies on IsArchivePath returning true only when
            // Archives is set. Keep that check ahead of every Archives access in this class.
            return IsArchivePath(path)
                ? Archives!.FileExists(path)
                : File.Exists(path);
        }

        /// <summary>Get whether a directory exists at the given path. Unlike <see cref="Directory.Exists"/>, this will return <c>true</c> for directories within a mod archive.</summary>
        /// <param name="path">The absolute path to check.</param>
        public static bool DirectoryExists(string path)
        {
            return IsArchivePath(path)
                ? Archives!.DirectoryExists(path)
                : Directory.Exists(path);
        }

        /// <summary>Get the canonical (and absolute) form of a path. Unlike <see cref="Path.GetFullPath(string)"/>, this will resolve the path through the archive file system for a file inside a mod archive.</summary>
        /// <param name="path">The absolute path to check.</param>
        public static string ResolvePath(string path)
        {
            return IsArchivePath(path)
                ? Archives!.ResolvePath(path)
                : Path.GetFullPath(path);
        }

        /// <summary>Read the contents of a file as a stream. Unlike <see cref="File.OpenRead"/>, this will work transparently for files within a mod archive as if it were a directory.</summary>
        /// <param name="path">The absolute file path to read.</param>
        public static Stream OpenRead(string path)
        {
            return IsArchivePath(path)
                ? Archives!.OpenRead(path)
                : File.OpenRead(path);
        }

        /// <summary>Load an assembly file, reading it from a stream if it's within a mod archive.</summary>
        /// <param name="path">The assembly file path.</param>
        public static Assembly LoadAssembly(string path)
        {
            if (!IsArchivePath(path))
                return AssemblyLoadContext.Default.LoadFromAssemblyPath(path);

            using Stream stream = OpenRead(path);
            // An archive entry has no file on disk that can be loaded by path, so the assembly is
            // loaded from its bytes instead. The using declaration disposes the stream once this
            // method returns.
            return AssemblyLoadContext.Default.LoadFromStream(stream);
        }

        /// <summary>Read the contents of a text file as a string. Unlike <see cref="File.ReadAllText(string)"/>, this will work transparently for files within a mod archive as if it were a directory.</summary>
        /// <param name="path">The absolute file path to read.</param>
        public static string ReadAllText(string path)
        {
            return IsArchivePath(path)
                ? Archives!.ReadAllText(path)
                : File.ReadAllText(path);
        }

        /// <summary>Read the contents of a file as a byte array. Unlike <see cref="File.ReadAllBytes"/>, this will work transparently for files within a mod archive as if it were a directory.</summary>
        /// <param name="path">The absolute file path to read.</param>
        public static byte[] ReadAllBytes(string path)
        {
            if (IsArchivePath(path))
                return Archives!.ReadAllBytes(path);

            using Stream stream = OpenRead(path);
            // A MemoryStream already holds the full content, so ToArray copies it directly and
            // skips the buffered copy below.
            if (stream is MemoryStream memoryStream)
                return memoryStream.ToArray();

            using MemoryStream copy = new MemoryStream();
            // Other streams are drained into a buffer from their current position to the end.
            stream.CopyTo(copy);
            return copy.ToArray();
        }

        /// <summary>Enumerate the files under a directory path. Unlike <see cref="Directory.EnumerateFiles(string,string,SearchOption)"/>, this will work transparently asif it were a directory for an archive path.</summary>
        /// <param name="directory">The absolute directory path to find files within.</param>
        /// <param name="pattern">The file pattern for the file names within the directory, like <c>*.dll</c>.</param>
        /// <param name="search">Whether to match files in <paramref name="directory"/> only, or recurse into subdirectories.</param>
        public static IEnumerable<string> EnumerateFiles(string directory, string pattern = "*", SearchOption search = SearchOption.TopDirectoryOnly)
        {
            // A directory inside an archive is listed from the archive index, so the pattern and
            // search option must mean the same there as they do for Directory.EnumerateFiles.
            return IsArchivePath(directory)
                ? Archives!.EnumerateFiles(directory, pattern, search)
                : Directory.EnumerateFiles(directory, pattern, search);
        }

        /// <summary>Enumerate the subdirectories under a directory path. Unlike <see cref="Directory.EnumerateDirectories(string,string,SearchOption)"/>, this will work transparently asif it were a directory for an archive path.</summary>
        /// <param name="directory">The absolute directory path to find files within.</param>
        /// <param name="pattern">The directory name pattern within the directory, like <c>my-*</c>.</param>
        /// <param name="search">Whether to match directories in <paramref name="directory"/> only, or recurse into subdirectories.</param>
        public static IEnumerable<string> EnumerateDirectories(string directory, string pattern = "*", SearchOption search = SearchOption.TopDirectoryOnly)
        {
            return IsArchivePath(directory)
                ? Archives!.EnumerateDirectories(directory, pattern, search)
                : Directory.EnumerateDirectories(directory, pattern, search);
        }


        /*********
        ** Internal methods
        *********/
        /// <summary>Get the contents of a JSON file at a full path as a strongly-typed model, if it exists.</summary>
        /// <param name="json">The JSON helper with which to deserialize the file.</param>
        /// <param name="path">The full path to the JSON file.</param>
        /// <param name="value">The loaded value, if the file was found.</param>
        /// <typeparam name="T">The model type.</typeparam>
        /// <returns>Returns whether the file existed and was successfully read.</returns>
        internal static bool ReadJsonFileIfExists<T>(JsonHelper json, string path, [NotNullWhen(true)] out T? value)
        {
            // Real paths go to the JsonHelper overload that reads the file itself and reports
            // whether it exists.
            if (!IsArchivePath(path))
                return json.ReadJsonFileIfExists(path, out value);

            // Archive files go through the archive-aware FileExists and ReadAllText, because the
            // JsonHelper path-based reader only sees real files on disk.
            value = FileExists(path)
                ? json.Deserialize<T>(ReadAllText(path))
                : default;

            // This returns false both when the file is missing and when its content deserializes
            // to null, which keeps the NotNullWhen(true) promise on value.
            return value != null;
        }
    }
}
