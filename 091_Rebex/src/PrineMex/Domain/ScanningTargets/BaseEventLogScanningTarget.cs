using System.Runtime.InteropServices;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    [ComVisible(false)]
    public class BaseEventLogScanningTarget : ScanningTarget
    {
        public decimal Scantype { get; set; }
        public string Scantarget { get; set; }
        public string Netbiosdomain { get; set; }
        public decimal EveryXvalue { get; set; }
        public string EveryX { get; set; }
        public AsServer ScanningServer { get; set; }
    }
}
