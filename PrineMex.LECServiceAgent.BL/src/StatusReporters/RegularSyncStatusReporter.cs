/*
 * Turns an IObserver stream of RegularSyncInfo into three events, each carrying the cloud and
 * update-sync configurations given at construction. OnNext stores the latest sync info before
 * raising NextReached, and OnCompleted reports that stored value. If OnCompleted comes before any
 * OnNext, its report carries a null sync info.
 */
using System;
using PrineMex.Domain.Lec;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.RegularSync;

namespace PrineMex.LECServiceAgent.BL.StatusReporters
{
    public class RegularSyncStatusReporter : IObserver<RegularSyncInfo>
    {
        /// <summary>
        /// Latest value from OnNext, and null until the first one arrives.
        /// </summary>
        private RegularSyncInfo _syncInfo;
        private readonly CloudConfiguration _cloudConfiguration;
        private readonly UpdateSyncConfiguration _updateSyncConfiguration;

        public RegularSyncStatusReporter(CloudConfiguration cloudConfiguration,
            UpdateSyncConfiguration updateSyncConfiguration)
        {
            _cloudConfiguration = cloudConfiguration;
            _updateSyncConfiguration = updateSyncConfiguration;
        }

        public void OnCompleted()
        {
            CompletedReached?.Invoke(this, new RegularReportArgs(_syncInfo, _cloudConfiguration, _updateSyncConfiguration));
        }

        public void OnError(Exception error)
        {
            // Error reports carry only the exception and cloud configuration, with no sync info or
            // update-sync configuration.
            ErrorReached?.Invoke(this, new RegularErrorReportArgs(error, _cloudConfiguration));
        }

        public void OnNext(RegularSyncInfo value)
        {
            _syncInfo = value;
            NextReached?.Invoke(this, new RegularReportArgs(_syncInfo, _cloudConfiguration, _updateSyncConfiguration));
        }
        public event EventHandler<RegularReportArgs> CompletedReached;
        public event EventHandler<RegularErrorReportArgs> ErrorReached;
        public event EventHandler<RegularReportArgs> NextReached;
    }
}
