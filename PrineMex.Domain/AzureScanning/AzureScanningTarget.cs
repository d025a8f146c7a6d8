using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using PrineMex.Domain.AzureScanning;

// In the namespace its callers (IDL, the caches, IScanConfig, the credential map) import.
namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Azure scan target; Schedule must be set before IsScanNow, and Filters is never null
    /// after construction. The members every scanning target has (Id, ScanNow, Enabled, ServerName, CloudId,
    /// LastScanned, ErrorText, ScanSchedule) are ScanningTarget's, as the cloud link's target handlers take it.
    /// </summary>
    [ComVisible(false)]
    public class AzureScanningTarget : ScanningTarget<ScanSchedules.ScanSchedule>, IClonable<AzureScanningTarget>
    {
        public AzureScanningTarget()
        {
            // Starts at tick zero so a new target has a known value instead of null.
            LastUpdate = new DateTime(0);
            Filters = new List<AzureScanningFilter>();
        }

        #region Properties

        public int ScheduleId { get; set; }

        public ScanSchedule Schedule { get; set; }

        public DateTime? Lastscanned { get; set; }

        public string Servername { get; set; }

        public string Name { get; set; }

        public DateTime? LastUpdate { get; set; }

        public List<AzureScanningFilter> Filters { get; set; }      

        #endregion Properties

        #region Methods

        /// <summary>
        /// Deep copy: Schedule (when set) and each filter are cloned, so changes to the copy do not
        /// reach the source; throws if Filters is null.
        /// </summary>
        public AzureScanningTarget Clone()
        {
            AzureScanningTarget ost = new AzureScanningTarget()
            {
                Id = Id,
                ScheduleId = ScheduleId,
                Schedule = Schedule?.Clone(),
                Enabled = Enabled,
                Lastscanned = Lastscanned,
                ScanNow = ScanNow,
                Description = Description,
                ErrorText = ErrorText,
                Servername = Servername,
                Name = Name,
                LastUpdate = LastUpdate,
                Filters = Filters.Select(x => x.Clone()).ToList(),
                // The stored generation's members (the map reads these; Schedule/Filters are not loaded).
                CloudId = CloudId,
                FiltersAsObject = FiltersAsObject?.Select(x => x.Clone()).ToList(),
                LastScanned = LastScanned,
                ScanSchedule = ScanSchedule,
                Credentials = Credentials,
                ServerName = ServerName
            };

            return ost;
        }

        /// <summary>
        /// True only when enabled and either never scanned, flagged ScanNow, or due by schedule;
        /// Schedule is consulted only when the first two fail.
        /// </summary>
        public bool IsScanNow()
        {
            return Enabled &&
                   (!Lastscanned.HasValue || ScanNow ||
                    Schedule.IsScheduledNow(Lastscanned));
        }

        #endregion Methods    

        public List<AzureScanningFilter> FiltersAsObject { get; set; } = new List<AzureScanningFilter>();
        public List<ScanningTargetCredentials.AzureScanningTargetCredential> Credentials { get; set; }
    }
}
