using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using PrineMex.Domain.AzureScanning;

// In the namespace its callers (IDL, the caches, IScanConfig, the credential map) import.
namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Azure scan target; Schedule must be set before Clone or IsScanNow, and Filters is never null
    /// after construction.
    /// </summary>
    [ComVisible(false)]
    public class AzureScanningTarget : IEntity, IClonable<AzureScanningTarget>, ICloud
    {
        public AzureScanningTarget()
        {
            // Starts at tick zero so a new target has a known value instead of null.
            LastUpdate = new DateTime(0);
            Filters = new List<AzureScanningFilter>();
        }

        #region Properties

        public int Id { get; set; }

        public int ScheduleId { get; set; }

        public ScanSchedule Schedule { get; set; }

        public bool Enabled { get; set; }

        public DateTime? Lastscanned { get; set; }

        public bool? ScanNow { get; set; }

        public string Description { get; set; }

        public string ErrorText { get; set; }

        public string Servername { get; set; }

        public string Name { get; set; }

        public DateTime? LastUpdate { get; set; }

        public List<AzureScanningFilter> Filters { get; set; }      

        #endregion Properties

        #region Methods

        /// <summary>
        /// Deep copy: Schedule and each filter are cloned, so changes to the copy do not reach the
        /// source; throws if Schedule or Filters is null.
        /// </summary>
        public AzureScanningTarget Clone()
        {
            AzureScanningTarget ost = new AzureScanningTarget()
            {
                Id = Id,
                ScheduleId = ScheduleId,
                Schedule = Schedule.Clone(),
                Enabled = Enabled,
                Lastscanned = Lastscanned,
                ScanNow = ScanNow,
                Description = Description,
                ErrorText = ErrorText,
                Servername = Servername,
                Name = Name,
                LastUpdate = LastUpdate,
                Filters = Filters.Select(x => x.Clone()).ToList()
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
                   (!Lastscanned.HasValue || (ScanNow.HasValue && ScanNow.Value) ||
                    Schedule.IsScheduledNow(Lastscanned));
        }

        #endregion Methods    

        public string CloudId { get; set; }
        public List<AzureScanningFilter> FiltersAsObject { get; set; } = new List<AzureScanningFilter>();
        public DateTime? LastScanned { get; set; }
        public ScanSchedules.ScanSchedule ScanSchedule { get; set; }
        public List<ScanningTargetCredentials.AzureScanningTargetCredential> Credentials { get; set; }
        public string ServerName { get; set; }
    }
}
