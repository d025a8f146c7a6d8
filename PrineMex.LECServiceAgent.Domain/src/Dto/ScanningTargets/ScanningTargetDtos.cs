using System;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    /// <summary>
    /// Active Directory user path targets as the cloud sends them (fields: those its message handler copies onto the entity).
    /// </summary>
    public class AdUserPathScanningTargetDto : ScanningTargetDto<ScanScheduleBase>
    {
        public override int ScanningTargetId { get; set; }
        public override ScanScheduleBase ScanSchedule { get; set; }
        public string Scantarget { get; set; }
        public string Netbiosdomain { get; set; }
    }

    /// <summary>
    /// Asset type targets as the cloud sends them (fields: those its message handler copies onto the entity).
    /// </summary>
    public class AssetTypeScanningTargetDto : ScanningTargetDto<RecurringScanSchedule>
    {
        public override int ScanningTargetId { get; set; }
        public override RecurringScanSchedule ScanSchedule { get; set; }
        public string Type { get; set; }
        public string AssetType { get; set; }
        public DateTime? LastAssetTypescan { get; set; }
        public string Dns { get; set; }
        public string Report { get; set; }
        public int AssetGroupId { get; set; }
    }

    /// <summary>
    /// Asset group targets (stored as asset type targets): the fields of an asset type target.
    /// </summary>
    public class AssetGroupScanningTargetDto : AssetTypeScanningTargetDto
    {
    }

    /// <summary>
    /// Report targets (stored as asset type targets): the fields of an asset type target.
    /// </summary>
    public class ReportScanningTargetDto : AssetTypeScanningTargetDto
    {
    }

    /// <summary>
    /// IP range targets as the cloud sends them (fields: those its message handler copies onto the entity).
    /// </summary>
    public class IpRangeScanningTargetDto : ScanningTargetDto<RecurringScanSchedule>
    {
        public override int ScanningTargetId { get; set; }
        public override RecurringScanSchedule ScanSchedule { get; set; }
        public string Ipstart { get; set; }
        public string Ipend { get; set; }
        public int PingTimeout { get; set; }
        public bool IpIgnoreWindows { get; set; }
        public bool DontPing { get; set; }
        public DateTime? LastIPscan { get; set; }
        public bool NoSsh { get; set; }
        public int? SshPort { get; set; }
        public bool SavePingedIp { get; set; }
        public bool IpIgnoreKnownWindows { get; set; }
        public int SipPort { get; set; }
    }

    /// <summary>
    /// A target whose schedule has a row of its own, linked by ScheduleId (ScheduledScanningTargetMessageHandler).
    /// </summary>
    public abstract class ScheduledScanningTargetDto : ScanningTargetDto<ScanSchedule>, IHasScheduleId
    {
        public override int ScanningTargetId { get; set; }
        public int ScheduleId { get; set; }
        public override ScanSchedule ScanSchedule { get; set; }
    }

    /// <summary>
    /// AWS regions as the cloud sends them (fields: those its message handler copies onto the entity).
    /// </summary>
    public class AwsScanningRegionDto : ScheduledScanningTargetDto
    {
        public int RegionId { get; set; }
    }

    /// <summary>
    /// Chrome OS targets as the cloud sends them (fields: those its message handler copies onto the entity).
    /// </summary>
    public class ChromeOsScanningTargetDto : ScheduledScanningTargetDto
    {
        public DateTime LastUpdate { get; set; }
    }

    /// <summary>
    /// Intune targets as the cloud sends them (fields: those its message handler copies onto the entity).
    /// </summary>
    public class IntuneScanningTargetDto : ScheduledScanningTargetDto
    {
        public DateTime LastUpdate { get; set; }
    }

    /// <summary>
    /// Intune (v2) targets as the cloud sends them (fields: those its message handler copies onto the entity).
    /// </summary>
    public class IntuneV2ScanningTargetDto : ScheduledScanningTargetDto
    {
        public DateTime LastUpdate { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Office 365 targets as the cloud sends them (fields: those its message handler copies onto the entity).
    /// </summary>
    public class Office365ScanningTargetDto : ScheduledScanningTargetDto
    {
        public DateTime LastUpdate { get; set; }
    }

    /// <summary>
    /// Office 365 (v2) targets as the cloud sends them (fields: those its message handler copies onto the entity).
    /// </summary>
    public class Office365V2ScanningTargetDto : ScheduledScanningTargetDto
    {
        public DateTime LastUpdate { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// SCCM targets as the cloud sends them (fields: those its message handler copies onto the entity).
    /// </summary>
    public class SccmScanningTargetDto : ScheduledScanningTargetDto
    {
        public DateTime LastUpdate { get; set; }
        public string Name { get; set; }
    }
}
