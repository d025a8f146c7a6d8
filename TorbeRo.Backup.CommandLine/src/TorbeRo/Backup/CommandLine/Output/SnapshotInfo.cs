/*
 * Serializable output record for a snapshot, carrying its name and whether it is active.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace TorbeRo.Backup.CommandLine.Output
{
	[DataContract]
	[Serializable]
	[Obfuscation]
	public class SnapshotInfo
	{
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public bool IsActive { get; set; }
	}
}
