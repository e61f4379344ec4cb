/*
 * Runs the loader as a separate dotnet process from a per-test temporary folder and checks its
 * combined standard output and error. The constructor builds that folder: the test binaries and
 * Data files go into game, sample saves go into config/StardewValley/Saves, and the mod's DLL and
 * manifest are moved into game/Mods/SimpleCropLabel. Run points the game's config home at config
 * and clears the inherited mods and moves variables. It then either closes standard input or types
 * keys on a pseudo-terminal, and collects every output line. xUnit makes a new instance for each
 * test, so each test starts from a fresh copy that Dispose removes.
 */
using System.Diagnostics;
using System.IO.Compression;
using System.Text;
using Microsoft.Xna.Framework.Audio;
using StardewModdingAPI;
using Xunit;

namespace Tests;

/// <summary>A mod zipped beside 005's in the v2 run: its entry asks the game for its data folder and opens an OGG in its own ZIP.</summary>
public class ProfileMod : Mod
{
    /// <summary>
    /// Writes the "[mod]" line that the v2 test matches. In the loader process,
    /// AppContext.BaseDirectory is the copied game folder, so the path mirrors the entry
    /// ProfileMod/tone.ogg inside Mods-v2/ProfileMod.zip.
    /// </summary>
    public override void Entry(params object[] objects) =>
        Console.WriteLine($"[mod] data {StardewValley.Program.GetAppDataFolder(null, false)}, tone at {new OggStreamSoundEffect(Path.Combine(AppContext.BaseDirectory, "Mods-v2", "ProfileMod", "tone.ogg")).SampleRate} Hz");
}

/// <summary>Runs the loader as a program, from a copy of its own folder, with 005's mod and the sample save.</summary>
public class LoaderRunTests : IDisposable
{
    /// <summary>
    /// Initialised per instance, so every test gets its own temporary root.
    /// </summary>
    private readonly string Root = Directory.CreateTempSubdirectory("run").FullName;
    private string Game => Path.Combine(this.Root, "game");
    private string Config => Path.Combine(this.Root, "config");

    public LoaderRunTests()
    {
        string bin = AppContext.BaseDirectory;
        Directory.CreateDirectory(this.Game);
        foreach (string file in Directory.GetFiles(bin))
            File.Copy(file, Path.Combine(this.Game, Path.GetFileName(file)));
        // Data files and every file under Samples are copied. Each keeps its path relative to the
        // test binaries, except saves.
        foreach (string file in Directory.GetFiles(Path.Combine(bin, "Data")).Concat(Directory.GetFiles(Path.Combine(bin, "Samples"), "*", SearchOption.AllDirectories)))
        {
            string target = Path.Combine(file.StartsWith(Path.Combine(bin, "Samples", "Saves")) ? Path.Combine(this.Config, "StardewValley") : this.Game, Path.GetRelativePath(bin, file).Replace(Path.Combine("Samples", "Saves"), "Saves"));
            // File.Copy does not create missing folders, so the target's folder is made first.
            Directory.CreateDirectory(Path.GetDirectoryName(target)!);
            File.Copy(file, target);
        }
        // The first loop copied the mod's DLL and manifest flat into game. Moving them gives the
        // loader the folder layout that the legacy tests read and the v2 test zips.
        string mod = Path.Combine(this.Game, "Mods", "SimpleCropLabel");
        Directory.CreateDirectory(mod);
        File.Move(Path.Combine(this.Game, "SimpleCropLabel.dll"), Path.Combine(mod, "SimpleCropLabel.dll"));
        File.Move(Path.Combine(this.Game, "manifest.json"), Path.Combine(mod, "manifest.json"));
    }

    /// <summary>
    /// Recursive, so the game copy, the config tree, saves and any moves file all go.
    /// </summary>
    public void Dispose() => Directory.Delete(this.Root, true);

    /// <summary>Run the loader; with keys, on a pseudo-terminal, where they are typed once it has loaded the mods.</summary>
    private (int Code, string Output) Run(string? moves, string? keys, params string[] args)
    {
        string loader = Path.Combine(this.Game, "StardewModdingAPI.dll");
        // Without keys, this is dotnet with the loader path followed by the args. With keys, the
        // `script` utility runs the same command on a pseudo-terminal; -e passes on the child's
        // exit code and -f flushes its output. Args are joined with spaces into one command
        // string.
        ProcessStartInfo start = keys == null ? new("dotnet", args.Prepend(loader)) : new("script", new[] { "-qefc", $"dotnet {loader} {string.Join(' ', args)}", "/dev/null" });
        start.RedirectStandardInput = start.RedirectStandardOutput = start.RedirectStandardError = true;
        // Sends the game's config folder into Root, where the constructor put the saves and where
        // the tests look for new saves and data folders.
        start.Environment["XDG_CONFIG_HOME"] = this.Config;
        // Removing the inherited variables keeps the host environment from choosing the mods
        // folder or the moves. SDV_MOVES is set again only when moves are given.
        start.Environment.Remove("SMAPI_MODS_PATH");
        start.Environment.Remove("SDV_MOVES");
        if (moves != null)
            File.WriteAllText(start.Environment["SDV_MOVES"] = Path.Combine(this.Root, "moves.txt"), moves);
        using Process process = Process.Start(start)!;
        StringBuilder output = new();
        // Both streams feed one builder from separate threads, hence the lock. The end-of-stream
        // callback's null Data adds an empty line.
        DataReceivedEventHandler append = (_, line) => { lock (output) output.AppendLine(line.Data); };
        process.OutputDataReceived += append;
        process.ErrorDataReceived += append;
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        // With no keys, standard input is closed so any read by the loader sees end of input.
        if (keys == null)
            process.StandardInput.Close();
        else if (SpinWait.SpinUntil(() => { lock (output) return output.ToString().Contains(" mods."); }, 60_000))
        {
            // Reached only once output contains " mods." within 60 seconds. If that text never
            // appears, no keys are typed.
            process.StandardInput.Write(keys);
            process.StandardInput.Flush();
        }
        // After the timeout the whole process tree is killed. The parameterless wait then also
        // lets the asynchronous readers finish, so the output is complete before it is asserted on
        // and returned.
        bool exited = process.WaitForExit(60_000);
        if (!exited)
            process.Kill(true);
        process.WaitForExit();
        Assert.True(exited, output.ToString());
        return (process.ExitCode, output.ToString());
    }

    private static string SampleMoves => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Samples", "load-sample.txt"));

    [Fact]
    public void LegacyModLabelsCropsAndTreesWhileTheButtonIsHeld()
    {
        // No arguments, so the loader uses its legacy profile.
        var run = this.Run(SampleMoves, null);
        Assert.Contains("\"Profile\":\"legacy\"", run.Output);
        Assert.Equal(0, run.Code);
        Assert.Contains("Loaded Simple Crop Label 1.0.0.", run.Output);
        // Each "[game] " chunk starts with the echoed move and a newline, so Step picks the first
        // chunk for a move and checks only the draws that followed it.
        string[] steps = run.Output.Split("[game] ");
        string Step(string move) => steps.First(step => step.StartsWith(move + "\n"));
        Assert.Contains("[draw] text 'Parsnip'", Step("press right"));
        Assert.Contains("[draw] box at", Step("press right"));
        Assert.Contains("[draw] text 'Oak Tree'", Step("cursor 3 4"));
        Assert.Contains("[draw] text 'Apricot'", Step("press A"));
        // No draws between releasing right and pressing A, so the label shows only while a button
        // is held.
        Assert.DoesNotContain("[draw]", run.Output.Split("[game] release right")[1].Split("[game] press A")[0]);
        Assert.DoesNotContain("[draw]", run.Output.Split("[game] warp Town")[1]);
    }

    [Fact]
    public void V2LoadsTheZippedModsInTheProfile()
    {
        // Zipping with includeBaseDirectory makes the entries SimpleCropLabel/..., and deleting
        // Mods leaves the ZIPs as the only source of mods.
        string mods = Path.Combine(this.Game, "Mods-v2");
        Directory.CreateDirectory(mods);
        ZipFile.CreateFromDirectory(Path.Combine(this.Game, "Mods", "SimpleCropLabel"), Path.Combine(mods, "SimpleCropLabel.zip"), CompressionLevel.Fastest, includeBaseDirectory: true);
        Directory.Delete(Path.Combine(this.Game, "Mods"), true);
        // The entry DLL is this test assembly, copied into game by the constructor, so ProfileMod
        // above is the mod class that gets run.
        using (ZipArchive zip = ZipFile.Open(Path.Combine(mods, "ProfileMod.zip"), ZipArchiveMode.Create))
        {
            using (StreamWriter manifest = new(zip.CreateEntry("ProfileMod/manifest.json").Open()))
                manifest.Write("{'Name':'Profile Mod','Version':'1.0.0','UniqueID':'ProfileMod','EntryDll':'Tests.dll'}");
            zip.CreateEntryFromFile(Path.Combine(this.Game, "Tests.dll"), "ProfileMod/Tests.dll");
            zip.CreateEntryFromFile(Path.Combine(AppContext.BaseDirectory, "data", "tone.ogg"), "ProfileMod/tone.ogg");
        }
        // Expected at ConfigFiles-v2/SMAPI-config.json after the run.
        File.WriteAllText(Path.Combine(mods, "SMAPI-config.json"), "{}");

        var run = this.Run(SampleMoves, null, "--fjord-profile", "v2");
        Assert.Equal(0, run.Code);
        Assert.Contains($"\"Profile\":\"v2\",\"Mode\":\"zip\",\"Mods\":\"{mods}\"", run.Output);
        Assert.True(File.Exists(Path.Combine(this.Game, "ConfigFiles-v2", "SMAPI-config.json")));
        // The v2 profile gives the mod its own data folder, StardewValley-v2, under config.
        Assert.Contains($"[mod] data {Path.Combine(this.Config, "StardewValley-v2")}, tone at 8000 Hz", run.Output);
        Assert.Contains("Loaded Simple Crop Label 1.0.0.", run.Output);
        Assert.Contains("[draw] text 'Parsnip'", run.Output);
    }

    [Fact]
    public void ExitAtTitleReportsTheReadyTitleAndEnds()
    {
        var run = this.Run(null, null, "--fjord-exit-at-title");
        Assert.Equal(0, run.Code);
        Assert.Contains("\"metric\":\"startup_title_ready\"", run.Output);
        Assert.Contains("[benchmark] title_ready", run.Output);
    }

    [Fact]
    public void NewGameIsTimedUntilPlayable()
    {
        var run = this.Run("newgame NewFarm\nwait 5", null);
        Assert.Equal(0, run.Code);
        // IndexOf returns -1 for a missing metric. Requiring order[0] > 0 together with a strictly
        // increasing order means all three are present and in this sequence.
        int[] order = new[] { "new_game_started", "new_save_created", "new_game_playable" }.Select(metric => run.Output.IndexOf($"\"metric\":\"{metric}\"")).ToArray();
        Assert.True(order[0] > 0 && order[0] < order[1] && order[1] < order[2], run.Output);
        // The new farm is saved under the legacy config folder.
        Assert.True(File.Exists(Path.Combine(this.Config, "StardewValley", "Saves", "NewFarm", "NewFarm")));
    }

    [Fact]
    public void RefusedLaunchesExitWithTheirReason()
    {
        Assert.Contains("Use one --fjord-profile", this.Run(null, null, "--fjord-profile", "v3").Output);
        Assert.Contains("cannot be overridden", this.Run(null, null, "--fjord-profile", "v2", "--saves-path", "x").Output);
        // The ZIP holds a manifest entry with no content.
        Directory.CreateDirectory(Path.Combine(this.Game, "Mods-v2"));
        using (ZipArchive zip = ZipFile.Open(Path.Combine(this.Game, "Mods-v2", "a.zip"), ZipArchiveMode.Create))
            zip.CreateEntry("A/manifest.json");
        var run = this.Run(null, null, "--fjord-profile", "v2");
        // Exit code 1, because a bad archive makes the loader refuse to open saves.
        Assert.Equal(1, run.Code);
        Assert.Contains("Skipped A: its archived manifest is empty.", run.Output);
        Assert.Contains("refusing to open saves", run.Output);
    }

    [Fact]
    public void LegacySkipsBadModsAndListsContentPacks()
    {
        // Broken has invalid JSON and NoDll names a DLL that doesn't exist. Pack is a content
        // pack, and the blacklist lists the mod's id in lower case.
        string mods = Path.Combine(this.Game, "Mods");
        Directory.CreateDirectory(Path.Combine(mods, "Broken"));
        File.WriteAllText(Path.Combine(mods, "Broken", "manifest.json"), "{ nope");
        Directory.CreateDirectory(Path.Combine(mods, "NoDll"));
        File.WriteAllText(Path.Combine(mods, "NoDll", "manifest.json"), "{'Name':'NoDll','UniqueID':'n','EntryDll':'NoDll.dll'}");
        Directory.CreateDirectory(Path.Combine(mods, "Pack"));
        File.WriteAllText(Path.Combine(mods, "Pack", "manifest.json"), "{'Name':'Pack','Version':'2','ContentPackFor':{'UniqueID':'SimpleCropLabel'}}");
        File.WriteAllText(Path.Combine(this.Game, "blacklist.json"), "{'Blacklist':{'Blacklist':[{'Id':'simplecroplabel'}],'LooseFileBlacklist':[]}}");

        var run = this.Run("wait 1", null);
        Assert.Equal(0, run.Code);
        Assert.Contains("Skipped Broken: its archived manifest is invalid", run.Output);
        Assert.Contains("Skipped NoDll: its entry DLL 'NoDll.dll' wasn't found.", run.Output);
        Assert.Contains("Skipped Simple Crop Label: it's blacklisted.", run.Output);
        Assert.Contains("Found content pack Pack 2 for SimpleCropLabel.", run.Output);
        // All three code mods are skipped, and the content pack is not counted as a loaded mod.
        Assert.Contains("Loaded 0 mods.", run.Output);
    }

    [Fact]
    public void ConsoleCompletesRecallsAndAnswersCommands()
    {
        // On a terminal: "he", Tab, Enter, then Up, Enter.
        var run = this.Run("wait 240", "he\t\r\u001b[A\rhelp help\rnope\r");
        // Tab completes "he" to "help" and Up recalls that line, so "Commands: help" is printed
        // exactly twice; the count is the number of split pieces minus one. The "wait 240" move
        // keeps the game running while the keys are typed.
        Assert.Equal(2, run.Output.Split("Commands: help").Length - 1);
        Assert.Contains("Usage: help <cmd>", run.Output);
        Assert.Contains("Unknown command 'nope'", run.Output);
    }
}
