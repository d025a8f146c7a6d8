/*
 * Configuration record that ties a RegionId to a ScanSchedule, an enabled flag and a ScanNow flag.
 * It also keeps the last scan time and the error text.
 */
using System;

namespace LS.Models.AWS
{
    public class AwsScanningRegion
    {
        public int ScanningRegionId { get; set; }

        public int RegionId { get; set; }

        public bool Enabled { get; set; }

        public ScanSchedule Schedule { get; set; }

        public DateTime Lastscanned { get; set; }

        public bool ScanNow { get; set; }

        public string Description { get; set; }

        public string ErrorText { get; set; }

        public string Servername { get; set; }
    }
}
