using System;
using System.Collections.Generic;
using System.Linq;

namespace StardewModdingAPI.Framework
{
    /// <summary>Encapsulates metadata about a console command and the command delegate.</summary>
    internal class Command
    {
        /*********
        ** Accessors
        *********/
        /// <summary>The mod which registered the command.</summary>
        public IModMetadata Mod { get; }

        /// <summary>The command name, which the user must type to trigger it.</summary>
        public string Name { get; }

        /// <summary>The human-readable documentation shown when the player runs the built-in 'help' command.</summary>
        public string Documentation { get; }

        /// <summary>The action to perform when the command is invoked.</summary>
        public Action<string, string[]> Callback { get; }

        /// <summary>The literal argument paths that autocomplete should offer after this command name.</summary>
        public IReadOnlyList<string> CompletionPaths { get; }


        /*********
        ** Public methods
        *********/
        /// <summary>Construct an instance.</summary>
        /// <param name="mod">The mod which registered the command, or <c>null</c> for a core SMAPI command.</param>
        /// <param name="name">The command name, which the user must type to trigger it.</param>
        /// <param name="documentation">The human-readable documentation shown when the player runs the built-in 'help' command.</param>
        /// <param name="callback">The action to perform when the command is invoked.</param>
        public Command(IModMetadata mod, string name, string documentation, Action<string, string[]> callback)
        {
            string[] lines = documentation.Replace("\r\n", "\n").Split('\n');
            this.Mod = mod;
            this.Name = name;
            this.Documentation = documentation;
            this.Callback = callback;
            // Collapse whitespace runs, drop empty paths and keep only the first of paths
            // differing just in case.
            this.CompletionPaths = GetDocumentedUsagePaths(name, lines)
                .Select(path => string.Join(' ', path.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries))) // normalize whitespace
                .Where(path => path.Length is > 0)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToArray();
        }


        /*********
        ** Private methods
        *********/
        /// <summary>Get the declared usage paths from command documentation, such as <c>set wallet</c> or <c>get alwaysshowscrollbar</c>.</summary>
        /// <param name="commandName">The registered SMAPI command name.</param>
        /// <param name="documentationLines">The command documentation lines.</param>
        private static IEnumerable<string> GetDocumentedUsagePaths(string commandName, IEnumerable<string> documentationLines)
        {
            foreach (string rawLine in documentationLines)
            {
                string line = rawLine.Trim();

                // strip documentation prefix, like Usage: help [optional|variants]
                int usageIndex = line.IndexOf("Usage:", StringComparison.OrdinalIgnoreCase);
                // Only text after the first "Usage:" is kept, but lines without it are still
                // checked.
                if (usageIndex >= 0)
                    line = line[(usageIndex + "Usage:".Length)..].Trim();

                // strip common markdown/code wrappers
                line = line.TrimStart('>', '-', '*', ' ').Trim('`', '\'', '"');

                if (!line.StartsWith(commandName, StringComparison.OrdinalIgnoreCase))
                    continue;
                // The name must end the line or be followed by whitespace, so command "set" does
                // not match a line starting with "setup".
                if (line.Length > commandName.Length && !char.IsWhiteSpace(line[commandName.Length]))
                    continue;

                List<string> parts = new();
                // Paths exclude the command name, so "Usage: set wallet <amount>" for command
                // "set" yields "wallet".
                foreach (string rawPart in line[commandName.Length..].Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries))
                {
                    string part = rawPart.Trim('`', '\'', '"', ',', ';', '.', ':');
                    // Stop at the first non-literal token: empty, an alternative bar, an angle,
                    // square or curly placeholder, an option flag, a wildcard or key=value.
                    // Stopping rather than skipping keeps only the literal prefix, and "<player>"
                    // is the one angle token kept.
                    if (part.Length == 0 || part == "|" || (part.StartsWith('<') && part != "<player>") || part.StartsWith('[') || part.StartsWith('{') || part.StartsWith('-') || part.StartsWith('*') || part.Contains('='))
                        break;
                    // An all-uppercase token such as "NAME" also ends the path, but tokens with no
                    // letters, like numbers, still count as literals.
                    if (part.Any(char.IsLetter) && part.Where(char.IsLetter).All(char.IsUpper))
                        break; // usage placeholders are usually uppercase

                    parts.Add(part);
                }

                // A line naming only the command gives no path.
                if (parts.Count > 0)
                    yield return string.Join(' ', parts);
            }
        }
    }
}
