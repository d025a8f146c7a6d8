/*
 * Records one GPU attachment found on an instance. It links to the instance row through the
 * integer AwsInstanceId and also keeps the provider's instance identifier as text in InstanceId.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AWS.EC2
{
	[ComVisible(false)]
	public class ElasticGpu : IEntity
	{
		public int AwsInstanceId { get; set; }

		public int Id { get; set; }

		public string ElasticGpuId { get; set; }

		public string Health { get; set; }

		public string State { get; set; }

		public string Type { get; set; }

		public string AvailabilityZone { get; set; }
		public DateTime LastChanged { get; set; }
		public string InstanceId { get; set; }
	}
}
