/*
 * Wraps a named MemoryCache in which each entry expires a fixed time after it was last set or
 * successfully read.
 */
namespace JaldeMex.SCADASystem
{
    using System;
    using System.Runtime.Caching;

    public sealed class ExpirableCache<TValue> : ICache<TValue>, IDisposable
        where TValue : class
    {
        private readonly MemoryCache cache;
        private readonly TimeSpan valueExpiryTime;

        public ExpirableCache(string configurationName, TimeSpan expiryTime)
        {
            this.cache = new MemoryCache(configurationName);
            this.valueExpiryTime = expiryTime;
        }

        public bool TryGet(string key, out TValue value)
        {
            // Because of the as cast, an entry of another type is reported as a miss, the same as
            // a missing entry.
            value = this.cache.Get(key) as TValue;
            // Each hit stores the value again with a new absolute expiry, which makes expiry
            // sliding: with a five-minute span, a read at time t keeps the entry until t plus five
            // minutes.
            if (value != null)
            {
                // Renew expiry time.
                this.cache.Set(key, value, this.GenerateNewExpiryTime());

                return true;
            }

            return false;
        }

        public void Set(string key, TValue value)
        {
            this.cache.Set(key, value, this.GenerateNewExpiryTime());
        }

        public void Dispose()
        {
            this.cache.Dispose();
        }

        private DateTimeOffset GenerateNewExpiryTime()
        {
            return DateTimeOffset.Now + this.valueExpiryTime;
        }
    }
}
