/*
 * Serializable output record for one volume, carrying its id and a detail string.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace TorbeRo.Backup.CommandLine.Output
{
	[DataContract]
	[Serializable]
	[Obfuscation]
	public class VolumeInfo
	{
		[DataMember]
		public string Id { get; set; }
		[DataMember]
		public string Detail { get; set; }
	}
}
