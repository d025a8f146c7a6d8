/*
 * Bundles one scan's results (containers, hosts and images) into three lists that start empty.
 * Unlike the other classes here, it is not an entity.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AWS.EC2
{
	[ComVisible(false)]
	public class Ec2ScannedData
	{
		public Ec2ScannedData()
		{
			Containers = new List<Container>();
			Hosts = new List<Host>();
			Amis = new List<Ami>();
		}

		public List<Container> Containers { get; set; }

		public List<Host> Hosts { get; set; }

		public List<Ami> Amis { get; set; }
	}
}
