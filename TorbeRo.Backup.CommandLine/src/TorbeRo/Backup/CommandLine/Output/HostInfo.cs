/*
 * Serializable output record for one host, carrying its name and host type.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace TorbeRo.Backup.CommandLine.Output
{
	[DataContract]
	[Obfuscation]
	[Serializable]
	public class HostInfo
	{
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string HostType { get; set; }
	}
}
