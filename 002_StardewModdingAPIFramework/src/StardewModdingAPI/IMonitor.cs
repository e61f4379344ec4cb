namespace StardewModdingAPI
{
    /// <summary>The log severity levels.</summary>
    public enum LogLevel
    {
        /// <summary>Information the player should see.</summary>
        Info,

        /// <summary>A problem the player should know about.</summary>
        Warn,

        /// <summary>A failure.</summary>
        Error
    }

    /// <summary>Writes messages to the log.</summary>
    public interface IMonitor
    {
        /// <summary>Log a message.</summary>
        /// <param name="message">The message to log.</param>
        /// <param name="level">The log severity level.</param>
        void Log(string message, LogLevel level);
    }
}
