using StardewValley;

namespace StardewModdingAPI
{
    /// <summary>Provides information about the current game state.</summary>
    public static class Context
    {
        /// <summary>The screen ID of the current player, 0 for the main screen.</summary>
        public static int ScreenId => Game1.game1?.instanceIndex ?? 0;

        /// <summary>Whether a save is loaded and the world is playing.</summary>
        public static bool IsWorldReady => Game1.hasLoadedGame && Game1.gameMode == Game1.playingGameMode;

        /// <summary>Whether the current player is the main player (the host in multiplayer).</summary>
        public static bool IsMainPlayer => Game1.IsMasterGame;
    }
}
