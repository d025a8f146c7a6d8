/*
 * Caches the Intune scanning targets assigned to the server named by IScanConfig.ThisServer.
 * Update refreshes them from the repository only when the timestamp passed in differs from the
 * last one stored, ForceUpdate refreshes regardless and leaves that timestamp alone, and
 * ScanningTargets returns a copy. All three take the same lock, so a read waits for a running
 * reload.
 */
using PrineMex.Domain.Intune;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.IDL.Intune;
using PrineMex.Utilities.ELinq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.BL.DatabaseCache
{
    public class IntuneCache
    {
        /// <summary>
        /// MinValue as the start value means a first Update(null) differs and loads, while a second
        /// Update(null) is skipped.
        /// </summary>
        private DateTime? lastUpdate = DateTime.MinValue;
        private IList<IntuneScanningTarget> _targets;
        private readonly object updateLock = new object();
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IIntuneScanningTargetRepository _intuneScanningTargetRepository;
        private readonly IScanConfig _scanConfig;

        public IntuneCache(IDbContextFactory dbContextFactory, IIntuneScanningTargetRepository intuneScanningTargetRepository, IScanConfig scanConfig)
        {
            if (dbContextFactory == null)
            {
                throw new ArgumentNullException(nameof(dbContextFactory));
            }

            if (intuneScanningTargetRepository == null)
            {
                throw new ArgumentNullException(nameof(intuneScanningTargetRepository));
            }

            if (scanConfig == null)
            {
                throw new ArgumentNullException(nameof(scanConfig));
            }

            _dbContextFactory = dbContextFactory;
            _intuneScanningTargetRepository = intuneScanningTargetRepository;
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
                    // A fresh context is created and disposed per reload; an exception here leaves
                    // the previous targets and timestamp unchanged.
                    _targets = _intuneScanningTargetRepository.GetByServerName(_scanConfig.ThisServer, context);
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
                    _targets = _intuneScanningTargetRepository.GetByServerName(_scanConfig.ThisServer, context);
                }
            }
        }

        public IList<IntuneScanningTarget> ScanningTargets
        {
            get
            {
                lock (updateLock)
                {
                    // With nothing loaded yet, callers get an empty list; otherwise a new list
                    // holding the same objects, so callers can add or remove without touching the
                    // cache.
                    if (_targets.IsNullOrEmpty())
                        return new List<IntuneScanningTarget>(0);

                    return _targets.Select(t => t).ToList();
                }
            }
        }
    }
}
