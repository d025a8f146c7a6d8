/*
 * Describes disks in an image backup for command-line output: ListIbbInfo holds a list of IbbDisk
 * entries, and each IbbDisk holds a list of Volume entries with mount points, file system, sizes
 * and flags. Every constructor of ListIbbInfo and IbbDisk creates an empty list, so callers can
 * add disks and volumes directly after construction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Base.CommandLine;

namespace TorbeRo.Backup.CommandLine.Output
{
    [Serializable]
    [DataContract]
    [System.Reflection.Obfuscation]
    public class ListIbbInfo : OutputObjectBase
    {

        [DataContract]
        [System.Reflection.Obfuscation]
        public class Volume
        {
            [DataMember]
            public string[] MountPoints { get; set; }
            [DataMember]
            public bool Supported { get; set; }
            [DataMember]
            public bool RequiredBySystem { get; set; }
            [DataMember]
            public string DriveType { get; set; }
            [DataMember]
            public FileSystemType FileSystemType { get; set; }
            /// <summary>
            /// Nullable, so a volume without this identity carries no value rather than an empty
            /// Guid.
            /// </summary>
            [DataMember]
            public Guid? WindowsVolumeIdentity { get; set; }
            [DataMember]
            public long Length { get; set; }
            [DataMember]
            public long UsedSpace { get; set; }
            [DataMember]
            public string Label { get; set; }
            [DataMember]
            public bool IsBoot { get; set; }
            [DataMember]
            public bool IsActive { get; set; }
            [DataMember]
            public bool IsBitLocker { get; set; }

            /// <summary>
            /// Copies all twelve values as given; mountPoints is stored by reference, so later
            /// changes to the caller's array show in this volume.
            /// </summary>
            public Volume(string[] mountPoints, bool supported, bool requiredBySystem, string driveType, FileSystemType fileSystemType, Guid? windowsVolumeIdentity, long length, long usedSpace, string label, bool isBoot, bool isActive, bool isBitLocker)
            {
                MountPoints = mountPoints;
                Supported = supported;
                RequiredBySystem = requiredBySystem;
                DriveType = driveType;
                FileSystemType = fileSystemType;
                WindowsVolumeIdentity = windowsVolumeIdentity;
                Length = length;
                UsedSpace = usedSpace;
                Label = label;
                IsBoot = isBoot;
                IsActive = isActive;
                IsBitLocker = isBitLocker;
            }

            /// <summary>
            /// Leaves MountPoints and the other reference members null and the rest at their
            /// defaults.
            /// </summary>
            public Volume() { }
        }

        [DataContract]
        [System.Reflection.Obfuscation]
        public class IbbDisk
        {
            [DataMember]
            public uint? Disk { get; set; }

            [DataMember]
            public string Type { get; set; }

            [DataMember]
            public long Capacity { get; set; }

            [DataMember]
            public string Model { get; set; }

            [DataMember]
            public Guid Id { get; set; }

            [DataMember]
            public List<Volume> Volumes { get; set; }

            /// <summary>
            /// Only the volume list is created; every other member keeps its default.
            /// </summary>
            public IbbDisk()
            {
                Volumes = new List<Volume>();
            }


            /// <summary>
            /// BackupType and Date are set only by the seven-argument constructor; the other two
            /// forms leave them null.
            /// </summary>
            [DataMember]
            public string BackupType { get; set; }

            [DataMember]
            public string Date { get; set; }

            /// <summary>
            /// Runs the five-argument constructor first, which sets the disk fields and creates the
            /// volume list, then adds the date and backup type.
            /// </summary>
            public IbbDisk(uint? diskNumber, string driveType, long capacity, string model, Guid diskId,
                           string backupType, string date)
                : this(diskNumber, driveType, capacity, model, diskId)
            {
                Date = date;
                BackupType = backupType;
            }

            public IbbDisk(uint? diskNumber, string driveType, long capacity, string model, Guid diskId)
            {
                Volumes = new List<Volume>();
                Disk = diskNumber;
                Type = driveType;
                Capacity = capacity;
                Model = model;
                Id = diskId;
            }

        }

        [DataMember]
        public List<IbbDisk> Disks { get; set; }

        public ListIbbInfo()
        {
            Disks = new List<IbbDisk>();
        }
    }
}
