using System.Runtime.InteropServices;
using PrineMex.Domain.AWS.EC2;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// One AWS region to scan, with its schedule; its credentials are AwsScanningRegionCredential rows.
    /// </summary>
    [ComVisible(false)]
    public class AwsScanningRegion : ScanningTarget<ScanSchedules.ScanSchedule>, IHasScheduleId, IClonable<AwsScanningRegion>
    {
        public int ScheduleId { get; set; }
        public int RegionId { get; set; }
        public AwsRegion Region { get; set; }

        public AwsScanningRegion Clone() => CloneWithSchedule<AwsScanningRegion>();
    }
}
