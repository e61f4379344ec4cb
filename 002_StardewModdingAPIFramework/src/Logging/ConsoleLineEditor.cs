/*
 * Implements an interactive line editor for the console. ReadLine reads keys one at a time without
 * echo, edits a StringBuilder buffer and a cursor index, and after each key calls Redraw to
 * repaint the line. Enter commits the line to a session history of at most 200 entries, and
 * Up/Down walk that history while keeping the unfinished draft. Tab merges caller-supplied
 * completions with word segments of earlier commands and extends the text before the cursor to
 * their shared prefix; a second Tab with nothing changed lists the candidates instead. When input
 * is redirected, all of this is skipped and a plain line read is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace StardewModdingAPI.Framework.Logging
{
    /// <summary>Provides the readline behavior for the SMAPI console.</summary>
    internal sealed class ConsoleLineEditor
    {
        /*********
        ** Fields
        *********/
        /// <summary>The maximum number of committed commands to retain.</summary>
        private const int MaximumHistory = 200;

        /// <summary>The commands accepted by the SMAPI console for the duration of the session.</summary>
        private readonly List<string> History = new();

        /// <summary>A snapshot of completion state between tab presses.</summary>
        private sealed record TabSnapshot(
            string RequestPrefix,
            string AppliedPrefix,
            string[] Candidates,
            bool AppendedSeparator
        );


        /*********
        ** Public methods
        *********/
        /// <summary>Read the next committed command from the SMAPI console.</summary>
        /// <param name="getCompletions">Gets the completions for a command prefix.</param>
        public string? ReadLine(Func<string, IEnumerable<string>> getCompletions)
        {
            // Redirected input gives no key events to intercept, so editing falls back to a plain
            // line read and the history is not updated.
            if (Console.IsInputRedirected)
                return Console.ReadLine();

            StringBuilder text = new();
            int cursor = 0;
            int renderedLength = 0;
            // A historyIndex equal to History.Count means the draft is being edited rather than a
            // history entry.
            int historyIndex = this.History.Count;
            string draft = "";
            // Holds the previous Tab's result so a repeated Tab can list candidates; any non-Tab
            // key clears it.
            TabSnapshot? tabSnapshot = null;

            while (true)
            {
                // Intercepting suppresses the console's own echo, so Redraw is the only thing that
                // renders the line.
                ConsoleKeyInfo key = Console.ReadKey(intercept: true);
                if (key.Key != ConsoleKey.Tab)
                    tabSnapshot = null;

                switch (key.Key)
                {
                    case ConsoleKey.Enter:
                        Console.WriteLine();

                        string line = text.ToString();
                        // Blank lines and exact repeats of the newest entry are not stored but are
                        // still returned. For example, entering "help" twice in a row stores it
                        // once.
                        if (!string.IsNullOrWhiteSpace(line) && (this.History.Count == 0 || !string.Equals(this.History[^1], line, StringComparison.Ordinal)))
                        {
                            this.History.Add(line);
                            // Dropping the oldest entry keeps the list at no more than 200
                            // commands.
                            if (this.History.Count > ConsoleLineEditor.MaximumHistory)
                                this.History.RemoveAt(0);
                        }

                        return line;

                    case ConsoleKey.UpArrow:
                        if (this.History.Count > 0 && historyIndex > 0)
                        {
                            // The draft is saved only when leaving the draft position, so stepping
                            // back down restores what was typed rather than an older entry.
                            if (historyIndex == this.History.Count)
                                draft = text.ToString();
                            historyIndex--;
                            ConsoleLineEditor.Replace(text, this.History[historyIndex], ref cursor);
                        }
                        break;

                    case ConsoleKey.DownArrow:
                        if (historyIndex < this.History.Count)
                        {
                            historyIndex++;
                            // Stepping past the newest entry brings back the saved draft.
                            ConsoleLineEditor.Replace(text, historyIndex == this.History.Count ? draft : this.History[historyIndex], ref cursor);
                        }
                        break;

                    case ConsoleKey.LeftArrow:
                        cursor = Math.Max(0, cursor - 1);
                        break;

                    case ConsoleKey.RightArrow:
                        cursor = Math.Min(text.Length, cursor + 1);
                        break;

                    case ConsoleKey.Home:
                        cursor = 0;
                        break;

                    case ConsoleKey.End:
                        cursor = text.Length;
                        break;

                    case ConsoleKey.Backspace:
                        if (ConsoleLineEditor.ShouldDeletePreviousWord(key))
                            ConsoleLineEditor.DeletePreviousWord(text, ref cursor);
                        else if (cursor > 0)
                        {
                            // Removes the character just before the cursor, then moves the cursor
                            // onto the gap.
                            text.Remove(cursor - 1, 1);
                            cursor--;
                        }
                        break;

                    case ConsoleKey.Delete:
                        if (cursor < text.Length)
                            text.Remove(cursor, 1);
                        break;

                    case ConsoleKey.Tab:
                        string currentPrefix = text.ToString(0, cursor);
                        // Candidates are listed only if the previous Tab did not append a space
                        // and the text before the cursor still equals what that Tab left there.
                        if (tabSnapshot is not null && !tabSnapshot.AppendedSeparator && tabSnapshot.AppliedPrefix == currentPrefix)
                        {
                            ConsoleLineEditor.DisplayCandidates(tabSnapshot.RequestPrefix, tabSnapshot.Candidates);
                            // DisplayCandidates moved output onto new lines, so there is no
                            // earlier rendering on the current line for Redraw to blank out.
                            renderedLength = 0;
                        }
                        else
                        {
                            IEnumerable<string> completions = getCompletions(currentPrefix);
                            // History segments are offered only once the prefix contains
                            // whitespace, that is, past the first word.
                            IEnumerable<string> historyCompletions = currentPrefix.Any(char.IsWhiteSpace) ? this.GetHistoryCompletions(currentPrefix) : Array.Empty<string>();
                            // Duplicates are merged case-insensitively, keeping the first spelling
                            // seen, so the callback's spelling wins over history. Results are
                            // sorted shortest first, then alphabetically.
                            string[] allCompletions = completions
                                .Concat(historyCompletions)
                                .Distinct(StringComparer.OrdinalIgnoreCase)
                                .OrderBy(value => value.Length)
                                .ThenBy(value => value, StringComparer.OrdinalIgnoreCase)
                                .ToArray();
                            bool appendedSeparator = false;

                            if (allCompletions.Length != 0)
                            {
                                string commonPrefix = ConsoleLineEditor.GetCommonPrefix(allCompletions);
                                // With a single match and the cursor at the end, a space is
                                // appended so the next word can be typed. Example: prefix "he"
                                // with only "help" becomes "help ". The flag makes the next Tab
                                // request completions again instead of listing them.
                                if (allCompletions.Length == 1 && cursor == text.Length && !commonPrefix.EndsWith(' '))
                                {
                                    commonPrefix += " ";
                                    appendedSeparator = true;
                                }
                                // Only the text before the cursor is replaced, and only when the
                                // prefix grows, using the first candidate's casing. Example: "HE"
                                // with "help" and "hello" becomes "hel".
                                if (commonPrefix.Length > currentPrefix.Length)
                                {
                                    text.Remove(0, cursor);
                                    text.Insert(0, commonPrefix);
                                    cursor = commonPrefix.Length;
                                }
                            }

                            // The snapshot stores the prefix as it stands after the edit, so a Tab
                            // pressed with no changes in between matches it.
                            tabSnapshot = new TabSnapshot(currentPrefix, text.ToString(0, cursor), allCompletions, appendedSeparator);
                        }
                        break;

                    default:
                        // These are the Ctrl+U and Ctrl+W control characters, and both delete the
                        // previous word here. Other control characters are ignored.
                        if (key.KeyChar is '\u0015' or '\u0017')
                            ConsoleLineEditor.DeletePreviousWord(text, ref cursor);
                        else if (!char.IsControl(key.KeyChar))
                        {
                            text.Insert(cursor, key.KeyChar);
                            cursor++;
                        }
                        break;
                }

                // The line is redrawn after every key, even keys that changed nothing.
                ConsoleLineEditor.Redraw(text, cursor, ref renderedLength);
            }
        }


        /*********
        ** Private methods
        *********/
        /// <summary>Replace the editable text.</summary>
        /// <param name="text">The editable text.</param>
        /// <param name="value">The replacement text.</param>
        /// <param name="cursor">The cursor position.</param>
        private static void Replace(StringBuilder text, string value, ref int cursor)
        {
            text.Clear();
            text.Append(value);
            cursor = text.Length;
        }

        /// <summary>Get the shared prefix between completion candidates.</summary>
        /// <param name="candidates">The completion candidates.</param>
        private static string GetCommonPrefix(IReadOnlyList<string> candidates)
        {
            // Requires at least one candidate; the caller checks this first. Characters are
            // compared case-insensitively, and the result is a slice of the first candidate, so it
            // keeps that candidate's casing.
            string first = candidates[0];
            int length = first.Length;
            // The loop stops early once the shared length reaches 0.
            for (int i = 1; i < candidates.Count && length > 0; i++)
            {
                string candidate = candidates[i];
                length = Math.Min(length, candidate.Length);
                int index = 0;
                while (index < length && char.ToUpperInvariant(first[index]) == char.ToUpperInvariant(candidate[index]))
                    index++;
                length = index;
            }
            return first[..length];
        }

        /// <summary>Get whether a backspace key should delete a whole previous word.</summary>
        /// <param name="key">The key information.</param>
        private static bool ShouldDeletePreviousWord(ConsoleKeyInfo key)
        {
            // Backspace held with Ctrl or Alt counts as a word delete.
            return key.Key is ConsoleKey.Backspace && (key.Modifiers & (ConsoleModifiers.Control | ConsoleModifiers.Alt)) != 0;
        }

        /// <summary>Delete the previous whitespace-delimited word.</summary>
        /// <param name="text">The editable text.</param>
        /// <param name="cursor">The cursor position.</param>
        private static void DeletePreviousWord(StringBuilder text, ref int cursor)
        {
            int start = cursor;
            // Whitespace before the cursor is skipped first, then the word itself. Example: "say
            // hi  " with the cursor at 8 becomes "say " with the cursor at 4.
            while (start > 0 && char.IsWhiteSpace(text[start - 1]))
                start--;
            while (start > 0 && !char.IsWhiteSpace(text[start - 1]))
                start--;
            // Nothing is removed when the cursor is already at the start.
            if (start < cursor)
            {
                text.Remove(start, cursor - start);
                cursor = start;
            }
        }

        /// <summary>Get prior commands matching an arbitrary command segment.</summary>
        /// <param name="prefix">The command text before the cursor.</param>
        private IEnumerable<string> GetHistoryCompletions(string prefix)
        {
            foreach (string command in this.History)
            {
                // A null separator splits on any whitespace. The tokens are rejoined with single
                // spaces, so "go  to x" yields "go", "go to" and "go to x". Duplicates across
                // commands are merged by the caller.
                string[] tokens = command.Split(default(char[]?), StringSplitOptions.RemoveEmptyEntries);
                for (int count = 1; count <= tokens.Length; count++)
                {
                    string segment = string.Join(' ', tokens.Take(count));
                    if (segment.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                        yield return segment;
                }
            }
        }

        /// <summary>Display all completion candidates below the current input line.</summary>
        /// <param name="requestPrefix">The text used to request the completions.</param>
        /// <param name="candidates">The completion candidates.</param>
        private static void DisplayCandidates(string requestPrefix, IEnumerable<string> candidates)
        {
            // tokenStart is the index just after the last space or tab in the request, or 0 if
            // there is none.
            int tokenStart = requestPrefix.LastIndexOfAny(new[] { ' ', '\t' }) + 1;
            // Each label is only the word being completed. Example: the request "world se" with
            // the candidate "world set x" shows "set". Candidates shorter than tokenStart are
            // skipped so the slice stays in range.
            string[] labels = candidates
                .Where(candidate => candidate.Length >= tokenStart)
                .Select(candidate => candidate[tokenStart..].Split(default(char[]?), StringSplitOptions.RemoveEmptyEntries).FirstOrDefault())
                .Where(label => label?.Length > 0)
                .Cast<string>()
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderBy(label => label, StringComparer.OrdinalIgnoreCase)
                .ToArray();
            // With no labels, nothing is printed.
            if (labels.Length == 0)
                return;

            Console.WriteLine();
            foreach (string label in labels)
                Console.WriteLine(label);
        }

        /// <summary>Redraw the editable text.</summary>
        /// <param name="text">The editable text.</param>
        /// <param name="cursor">The cursor position.</param>
        /// <param name="renderedLength">The length of the currently rendered text.</param>
        private static void Redraw(StringBuilder text, int cursor, ref int renderedLength)
        {
            // Returns to the start of the line and writes the whole text. Spaces are written to
            // erase leftover characters if the line shrank. The text up to the cursor is then
            // rewritten so the terminal cursor ends at the edit position.
            Console.Write('\r');
            Console.Write(text.ToString());
            if (renderedLength > text.Length)
                Console.Write(new string(' ', renderedLength - text.Length));
            Console.Write('\r');
            if (cursor > 0)
                Console.Write(text.ToString(0, cursor));
            // The stored length lets the next redraw work out how many stale characters to blank.
            renderedLength = text.Length;
        }
    }
}
