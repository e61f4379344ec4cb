namespace StardewModdingAPI
{
    /// <summary>The base class for a mod's entry class.</summary>
    public abstract class Mod
    {
        /// <summary>The mod entry point, called after the mod is first loaded.</summary>
        /// <param name="objects">Unused.</param>
        public virtual void Entry(params object[] objects)
        {
        }
    }
}
