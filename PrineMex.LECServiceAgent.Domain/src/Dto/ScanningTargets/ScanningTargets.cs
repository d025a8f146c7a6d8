/*
 * Plain data carriers for scanning targets. Each class fixes the generic ScanningTargetDto base to
 * the schedule type that its kind of target uses, and overrides the shared members for that type.
 * The event-log variant is marked NotMapped, so Entity Framework leaves it out of the database
 * model.
 */
using System;
using PrineMex.Domain.ScanningTargets;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.ScanSchedules;
using PrineMex.Domain;
using ScanSchedule = PrineMex.Domain.ScanSchedules.ScanSchedule;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    public class VMwareWorkspaceOneUemScanningTargetDto : ScanningTargetDto<ScanSchedule>, IHasScheduleId
    {
        public override int ScanningTargetId { get; set; }
        /// <summary>
        /// Sets the schedule key that IHasScheduleId requires, kept alongside the ScanSchedule
        /// object itself.
        /// </summary>
        public int ScheduleId { get; set; }
        public override ScanSchedule ScanSchedule { get; set; }
        public override string ServerName { get; set; }
    }
    
    public class WindowsComputerBaseScanningTargetDto : ScanningTargetDto<ScanScheduleBase>
    {
        public override int ScanningTargetId { get; set; }
        public int Scantype { get; set; }
        public string Scantarget { get; set; }
        public string Netbiosdomain { get; set; }
        public override ScanScheduleBase ScanSchedule { get; set; }
    }

    [NotMapped]
    public class WindowsComputerEventLogScanningTargetDto : BaseEventLogScanningTargetDto
    {
    }

    public class WindowsComputerScanningTargetDto : WindowsComputerBaseScanningTarget
    {
    }

    /// <summary>
    /// Uses EmptyScanSchedule as the schedule type, unlike the other targets, which use
    /// ScanSchedule or ScanScheduleBase.
    /// </summary>
    public class WorkgroupScanningTargetDto : ScanningTargetDto<EmptyScanSchedule>
    {
        public override EmptyScanSchedule ScanSchedule { get; set; }
        public override int ScanningTargetId { get; set; }
        public Int32 AsWorkgroupsId { get; set; }
        public string Workgroup { get; set; }
    }
}
