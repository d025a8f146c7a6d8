using System;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    /// <summary>
    /// A scanning target as the cloud sends it: the fields every target kind shares (those the
    /// handlers copy onto PrineMex.Domain.ScanningTargets.ScanningTarget). The cloud id comes with
    /// the message; the on-prem id is the local target id.
    /// </summary>
    public abstract class ScanningTargetDto : ICloudDto
    {
        public abstract int ScanningTargetId { get; set; }
        public string CloudId { get; set; }
        public long? OnPremId => ScanningTargetId == 0 ? null : ScanningTargetId;
        public bool ScanNow { get; set; }
        public bool Enabled { get; set; }
        public string Description { get; set; }
        public virtual string ServerName { get; set; }
        public DateTime? LastScanned { get; set; }
        public string ErrorText { get; set; }
    }

    /// <summary>
    /// A scanning target with the schedule kind its target type uses.
    /// </summary>
    public abstract class ScanningTargetDto<TSchedule> : ScanningTargetDto where TSchedule : class
    {
        public abstract TSchedule ScanSchedule { get; set; }
    }

    /// <summary>
    /// Event log targets (Windows computer and AD path): the schedule is recurring.
    /// </summary>
    public class BaseEventLogScanningTargetDto : ScanningTargetDto<PrineMex.Domain.ScanSchedules.RecurringScanSchedule>
    {
        public override int ScanningTargetId { get; set; }
        public decimal Scantype { get; set; }
        public string Scantarget { get; set; }
        public string Netbiosdomain { get; set; }
        public override PrineMex.Domain.ScanSchedules.RecurringScanSchedule ScanSchedule { get; set; }
    }

    /// <summary>
    /// The schedule of a target kind that carries none (workgroups).
    /// </summary>
    public class EmptyScanSchedule
    {
    }
}
