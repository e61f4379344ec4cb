/*
 * Measures how long the game takes to reach an interactive title screen, and how long a new game
 * takes from character creation to a playable state. Each measurement is logged as a JSON line
 * tagged [TF_PERF]. The static StartupTimings class installs a Harmony prefix on the title menu's
 * new-character method and also receives outside calls to CreatedSave, Cancel and Rendered. It
 * forwards all of these to one StartupTimingSession, which holds the state for each attempt.
 * Install must run first, because every other entry point does nothing while the session is null,
 * and any exception in a hook clears the session for the rest of the process.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using HarmonyLib;
using StardewValley;
using StardewValley.Menus;

namespace StardewModdingAPI.Framework
{
    internal static class StartupTimings
    {
        /// <summary>
        /// One id per process, formatted as 32 hex digits with no hyphens, so every log line from a
        /// single run shares it.
        /// </summary>
        private static readonly string RunId = Guid.NewGuid().ToString("N");

        private static StartupTimingSession? Session;
        private static Func<TitleMenu, bool>? CanUseTitle;
        private static IMonitor? Monitor;

        internal static void Install(IMonitor monitor, Action? exitAtTitle = null)
        {
            Monitor = monitor;
            try
            {
                // The private ShouldAllowInteraction method is bound once as a delegate so
                // Rendered can call it every frame without reflection; if binding fails, the catch
                // leaves the session null and timing stays off.
                CanUseTitle = AccessTools.Method(typeof(TitleMenu), "ShouldAllowInteraction").CreateDelegate<Func<TitleMenu, bool>>();
                var harmony = new Harmony("DalroVel.SMAPI.StartupTimings");
                // Priority.Last orders this prefix after prefixes with higher priority, and
                // because it returns void it never skips the original method.
                harmony.Patch(
                    original: AccessTools.Method(typeof(TitleMenu), nameof(TitleMenu.createdNewCharacter), new[] { typeof(bool) }),
                    prefix: new HarmonyMethod(typeof(StartupTimings), nameof(BeforeNewCharacter)) { priority = Priority.Last }
                );
                // Converts stopwatch ticks since Program.StartupTimestamp into milliseconds; for
                // example, 5,000,000 ticks at a Frequency of 10,000,000 gives 500 ms.
                double ClockMs() => (Stopwatch.GetTimestamp() - Program.StartupTimestamp) * 1000.0 / Stopwatch.Frequency;
                // Each emitted metric becomes one Info log line, with ms rounded to three
                // decimals; skipIntro is null for the title metric.
                Session = new StartupTimingSession(
                    now: ClockMs,
                    emit: (metric, milliseconds, attempt, skipIntro) => monitor.Log(
                        "[TF_PERF] " + Newtonsoft.Json.JsonConvert.SerializeObject(new
                        {
                            schema = 1,
                            run = RunId,
                            profile = FjordProfile.IsV2 ? "v2" : "v1",
                            build = "4.5.2-tfff.208",
                            game = Game1.version,
                            os = RuntimeInformation.OSDescription,
                            arch = RuntimeInformation.ProcessArchitecture.ToString(),
                            metric,
                            ms = Math.Round(milliseconds, 3),
                            attempt,
                            skipIntro
                        }),
                        LogLevel.Info
                    ),
                    onTitleReady: exitAtTitle == null ? null : () =>
                    {
                        // This runs only when an exit callback was passed; without one,
                        // onTitleReady is null and reaching the title only logs the metric.
                        Program.BenchmarkPhase("title_ready");
                        monitor.Log("Title benchmark complete; requesting normal game shutdown (--fjord-exit-at-title).", LogLevel.Info);
                        exitAtTitle();
                    }
                );
                if (exitAtTitle != null)
                    monitor.Log("Title benchmark enabled: exit after the first interactive title frame.", LogLevel.Info);
            }
            catch (Exception ex)
            {
                // Resetting to null keeps every later hook inert even if the session had already
                // been assigned before the failure.
                Session = null;
                monitor.Log("Startup timing unavailable; gameplay is unaffected: " + ex.Message, LogLevel.Warn);
            }
        }

        private static void BeforeNewCharacter(bool skipIntro)
        {
            try
            {
                // Only screen 0 is timed, so split-screen players never start or replace attempts.
                if (Context.ScreenId == 0)
                    Session?.StartNewGame(skipIntro);
            }
            catch (Exception ex)
            {
                Disable(ex);
            }
        }

        internal static void CreatedSave()
        {
            try
            {
                // Requiring playingGameMode keeps save events outside normal play from counting.
                if (Context.ScreenId == 0 && Game1.gameMode == Game1.playingGameMode)
                    Session?.CreatedSave();
            }
            catch (Exception ex)
            {
                Disable(ex);
            }
        }

        internal static void Cancel(string reason)
        {
            try
            {
                Session?.Cancel(reason);
            }
            catch (Exception ex)
            {
                Disable(ex);
            }
        }

        internal static void Rendered()
        {
            // Cheap early exit each frame: once the title is recorded and no attempt is pending,
            // nothing more is checked.
            if (Session == null || Context.ScreenId != 0 || (!Session.NeedsTitle && !Session.IsPending))
                return;

            try
            {
                // All of these must hold in the same frame: no submenu, title in place, at least
                // four buttons showing, logo and white fades finished, and the game allowing
                // interaction.
                if (Session.NeedsTitle
                    && Game1.activeClickableMenu is TitleMenu titleMenu
                    && TitleMenu.subMenu == null
                    && titleMenu.titleInPosition
                    && titleMenu.buttonsToShow >= 4
                    && titleMenu.logoFadeTimer <= 0
                    && titleMenu.fadeFromWhiteTimer <= 0
                    && CanUseTitle!(titleMenu))
                    Session.TitleReady();

                if (!Session.IsPending)
                    return;

                // Game mode 9 closes the pending attempt with a cancel record instead of a
                // playable one.
                if (Game1.gameMode == 9)
                    Session.Cancel("new_game_failed_mode9");
                else if (Context.IsWorldReady
                    && Game1.gameMode == Game1.playingGameMode
                    && Game1.currentLocation != null
                    && Game1.player?.CanMove == true
                    && !Game1.freezeControls
                    && Game1.eventUp == false
                    && Game1.dialogueUp == false
                    && Game1.activeClickableMenu == null
                    && !Game1.fadeToBlack
                    && !Game1.globalFade
                    && Game1.fadeToBlackAlpha <= 0f)
                    Session.Playable();
            }
            catch (Exception ex)
            {
                Disable(ex);
            }
        }

        /// <summary>
        /// Logging failures are swallowed too, so an error here can't reach the game loop.
        /// </summary>
        private static void Disable(Exception ex)
        {
            Session = null;
            try { Monitor?.Log("Startup timing stopped; gameplay is unaffected: " + ex.Message, LogLevel.Warn); }
            catch { }
        }
    }

    /// <summary>
    /// Records one title-ready metric and a series of new-game attempts; a non-null NewGameStart
    /// means an attempt is pending, and Attempt counts every start.
    /// </summary>
    internal sealed class StartupTimingSession
    {
        private readonly Func<double> Now;
        private readonly Action<string, double, int, bool?> Emit;
        private readonly Action? OnTitleReady;
        private bool TitleRecorded;
        private double? NewGameStart;
        private bool SaveCreated;
        private bool SkipIntro;
        private int Attempt;

        public bool IsPending
        {
            get
            {
                return this.NewGameStart != null;
            }
        }

        public bool NeedsTitle
        {
            get
            {
                return !this.TitleRecorded;
            }
        }

        public StartupTimingSession(Func<double> now, Action<string, double, int, bool?> emit, Action? onTitleReady = null)
        {
            this.Now = now;
            this.Emit = emit;
            this.OnTitleReady = onTitleReady;
        }

        /// <summary>
        /// Fires at most once, using time since process startup rather than time since an attempt
        /// began.
        /// </summary>
        public void TitleReady()
        {
            if (this.TitleRecorded)
                return;

            this.TitleRecorded = true;
            this.Emit("startup_title_ready", this.Now(), 0, null);
            this.OnTitleReady?.Invoke();
        }

        public void StartNewGame(bool skipIntro)
        {
            // If an attempt is still pending, new_game_replaced is emitted with its elapsed time
            // first, so an attempt is never left open.
            this.Cancel("new_game_replaced");
            this.NewGameStart = this.Now();
            this.SaveCreated = false;
            this.SkipIntro = skipIntro;
            ++this.Attempt;
            // The start record has ms 0 and the new attempt number; for example, the second start
            // emits attempt 2.
            this.Emit("new_game_started", 0, this.Attempt, skipIntro);
        }

        public void CreatedSave()
        {
            // Only the first save of each attempt is recorded.
            if (!this.IsPending || this.SaveCreated)
                return;

            this.SaveCreated = true;
            this.Record("new_save_created");
        }

        public void Playable()
        {
            // A playable frame before the save is ignored, and the attempt stays pending.
            if (!this.IsPending || !this.SaveCreated)
                return;

            this.Record("new_game_playable");
            // Clearing the start ends the attempt, so later playable frames record nothing.
            this.NewGameStart = null;
        }

        public void Cancel(string reason)
        {
            // Cancelling with no pending attempt emits nothing.
            if (!this.IsPending)
                return;

            this.Record(reason);
            this.NewGameStart = null;
        }

        /// <summary>
        /// Elapsed time since the attempt began; for example, a start at 1200.0 ms and a current
        /// time of 4550.5 ms gives 3350.5. Every caller checks IsPending first, so NewGameStart has
        /// a value here.
        /// </summary>
        private void Record(string name)
        {
            this.Emit(name, this.Now() - this.NewGameStart!.Value, this.Attempt, this.SkipIntro);
        }
    }

}
