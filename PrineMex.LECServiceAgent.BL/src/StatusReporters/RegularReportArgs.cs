/*
 * Event arguments for a regular sync report, holding the sync info, cloud configuration and update
 * sync configuration passed at construction. Each may be null and none can be replaced afterwards,
 * so handlers must check every value before use.
 */
#nullable enable
using System;
using PrineMex.Domain.Lec;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.RegularSync;

namespace PrineMex.LECServiceAgent.BL.StatusReporters
{
    public class RegularReportArgs : EventArgs
    {
        private readonly RegularSyncInfo? _regularSyncInfo;
        private readonly CloudConfiguration? _cloudConfiguration;
        private readonly UpdateSyncConfiguration? _updateSyncConfiguration;

        /// <summary>
        /// The references are stored exactly as given, without validation.
        /// </summary>
        public RegularReportArgs(RegularSyncInfo? regularSyncInfo, CloudConfiguration? cloudConfiguration, UpdateSyncConfiguration? updateSyncConfiguration)
        {
            _regularSyncInfo = regularSyncInfo;
            _cloudConfiguration = cloudConfiguration;
            _updateSyncConfiguration = updateSyncConfiguration;
        }

        public RegularSyncInfo? RegularSyncInfo => _regularSyncInfo;

        public CloudConfiguration? CloudConfiguration => _cloudConfiguration;

        public UpdateSyncConfiguration? UpdateSyncConfiguration => _updateSyncConfiguration;
    }
}
