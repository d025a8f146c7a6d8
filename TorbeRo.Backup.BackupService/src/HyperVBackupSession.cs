/*
 * Builds the metadata record for a Hyper-V virtual machine backup, stamped with the local machine
 * name and the current UTC time. The caller then fills in the change tracking point, snapshot
 * tree, snapshot type and role properties. Each setter casts the base task's backup data to
 * HyperVBackupData, so it relies on the constructor having stored that type. GetArchiveFileName
 * refreshes version and size data and returns the record serialized as XML.
 */
using System;
using App.Strings;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.VM;

internal class HyperVBackupSession : VmBackupTask
{
    public HyperVBackupSession(BackupVirtualMachinesHyperVPlan p_Plan, string p_BackupPrefix, TorbeRo.Base.StreamImpl.ICancelable p_NotificationTarget)
    {
        var backupData = new HyperVBackupData(p_BackupPrefix, SizeFormatter.FormatDate(DateTime.UtcNow));
        backupData.HostName = HostInfo.GetMachineName();
        backupData.Compressed = p_Plan.UseCompression;
        backupData.Encrypted = p_Plan.UseEncryption;
        SetBackupData(backupData);
    }

    public void SetChangeTrackingPoint(ChangeTrackingPoint p_ChangeBlockTrackingPoint)
    {
        ((HyperVBackupData)base.BackupData()).ChangeBlockTrakingPoint = p_ChangeBlockTrackingPoint;
    }

    /// <summary>
    /// Hides the base method and returns only the stored change tracking point, which may be null.
    /// </summary>
    public ChangeTrackingPoint BackupData()
    {
        return ((HyperVBackupData)base.BackupData()).ChangeBlockTrakingPoint;
    }

    public bool HasMatchingTrackingPoint(System.Collections.Generic.IEnumerable<ChangeTrackingPoint> p_ChangeBlockTrackingPoints)
    {
        var bkd = (HyperVBackupData)base.BackupData();
        if (bkd.ChangeBlockTrakingPoint == null)
        {
            return false;
        }

        // Compares by GetId, so it is true when any candidate has the stored point's id. An empty
        // sequence gives false.
        return System.Linq.Enumerable.Any(p_ChangeBlockTrackingPoints, d => d.GetId() == bkd.ChangeBlockTrakingPoint.GetId());
    }

    public override string GetArchiveFileName()
    {
        this.RefreshVersionInfo();
        this.UpdateSizes();
        return SerializeHelper<HyperVBackupData>.ToXmlString((HyperVBackupData)base.BackupData());
    }

    public void SetSnapshots(HyperVSnapshotConfig p_Snaphots)
    {
        if (p_Snaphots == null)
        {
            // A null snapshot tree only logs a warning that names the host, or the unknown-host
            // text. The null is still stored below.
            Logger.Warn(String.Format(StringTable.LookupString997(), base.BackupData() != null ? base.BackupData().HostName : StringTable.GetUnknownHostText()));
        }

        ((HyperVBackupData)base.BackupData()).Snapshots = p_Snaphots;
    }

    public void SetSnapshotType(BackupSnapshotType p_SnapshotType)
    {
        ((HyperVBackupData)base.BackupData()).SnapshotType = p_SnapshotType;
    }

    public void SetRoleProperties(RoleProperties p_RoleProperties)
    {
        ((HyperVBackupData)base.BackupData()).RoleProperties = p_RoleProperties;
    }
}
