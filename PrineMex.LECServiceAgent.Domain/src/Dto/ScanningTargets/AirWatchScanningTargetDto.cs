/*
 * Carries scanning-target data, binding the generic base to ScanSchedule and overriding its
 * members as plain auto-properties.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    public class AirWatchScanningTargetDto : ScanningTargetDto<PrineMex.Domain.ScanSchedules.ScanSchedule>, PrineMex.Domain.ScanSchedules.IHasScheduleId
    {
        public AirWatchScanningTargetDto()
        {
        }

        public override int ScanningTargetId { get; set; }
        /// <summary>
        /// Stored apart from ScanSchedule; nothing here keeps the two consistent.
        /// </summary>
        public int ScheduleId { get; set; }
        public override PrineMex.Domain.ScanSchedules.ScanSchedule ScanSchedule { get; set; }
        public override string ServerName { get; set; }
    }
}
