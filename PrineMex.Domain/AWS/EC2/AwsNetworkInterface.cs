/*
 * Describes one network interface found on a scanned instance, stored as an entity whose
 * IpAddresses list holds the addresses bound to it. AwsInstanceId links the row to its owning
 * instance record by an integer key, while NetworkInterfaceId keeps the provider's own identifier
 * as text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AWS.EC2
{
	[ComVisible(false)]
	public class AwsNetworkInterface : IEntity
	{
		public AwsNetworkInterface()
		{
			// Created empty so addresses can be appended directly after construction.
			IpAddresses = new List<IpAddress>();
		}

		public List<IpAddress> IpAddresses { get; set; }

		public int AwsInstanceId { get; set; }

		public int Id { get; set; }

		public string NetworkInterfaceId { get; set; }

		public string PrivateIpAddress { get; set; }

		public string PrivateDnsName { get; set; }

		public string MacAddress { get; set; }

		public string OwnerId { get; set; }

		public string SubnetId { get; set; }

		public bool? IsSourceDestChecked { get; set; }

		public string Status { get; set; }

		public DateTime? AttachTime { get; set; }

		public string Description { get; set; }

		public string InterfaceType { get; set; }

		public string RequesterId { get; set; }

		public bool? IsRequesterManaged { get; set; }

		public string AvailabilityZone { get; set; }

		public bool? IsDeleteOnTermination { get; set; }

		public DateTime LastChanged { get; set; }
	}
}
