/*
 * Holds configurations of type T that a subclass loads through ReloadCachedConfigurations, with
 * one lock guarding reads and reloads. RefreshCache reloads only for a newer timestamp.
 * ForceCacheRefresh always reloads and leaves the stored timestamp unchanged.
 */
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.ELinq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.BL.DatabaseCache
{
    public abstract class ConfigurationCache<T> : IConfigurationCache<T>
        where T : class
    {
        private readonly object _syncRoot = new();
        private IEnumerable<T>? _cache;
        private DateTime? _lastUpdate = DateTime.MinValue;

        protected ConfigurationCache()
        {
        }

        public void RefreshCache(DateTime? lastUpdate, IDbConnection? connection = null)
        {
            lock (_syncRoot)
            {
                // Example: with 10:00 stored, a call with 09:00 returns early and a call with
                // 10:05 reloads and stores 10:05. A null argument makes the comparison false, so
                // it reloads and stores null, and every later call then reloads.
                if (_lastUpdate >= lastUpdate)
                {
                    return;
                }

                _cache = ReloadCachedConfigurations(connection);
                _lastUpdate = lastUpdate;
            }
        }

        public void ForceCacheRefresh(IDbConnection? connection = null)
        {
            lock (_syncRoot)
            {
                _cache = ReloadCachedConfigurations(connection);
            }
        }

        protected abstract IEnumerable<T> ReloadCachedConfigurations(IDbConnection? connection = null);

        public virtual T? ThisServerCachedConfiguration
        {
            get
            {
                lock (_syncRoot)
                {
                    return _cache?.FirstOrDefault();
                }
            }
        }

        public virtual IEnumerable<T> CachedConfigurations
        {
            get
            {
                lock (_syncRoot)
                {
                    // The lock only guards reading the reference; callers enumerate the returned
                    // sequence outside it.
                    return _cache.IsNullOrEmpty() ? [] : _cache;
                }
            }
        }
    }
}
