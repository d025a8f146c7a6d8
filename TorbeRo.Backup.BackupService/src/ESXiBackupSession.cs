/*
 * Builds the metadata record for an ESXi virtual machine backup from the plan's host, vCenter,
 * compression and encryption settings, stamped with the current UTC time. SaveVMConfig and
 * DetectOsFamily both copy the VM's configuration into that record as XML. GetArchiveFileName
 * refreshes version and size data before it serializes the whole record to an XML string.
 */
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.VM;
using System.Collections.Generic;
using System.Linq;
using System;
internal class ESXiBackupSession : VmBackupTask
{
	private bool skipChangedBlockTracking;

    public bool BackupData()
    {
        return this.skipChangedBlockTracking;
    }

    public void SetSkipChangedBlockTracking(bool p_Value)
    {
        this.skipChangedBlockTracking = p_Value;
    }

    public ESXiBackupSession(BackupVirtualMachinesESXiPlan p_Plan, string p_BackupPrefix, TorbeRo.Base.StreamImpl.ICancelable p_NotificationTarget)
    {
        var backupData = new VMBackupData(p_BackupPrefix, SizeFormatter.FormatDate(DateTime.UtcNow));
        backupData.HostName = p_Plan.ConnectionHost;
        backupData.Compressed = p_Plan.UseCompression;
        backupData.Encrypted = p_Plan.UseEncryption;
        backupData.VCenter = p_Plan.VCenter;
        SetBackupData(backupData);
    }

    public string SaveVMConfig(VmSnapshot p_VM)
    {
        var config = p_VM.GetConfig();
        // The session's flag, set through SetSkipChangedBlockTracking, is written into the config
        // before it is serialized.
        config.SkipChangedBlockTracking = this.BackupData();
        
        var fileName = PathHelper.GetTempFileName();
        SerializeHelper<TorbeRo.Backup.VM.ESXi.Config.VMConfigESXi>.ToXml(fileName, config);
        ((IMetadataFile)new MetadataFile(fileName)).SetCreationTime(base.BackupData().CreateDateUTC);
        

        // Registered as one of the task's temp files, while the caller still receives its path.
        this.TempFiles.Add(fileName);
		base.BackupData().VMConfig = FileOps.ReadText(fileName);
		
		return fileName;
	}
    public void DetectOsFamily(VmSnapshot p_VM, List<DiskRecord> p_Disks)
    {
        var config = p_VM.GetConfig();

        var guestId = config.GuestId;

        base.BackupData().VMConfig = SerializeHelper<TorbeRo.Backup.VM.ESXi.Config.VMConfigESXi>.ToXmlString(config);

        foreach (var disk in p_Disks)
        {
            // Disks are checked in list order, and the first one with a non-empty OS family for
            // the config's GuestId wins. If no disk has one, OsFamily stays unchanged.
            var osDisk = disk.GetGuestOsEntries().Where(d => d.GetGuestId() == guestId).Select(d => d.GetOsFamily()).FirstOrDefault();

            if (!string.IsNullOrEmpty(osDisk))
            {
                ((VMBackupData)base.BackupData()).OsFamily = osDisk;
                break;
            }
        }
    }

    public override string GetArchiveFileName()
    {
        // Version and size data are refreshed first, so the returned XML reflects the current
        // state.
        this.RefreshVersionInfo();
        this.UpdateSizes();
        return SerializeHelper<VMBackupData>.ToXmlString((VMBackupData)base.BackupData());
    }
}
