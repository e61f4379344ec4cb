/*
 * Chooses a launch profile from the command line and, under the v2 profile, keeps mods, SMAPI
 * settings, mod data, backups and game data in their own folders. Id starts as "legacy" and only
 * Initialize changes it, so every IsV2 check before Initialize acts as legacy. Initialize checks
 * the profile and mod-path arguments and rejects links along the v2 folders.
 * FjordProfileGamePaths.Apply then replaces the game's data-folder and save-folder methods and
 * rewrites their call sites. It finishes by checking that the game and SMAPI resolve the same
 * saves folder.
 */
using System.Text.Json;
using StardewValley;

namespace StardewModdingAPI.Framework;

/// <summary>Fixed launch settings for the stock-v2 install profile.</summary>
internal static class FjordProfile
{
    /// <summary>
    /// Only Initialize sets this, and it accepts only "legacy" or "v2".
    /// </summary>
    public static string Id { get; private set; } = "legacy";

    public static bool IsV2 => Id == "v2";

    /// <summary>
    /// Folder name under app data, used by Initialize's link check and by Describe's ConfigFiles
    /// entry.
    /// </summary>
    public static string DataDirectoryName => IsV2 ? "StardewValley-v2" : "StardewValley";

    /// <summary>
    /// Moves a v2 SMAPI-config.json from Mods-v2 to ConfigFiles-v2, and does nothing under legacy
    /// or when no stale file exists.
    /// </summary>
    public static void RecoverSmapiConfig(string gamePath)
    {
        if (!IsV2)
            return;
        string stale = Path.Combine(gamePath, "Mods-v2", "SMAPI-config.json");
        string target = Path.Combine(gamePath, "ConfigFiles-v2", "SMAPI-config.json");
        // Both paths are checked for links before any existence test, so the move never runs
        // through a linked folder.
        AssertNoLinks(stale, gamePath);
        AssertNoLinks(target, gamePath);
        if (!File.Exists(stale))
            return;
        // With both files present it throws before touching either one, so neither copy is lost.
        if (File.Exists(target))
            throw new IOException("Both Mods-v2/SMAPI-config.json and ConfigFiles-v2/SMAPI-config.json exist. Preserve and reconcile them outside Mods-v2 before launching; neither was overwritten.");
        // File.Move does not create the destination folder, so ConfigFiles-v2 is created first
        // when it is absent.
        Directory.CreateDirectory(Path.GetDirectoryName(target)!);
        File.Move(stale, target);
        Console.WriteLine("Moved pre-.200 SMAPI settings from Mods-v2 to ConfigFiles-v2; legacy settings were not changed.");
    }

    /// <summary>Require every discovered v2 mod to have been loaded before a save can start.</summary>
    /// <param name="failedMods">The mods that resolver/loading reported as failed.</param>
    public static void AssertModsInitialized(string[] failedMods)
    {
        // Legacy launches ignore failures; under v2, failures ["A", "B"] throw with "Failed mods:
        // A, B".
        if (IsV2 && failedMods.Length > 0)
            throw new InvalidOperationException("The v2 pack could not initialize completely; refusing to open saves. Repair the errors above and retry. Failed mods: " + string.Join(", ", failedMods));
    }

    /// <summary>
    /// Sets Id, then checks that mod paths agree with the profile. Under v2 it also rejects a saves
    /// override and checks each profile folder for links.
    /// </summary>
    public static void Initialize(string[] args, string gamePath, string? environmentModsPath)
    {
        string[] profiles = Values(args, "--fjord-profile");
        // Values are case-sensitive: "V2" or two --fjord-profile arguments throw, and no argument
        // means legacy.
        if (profiles.Length > 1 || profiles.Any(p => p != "legacy" && p != "v2"))
            throw new ArgumentException("Use one --fjord-profile legacy or --fjord-profile v2 argument.");
        Id = profiles.SingleOrDefault() ?? "legacy";

        // Only the v2 profile may select Mods-v2, and it may select nothing else.
        string[] mods = Values(args, "--mods-path");
        // GetFullPath of this combination has no trailing separator, which is why each requested
        // path is trimmed before comparing.
        string expectedMods = Path.GetFullPath(Path.Combine(gamePath, "Mods-v2"));
        // The environment path is checked by the same rule as the command-line values; a null or
        // blank entry is skipped. Relative values resolve against gamePath, so "Mods-v2",
        // "./Mods-v2" and "Mods-v2/" all count as the v2 store.
        foreach (string requested in mods.Append(environmentModsPath ?? "").Where(p => !string.IsNullOrWhiteSpace(p)))
        {
            // A rooted request replaces gamePath in Path.Combine, so absolute paths are compared
            // too. For example, "--mods-path Mods" under v2 throws, and "--mods-path Mods-v2"
            // under legacy throws. Case is ignored on Windows and macOS.
            bool isV2Store = string.Equals(Path.TrimEndingDirectorySeparator(Path.GetFullPath(Path.Combine(gamePath, requested))), expectedMods, OperatingSystem.IsWindows() || OperatingSystem.IsMacOS() ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            if (IsV2 != isV2Store)
                throw new ArgumentException("The v2 profile requires Mods-v2; legacy/custom mod paths cannot select Mods-v2.");
        }
        // Both "--saves-path X" and "--saves-path=X" are caught here.
        if (IsV2 && args.Any(a => a == "--saves-path" || a.StartsWith("--saves-path=", StringComparison.Ordinal)))
            throw new ArgumentException("The v2 save path is profile-owned and cannot be overridden.");

        if (!IsV2)
            return;
        // Folders under the game are checked up to gamePath; folders under app data are checked up
        // to the app-data folder.
        AssertNoLinks(Path.Combine(gamePath, "Mods-v2"), gamePath);
        AssertNoLinks(Path.Combine(gamePath, "ConfigFiles-v2"), gamePath);
        AssertNoLinks(Path.Combine(gamePath, "ModData-v2"), gamePath);
        AssertNoLinks(Path.Combine(gamePath, "save-backups-v2"), gamePath);
        string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        AssertNoLinks(Path.Combine(appData, DataDirectoryName), appData);
        AssertNoLinks(Path.Combine(appData, "StardewValley", "Saves"), appData);
    }

    /// <summary>
    /// Gathers each value that follows option as a separate argument. For example, ["--mods-path",
    /// "Mods-v2", "--x"] gives ["Mods-v2"]. The "option=value" form and a missing, blank or
    /// "--"-prefixed value all throw.
    /// </summary>
    private static string[] Values(string[] args, string option)
    {
        List<string> values = new();
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i].StartsWith(option + "=", StringComparison.Ordinal))
                throw new ArgumentException("Use " + option + " followed by a separate value.");
            if (args[i] != option)
                continue;
            // The prefix ++ moves past the value, so it is not read again as an option.
            if (++i == args.Length || string.IsNullOrWhiteSpace(args[i]) || args[i].StartsWith("--", StringComparison.Ordinal))
                throw new ArgumentException("Missing value for " + option + ".");
            values.Add(args[i]);
        }
        return values.ToArray();
    }

    /// <summary>
    /// Walks from path up through its parents and stops at trustedParent, which is itself not
    /// checked. If path is not under trustedParent, the walk continues to the root. Entries that do
    /// not exist pass.
    /// </summary>
    public static void AssertNoLinks(string path, string trustedParent)
    {
        // A symlink or reparse point might replace the expected, empty, absent, or real profile
        // directory between resolution and use; reject it before SMAPI can infer the other profile.
        string full = Path.GetFullPath(trustedParent);
        for (DirectoryInfo? item = new DirectoryInfo(Path.GetFullPath(path)); item != null; item = item.Parent)
        {
            // Case is ignored only on Windows here, unlike the Windows-or-macOS rule in
            // Initialize.
            if (string.Equals(item.FullName, full, OperatingSystem.IsWindows() ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                return;
            if (item.LinkTarget != null || (item.Exists && (item.Attributes & FileAttributes.ReparsePoint) != 0))
                throw new IOException("Profile path cannot contain a symbolic link or reparse point: " + item.FullName);
        }
    }

    /// <summary>
    /// Reports the active layout as JSON. Mode is "zip" under v2 and "directory" otherwise, and
    /// ModData is null under legacy.
    /// </summary>
    public static string Describe(string gamePath) =>
        JsonSerializer.Serialize(new
        {
            Version = 1,
            Profile = Id,
            Mode = IsV2 ? "zip" : "directory",
            Mods = Path.Combine(gamePath, IsV2 ? "Mods-v2" : "Mods"),
            ConfigFiles = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), DataDirectoryName),
            Saves = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "StardewValley", "Saves"),
            SmapiConfig = Path.Combine(gamePath, IsV2 ? "ConfigFiles-v2" : "ConfigFiles"),
            ModData = IsV2 ? Path.Combine(gamePath, "ModData-v2") : null,
            UpdateEndpoint = IsV2 ? "https://updates.example/v2/" : "https://updates.example/"
        });
}

/// <summary>Route the game's own setting, save, screenshot, and diagnostic paths through the selected profile.</summary>
internal static class FjordProfileGamePaths
{
    /// <summary>
    /// Does nothing under legacy. Under v2 it replaces the two (string, bool) data-folder methods
    /// and the parameterless saves method, rewrites their callers, and then checks the result. A
    /// missing method throws NotSupportedException.
    /// </summary>
    public static void Apply()
    {
        if (!FjordProfile.IsV2)
            return;
        var harmony = new HarmonyLib.Harmony("DalroVel.ProfileIsolation");
        foreach (string name in new[] { "GetAppDataFolder", "GetLocalAppDataFolder" })
        {
            var original = typeof(StardewValley.Program).GetMethod(name, new[] { typeof(string), typeof(bool) })
                ?? throw new NotSupportedException("This game version has no supported " + name + " profile boundary.");
            harmony.Patch(original, prefix: new(typeof(FjordProfileGamePaths), nameof(GetDataFolder)));
        }
        var savesMethod = typeof(StardewValley.Program).GetMethod(nameof(StardewValley.Program.GetSavesFolder), Type.EmptyTypes)
            ?? throw new NotSupportedException("This game version has no supported save-folder profile boundary.");
        harmony.Patch(savesMethod, prefix: new(typeof(FjordProfileGamePaths), nameof(GetSavesFolder)));
        PatchGameConsumers(harmony);
        VerifyGamePaths();
    }

    /// <summary>
    /// Routes the game's save-folder query into the same boundary as a "Saves" subfolder that is
    /// created when missing.
    /// </summary>
    private static bool GetSavesFolder(ref string __result) => GetDataFolder("Saves", true, ref __result);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void VerifyGamePaths()
    {
        string path = Path.GetFullPath(StardewModdingAPI.Constants.SavesPath);
        // This call goes through the patched method, so a mismatch means the patch did not take
        // effect.
        if (!string.Equals(Path.GetFullPath(StardewValley.Program.GetSavesFolder()), path, StringComparison.Ordinal))
            throw new IOException("Game and SMAPI save paths disagree; refusing to launch v2.");
    }

    // Patched stock methods. Do not rename or duplicate this guard.
    private static bool GetDataFolder(string? __0, bool __1, ref string __result)
    {
        // The game's three data-folder functions delegate to this boundary.
        __result = ResolveDataFolder(__0, __1);
        // Returning false makes Harmony skip the game's own method, so only __result reaches the
        // caller; __0 and __1 are Harmony's names for the first and second arguments.
        return false;
    }

    /// <summary>
    /// For each entry, every method is scanned when the name is null; otherwise only methods with
    /// that name are scanned, including those in nested types. A type that yields no patched method
    /// throws, so a changed game version stops the launch.
    /// </summary>
    private static void PatchGameConsumers(HarmonyLib.Harmony harmony)
    {
        // Consumers are identified by stock IL, not by assembly size or hard-coded method order.
        (Type Type, string? Method)[] consumers =
        {
            (typeof(StardewValley.SaveGame), null),
            (typeof(StardewValley.Program), null),
            (typeof(StardewValley.StartupPreferences), null),
            (typeof(StardewValley.Menus.LoadGameMenu), null),
            (typeof(StardewValley.Options), nameof(StardewValley.Options.GetFilePathForDefaultOptions)),
            (typeof(StardewValley.Game1), nameof(StardewValley.Game1.GetScreenshotFolder)),
            (typeof(StardewValley.NetLogger), nameof(StardewValley.NetLogger.Dump)),
            (typeof(StardewValley.DebugCommands).GetNestedType("DefaultHandlers", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)!, "ExportShops")
        };
        foreach (var (type, name) in consumers)
        {
            int patched = 0;
            foreach (var method in GetMethods(type).Where(method => name is null || method.Name == name))
            {
                // Generic definitions and methods without a body have no IL to read or rewrite.
                if (method.ContainsGenericParameters || method.GetMethodBody() is null)
                    continue;
                bool usesPath = HarmonyLib.PatchProcessor.GetOriginalInstructions(method).Any(IsPathCall);
                if (!usesPath)
                    continue;
                harmony.Patch(method, transpiler: new(typeof(FjordProfileGamePaths), nameof(UseProfilePaths)));
                patched++;
            }
            if (patched == 0)
                throw new NotSupportedException("No supported profile path consumers found in " + type.FullName + ".");
        }
    }

    /// <summary>
    /// Also returns methods of nested types at any depth, so code held in nested types of a listed
    /// type is scanned.
    /// </summary>
    private static IEnumerable<System.Reflection.MethodInfo> GetMethods(Type type) =>
        type.GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static)
            .Concat(type.GetNestedTypes(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static).SelectMany(GetMethods));

    /// <summary>
    /// Matches only direct call instructions to one of the three Program methods, by name, so every
    /// overload with those names matches.
    /// </summary>
    private static bool IsPathCall(HarmonyLib.CodeInstruction instruction) =>
        instruction.opcode == System.Reflection.Emit.OpCodes.Call
        && instruction.operand is System.Reflection.MethodInfo { DeclaringType: not null } method
        && method.DeclaringType == typeof(StardewValley.Program)
        && method.Name is "GetSavesFolder" or "GetAppDataFolder" or "GetLocalAppDataFolder";

    /// <summary>
    /// Swaps only the call target and keeps every other instruction as it is. The replacement must
    /// take the same arguments as the call it replaces: GetSavesFolder takes none, and the other
    /// two take (string, bool).
    /// </summary>
    private static System.Collections.Generic.IEnumerable<HarmonyLib.CodeInstruction> UseProfilePaths(System.Collections.Generic.IEnumerable<HarmonyLib.CodeInstruction> instructions)
    {
        foreach (var instruction in instructions)
        {
            if (IsPathCall(instruction))
            {
                string helper = ((System.Reflection.MethodInfo)instruction.operand).Name == nameof(StardewValley.Program.GetSavesFolder)
                    ? nameof(ResolveSavesFolder)
                    : nameof(ResolveDataFolder);
                instruction.operand = HarmonyLib.AccessTools.Method(typeof(FjordProfileGamePaths), helper);
            }
            yield return instruction;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static string ResolveSavesFolder() => ResolveDataFolder("Saves", true);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static string ResolveDataFolder(string? subfolder, bool createIfMissing)
    {
        // Saves go to SMAPI's saves path, not to a folder under the data path, and links are
        // checked up to the app-data folder.
        if (string.Equals(subfolder, "Saves", StringComparison.Ordinal))
        {
            // SMAPI intentionally hijacks saves separately from the host data folder.
            string savesPath = Path.GetFullPath(StardewModdingAPI.Constants.SavesPath);
            FjordProfile.AssertNoLinks(savesPath, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            if (createIfMissing)
                Directory.CreateDirectory(savesPath);
            return savesPath;
        }

        string parent = StardewModdingAPI.Constants.DataPath;
        // A null subfolder returns the data path itself.
        string path = Path.GetFullPath(subfolder is null ? parent : Path.Combine(parent, subfolder));
        // A subfolder such as "../Other" resolves outside the data path and throws.
        if (path != parent && !path.StartsWith(parent + Path.DirectorySeparatorChar, StringComparison.Ordinal))
            throw new IOException("An app-data path attempted to escape the v2 profile.");
        // The check stops at the data path's parent, so the data folder itself is also checked for
        // links.
        FjordProfile.AssertNoLinks(path, Path.GetDirectoryName(parent)!);
        if (createIfMissing)
            Directory.CreateDirectory(path);
        return path;
    }
}
