using System.Diagnostics;
using StardewModdingAPI.Framework;

namespace StardewModdingAPI
{
    /// <summary>The main entry point for the mod loader.</summary>
    internal static class Program
    {
        /*********
        ** Accessors
        *********/
        /// <summary>The <see cref="Stopwatch"/> timestamp when the program started.</summary>
        internal static long StartupTimestamp { get; private set; }


        /*********
        ** Public methods
        *********/
        /// <summary>The main entry point: read the launch profile, then load the mods and run the game.</summary>
        /// <param name="args">The command-line arguments.</param>
        public static int Main(string[] args)
        {
            StartupTimestamp = Stopwatch.GetTimestamp();
            string gamePath = Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);
            try
            {
                FjordProfile.Initialize(args, gamePath, Environment.GetEnvironmentVariable("SMAPI_MODS_PATH"));
                FjordProfile.RecoverSmapiConfig(gamePath);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
            Console.WriteLine(FjordProfile.Describe(gamePath));
            return new SCore(gamePath, args).Run();
        }

        /// <summary>Print how long the program took to reach a startup phase.</summary>
        /// <param name="phase">The phase name.</param>
        internal static void BenchmarkPhase(string phase)
        {
            Console.WriteLine($"[benchmark] {phase}: {(Stopwatch.GetTimestamp() - StartupTimestamp) * 1000.0 / Stopwatch.Frequency:0.###} ms");
        }
    }
}
