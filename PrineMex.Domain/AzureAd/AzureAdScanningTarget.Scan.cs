using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.Domain.AzureAd
{
    public partial class AzureAdScanningTarget
    {
        /// <summary>
        /// An enabled target is active; AzureAdScanningTargets holds no other switch.
        /// </summary>
        [NotMapped]
        public bool Active => Enabled;

        /// <summary>
        /// An active target scans its tenants' containers, users and groups: the table keeps no
        /// per-kind options, and the Azure AD scan reads all three.
        /// </summary>
        [NotMapped]
        public bool ScanContainers => Active;

        [NotMapped]
        public bool ScanUsers => Active;

        [NotMapped]
        public bool ScanGroups => Active;

        /// <summary>
        /// Stamps the cached target with the time its scan started (LastUpdate has no column).
        /// </summary>
        public void ScanTriggered(DateTime databaseDateTime)
        {
            LastUpdate = databaseDateTime;
        }

        /// <summary>
        /// Clears the cached target's scan request once its scan has ended.
        /// </summary>
        public void ScanFinished()
        {
            ScanNow = false;
        }
    }
}
