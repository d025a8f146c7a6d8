/*
 * Keeps an in-memory list of the Azure scanning targets assigned to the server named by
 * IScanConfig.ThisServer. Update reloads from the repository only when given a timestamp different
 * from the one it last stored, ForceUpdate reloads unconditionally without touching that
 * timestamp, and ScanningTargets hands out a copy. One lock serializes all three, so readers wait
 * while a reload runs.
 */
using PrineMex.Domain.AzureScanning;
using PrineMex.IDL;
using PrineMex.IDL.Azure;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.ELinq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.BL.DatabaseCache
{
    public class AzureCache
    {
        /// <summary>
        /// Starts at DateTime.MinValue rather than null, so a first Update(null) still loads; a
        /// later Update(null) then matches and is skipped.
        /// </summary>
        private DateTime? lastUpdate = DateTime.MinValue;
        private IList<AzureScanningTarget> _targets;
        private readonly object updateLock = new object();
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IAzureScanningTargetRepository _azureScanningTargetRepository;
        private readonly IScanConfig _scanConfig;

        public AzureCache(IDbContextFactory dbContextFactory, IAzureScanningTargetRepository azureScanningTargetRepository, IScanConfig scanConfig)
        {
            if (dbContextFactory == null)
            {
                throw new ArgumentNullException(nameof(dbContextFactory));
            }

            if (azureScanningTargetRepository == null)
            {
                throw new ArgumentNullException(nameof(azureScanningTargetRepository));
            }

            if (scanConfig == null)
            {
                throw new ArgumentNullException(nameof(scanConfig));
            }

            _dbContextFactory = dbContextFactory;
            _azureScanningTargetRepository = azureScanningTargetRepository;
            _scanConfig = scanConfig;
        }

        public void Update(DateTime? lastUpdate)
        {
            lock (updateLock)
            {
                if (this.lastUpdate == lastUpdate)
                    return;

                using (var context = _dbContextFactory.Create())
                {
                    // Each reload opens and disposes its own context; if the query throws, both
                    // the old targets and the old timestamp stay in place.
                    _targets = _azureScanningTargetRepository.GetByServerName(_scanConfig.ThisServer, context);
                }

                this.lastUpdate = lastUpdate;
            }
        }

        public void ForceUpdate()
        {
            lock (updateLock)
            {
                using (var context = _dbContextFactory.Create())
                {
                    _targets = _azureScanningTargetRepository.GetByServerName(_scanConfig.ThisServer, context);
                }
            }
        }

        public IList<AzureScanningTarget> ScanningTargets
        {
            get
            {
                lock (updateLock)
                {
                    // Before any load _targets is null and callers get an empty list; otherwise
                    // they get a new list of the same target objects, which a later reload does
                    // not alter.
                    if (_targets.IsNullOrEmpty())
                        return new List<AzureScanningTarget>(0);

                    return _targets.Select(t => t).ToList();
                }
            }
        }
    }
}
