/*
 * Stores one IPv6 CIDR block and its state for a subnet, linked to the subnet row through
 * AWSSubnetId.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AWS.EC2
{
	[ComVisible(false)]
	public class SubnetIpv6Cidr : IEntity
	{
		public int Id { get; set; }

		public int AWSSubnetId { get; set; }

		public string Ipv6CidrBlock { get; set; }

		public string State { get; set; }

		public DateTime LastChanged { get; set; }
	}
}
