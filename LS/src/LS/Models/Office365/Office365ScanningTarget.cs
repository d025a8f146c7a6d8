/*
 * Describes one Office 365 scanning target: whether it is enabled, its schedule, when it was last
 * scanned, a scan-now flag, error text, description and server name.
 */
using System;
namespace LS.Models.Office365
{
    public class Office365ScanningTarget
    {
        public int ScanningTargetId { get; set; }
        public bool Enabled { get; set; }
        public ScanSchedule Schedule { get; set; }
        public DateTime Lastscanned { get; set; }
        public bool ScanNow { get; set; }
        public string Description { get; set; }
        public string ErrorText { get; set; }
        public string Servername { get; set; }
    }
}
