using System.Runtime.InteropServices;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    [ComVisible(false)]
    public class WindowsComputerBaseScanningTarget : ScanningTarget<ScanScheduleBase>
    {
        public string Scantype { get; set; }
        public string Scantarget { get; set; }
        public string Netbiosdomain { get; set; }
        public AsServer ScanningServer { get; set; }
    }
}
