using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using StardewModdingAPI.Events;
using StardewModdingAPI.Framework.Logging;
using StardewModdingAPI.Framework.ModLoading;
using StardewModdingAPI.Toolkit.Framework.ModBlacklistData;
using StardewModdingAPI.Toolkit.Framework.ModScanning;
using StardewModdingAPI.Toolkit.Serialization;
using StardewModdingAPI.Toolkit.Serialization.Models;
using StardewValley;

namespace StardewModdingAPI.Framework
{
    /// <summary>Loads the mods, patches the game and drives its frame loop and the console.</summary>
    internal class SCore
    {
        /*********
        ** Fields
        *********/
        /// <summary>The game folder, which is the program's own folder.</summary>
        private readonly string GamePath;

        /// <summary>The command-line arguments.</summary>
        private readonly string[] Args;

        /// <summary>Writes the loader's log messages.</summary>
        private readonly IMonitor Monitor = new Monitor("SMAPI");

        /// <summary>Reads the manifests and the blacklist.</summary>
        private readonly JsonHelper Json = new();

        /// <summary>The console commands.</summary>
        private readonly List<Command> Commands = new();

        /// <summary>The console lines waiting to run on the game thread.</summary>
        private readonly ConcurrentQueue<string> PendingCommands = new();


        /*********
        ** Accessors
        *********/
        /// <summary>The number of frames the game has run.</summary>
        internal static uint ProcessTicksElapsed { get; private set; }

        /// <summary>The loaded mods.</summary>
        internal List<ModLinked<Mod>> Mods { get; } = new();


        /*********
        ** Public methods
        *********/
        /// <summary>Construct an instance.</summary>
        /// <param name="gamePath">The game folder.</param>
        /// <param name="args">The command-line arguments.</param>
        public SCore(string gamePath, string[] args)
        {
            this.GamePath = gamePath;
            this.Args = args;
            this.Commands.Add(new Command(null!, "help", "Lists the commands, or shows one command's documentation.\n\nUsage: help\nUsage: help <cmd>", this.HandleHelp));
        }

        /// <summary>Load the mods, patch the game and run it until it exits.</summary>
        /// <returns>The process exit code.</returns>
        public int Run()
        {
            try
            {
                string modsPath = this.GetModsPath();
                if (FjordProfile.IsV2)
                    ModFiles.Archives = new ArchiveFileSystem(modsPath);
                // The game's paths and audio are routed first, so the mods' entry methods see them.
                FjordProfileGamePaths.Apply();
                ArchiveAudio.Apply();
                FjordProfile.AssertModsInitialized(this.LoadMods(modsPath));
            }
            catch (Exception ex)
            {
                this.Monitor.Log(ex.Message, LogLevel.Error);
                return 1;
            }

            Game1 game = new();
            StartupTimings.Install(this.Monitor, this.Args.Contains("--fjord-exit-at-title") ? game.Exit : null);
            SaveGame.NewSaveCreated += StartupTimings.CreatedSave;
            this.StartConsole();
            this.RunFrames(game);
            StartupTimings.Cancel("game_exited");
            return 0;
        }


        /*********
        ** Private methods
        *********/
        /// <summary>Get the mods folder: the --mods-path or SMAPI_MODS_PATH value, else the profile's own folder.</summary>
        private string GetModsPath()
        {
            int index = Array.IndexOf(this.Args, "--mods-path");
            string? requested = index >= 0 ? this.Args[index + 1] : Environment.GetEnvironmentVariable("SMAPI_MODS_PATH");
            if (string.IsNullOrWhiteSpace(requested))
                requested = FjordProfile.IsV2 ? "Mods-v2" : "Mods";
            return Path.GetFullPath(Path.Combine(this.GamePath, requested));
        }

        /// <summary>Load every code mod in the mods folder and list the content packs.</summary>
        /// <param name="modsPath">The mods folder.</param>
        /// <returns>The names of the mods which failed to load.</returns>
        private string[] LoadMods(string modsPath)
        {
            List<string> failed = new();
            if (!ModFiles.DirectoryExists(modsPath))
            {
                this.Monitor.Log($"No mods folder found at {modsPath}.", LogLevel.Warn);
                return failed.ToArray();
            }
            ModBlacklist blacklist = this.Json.ReadJsonFileIfExists(Path.Combine(this.GamePath, "blacklist.json"), out ModBlacklist? list) ? list : new();

            foreach (ModFolder folder in ArchiveModScanner.ReadManifests(modsPath, this.Json))
            {
                string name = folder.Manifest?.Name ?? folder.Directory.Name;
                string? error = this.TryLoadMod(folder, blacklist);
                if (error != null)
                {
                    failed.Add(name);
                    this.Monitor.Log($"Skipped {name}: {error}", LogLevel.Error);
                }
            }
            this.Monitor.Log($"Loaded {this.Mods.Count} mods.", LogLevel.Info);
            return failed.ToArray();
        }

        /// <summary>Load a code mod and call its entry method, or list a content pack.</summary>
        /// <param name="folder">The mod folder.</param>
        /// <param name="blacklist">The mods and files which may not be loaded.</param>
        /// <returns>Why the mod wasn't loaded, or null.</returns>
        private string? TryLoadMod(ModFolder folder, ModBlacklist blacklist)
        {
            if (folder.ManifestParseError != ModParseError.None)
                return folder.ManifestParseErrorText;
            Manifest manifest = folder.Manifest!;
            if (folder.Type == ModType.ContentPack)
            {
                this.Monitor.Log($"Found content pack {manifest.Name} {manifest.Version} for {manifest.ContentPackFor!.UniqueID}.", LogLevel.Info);
                return null;
            }

            string? entryPath = manifest.EntryDll != null ? new ArchiveFileLookup(folder.Directory.FullName).GetFile(manifest.EntryDll).FullName : null;
            if (ArchiveModScanner.CheckMod(blacklist, manifest.UniqueID, entryPath) != null)
                return "it's blacklisted.";
            string[] blockedFiles = ArchiveModScanner.CheckFiles(blacklist, folder.Directory.FullName).Select(match => Path.GetFileName(match.File)).ToArray();
            if (blockedFiles.Any())
                return "it contains blacklisted files: " + string.Join(", ", blockedFiles);
            if (entryPath == null || !ModFiles.FileExists(entryPath))
                return $"its entry DLL '{manifest.EntryDll}' wasn't found.";

            try
            {
                Assembly assembly = ModFiles.LoadAssembly(entryPath);
                Type? type = assembly.GetExportedTypes().FirstOrDefault(type => type.IsSubclassOf(typeof(Mod)) && !type.IsAbstract);
                if (type == null)
                    return "its entry DLL has no Mod subclass.";
                Mod mod = (Mod)Activator.CreateInstance(type)!;
                mod.Entry();
                ModMetadata metadata = new(manifest);
                this.Mods.Add(new ModLinked<Mod>(metadata, mod));
                this.Monitor.Log($"Loaded {metadata.DisplayName}.", LogLevel.Info);
                return null;
            }
            catch (Exception ex)
            {
                return "it failed to load: " + ex.Message;
            }
        }

        /// <summary>Run the game's frames until it exits, raising the mod events along the way.</summary>
        /// <param name="game">The game instance.</param>
        private void RunFrames(Game1 game)
        {
            GameLocation? location = Game1.currentLocation;
            MouseState mouse = Game1.input.GetMouseState();
            GamePadState pad = Game1.input.GetGamePadState();
            Stopwatch clock = Stopwatch.StartNew();
            TimeSpan lastFrame = TimeSpan.Zero;
            while (!game.IsExiting)
            {
                ProcessTicksElapsed++;
                TimeSpan now = clock.Elapsed;
                GameTime time = new(now, now - lastFrame);
                lastFrame = now;

                game.Update(time);
                if (Game1.currentLocation != location)
                    LocationEvents.InvokeCurrentLocationChanged(location = Game1.currentLocation);
                MouseState newMouse = Game1.input.GetMouseState();
                if (newMouse != mouse)
                    ControlEvents.InvokeMouseChanged(mouse = newMouse);
                GamePadState newPad = Game1.input.GetGamePadState();
                foreach (Buttons button in Enum.GetValues<Buttons>())
                {
                    if (newPad.IsButtonDown(button) && pad.IsButtonUp(button))
                        ControlEvents.InvokeButtonPressed(button);
                    else if (newPad.IsButtonUp(button) && pad.IsButtonDown(button))
                        ControlEvents.InvokeButtonReleased(button);
                }
                pad = newPad;

                game.Draw(time);
                GraphicsEvents.InvokeOnPostRenderHudEvent();
                StartupTimings.Rendered();

                while (this.PendingCommands.TryDequeue(out string? line))
                    this.RunCommand(line);

                // 60 frames a second, as the game runs
                TimeSpan wait = TimeSpan.FromSeconds(ProcessTicksElapsed / 60.0) - clock.Elapsed;
                if (wait > TimeSpan.Zero)
                    Thread.Sleep(wait);
            }
        }

        /// <summary>Read console lines on a background thread, to run on the game thread.</summary>
        private void StartConsole()
        {
            ConsoleLineEditor editor = new();
            new Thread(() =>
            {
                try
                {
                    while (editor.ReadLine(this.GetCompletions) is { } line)
                        this.PendingCommands.Enqueue(line);
                }
                catch (InvalidOperationException)
                {
                    // no console to read from
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>Get the command lines which start with the typed text, from the commands' names and completion paths.</summary>
        /// <param name="prefix">The typed text.</param>
        private IEnumerable<string> GetCompletions(string prefix)
        {
            return this.Commands
                .SelectMany(command => command.CompletionPaths.Select(path => command.Name + " " + path).Prepend(command.Name))
                .Where(line => line.StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Run a console line, if the execution policy allows it.</summary>
        /// <param name="line">The console line.</param>
        internal void RunCommand(string line)
        {
            string[] parts = line.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return;
            if (!CommandExecutionPolicy.CanExecute(Context.IsWorldReady, Context.IsMainPlayer))
            {
                this.Monitor.Log("Only the main player can run commands once the world is ready.", LogLevel.Warn);
                return;
            }
            Command? command = this.Commands.Find(command => command.Name.Equals(parts[0], StringComparison.OrdinalIgnoreCase));
            if (command == null)
                this.Monitor.Log($"Unknown command '{parts[0]}'; type 'help' for a list of commands.", LogLevel.Error);
            else
                command.Callback(command.Name, parts[1..]);
        }

        /// <summary>Handle the 'help' command.</summary>
        /// <param name="name">The command name.</param>
        /// <param name="args">The command arguments.</param>
        private void HandleHelp(string name, string[] args)
        {
            if (args.Length == 0)
            {
                this.Monitor.Log("Commands: " + string.Join(", ", this.Commands.Select(command => command.Name)) + "\nType 'help <cmd>' for more info about a command.", LogLevel.Info);
                return;
            }
            Command? command = this.Commands.Find(command => command.Name.Equals(args[0], StringComparison.OrdinalIgnoreCase));
            this.Monitor.Log(command != null ? $"{command.Name}: {command.Documentation}" : $"No command found named '{args[0]}'.", command != null ? LogLevel.Info : LogLevel.Error);
        }
    }
}
