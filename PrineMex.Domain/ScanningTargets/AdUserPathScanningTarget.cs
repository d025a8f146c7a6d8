using System.Runtime.InteropServices;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    [ComVisible(false)]
    public class AdUserPathScanningTarget : ScanningTarget<ScanScheduleBase>
    {
        public string Scantarget { get; set; }
        public string Netbiosdomain { get; set; }
        public AsServer ScanningServer { get; set; }
    }
}
