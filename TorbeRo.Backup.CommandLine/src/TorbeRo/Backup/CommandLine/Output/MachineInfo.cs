/*
 * Serializable output record holding the name of one machine.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace TorbeRo.Backup.CommandLine.Output
{
	[DataContract]
	[Serializable]
	[Obfuscation]
	public class MachineInfo
	{
		[DataMember]
		public string Name { get; set; }
	}
}
