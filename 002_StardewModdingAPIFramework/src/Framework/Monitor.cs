namespace StardewModdingAPI.Framework
{
    /// <summary>Writes log messages to the console, prefixed with the time, level and source.</summary>
    internal class Monitor : IMonitor
    {
        /// <summary>The name of the module which logs messages through this instance.</summary>
        private readonly string Source;

        /// <summary>Construct an instance.</summary>
        /// <param name="source">The name of the module which logs messages through this instance.</param>
        public Monitor(string source)
        {
            this.Source = source;
        }

        /// <inheritdoc />
        public void Log(string message, LogLevel level)
        {
            Console.WriteLine($"[{DateTime.Now:HH:mm:ss} {level.ToString().ToUpperInvariant()} {this.Source}] {message}");
        }
    }
}
