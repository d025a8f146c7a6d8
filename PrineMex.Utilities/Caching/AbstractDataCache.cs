/*
 * Base for in-memory caches keyed by K that are reloaded from a database and read concurrently.
 * Readers hold Locker's read lock; subclasses implement Update(conn) and reload the dictionary
 * under the same lock. Update(conn, lastUpdate) reloads only when the timestamp passed in differs
 * from the one stored after the previous reload.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using PrineMex.Utilities.Logging;

namespace PrineMex.Utilities.Caching
{
    public abstract class AbstractDataCache<K, T> : IDataCache<K, T> where T : ICachedData<K> where K : IComparable<K>
    {
        protected readonly Dictionary<K, T> Cache;
        protected readonly ReaderWriterLockSlim Locker = new ReaderWriterLockSlim();
        /// <summary>
        /// Starts at DateTime ticks 0, not null, so a first call with null still counts as a change
        /// and reloads.
        /// </summary>
        private DateTime? _lastUpdate = new DateTime(0);
        /// <summary>
        /// Serialises refreshes independently of Locker, so two reloads never overlap while readers
        /// go on.
        /// </summary>
        private readonly object _lastUpdateLocker = new object();
        private readonly bool _shouldLog;

        protected AbstractDataCache()
        {
            Cache = new Dictionary<K, T>();
            // The log-level check runs once at construction; later changes to logging settings do
            // not affect this instance.
            _shouldLog = Logging.Logging.ShouldBeLogged(LogSection.LogCacheUpdate, LogLevel.Debug);
        }

        protected AbstractDataCache(IEqualityComparer<K> comparer)
        {
            Cache = new Dictionary<K, T>(comparer);
            _shouldLog = Logging.Logging.ShouldBeLogged(LogSection.LogCacheUpdate, LogLevel.Debug);
        }

        public bool Update(IDbConnection conn, DateTime? lastUpdate)
        {
            lock (_lastUpdateLocker)
            {
                var tmp = _lastUpdate;
                // Equal timestamps, including both being null, mean nothing changed, so the reload
                // is skipped.
                if (tmp == lastUpdate) return false;

                if (_shouldLog) Logging.Logging.LogSection(LogSection.LogCacheUpdate, LogLevel.Debug, "Updating " + GetType().Name);
                Update(conn);

                // Stored only after Update(conn) returns; if the reload throws, the old timestamp
                // remains and the next call retries.
                _lastUpdate = lastUpdate;
                return true;
            }
        }

        public T GetData(K id)
        {
            Locker.EnterReadLock();
            try
            {
                // A missing key yields default(T), which is null for reference types.
                return Cache.ContainsKey(id) ? Cache[id] : default(T);
            }
            finally
            {
                Locker.ExitReadLock();
            }
        }

        public IEnumerable<T> GetData()
        {
            Locker.EnterReadLock();
            try
            {
                // Copies the values so callers can enumerate them after the lock is released.
                return new List<T>(Cache.Values);
            }
            finally
            {
                Locker.ExitReadLock();
            }
        }

        public abstract void Update(IDbConnection conn);
    }
}
