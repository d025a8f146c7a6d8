using System.Runtime.InteropServices;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    [ComVisible(false)]
    public class WorkgroupScanningTarget : ScanningTarget
    {
        public string Workgroup { get; set; }
        public AsServer ScanningScanner { get; set; }
    }
}
