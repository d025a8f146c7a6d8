/*
 * Caches the Office 365 scanning targets assigned to this server, with a timestamp-gated Update,
 * an unconditional ForceUpdate and a copying getter, all under one lock. Instead of injected
 * dependencies, it builds its own DatabaseContext and repository on every reload.
 */
using PrineMex.DL.Repositories.Office365;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Office365;
using PrineMex.IDL;
using PrineMex.Utilities.ELinq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.BL.DatabaseCache
{
    public class Office365Cache
    {
        /// <summary>
        /// The MinValue start means the first Update(null) still loads.
        /// </summary>
        private DateTime? lastUpdate = DateTime.MinValue;
        private IList<Office365ScanningTarget> _targets;
        private readonly object updateLock = new object();
        private readonly IScanConfig _scanConfig;

        public Office365Cache(IScanConfig scanConfig)
        {
            if (scanConfig == null)
            {
                throw new ArgumentNullException(nameof(scanConfig));
            }

            _scanConfig = scanConfig;
        }

        public void Update(DateTime? lastUpdate)
        {
            lock (updateLock)
            {
                if (this.lastUpdate == lastUpdate)
                    return;

                using (var context = new DL.DatabaseContext())
                {
                    // The repository gets a fresh DbContextFactory while the query runs on the
                    // DatabaseContext created just above, disposed when the reload ends.
                    _targets = new Office365ScanningTargetRepository(new DbContextFactory()).GetByServerName(_scanConfig.ThisServer, context);
                }

                this.lastUpdate = lastUpdate;
            }
        }

        public void ForceUpdate()
        {
            lock (updateLock)
            {
                using (var context = new DL.DatabaseContext())
                {
                    _targets = new Office365ScanningTargetRepository(new DbContextFactory()).GetByServerName(_scanConfig.ThisServer, context);
                }
            }
        }

        public List<Office365ScanningTarget> ScanningTargets
        {
            get
            {
                lock (updateLock)
                {
                    // Both branches return a new List, so callers may modify the result without
                    // affecting the cache.
                    if (_targets.IsNullOrEmpty())
                        return new List<Office365ScanningTarget>(0);

                    return _targets.Select(t => t).ToList();
                }
            }
        }
    }
}
