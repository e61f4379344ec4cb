using System;
using System.Collections.Generic;

namespace StardewModdingAPI.Framework.Utilities
{
    /// <summary>Provides cached access to common values which are expensive to compute repeatedly within a tick.</summary>
    /// <typeparam name="TKey">The cache key type.</typeparam>
    internal class TickCacheDictionary<TKey, TValue>
    {
        /*********
        ** Fields
        *********/
        /// <summary>The cached values.</summary>
        private readonly Dictionary<TKey, TValue> Cache = new Dictionary<TKey, TValue>();

        /// <summary>The game's elapsed tick count.</summary>
        private uint? LastGameTick;


        /*********
        ** Public methods
        *********/
        /// <summary>Get a cached value.</summary>
        /// <param name="cacheKey">The cache key.</param>
        /// <param name="get">Get the cached value.</param>
        public TValue GetOrSet(TKey cacheKey, Func<TValue> get)
        {
            // clear cache when the tick changes
            if (SCore.ProcessTicksElapsed != this.LastGameTick)
            {
                // LastGameTick starts as null, so the first call always clears the cache and
                // stores the current tick.
                this.Cache.Clear();
                this.LastGameTick = SCore.ProcessTicksElapsed;
            }

            // add missing cache entry
            if (!this.Cache.TryGetValue(cacheKey, out var cacheValue))
                this.Cache[cacheKey] = cacheValue = get();

            // return cached value
            return cacheValue;
        }

        /// <summary>Remove a cached value if present.</summary>
        /// <param name="cacheKey">The cache key.</param>
        public bool Remove(TKey cacheKey)
        {
            // This doesn't check the tick, so it can remove a stale entry from an earlier tick. It
            // returns false if the key is absent.
            return this.Cache.Remove(cacheKey);
        }
    }

    /// <summary>Provides cached access to common values which are expensive to compute repeatedly within a tick.</summary>
    /// <typeparam name="TKey">The cache key type.</typeparam>
    internal class TickCacheDictionary<TKey> : TickCacheDictionary<TKey, object>
    {
        /*********
        ** Public methods
        *********/
        /// <summary>Get a cached value.</summary>
        /// <typeparam name="TValue">The value type to produce.</typeparam>
        /// <param name="cacheKey">The cache key.</param>
        /// <param name="get">Get the cached value.</param>
        public TValue GetOrSet<TValue>(TKey cacheKey, Func<TValue> get)
        {
            // Entries are stored as object per key. Asking for the same key with a different
            // TValue in one tick returns the first stored value.
            object value = base.GetOrSet(cacheKey, () => get());
            try
            {
                // A stored null cast to a value type throws here too, and the catch below wraps
                // that error.
                return (TValue)value;
            }
            catch (Exception ex)
            {
                throw new InvalidCastException($"Can't cast value of the '{cacheKey}' cache entry from {value?.GetType().FullName ?? "null"} to {typeof(TValue).FullName}.", ex);
            }
        }
    }
}
