/*
 * Restores a disk image backup to one of three targets chosen by the plan: selected partitions on
 * hard disks, one whole hard disk, or a new virtual disk image file. PrepareRestoreDisk picks the
 * branch. Each branch checks the target and builds one or more jobs from the base class's
 * DiskImagePlan, planStatus and Connection2. It passes OnRestoreStopped to each job's A and then
 * hands the job to Restorer.A.
 */
using System;
using System.Linq;
using App.Strings;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.DiskImage;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Properties;

internal class RestoreDiskImageTask : DiskImageRestoreOperation
{
    public RestoreDiskImageTask(RestoreDiskImagePlan plan)
        : base(plan)
    {

    }

    protected override void PrepareRestoreDisk(RestoreDisk diskImage)
    {
        // The inner if has its own else, so the last else belongs to the outer if: hard disk with
        // SpecificPartitions restores partitions, hard disk without it restores the whole disk,
        // and any other plan writes an image file.
        if (DiskImagePlan.IsRestoreToHardDisk())
            if (DiskImagePlan.SpecificPartitions)
            {
                Logger.B(StringTable.GetString514());
                RestoreToSpecificPartitions(diskImage);
            }
            else
            {
                Logger.B(StringTable.GetString515());
                RestoreToSpecificHD(diskImage);
            }
        else
        {
            Logger.B(StringTable.GetString516());
            RestoreToImage(diskImage);
        }

    }

    protected void RestoreToSpecificPartitions(RestoreDisk diskImage)
    {
        var disks = DiskInfoProvider.a().A().ToArray();
        // ActivateDestination is called with the disk list before the loop reads each volume's
        // DestinationDisk and DestinationVolume.
        diskImage.ActivateDestination(disks);

        foreach (var v in diskImage.RestoreVolumes)
        {
            var desdsk = v.DestinationDisk;
            var desvol = v.DestinationVolume;
            // A throw here ends the method, but volumes earlier in the loop have already been
            // passed to Restorer.A.
            if (desvol.IsBoot)
                throw new Exception(Resources.strRestoreToBootVolumeIsNotAllowed);
            // Sector sizes must match exactly; a 512-byte source volume going to a 4096-byte disk
            // throws, with the source size first in the message.
            if (desdsk.Geometry.BytesPerSector != v.SourceDisk.Geometry.BytesPerSector)
                throw new DiskImageException(
                    string.Format(
                        StringTable.GetString517(), v.SourceDisk.Geometry.BytesPerSector, desdsk.Geometry.BytesPerSector
                        ));
            // A Microsoft reserved partition on either side is only logged and skipped, so no task
            // is built for it.
            if (desvol.Type == DiscUtils.Partitions.GuidPartitionTypes.MicrosoftReserved || v.SourceVolume.Type == DiscUtils.Partitions.GuidPartitionTypes.MicrosoftReserved)
            {
                Logger.a(StringTable.GetString518(), desvol.Identity);
                continue;
            }
            var t = new VolumeRestoreTask(planStatus, DiskRestoreJobBase.A(v), DiskInfoProvider.A(desdsk, desvol), Connection2);
            t.A(new EventHandler<EventArgs>(OnRestoreStopped));
            Restorer.A(t);

        }
    }

    protected void RestoreToImage(RestoreDisk diskImage)
    {
        var destination = PathFormatter.E(((RestorePlan)DiskImagePlan).Destination);
        EngineSettings.Instance.FindShareAndConnect(destination);
        // The name and capacity are filled from the plan only when unset; a null
        // VitrualDiskCapacity leaves the capacity at 0.
        if (string.IsNullOrEmpty(diskImage.Name))
        {
            diskImage.Name = DiskImagePlan.VirtualImageFileName;
        }
        Logger.a((object)string.Concat(StringTable.GetString519(), ((RestorePlan)DiskImagePlan).Destination, StringTable.DN(), diskImage.Name, StringTable.GetString520(), DiskImagePlan.DiskImageFileFormat?.ToString()));
        if (diskImage.Capacity == 0)
        {
            diskImage.Capacity = DiskImagePlan.VitrualDiskCapacity ?? 0;
        }
        string result = RestoreDiskImagePlan.FormatVDiskName(diskImage.Name);

        // The format must be set and appear in VirtualDiskFileFormatList, which also keeps the
        // later uses of DiskImageFileFormat from seeing null.
        if (DiskImagePlan.DiskImageFileFormat == null || !RestoreDiskImagePlan.VirtualDiskFileFormatList.Contains(DiskImagePlan.DiskImageFileFormat))
        {
            throw new Exception(String.Format(StringTable.GetString521(), DiskImagePlan.DiskImageFileFormat));
        }

        // A volume that needs resizing cannot be BitLocker encrypted; every volume is checked
        // before any job is built.
        foreach (var ir in diskImage.RestoreVolumes)
        {
            if (ir.IsNeedResize && ir.SourceVolume.IsBitLockerMode)
                throw new BitLockerVolumeException(ir.SourceVolume);
        }
        if (!ArchivePathHelper.B(destination))
        {
            ArchivePathHelper.A(destination);
        }

        var buildTask = planStatus;
        DiskRestoreJobBase buildVDisk;
        // Without a builder, the file name gets a separator and the format Name appended to the
        // formatted name; the builder job gets the bare formatted name.
        if (!DiskImagePlan.DiskImageFileFormat.UseBuilder)
        {
            buildVDisk = new GenericDiskUploadJob(
                DiskImagePlan.GenericDiskAdapterType,
                new DiskImageSource(diskImage),
                destination,
                result + StringTable.ch() + DiskImagePlan.DiskImageFileFormat.Name,
                DiskImagePlan.DiskImageFileFormat.Name,
                DiskImagePlan.DiskImageFileFormat.VariantName,
                ((RestoreDiskImagePlanBase)DiskImagePlan).DiskPrepareOptions
            );
        }
        else
        {
            buildVDisk = new BuilderDiskUploadJob(
                DiskImagePlan.GenericDiskAdapterType,
                new DiskImageSource(diskImage),
                destination,
                result,
                DiskImagePlan.DiskImageFileFormat.Name,
                DiskImagePlan.DiskImageFileFormat.VariantName,
                ((RestoreDiskImagePlanBase)DiskImagePlan).DiskPrepareOptions
            );
        }

        var task = new CopyJob(buildTask, buildVDisk, Connection2, new JobCallbacks.JobCallback(BuildReport), GetRestoreBudget());
        task.A(new EventHandler<EventArgs>(OnRestoreStopped));
        Restorer.A(task);
    }

    protected void RestoreToSpecificHD(RestoreDisk diskImage)
    {
        Logger.a((object)string.Concat(StringTable.GetString522(), diskImage.DestinationDiskId.ToString()));

        // The target is the disk whose DiskId equals DestinationDiskId; if none matches, the
        // restore stops with a fatal exception.
        var disk = DiskInfoProvider.a().A().FirstOrDefault(d => d.DiskId == diskImage.DestinationDiskId);
        if (disk == null)
            throw new DiskImageFatalException(string.Format(StringTable.GetString523(), diskImage.DestinationDiskId));

        // A disk holding any boot volume is refused as a whole-disk target.
        if (disk.BootVolume != null)
            throw new Exception(Resources.strRestoreToBootVolumeIsNotAllowed);

        var did = disk.DiskNumber;

        // DiskNumber is nullable; only a disk with a number can be restored, and its Value goes to
        // PhysicalDiskRestoreJob.
        if (did == null)
            throw new NotSupportedException(StringTable.GetString524());

        var task = new CopyJob(planStatus, new PhysicalDiskRestoreJob(new DiskImageSource(diskImage), did.Value, ((RestoreDiskImagePlanBase)DiskImagePlan).DiskPrepareOptions), Connection2, new JobCallbacks.JobCallback(BuildReport), GetRestoreBudget());

        task.A(new EventHandler<EventArgs>(OnRestoreStopped));
        Restorer.A(task);
    }
}
