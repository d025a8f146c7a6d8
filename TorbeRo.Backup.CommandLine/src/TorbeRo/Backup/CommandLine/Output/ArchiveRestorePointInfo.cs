/*
 * Holds an archive restore point's name, type, summary state and generation id as a serializable
 * data contract; each shorter constructor chains into the three-argument one, which sets every
 * property except GenerationId.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace TorbeRo.Backup.CommandLine.Output
{
	[DataContract]
	[Obfuscation]
	public class ArchiveRestorePointInfo
	{
		#region Properties

		/// <summary>
		/// No constructor sets this, so it stays null until assigned.
		/// </summary>
		[DataMember]
		public string GenerationId
		{
			get;
			set;
		}

		[DataMember]
		public string Name 
		{ 
			get; 
			set; 
		}

		[DataMember]
		public string SummaryState
		{
			get;
			set;
		}

		[DataMember]
		public string Type 
		{ 
			get; 
			set; 
		}
		#endregion

		#region Ctor

		public ArchiveRestorePointInfo()
			:this("")
		{
		}

		/// <summary>
		/// Type and SummaryState stay null when only a name is given.
		/// </summary>
		public ArchiveRestorePointInfo(string name)
			:this(name, null)
		{
		}

		public ArchiveRestorePointInfo(string name, string type)
			: this(name, type, null)
		{
		}

		public ArchiveRestorePointInfo(string name, string type, string state)
		{
			this.Name = name;
			this.Type = type;
			this.SummaryState = state;
		}

		#endregion

	}
}
