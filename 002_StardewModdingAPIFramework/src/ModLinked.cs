namespace StardewModdingAPI.Framework;

/// <summary>Associates data with a mod.</summary>
/// <typeparam name="T">The associated data type.</typeparam>
internal class ModLinked<T>
{
    /// <summary>The associated mod.</summary>
    public IModMetadata Mod { get; }

    /// <summary>The associated mod data.</summary>
    public T Data { get; }

    /// <summary>Construct an instance.</summary>
    /// <param name="mod">The associated mod.</param>
    /// <param name="data">The associated mod data.</param>
    public ModLinked(IModMetadata mod, T data)
    {
        // Both values are stored as given, with no null checks.
        this.Mod = mod;
        this.Data = data;
    }
}
