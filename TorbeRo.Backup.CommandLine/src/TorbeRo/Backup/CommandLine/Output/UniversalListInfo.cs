/*
 * Serializable output object that can carry any level of a backup listing: account, prefix, bunch,
 * generation, restore point, host, machine, disk, volume, snapshot, folder, file and version. Each
 * of these 13 levels has a single-item property and a list property, so one type serves both a
 * single result and a listing. Properties that are not set stay null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using TorbeRo.Base.CommandLine;

namespace TorbeRo.Backup.CommandLine.Output
{
	[DataContract]
	[Serializable]
	[Obfuscation]
	public class UniversalListInfo : OutputObjectBase
	{
		[DataMember]
		public AccountInfo Account { get; set; }
		[DataMember]
		public PrefixInfo Prefix { get; set; }
		/// <summary>
		/// Bunch alone states IsRequired = false explicitly, which is also the DataMember default.
		/// </summary>
		[DataMember(IsRequired = false)]
		public BunchesList.Bunch Bunch { get; set; }

		[DataMember]
		public GenerationInfo Generation { get; set; }
		[DataMember]
		public RestorePointInfo RestorePoint { get; set; }

		[DataMember]
		public HostInfo Host { get; set; }
		[DataMember]
		public MachineInfo Machine { get; set; }
		[DataMember]
		public DiskInfo Disk { get; set; }
		[DataMember]
		public VolumeInfo Volume { get; set; }
		[DataMember]
		public SnapshotInfo Snapshot { get; set; }
		[DataMember]
		public FolderInfo Folder { get; set; }
		/// <summary>
		/// This FileInfo is not System.IO.FileInfo, because System.IO is not imported.
		/// </summary>
		[DataMember]
		public FileInfo File { get; set; }
		[DataMember]
		public VersionInfo Version { get; set; }
		[DataMember]
		public List<AccountInfo> Accounts { get; set; }
		[DataMember]
		public List<PrefixInfo> Prefixes { get; set; }
		[DataMember]
		public List<BunchesList.Bunch> Bunches { get; set; }
		[DataMember]
		public List<GenerationInfo> Generations { get; set; }
		[DataMember]
		public List<RestorePointInfo> RestorePoints { get; set; }
		[DataMember]
		public List<HostInfo> Hosts { get; set; }
		[DataMember]
		public List<MachineInfo> Machines { get; set; }
		[DataMember]
		public List<DiskInfo> Disks { get; set; }
		[DataMember]
		public List<VolumeInfo> Volumes { get; set; }
		[DataMember]
		public List<SnapshotInfo> Snapshots { get; set; }
		[DataMember]
		public List<FolderInfo> Folders { get; set; }
		[DataMember]
		public List<FileInfo> Files { get; set; }
		[DataMember]
		public List<VersionInfo> Versions { get; set; }
	}
}
