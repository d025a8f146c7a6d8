/*
 * Holds one snapshot of an ESX host's hardware, network and guest machine inventory.
 * VmwareClient.GetContainerContents creates a new instance on every call and sets each member on
 * its own. Any member whose lookup failed keeps its default of null or zero, and the lists stay
 * null until they are assigned.
 */
namespace PrineMex.Vmware
{
	using System;
	using System.Collections.Generic;

	public class VmServerInfo
	{
		public VmServerInfo()
		{
		}

		public string Hostname
		{
			get;
			set;
		}

		public string Fullname
		{
			get;
			set;
		}

		public string Model
		{
			get;
			set;
		}

		public string Manufacturer
		{
			get;
			set;
		}

		public string Serial
		{
			get;
			set;
		}

		public string BIOS
		{
			get;
			set;
		}

		public DateTime? BIOSDate
		{
			get;
			set;
		}

		public string TotalMemory
		{
			get;
			set;
		}

		public string Processor
		{
			get;
			set;
		}

		public List<Disk> Disks
		{
			get;
			set;
		}

		public string[] DNS
		{
			get;
			set;
		}

		public string DefaultGateway
		{
			get;
			set;
		}

		public List<Network> PhysicalNetworkDevices
		{
			get;
			set;
		}

		public List<Network> VirtualNetworkDevices
		{
			get;
			set;
		}

		public List<Network> ConsoleVirtualDevices
		{
			get;
			set;
		}

		/// <summary>
		/// Uptime is a public field rather than a property. It is filled from the host's hardware
		/// uptime query and stays 0 when that query fails.
		/// </summary>
		public long Uptime;

		public List<VmInfo> VMs
		{
			get;
			set;
		}

		public List<string> IdentifierInfo
		{
			get;
			set;
		}

		public int numCpuCores { get; set; }
		public int numCpuPkgs { get; set; }
		public int numCpuThreads { get; set; }
		public int numHBAs { get; set; }
		public int numNics { get; set; }
	}
}
