/*
 * Exercises the loader's startup rules in this process: profile options and folder checks, mod
 * files served from ZIP archives, blacklist matching, command completion and permissions, startup
 * timings, and rerouting of game folders and sounds under the v2 profile. Each test gets its own
 * temporary folder with XDG_CONFIG_HOME inside it. Dispose resets the shared static state before
 * deleting that folder, and the tests run one at a time because they share that state.
 */
using System.IO.Compression;
using Microsoft.Xna.Framework.Audio;
using StardewModdingAPI;
using StardewModdingAPI.Framework;
using StardewModdingAPI.Framework.ModLoading;
using StardewModdingAPI.Toolkit.Framework.ModBlacklistData;
using StardewModdingAPI.Toolkit.Serialization;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests;

/// <summary>The rules that the loader's start rests on, run in this process.</summary>
public class LoaderRulesTests : IDisposable
{
    private readonly string Dir = Directory.CreateTempSubdirectory("loader").FullName;
    private readonly string Config;

    public LoaderRulesTests()
    {
        // The application data folder, where the profiles keep their data and saves.
        this.Config = Directory.CreateDirectory(Path.Combine(this.Dir, "config")).FullName;
        // On Unix, .NET takes ApplicationData from XDG_CONFIG_HOME, so the stubs' data and saves
        // folders land under Config.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", this.Config);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
        // ModFiles.Archives is static, so it is cleared here or the next test would see these
        // archives.
        ModFiles.Archives?.Dispose();
        ModFiles.Archives = null;
        // Initializing with no options resets the profile, so one test's v2 profile does not reach
        // the next.
        FjordProfile.Initialize(Array.Empty<string>(), this.Dir, null);
        Directory.Delete(this.Dir, true);
    }

    /// <summary>Write a ZIP in which each entry holds its own name.</summary>
    internal static void Zip(string path, params string[] entries)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        using ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create);
        foreach (string entry in entries)
        {
            using StreamWriter writer = new(zip.CreateEntry(entry).Open());
            // Each entry that is not a manifest holds its own name, so a read can be checked
            // against its path.
            writer.Write(entry.EndsWith("manifest.json") ? "{\"Name\":\"A\",\"UniqueID\":\"a\",\"EntryDll\":\"A.dll\"}" : entry);
        }
    }

    [Fact]
    public void ProfileOptionsAreRefusedUnlessSpelledOnceAndMatchingTheModsFolder()
    {
        // Refused in turn: a repeated option, the name=value form, --mods-path followed by another
        // option instead of a value, a mods path other than Mods-v2 under the v2 profile, and
        // --mods-path without --fjord-profile even when it names Mods-v2.
        foreach (string[] args in new[]
        {
            new[] { "--fjord-profile", "v2", "--fjord-profile", "v2" },
            new[] { "--fjord-profile=v2" },
            new[] { "--mods-path", "--fjord-exit-at-title" },
            new[] { "--fjord-profile", "v2", "--mods-path", "Mods" },
            new[] { "--mods-path", "./Mods-v2" },
            new[] { "--mods-path", "Mods-v2/" },
        })
            Assert.Throws<ArgumentException>(() => FjordProfile.Initialize(args, this.Dir, null));
        Assert.Throws<ArgumentException>(() => FjordProfile.Initialize(new[] { "--fjord-profile", "v2" }, this.Dir, "Other"));

        FjordProfile.Initialize(new[] { "--fjord-profile", "v2", "--mods-path", "Mods-v2/" }, this.Dir, "Mods-v2");
        Assert.True(FjordProfile.IsV2);
    }

    [Fact]
    public void LinkedProfileFoldersAreRefused()
    {
        Directory.CreateDirectory(Path.Combine(this.Dir, "real"));
        Directory.CreateSymbolicLink(Path.Combine(this.Dir, "Mods-v2"), Path.Combine(this.Dir, "real"));
        Assert.Throws<IOException>(() => FjordProfile.Initialize(new[] { "--fjord-profile", "v2" }, this.Dir, null));
    }

    [Fact]
    public void ArchivesServeTheirFilesAndRefuseUnsafePackages()
    {
        string mods = Path.Combine(this.Dir, "Mods-v2");
        Zip(Path.Combine(mods, "a.zip"), "A/manifest.json", "A/assets/x.txt");
        using (ArchiveFileSystem archives = new(mods))
        {
            ModFiles.Archives = archives;
            // The path is the one the file would have if a.zip were unpacked into the mods folder,
            // though no such file exists on disk.
            string file = Path.Combine(mods, "A", "assets", "x.txt");
            Assert.True(ModFiles.FileExists(file));
            Assert.Equal("A/assets/x.txt", ModFiles.ReadAllText(file));
            Assert.Equal(new[] { file }, ModFiles.EnumerateFiles(Path.Combine(mods, "A"), "*.txt", SearchOption.AllDirectories));
            Assert.False(ModFiles.FileExists(Path.Combine(mods, "A", "missing.txt")));
            ModFiles.Archives = null;
        }

        // Each package is refused: a DLL inside it, no manifest, a manifest one folder too deep, a
        // file outside the manifest's folder, or a file named con, which Windows reserves as a
        // device name.
        foreach (string[] entries in new[]
        {
            new[] { "B/manifest.json", "B/bin/x.dll" },
            new[] { "B/readme.txt" },
            new[] { "A/B/manifest.json" },
            new[] { "B/manifest.json", "C/x.txt" },
            new[] { "B/manifest.json", "B/con.txt" },
        })
        {
            Zip(Path.Combine(mods, "b.zip"), entries);
            Assert.Throws<InvalidDataException>(() => new ArchiveFileSystem(mods));
            File.Delete(Path.Combine(mods, "b.zip"));
        }
        Directory.CreateDirectory(Path.Combine(mods, "Loose"));
        Assert.Throws<InvalidDataException>(() => new ArchiveFileSystem(mods));
    }

    [Fact]
    public void BlacklistMatchesByIdHashNameAndExtension()
    {
        string mod = Path.Combine(this.Dir, "A");
        Directory.CreateDirectory(mod);
        File.WriteAllText(Path.Combine(mod, "A.dll"), "x");
        File.WriteAllText(Path.Combine(mod, "b.EXE"), "y");
        // The hash is given in upper case in the blacklist, so the match below shows that hashes
        // compare ignoring case.
        string md5OfX = "9dd4e461268c8034f5c8564e155c67a6";
        ModBlacklist blacklist = new JsonHelper().Deserialize<ModBlacklist>(
            "{'Blacklist':{'Blacklist':[{'Id':'other'},{'Id':'A','EntryDllHash':'" + md5OfX.ToUpperInvariant() + "'}],'LooseFileBlacklist':[{'Name':'c.exe','Extension':'.exe'},{'Extension':'.exe','Hash':'nope'},{'Extension':'.exe'}]}}")!;

        // Id a matches Id A, so ids ignore case too.
        Assert.Same(blacklist.Blacklist.Blacklist[1], ArchiveModScanner.CheckMod(blacklist, "a", Path.Combine(mod, "A.dll")));
        Assert.Null(ArchiveModScanner.CheckMod(blacklist, "a", Path.Combine(mod, "missing.dll")));
        Assert.Null(ArchiveModScanner.CheckMod(blacklist, "b", Path.Combine(mod, "A.dll")));
        // Only b.EXE is flagged: c.exe names another file, the second entry needs a hash that
        // differs, and the third matches any .exe regardless of case.
        var match = Assert.Single(ArchiveModScanner.CheckFiles(blacklist, mod));
        Assert.Equal(("b.EXE", blacklist.Blacklist.LooseFileBlacklist[2]), (Path.GetFileName(match.File), match.Entry));
    }

    [Fact]
    public void CommandCompletionPathsKeepOnlyTheLiteralUsagePrefix()
    {
        // Only wallet and 10 days survive: the backtick line repeats wallet, setup is another
        // word, NAME, <amount> and [x] end the literal part, and a bare set adds nothing.
        Command command = new(null!, "set", "Sets a value.\nUsage: set wallet <amount>\n- `set  Wallet`\nsetup x\nset NAME\nset 10 days [x]\nset", (_, _) => { });
        Assert.Equal(new[] { "wallet", "10 days" }, command.CompletionPaths);
    }

    [Fact]
    public void StartupTimingsMeasureEachNewGameAttempt()
    {
        double now = 0;
        List<string> emitted = new();
        // Trace: neither Playable call during attempt 1 emits anything. The second StartNewGame at
        // 5 reports attempt 1 replaced after 5 ms and starts attempt 2. CreatedSave at 7 gives 2
        // ms, once. Playable at 10 gives 5 ms, and Cancel changes nothing after it. TitleReady
        // gives 10 ms from zero, once.
        StartupTimingSession session = new(() => now, (metric, ms, attempt, _) => emitted.Add($"{metric}:{ms}:{attempt}"));
        session.Playable();
        session.StartNewGame(true);
        now = 5;
        session.Playable();
        session.StartNewGame(false);
        now = 7;
        session.CreatedSave();
        session.CreatedSave();
        now = 10;
        session.Playable();
        session.Cancel("ignored");
        session.TitleReady();
        session.TitleReady();
        Assert.Equal(new[] { "new_game_started:0:1", "new_game_replaced:5:1", "new_game_started:0:2", "new_save_created:2:2", "new_game_playable:5:2", "startup_title_ready:10:0" }, emitted);
    }

    [Fact]
    public void CommandsRunBeforeTheWorldIsReadyAndThenOnlyForTheMainPlayer()
    {
        // Before the world is ready, commands run for anyone; once it is ready, they run only for
        // the main player.
        Assert.True(CommandExecutionPolicy.CanExecute(false, false));
        Assert.False(CommandExecutionPolicy.CanExecute(true, false));
        Assert.True(CommandExecutionPolicy.CanExecute(true, true));
    }

    [Fact]
    public void V2GameFoldersAreRoutedIntoTheProfile()
    {
        FjordProfile.Initialize(new[] { "--fjord-profile", "v2" }, this.Dir, null);
        FjordProfileGamePaths.Apply();
        Assert.Throws<IOException>(() => StardewValley.Program.GetAppDataFolder("../StardewValley-v2x", false));
        // The game's own callers are rerouted too, even where the getter's patch is not reached.
        new HarmonyLib.Harmony("Tests").Unpatch(typeof(StardewValley.Program).GetMethod("GetAppDataFolder"), HarmonyLib.HarmonyPatchType.Prefix, "DalroVel.ProfileIsolation");
        // The stub builds a StardewValley folder, so the expected StardewValley-v2 shows that
        // Options' own call was redirected into the profile.
        Assert.Equal(Path.Combine(this.Config, "StardewValley-v2", "default_options"), StardewValley.Options.GetFilePathForDefaultOptions());
    }

    [Fact]
    public void V2SoundsAreReadFromTheirArchive()
    {
        string mods = Path.Combine(this.Dir, "Mods-v2");
        Directory.CreateDirectory(mods);
        FjordProfile.Initialize(new[] { "--fjord-profile", "v2" }, this.Dir, null);
        using (ZipArchive zip = ZipFile.Open(Path.Combine(mods, "a.zip"), ZipArchiveMode.Create))
        {
            zip.CreateEntryFromFile(Path.Combine(AppContext.BaseDirectory, "data", "tone.ogg"), "A/tone.ogg");
            zip.CreateEntry("A/manifest.json");
        }
        ModFiles.Archives = new ArchiveFileSystem(mods);
        ArchiveAudio.Apply();

        // This path exists only inside a.zip, so both reads succeed only through the redirection
        // that ArchiveAudio.Apply installs.
        string tone = Path.Combine(mods, "A", "tone.ogg");
        Assert.Equal(8000, new OggStreamSoundEffect(tone).SampleRate);
        Assert.NotEmpty(new OggStream(tone).ReadAll());
    }
}
