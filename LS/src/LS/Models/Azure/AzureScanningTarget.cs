/*
 * Configuration for one scan target: a name, an enabled flag, a schedule held both as ScheduleId
 * and as a ScanSchedule object, and a list of AzureFilter entries. It also keeps the last scan
 * time and the error text.
 */
using System;
using System.Collections.Generic;

namespace LS.Models.Azure
{
    public class AzureScanningTarget
    {
        public AzureScanningTarget()
        {
            // Filters starts as an empty list, so filters can be added without a null check.
            Filters = new List<AzureFilter>();
        }

        public int ScanningTargetId { get; set; }

        public string Name { get; set; }

        public bool Enabled { get; set; }
        public int ScheduleId { get; set; }
        public ScanSchedule Schedule { get; set; }
        public List<AzureFilter> Filters { get; set; }

        public DateTime Lastscanned { get; set; }

        public bool ScanNow { get; set; }

        public string Description { get; set; }

        public string ErrorText { get; set; }

        public string Servername { get; set; }
    }
}
