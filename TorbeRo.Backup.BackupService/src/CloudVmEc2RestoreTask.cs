/*
 * Restores a backed-up cloud VM into EC2 in one of three ways, chosen by the plan's
 * RestoreTypeEC2: rebuild the instance from an imported image, attach restored volumes to an
 * existing instance, or hand the restore to a remote agent. RunBackup first downloads and
 * deserializes the backup metadata into backupData, which every restore path then reads. The first
 * two paths turn snapshots into volumes, either directly or through a temporary instance when a
 * consistent snapshot is requested. They then tag the resources they make and poll the client
 * through WaitUntil until each step settles. The agent path builds a temporary plan and polls the
 * remote session until it reports that it is no longer running.
 */
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.DiskImage;
using TorbeRo.Backup.Engine.DiskImage.EC2;
using TorbeRo.Backup.Engine.DiskImage.RemoteRestore;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Properties;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.Utils.Report;
using TorbeRo.Base.StreamImpl;
using TorbeRo.Client;
using TorbeRo.Client.Exceptions;
using TorbeRo.Client.SG.MBS;
using TorbeRo.S3Client.EC2;
using TorbeRo.S3Client.EC2.XmlSyntax;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

/// <summary>
/// Restore runner for EC2 targets. One EC2 client and one session, made once in the constructor,
/// serve every cloud call in this class.
/// </summary>
internal class CloudVmEc2RestoreTask : RestoreRunner {
    private readonly CloudVMRestoreEC2Plan ec2Plan;
    private readonly Ec2ClientFactory clientFactory;
    private readonly Ec2ClientService ec2Client;
    private readonly Ec2SessionFactory ec2Session;
    /// <summary>
    /// Metadata of the backup being restored. It is filled by LoadBackupData before any restore
    /// path runs, and they all read instance details and snapshots from it.
    /// </summary>
    private CloudVMBackupEC2Data backupData;
    /// <summary>
    /// Temporary plan built only by RestoreUsingAgent. It stays null if that method fails before
    /// the plan is assigned, and the cleanup in its finally block then receives null.
    /// </summary>
    private Plan remotePlan;

    /// <summary>
    /// Builds the connection factory from the plan's RestoreToEC2 settings and binds the session to
    /// that target's RegionName, so every later call works in that region.
    /// </summary>
    public CloudVmEc2RestoreTask(CloudVMRestoreEC2Plan plan) : base(plan) {
        this.ec2Plan = plan;
        this.clientFactory = new Ec2ClientFactory((ICloudConnection) new CloudConnection(), this.ec2Plan.RestoreToEC2);
        this.ec2Client = this.clientFactory.a();
        this.ec2Session = this.clientFactory.B().C(this.ec2Plan.RestoreToEC2.RegionName).A();
    }

    /// <summary>
    /// Drives the whole restore: saves status, prepares, sets the tag values and decryption
    /// password, loads the metadata, then dispatches on RestoreTypeEC2. Any unknown type throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    protected override void RunBackup() {
        this.GetPlanStatus().Save((ExecutionStatus) 0);
        this.SumStatistics();
        this.PrepareBackup();
        base.GetPlanStatus();
        this.GetPlanStatus().Save((ExecutionStatus) 19);
        this.Restorer.a(this.ec2Plan.Destination);
        // The tag values are set here so that TagInstance, called by every path, labels resources
        // with the plan name and the backup path plus a fixed suffix.
        if (this.ec2Plan.RestoreToEC2 != null) {
            this.ec2Plan.RestoreToEC2.InstancePlanTag = this.ec2Plan.Name;
            this.ec2Plan.RestoreToEC2.InstanceNameTag = this.Plan().GetActualConnection().BackupPath + StringTable.DP();
        }
        // The metadata and data are encrypted with the plan's password, so it has to be set before
        // the metadata is loaded into the restorer.
        EngineConfiguration.A().a().AdvancedOptions.DecryptionPassword = this.RestorePlan.EncryptionPassword;
        // Loading must come after the password is set, and before the switch, because all three
        // restore paths read backupData.
        this.backupData = this.LoadBackupData();
        this.Restorer.G(true);
        switch (this.ec2Plan.RestoreTypeEC2) {
            case CloudVMRestoreEC2Type.RestoreInstance:
                this.RestoreInstance();
                return;
            // The Launch type attaches restored volumes to the instance named by TargetInstanceId
            // rather than launching a new one.
            case CloudVMRestoreEC2Type.Launch:
                this.AttachToExistingInstance();
                return;
            case CloudVMRestoreEC2Type.LaunchUsingAgent:
                this.RestoreUsingAgent();
                return;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Rebuilds the instance. It finds the root device's snapshot, makes volumes, obtains an image
    /// for the root (imported, or one already found), optionally launches an instance from it and
    /// attaches the other volumes. Finally it reports the image and volume ids in the plan status.
    /// </summary>
    private void RestoreInstance() {
        this.GetPlanStatus().Save((ExecutionStatus) 2);
        var snapshotDataList = this.GetSnapshots();
        var blockDeviceMappings = this.backupData.InstanceDetails.blockDeviceMappings;
        // The root mapping is the one whose device name matches the backed-up rootDeviceName; it
        // may be null if none matches.
        var blockDeviceMapping = blockDeviceMappings.FirstOrDefault(m => m.deviceName == this.backupData.InstanceDetails.rootDeviceName);
        // The root snapshot is the one whose VolumeId equals the root mapping's volume id. The
        // null check inside the predicate makes this null whenever the root mapping is null.
        var snapshotData = snapshotDataList.FirstOrDefault(d => blockDeviceMapping != null && d.VolumeId == blockDeviceMapping.ebs.volumeId);
        List<string> volumeIdList = null;
        // Consistent path: volumes come from a temporary instance, and the root volume among them
        // is turned into a fresh snapshot and then an image.
        if (this.ec2Plan.IsConsistentVssSnapshot) {
            volumeIdList = this.CreateVolumesViaTemporaryInstance(snapshotDataList);
            if (volumeIdList.Any() && blockDeviceMapping != null && snapshotData != null) {
                // Picks, among the volumes just created, the one built from the root snapshot.
                var volume = this.ec2Client.c(this.ec2Session, volumeIdList.ToArray(), this.cancelState).FirstOrDefault(v => v.snapshotId == snapshotData.SnapshotId);
                if (volume != null) {
                    this.WaitUntil(() => this.ec2Client.c(this.ec2Session, new[] {
                        volume.volumeId
                    }, this.cancelState).All(v => v.volumeId == volume.volumeId && v.status == StringTable.GetString389()));
                    // The root volume is removed from the list so it is not attached later as a
                    // data volume, and so it does not appear among the reported volume ids.
                    volumeIdList.Remove(volume.volumeId);
                    Logger.a(StringTable.Dp(), (object) volume.volumeId);
                    // A new snapshot of the root volume is taken. The poll that follows waits
                    // until that snapshot reports the expected status before the image import uses
                    // it.
                    var createSnapshotResponse = this.ec2Client.a(this.ec2Session, string.Format(StringTable.DO(), (object) this.ec2Plan.ID, (object) volume.volumeId), volume.volumeId, this.cancelState);
                    this.WaitUntil(() => this.ec2Client.C(this.ec2Session, new[] {
                        createSnapshotResponse.snapshotId
                    }, this.cancelState).Any(s => s.snapshotId == createSnapshotResponse.snapshotId && s.status == StringTable.cU()));
                    Logger.a(StringTable.DQ(), (object) createSnapshotResponse.snapshotId);
                    this.GetPlanStatus().Description = string.Format(StringTable.Dq(), (object) volume.volumeId);
                    this.GetPlanStatus().Save((ExecutionStatus) 2);
                    var importImageResponse = this.ec2Client.A(this.ec2Session, new ImageDiskContainer[1] {
                        new ImageDiskContainer() {
                            SnapshotId = createSnapshotResponse.snapshotId
                        }
                    }, this.cancelState);
                    var imageId = importImageResponse.imageId;
                    // The lambda passes the captured imageId as its out argument, so when the wait
                    // ends imageId holds the id from the import task's last poll, not the value
                    // from the initial response.
                    this.WaitUntil(() => this.CheckImportTask(importImageResponse.importTaskId, out imageId));
                    this.TagInstance(imageId);
                    Logger.a(StringTable.DR(), (object) imageId);
                    // Storing the id lets the image lookup below find this image instead of
                    // importing the root snapshot again.
                    this.backupData.ImageId = imageId;
                }
            }
        }
        // Without a root mapping nothing below runs: no volumes are created, no image is made and
        // the status is left as is.
        var importImageResponse1 = (ImportImageResponse) null;
        if (blockDeviceMapping != null) {
            // Plain volumes are created only when the consistent path gave none, or was not used.
            // If it ran and returned nothing, plain volumes are created instead.
            if (volumeIdList == null || !volumeIdList.Any())
                volumeIdList = this.CreateVolumes(snapshotDataList, blockDeviceMapping);
            if (snapshotData != null) {
                var str = (string) null;
                var image = (Image) null;
                // Looks the stored image up at most five times, sleeping three minutes after each
                // miss (after the fifth miss too), so a missing image costs about fifteen minutes
                // before the fallback import.
                if (!string.IsNullOrEmpty(this.backupData.ImageId)) {
                    for (var index = 0; index < 5; ++index) {
                        var list = this.ec2Client.A(this.ec2Session, new Dictionary<string, string> {
                            { StringTable.cx(), this.backupData.ImageId }
                        }, (string) null, this.cancelState).ToList();
                        image = list.FirstOrDefault();
                        Logger.B(StringTable.Dr(), (object) this.backupData.ImageId, (object) (image == null), (object) list.Count, (object) index);
                        if (image != null)
                            break;
                        Thread.Sleep(TimeSpan.FromMinutes(3.0));
                    }
                }
                // When no image was found, the original root snapshot is imported directly, and
                // str receives the image id through the same captured out-variable pattern.
                if (image == null) {
                    this.GetPlanStatus().Description = string.Format(StringTable.Dq(), (object) snapshotData.SnapshotId);
                    this.GetPlanStatus().Save((ExecutionStatus) 2);
                    importImageResponse1 = this.ec2Client.A(this.ec2Session, new ImageDiskContainer[1] {
                        new ImageDiskContainer() {
                            SnapshotId = snapshotData.SnapshotId
                        }
                    }, this.cancelState);
                    str = importImageResponse1.imageId;
                    this.WaitUntil(() => this.CheckImportTask(importImageResponse1.importTaskId, out str));
                } else {
                    str = image.imageId;
                }
                // A new instance is launched only when IsRunInstance is set; otherwise the image
                // and volumes are left for the status report.
                if (this.ec2Plan.IsRunInstance) {
                    this.GetPlanStatus().Description = string.Format(StringTable.DS());
                    this.GetPlanStatus().Save((ExecutionStatus) 2);
                    // The instance reuses the backed-up instance type, key, first security group
                    // and subnet; First throws if the backup lists no security group. The volume
                    // type comes from the plan, else from the root snapshot's size via
                    // ToWebActionInfo.
                    var runInstancesResponse = this.ec2Client.A(this.ec2Session, str, this.backupData.InstanceDetails.instanceType, this.backupData.InstanceDetails.keyName, this.backupData.InstanceDetails.SecurityGroups.First().groupId, this.backupData.InstanceDetails.subnetId, this.ec2Plan.RestoreToEC2.AIMRoleName, string.Empty, string.Empty, false, new VolumeType?(this.ec2Plan.RestoreToEC2.VolumeType ?? this.ToWebActionInfo(snapshotData.VolumeSize)), this.cancelState);
                    var instanceId = runInstancesResponse.instances.Select(i => i.instanceId).FirstOrDefault();
                    Logger.a(StringTable.Ds(), (object) instanceId);
                    this.TagInstance(instanceId);
                    // Waits until the new instance no longer reports state code 0 before the data
                    // volumes are attached.
                    this.WaitUntil(() => !this.ec2Client.b(this.ec2Session, new string[1] {
                        instanceId
                    }, this.cancelState).SelectMany(r => r.instances).Any(it => it.instanceId == instanceId && it.instanceState.code == 0));
                    // Data volumes are attached with device letters starting at 'b', so three
                    // volumes get the prefix plus b, c and d.
                    this.AttachVolumes(volumeIdList, instanceId, 'b');
                }
                // The image is tagged whether or not an instance was launched.
                this.TagInstance(str);
                var stringBuilder = new StringBuilder();
                stringBuilder.Append(StringTable.DT()).Append(str);
                if (volumeIdList != null && volumeIdList.Any()) {
                    stringBuilder.Append(StringTable.Dt());
                    foreach (var str1 in volumeIdList)
                        stringBuilder.Append(str1).Append(StringTable.cF());
                    // Drops the final character appended after the last volume id.
                    stringBuilder.Remove(stringBuilder.Length - 1, 1);
                }
                this.GetPlanStatus().Description = stringBuilder.ToString();
                this.GetPlanStatus().Save((ExecutionStatus) 2);
            }
        }
    }

    /// <summary>
    /// Launches a temporary instance whose block devices are built from every given snapshot, then
    /// polls it. On the first poll where the instance is found, it collects the volume ids of all
    /// non-root devices, and it returns them once the instance reaches state code 48. If the launch
    /// yields no instance, the returned list is empty and callers fall back to CreateVolumes.
    /// </summary>
    private List<string> CreateVolumesViaTemporaryInstance(List<CloudVMBackupEC2SnapshotData> snapshotDataList) {
        var instance1 = (Instance) null;
        var volumeIdList = new List<string>();
        var blockDeviceMappingList = new List<BlockDeviceMapping>();
        var str2 = StringTable.DU();
        // Device letters start at 'f' and rise by one per snapshot, so three snapshots map to the
        // prefix plus f, g and h.
        var ch = 'f';
        foreach (var snapshotData in snapshotDataList) {
            BlockDeviceMapping blockDeviceMapping1;
            var deviceMapping = blockDeviceMapping1 = new BlockDeviceMapping();
            var str3 = str2;
            var chArray = new[] {
                ch
            };
            var str4 = new string(chArray);
            var str5 = str3 + str4;
            deviceMapping.deviceName = str5;
            // deleteOnTermination is false so that the volumes are kept when the temporary
            // instance terminates, since they are the result that this method returns.
            blockDeviceMapping1.ebs = new Ebs() {
                snapshotId = snapshotData.SnapshotId,
                deleteOnTermination = false
            };
            var blockDeviceMapping2 = blockDeviceMapping1;
            blockDeviceMappingList.Add(blockDeviceMapping2);
            ++ch;
        }

        var instanceMAC = StringTable.Du();
        var deviceName = string.Empty;
        // The temporary instance uses the AMI, type, security group, subnet and role from
        // RestoreToEC2TemporaryInstance, not the target settings.
        var reservation = this.ec2Client.A(this.ec2Session, this.ec2Plan.RestoreToEC2TemporaryInstance.AMI, this.ec2Plan.RestoreToEC2TemporaryInstance.GetInstanceTypeOrDefault(), StringTable.W(), this.ec2Plan.RestoreToEC2TemporaryInstance.SecurityGroupId, this.ec2Plan.RestoreToEC2TemporaryInstance.SubnetId, this.ec2Plan.RestoreToEC2TemporaryInstance.AIMRoleName, instanceMAC, deviceName, true, new VolumeType?(), blockDeviceMappingList.ToArray(), this.cancelState);
        var instance2 = reservation.instances.FirstOrDefault();
        if (instance2 != null) {
            this.TagInstance(instance2.instanceId);
            Logger.a(StringTable.DV(), (object) instance2.instanceId, (object) instance2.blockDeviceMappings.Length);
            instance1 = this.ec2Client.b(this.ec2Session, new[] {
                instance2.instanceId
            }, this.cancelState).SelectMany(r => r.instances).FirstOrDefault(i => i.instanceId == instance2.instanceId);
            if (instance1 != null) {
                // Every poll re-describes the instance, because the volume ids and state must come
                // from fresh data rather than the launch response.
                this.WaitUntil(() => {
                    var instance = this.ec2Client.b(this.ec2Session, new[]
                    {
                        instance2.instanceId
                    }, this.cancelState).SelectMany(r => r.instances).FirstOrDefault(i => i.instanceId == instance2.instanceId);
                    // The volume ids are gathered only while the list is empty, so later polls do
                    // not add duplicates.
                    if (!volumeIdList.Any() && instance != null) {
                        Logger.a(StringTable.GetString390(), (object) instance1.blockDeviceMappings.Length);
                        foreach (var blockDeviceMapping in instance.blockDeviceMappings) {
                            if (blockDeviceMapping.deviceName != instance.rootDeviceName)
                                volumeIdList.Add(blockDeviceMapping.ebs.volumeId);
                        }
                    }
                    // The wait also ends only on cancellation, which makes WaitUntil throw.
                    return instance != null && instance.instanceState.code == (InstanceStateCodes) 48;
                });
                Logger.a(StringTable.Dv(), (object) instance1.instanceId);
            }
        }
        Logger.a(StringTable.DW(), (object) string.Join(StringTable.Dw(), volumeIdList));
        return volumeIdList;
    }

    /// <summary>
    /// Attaches each volume to the instance under the device prefix plus a letter that starts at
    /// chrCode and rises by one per volume, updating the plan status before each attach.
    /// </summary>
    private void AttachVolumes(List<string> vilme, string instanse, char chrCode) {
        var deviceMAC = StringTable.DU();
        foreach (var volumeId in vilme) {
            this.GetPlanStatus().Description = string.Format(StringTable.DX(), (object) volumeId, instanse);
            this.GetPlanStatus().Save((ExecutionStatus) 2);
            int num1;
            string str1;
            VolumeAttachment volumeAttachment;
            // The current letter is used for this volume and chrCode is advanced for the next, so
            // a start of 'g' with two volumes gives g and then h.
            int num2 = (int) chrCode;
            var str2 = deviceMAC;
            num1 = num2;
            chrCode = (char) ((uint) num1 + 1U);
            var chArray = new[] {
                (char) num1
            };
            var str3 = new string(chArray);
            str1 = str2 + str3;
            volumeAttachment = this.ec2Client.A(this.ec2Session, str1, instanse, volumeId, this.cancelState);
            Logger.A(StringTable.Dx(), (object) volumeAttachment.volumeId, (object) instanse);
        }
    }

    /// <summary>
    /// Creates one volume per snapshot in the target availability zone, skipping the snapshot of
    /// rootVolume when one is given, then tags each volume. It waits until every created volume
    /// reports the expected status and returns their ids in snapshot order.
    /// </summary>
    private List<string> CreateVolumes(List<CloudVMBackupEC2SnapshotData> snapshotDataList, BlockDeviceMapping rootVolume) {
        var volumeIdList = new List<string>();
        foreach (var snapshotData in snapshotDataList) {
            // With a null rootVolume, as AttachToExistingInstance passes, every snapshot becomes a
            // volume.
            if (rootVolume == null || snapshotData.VolumeId != rootVolume.ebs.volumeId) {
                // VolumeSize is text, and a value that does not parse becomes 0.
                var volumeSize = ParseLong(snapshotData.VolumeSize);
                var str = string.Format(StringTable.DY(), (object) snapshotData.SnapshotId, (object) volumeSize);
                this.GetPlanStatus().Description = str;
                this.GetPlanStatus().Save((ExecutionStatus) 2);
                Logger.A(str);
                var createVolumeResponse = this.ec2Client.A(this.ec2Session, snapshotData.SnapshotId, this.ec2Plan.RestoreToEC2.AvailabilityZone, volumeSize, new bool?(), new int?(), (string) null, new VolumeType?(this.ToWebActionInfo(snapshotData.VolumeSize)), this.cancelState);
                var volumeId = createVolumeResponse.volumeId;
                volumeIdList.Add(volumeId);
                this.TagInstance(volumeId);
                Logger.A(StringTable.Dy(), (object) volumeId);
            }
        }
        // For an empty list, All is true, so the wait ends at its first check.
        this.WaitUntil(() => this.ec2Client.c(this.ec2Session, volumeIdList.ToArray(), this.cancelState).All(v => v.status == StringTable.GetString389()));
        Logger.A(StringTable.DZ(), (object) volumeIdList.Count);
        return volumeIdList;
    }

    /// <summary>
    /// Chooses the snapshots to restore. When the plan lists SnapshotIds, only those found in the
    /// backup metadata are kept, in the plan's order, and unknown ids are skipped silently;
    /// otherwise all backed-up snapshots are used.
    /// </summary>
    private List<CloudVMBackupEC2SnapshotData> GetSnapshots() {
        var snapshots = new List<CloudVMBackupEC2SnapshotData>();
        if (this.ec2Plan.SnapshotIds != null && this.ec2Plan.SnapshotIds.Length != 0) {
            foreach (var str in this.ec2Plan.SnapshotIds) {
                var snapshotId = str;
                var snapshotData = this.backupData.Snapshots.FirstOrDefault(v => v.SnapshotId == snapshotId);
                if (snapshotData != null)
                    snapshots.Add(snapshotData);
            }
        } else {
            snapshots = this.backupData.Snapshots.ToList();
        }
        Logger.A(StringTable.Dz(), (object) snapshots.Count);
        return snapshots;
    }

    /// <summary>
    /// Polls the condition about every five minutes, checking for cancellation every five seconds.
    /// There is no overall time limit, so it returns only once the condition is true and throws
    /// DiskImageFatalException once cancellation is seen.
    /// </summary>
    protected void WaitUntil(WaitCondition i) {
        const int wait = 5;
        var timeSpan = TimeSpan.FromMinutes(wait);
        // Starting the clock five minutes in the past makes the first check run at once or after a
        // single five-second sleep, instead of after a full interval.
        var dateTime = DateTime.Now - timeSpan;
        var done = false;
        while (!this.cancelState.Cancelled && !done) {
            // The condition is evaluated only once the interval has passed; between checks the
            // loop just sleeps and rechecks cancellation.
            if (DateTime.Now - dateTime > timeSpan) {
                done = i();
                dateTime = DateTime.Now;
            }
            Thread.Sleep(TimeSpan.FromSeconds(wait));
        }
        if (this.cancelState.Cancelled)
            throw new DiskImageFatalException(StringTable.cr());
    }

    /// <summary>
    /// Poll step for an image import. It finds the task by id, reports its image id through imageId
    /// and returns true when the import is finished. It returns false while the task shows the one
    /// status that means keep waiting, and throws on a missing task or any other status.
    /// </summary>
    protected bool CheckImportTask(string ip, out string imageId) {
        var list = this.ec2Client.A(this.ec2Session, (string) null, this.cancelState).ToList();
        var importImageTask = list.FirstOrDefault(v => v.importTaskId == ip);
        if (importImageTask == null)
            throw new DiskImageFatalException(string.Format(StringTable.cS(), (object) ip));
        Logger.B(string.Format(StringTable.dA(), (object) importImageTask.status, (object) importImageTask.statusMessage, (object) importImageTask.progress, (object) ip));
        imageId = importImageTask.imageId;
        // flag is true for every status except the keep-waiting one; the next check turns every
        // such status except the finished one into a failure.
        var flag = importImageTask.status != StringTable.ct();
        if (flag && importImageTask.status != StringTable.cU())
            throw new DiskImageFatalException(importImageTask.statusMessage);
        return flag;
    }

    /// <summary>
    /// Picks a volume type from a size string treated as a count multiplied by 2^30. Products up to
    /// 2^40, that is values up to 1024, give standard. For example "1024" gives standard, "1025"
    /// gives gp2, and an unparsable value (0) gives standard.
    /// </summary>
    protected VolumeType ToWebActionInfo(string volumeSize) {
        return ParseLong(volumeSize) * 1073741824L <= 1099511627776L ? VolumeType.standard : VolumeType.gp2;
    }

    /// <summary>
    /// Returns 0 for null or unparsable text, because TryParse leaves its out value at 0 on
    /// failure.
    /// </summary>
    private static long ParseLong(string s) {
        var result = 0L;
        long.TryParse(s, out result);
        return result;
    }

    /// <summary>
    /// Tags any resource id (instance, volume or image) with the name and plan tag values set in
    /// RunBackup. Tags with empty values are dropped, so if both are empty an empty tag array is
    /// sent.
    /// </summary>
    protected void TagInstance(string instanseOrVolumeOrImageId) {
        Logger.a(StringTable.da(), (object) this.ec2Plan.RestoreToEC2.InstanceNameTag, (object) this.ec2Plan.RestoreToEC2.InstancePlanTag);
        var tagArray = new[] {
            new Tag() {
                key = StringTable.dB(),
                value = this.ec2Plan.RestoreToEC2.InstanceNameTag
            },
            new Tag() {
                key = StringTable.db(),
                value = this.ec2Plan.RestoreToEC2.InstancePlanTag
            }
        };
        this.ec2Client.A(this.ec2Session, new string[1] {
            instanseOrVolumeOrImageId
        }, tagArray.Where(v => !string.IsNullOrEmpty(v.value)).ToArray(), this.cancelState);
    }

    /// <summary>
    /// Finds the metadata file in the backup, picks its version for the plan's PointInTimeUTC and
    /// downloads it into memory. It then deserializes the file, stores the result in backupData and
    /// returns it. A missing file or missing version throws with the path and point in time.
    /// </summary>
    private CloudVMBackupEC2Data LoadBackupData() {
        var metafilePath = CloudVMBackupEC2Data.GetMetafilePath;
        Logger.A(StringTable.dC(), (object) metafilePath);
        var metaFileInfo = this.BackupJob.C(metafilePath);
        if (metaFileInfo == null)
            throw new Exception(string.Format(StringTable.dc(), (object) metafilePath, (object) this.ec2Plan.PointInTimeUTC));
        var versionInfo = metaFileInfo.a(this.ec2Plan.PointInTimeUTC);
        if (versionInfo == null)
            throw new Exception(string.Format(StringTable.dD(), (object) metafilePath, (object) this.ec2Plan.PointInTimeUTC));
        var destination = new MemoryStream();
        this.DownloadMetadata(metafilePath, versionInfo, (Stream) destination);
        this.backupData = SerializeHelper<CloudVMBackupEC2Data>.FromStream((Stream) new MemoryStream(destination.GetBuffer()));
        return this.backupData;
    }

    /// <summary>
    /// Restores a single file into the given stream through the shared Restorer, throwing the
    /// item's own exception when it has failed. When the feature flag is on, the restore budget and
    /// limits are applied and exceeding the quota raises RestoreQuotaExceededException.
    /// </summary>
    private void DownloadMetadata(string file, ArchiveFileInfo fileInfo, Stream destination) {
        var restoreItem = new RestoreFileItem2(file, destination, StringTable.W(), fileInfo, fileInfo.CompressedSize);
        if (FeatureFlags.aC()) {
            this.Restorer.A(this.GetRestoreBudget());
            this.Restorer.a(this.StorageLimits.RestoreLimit);
            this.Restorer.c(false);
        }
        this.Restorer.A((IRestoreTask) restoreItem);
        this.Restorer.Q();
        // An item that still appears in this collection after the run is treated as failed. The
        // item's stored exception is rethrown when present, otherwise a generic exception names
        // the file.
        if (this.Restorer.i().Contains((IRestoreTask) restoreItem)) {
            if (restoreItem.F() != null)
                throw restoreItem.F();
            throw new Exception(string.Format(StringTable.CZ(), (object) file));
        }
        if (this.Restorer.H() && FeatureFlags.aC())
            throw new RestoreQuotaExceededException(string.Format(Resources.strRestoreQuotaLimitExceeded, (object) SizeFormatter.A(this.StorageLimits.RestoreLimit))) {
                RestoreLimit = this.StorageLimits.RestoreLimit
            };
    }

    /// <summary>
    /// Sets the chunk size on the object returned by the client factory to -1 before the restore
    /// starts.
    /// </summary>
    protected void SumStatistics() {
        this.clientFactory.gc(false).SetChunkSize(-1L);
    }

    /// <summary>
    /// Restores volumes and attaches them to the existing instance named by TargetInstanceId. New
    /// device letters start just after the highest letter already used under the device prefix. It
    /// throws if the first reservation returned holds no such instance, and First throws if none is
    /// returned at all.
    /// </summary>
    private void AttachToExistingInstance() {
        this.GetPlanStatus().Save((ExecutionStatus) 2);
        var instance = this.ec2Client.b(this.ec2Session, new[] {
            this.ec2Plan.TargetInstanceId
        }, this.cancelState).First().instances.FirstOrDefault(it => it.instanceId == this.ec2Plan.TargetInstanceId);
        if (instance == null)
            throw new Exception(string.Format(StringTable.dd(), (object) this.ec2Plan.TargetInstanceId));
        var snapshots = this.GetSnapshots();
        var source = (List<string>) null;
        if (this.ec2Plan.IsConsistentVssSnapshot)
            source = this.CreateVolumesViaTemporaryInstance(snapshots);
        // As in RestoreInstance, plain volumes are created when the consistent path was not used
        // or returned no volume ids.
        if (source == null || !source.Any())
            source = this.CreateVolumes(snapshots, (BlockDeviceMapping) null);
        var deviceName1 = StringTable.DU();
        var instanceMAC = 'b';
        // Finds the highest last letter among devices starting with the prefix. Existing prefix+b
        // and prefix+f give 'f', so attaching starts at 'g'; with no such devices the start is
        // 'c'.
        foreach (var mapping in instance.blockDeviceMappings) {
            if (mapping.deviceName.StartsWith(deviceName1)) {
                var chArray = new[] {
                    (char) mapping.deviceName[mapping.deviceName.Length - 1]
                };
                var ch = new string(chArray);
                if (instanceMAC < ch[0])
                    instanceMAC = ch[0];
            }
        }
        Logger.A(StringTable.dE(), (object) (deviceName1 + instanceMAC));
        var num1 = instanceMAC + 1;
        instanceMAC = (char) num1;
        this.AttachVolumes(source, instance.instanceId, (char) num1);
    }

    /// <summary>
    /// Restores through a remote agent. It builds a temporary file-level plan from this plan's
    /// items and exclusions, hands the snapshots and plan to the remote session and waits for it.
    /// The wait result becomes an exception or a report record. On failure the saved remote
    /// parameters are deleted and the exception is rethrown, and the finally block passes the
    /// temporary plan to PlanCleaner.d on every exit.
    /// </summary>
    private void RestoreUsingAgent() {
        try {
            var snapshotDataList = this.GetSnapshots();
            // An empty snapshot selection is rejected before any remote work starts.
            if (snapshotDataList == null || !snapshotDataList.Any())
                throw new Exception(StringTable.de());
            var message1 = string.Format(StringTable.GetString374(), (object) EngineSettings.MBSEndpointBase);
            Logger.a(StringTable.GetString375(), (object) message1);
            var customPath = PathHelper.a(EngineSettings.Instance.MBSFolderPath, this.ec2Plan.CustomPathFileLevelRestore);
            // The temporary plan takes its connection, items and exclusions from this plan and
            // runs a pre-action that fails the run if the action fails.
            var plan = new Plan {
                UseBlockLevelUpload = false,
                ConnectionID = this.ec2Plan.ConnectionID,
                BackupEmptyFolders = true,
                BackupNTFSPermissions = true,
                ExcludeFodlerList = this.ec2Plan.ExcludeFodlerList,
                IsSimple = true,
                Name = StringTable.GetString376(),
                SavePlanInCloud = false,
                Items = this.ec2Plan.Items,
                ExcludedItems = this.ec2Plan.ExcludedItems,
                CustomPath = customPath,
                Actions = new Actions() {
                    Pre = new BackupActionPre() {
                        Enabled = true,
                        CommandLine = StringTable.GetString377(),
                        TerminateOnFailure = true,
                        Arguments = StringTable.GetString378()
                    }
                }
            };
            this.remotePlan = plan;
            PlanCleaner.C(this.remotePlan);
            // The session must also be of type ta, because it is given the snapshots and plan
            // through that type; otherwise the method throws.
            var executor = RemoteSessionFactory.A((RestoreDiskImagePlanBase) this.ec2Plan, (RemoteSessionOptions) new ti(this.cancelState));
            Logger.A(StringTable.GetString379(), (object) (executor != null), (object) !this.ec2Plan.IsRemoteRestore);
            var remoteExec = executor as ta;
            Logger.A(StringTable.GetString380(), (object) (remoteExec != null));
            if (remoteExec == null)
                throw new Exception(StringTable.GetString381());
            remoteExec.A(snapshotDataList);
            remoteExec.A(this.remotePlan);
            var remoteExecParams = RemoteExecParams.GetRemoteExecuteParams(this.remotePlan);
            // Previously saved parameters for this plan are reused only when Gx accepts them;
            // otherwise Gv supplies new ones, which are then saved for the plan.
            if (remoteExecParams == null || !executor.Gx(remoteExecParams))
                remoteExecParams = executor.Gv();
            remoteExecParams.SaveRemoteExecuteParams(this.remotePlan);
            var waitResult = this.WaitForRemoteRestore(executor, remoteExecParams);
            // The saved parameters are deleted once waiting ends, whatever the result.
            RemoteExecParams.DeleteRemoteExecParams(this.remotePlan);
            Thread.Sleep(TimeSpan.FromMinutes(1.0));
            // Cancelled calls GY with the parameters and throws OperationCanceledException; a
            // terminated remote instance throws with its id.
            if (waitResult == Ec2DiskImageRestoreJob.WaitResult.Cancelled) {
                executor.GY(remoteExecParams);
                throw new OperationCanceledException();
            }
            if (waitResult == Ec2DiskImageRestoreJob.WaitResult.RemoteInstanceTerminated)
                throw new DiskImageFatalException(string.Format(StringTable.GetString382(), (object) remoteExecParams.InstanceId));
            // A report record is written only for Done when the plan has a status, and it uses
            // that status's description, uploaded size and elapsed seconds.
            if (waitResult == Ec2DiskImageRestoreJob.WaitResult.Done && this.ec2Plan.Status != null) {
                executor.Gy(remoteExecParams);
                ReportWriter2.A(new Record(this.Connection(), this.ec2Plan.Status.Description, OperationTypes.Restore, StringTable.W(), this.ec2Plan.Status.UploadedFileSize, this.ec2Plan.ID, DateTime.UtcNow, (int) this.ec2Plan.Status.ElapsedTime.TotalSeconds));
            }
        } catch (Exception ex) {
            // The exception is logged and the saved parameters are deleted before it is rethrown,
            // so no parameters are left behind for this plan.
            Logger.b((object) ex);
            RemoteExecParams.DeleteRemoteExecParams(this.remotePlan);
            throw;
        } finally {
            PlanCleaner.d(this.remotePlan);
        }
    }

    /// <summary>
    /// Polls the remote session until its status stops running and returns Done then. It returns
    /// Cancelled when cancellation is seen, and RemoteInstanceTerminated when Gx stops accepting
    /// the parameters while the run is still going. Between polls it sleeps for the number of
    /// seconds given by gA.
    /// </summary>
    protected Ec2DiskImageRestoreJob.WaitResult WaitForRemoteRestore(RemoteSession executor, RemoteExecParams remotePlanGuid) {
        var flag = true;
        do {
            try {
                flag = this.UpdateRemoteStatus(executor, remotePlanGuid);
                if (this.cancelState != null && this.cancelState.Cancelled) {
                    executor.a(remotePlanGuid);
                    return Ec2DiskImageRestoreJob.WaitResult.Cancelled;
                }
            } catch (Exception ex) {
                // A failed poll is only logged, and flag keeps its last value, so polling
                // continues after a transient error.
                Logger.b((object) StringTable.GetString383(), ex);
            }
            // Gx is checked and the sleep happens only while the remote run is still going; once
            // flag is false the loop ends with Done.
            if (flag) {
                if (!executor.Gx(remotePlanGuid))
                    return Ec2DiskImageRestoreJob.WaitResult.RemoteInstanceTerminated;
                Thread.Sleep(TimeSpan.FromSeconds(executor.gA()));
            }
            // Cancellation seen after the sleep returns Cancelled without calling a on the
            // session, unlike the check inside the try block.
            if (this.cancelState != null && this.cancelState.Cancelled)
                return Ec2DiskImageRestoreJob.WaitResult.Cancelled;
        } while (flag);

        return Ec2DiskImageRestoreJob.WaitResult.Done;
    }

    /// <summary>
    /// Copies the remote status into the temporary plan and the local plan status and returns
    /// whether the remote run is still going. A null status keeps polling: it returns true and
    /// records a fixed description.
    /// </summary>
    private bool UpdateRemoteStatus(RemoteSession executor, RemoteExecParams remotePlanGuid) {
        var flag = true;
        var copyStatus = executor.A(remotePlanGuid);
        // The remote status replaces remotePlan.Status, gets this plan's id and a default folder
        // when it has none, then is saved without recalculating the speed.
        if (copyStatus != null) {
            Logger.a(StringTable.GetString384(), (object) copyStatus.Mode, (object) copyStatus.Description, (object) copyStatus.Speed, (object) copyStatus.BytesSent);
            if (copyStatus.Error != null)
                Logger.a(StringTable.GetString385(), (object) copyStatus.Error.GetDescription());
            copyStatus.NoRecalcSpeedOnUpdate = true;
            copyStatus.PlanID = this.remotePlan.ID;
            if (string.IsNullOrEmpty(copyStatus.PlanFolder))
                copyStatus.PlanFolder = StringTable.GetString386();
            this.remotePlan.Status = copyStatus;
            this.ToWebActionInfo(copyStatus);
            this.GetPlanStatus().SaveAlways(false);
            flag = copyStatus.IsRunning;
        } else {
            // Without a status the run is assumed still going, so the wait loop keeps polling.
            this.GetPlanStatus().Description = StringTable.GetString387();
            this.GetPlanStatus().SaveAlways(false);
            Logger.a(StringTable.GetString388());
        }
        return flag;
    }

    /// <summary>
    /// Marks the restored object type as an EC2 instance.
    /// </summary>
    protected override BackupObjectTypes GetBackupObjectType() {
        return BackupObjectTypes.EC2Instance;
    }

    /// <summary>
    /// Condition polled by WaitUntil; returning true ends the wait.
    /// </summary>
    protected delegate bool WaitCondition();
}
