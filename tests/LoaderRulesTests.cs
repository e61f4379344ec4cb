using System.IO.Compression;
using Microsoft.Xna.Framework.Audio;
using Newtonsoft.Json.Linq;
using StardewModdingAPI;
using StardewModdingAPI.Framework;
using StardewModdingAPI.Framework.ModLoading;
using StardewModdingAPI.Framework.Utilities;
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
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", this.Config);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
        ModFiles.Archives?.Dispose();
        ModFiles.Archives = null;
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
            writer.Write(entry.EndsWith("manifest.json") ? "{\"Name\":\"A\",\"UniqueID\":\"a\",\"EntryDll\":\"A.dll\"}" : entry);
        }
    }

    [Fact]
    public void ProfileOptionsAreRefusedUnlessSpelledOnceAndMatchingTheModsFolder()
    {
        foreach (string[] args in new[]
        {
            new[] { "--fjord-profile", "v2", "--fjord-profile", "v2" },
            new[] { "--fjord-profile=v2" },
            new[] { "--fjord-profile", "--mods-path" },
            new[] { "--fjord-profile", "v2", "--mods-path", "Mods" },
            new[] { "--mods-path", "./Mods-v2" },
        })
            Assert.Throws<ArgumentException>(() => FjordProfile.Initialize(args, this.Dir, null));
        Assert.Throws<ArgumentException>(() => FjordProfile.Initialize(new[] { "--fjord-profile", "v2" }, this.Dir, "Other"));

        FjordProfile.Initialize(new[] { "--fjord-profile", "v2" }, this.Dir, "Mods-v2");
        Assert.True(FjordProfile.IsV2);
        Assert.Throws<InvalidOperationException>(() => FjordProfile.AssertModsInitialized(new[] { "A" }));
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
            string file = Path.Combine(mods, "A", "assets", "x.txt");
            Assert.True(ModFiles.FileExists(file));
            Assert.Equal("A/assets/x.txt", ModFiles.ReadAllText(file));
            Assert.Equal(new[] { file }, ModFiles.EnumerateFiles(Path.Combine(mods, "A"), "*.txt", SearchOption.AllDirectories));
            Assert.False(ModFiles.FileExists(Path.Combine(mods, "A", "missing.txt")));
            ModFiles.Archives = null;
        }

        foreach (string[] entries in new[]
        {
            new[] { "B/manifest.json", "B/bin/x.dll" },
            new[] { "B/readme.txt" },
            new[] { "A/manifest.json" },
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
        string md5OfX = "9dd4e461268c8034f5c8564e155c67a6";
        ModBlacklist blacklist = new JsonHelper().Deserialize<ModBlacklist>(
            "{'Blacklist':{'Blacklist':[{'Id':'other'},{'Id':'A','EntryDllHash':'" + md5OfX.ToUpperInvariant() + "'}],'LooseFileBlacklist':[{'Extension':'.exe','Hash':'nope'},{'Extension':'.exe'}]}}")!;

        Assert.Same(blacklist.Blacklist.Blacklist[1], ArchiveModScanner.CheckMod(blacklist, "a", Path.Combine(mod, "A.dll")));
        Assert.Null(ArchiveModScanner.CheckMod(blacklist, "a", Path.Combine(mod, "missing.dll")));
        Assert.Null(ArchiveModScanner.CheckMod(blacklist, "b", Path.Combine(mod, "A.dll")));
        var match = Assert.Single(ArchiveModScanner.CheckFiles(blacklist, mod));
        Assert.Equal(("b.EXE", blacklist.Blacklist.LooseFileBlacklist[1]), (Path.GetFileName(match.File), match.Entry));
    }

    [Fact]
    public void CommandCompletionPathsKeepOnlyTheLiteralUsagePrefix()
    {
        Command command = new(null!, "set", "Sets a value.\nUsage: set wallet <amount>\n- `set  Wallet`\nsetup x\nset NAME\nset 10 days [x]\nset", (_, _) => { });
        Assert.Equal(new[] { "wallet", "10 days" }, command.CompletionPaths);
    }

    [Fact]
    public void JsonIsRewrittenOnlyWhenItsValueChanges()
    {
        string path = Path.Combine(this.Dir, "c.json");
        File.WriteAllText(path, "{ \"B\": [1.0], \"A\": \"x\" }");
        JsonHelper json = new();
        Assert.False(JsonFileWriteGuard.WriteIfChanged(json, path, new { A = "x", B = new[] { 1 } }));
        Assert.True(JsonFileWriteGuard.WriteIfChanged(json, path, new { A = "X", B = new[] { 1 } }));
        Assert.Equal("X", (string?)JObject.Parse(File.ReadAllText(path))["A"]);
        File.WriteAllText(path, "{ broken");
        Assert.True(JsonFileWriteGuard.WriteIfChanged(json, path, new { A = "x" }));
    }

    [Fact]
    public void TickCacheKeepsValuesForOneTickOnly()
    {
        TickCacheDictionary<string> cache = new();
        int calls = 0;
        Assert.Equal(1, cache.GetOrSet("k", () => ++calls));
        Assert.Equal(1, cache.GetOrSet("k", () => ++calls));
        Assert.Throws<InvalidCastException>(() => cache.GetOrSet<string>("k", () => "s"));
        typeof(SCore).GetProperty(nameof(SCore.ProcessTicksElapsed), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)!.SetValue(null, SCore.ProcessTicksElapsed + 1);
        Assert.Equal(2, cache.GetOrSet("k", () => ++calls));
    }

    [Fact]
    public void ModDataOverlaysAndHidesPackageFiles()
    {
        Assert.Null(ModFileStorage.Create(this.Dir, false, Path.Combine(this.Dir, "Mods-v2", "A")));
        Assert.Null(ModFileStorage.Create(this.Dir, true, Path.Combine(this.Dir, "Mods-v2x", "A")));
        string package = Path.Combine(this.Dir, "Mods-v2", "A");
        Directory.CreateDirectory(package);
        File.WriteAllText(Path.Combine(package, "config.json"), "shipped");
        ModFileStorage storage = ModFileStorage.Create(this.Dir, true, package)!;

        Assert.Equal(Path.Combine(package, "config.json"), storage.ReadPath("config.json"));
        storage.Write("config.json", "mine");
        Assert.Equal("mine", File.ReadAllText(storage.ReadPath("config.json")!));
        storage.Write("config.json", null);
        Assert.Null(storage.ReadPath("config.json"));
        Assert.Throws<ArgumentException>(() => storage.ReadPath("../x"));
        Assert.Throws<ArgumentException>(() => storage.ReadPath("NUL.json"));
    }

    [Fact]
    public void StartupTimingsMeasureEachNewGameAttempt()
    {
        double now = 0;
        List<string> emitted = new();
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
        Assert.True(CommandExecutionPolicy.CanExecute(false, false));
        Assert.False(CommandExecutionPolicy.CanExecute(true, false));
    }

    [Fact]
    public void V2GameFoldersAreRoutedIntoTheProfile()
    {
        FjordProfile.Initialize(new[] { "--fjord-profile", "v2" }, this.Dir, null);
        FjordProfileGamePaths.Apply();
        Assert.Equal(Path.Combine(this.Config, "StardewValley-v2", "default_options"), StardewValley.Options.GetFilePathForDefaultOptions());
        Assert.Equal(Path.Combine(this.Config, "StardewValley", "Saves"), StardewValley.Program.GetSavesFolder());
        Assert.Throws<IOException>(() => StardewValley.Program.GetAppDataFolder("../StardewValley-v2x", false));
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

        string tone = Path.Combine(mods, "A", "tone.ogg");
        Assert.Equal(8000, new OggStreamSoundEffect(tone).SampleRate);
        Assert.NotEmpty(new OggStream(tone).ReadAll());
    }
}
