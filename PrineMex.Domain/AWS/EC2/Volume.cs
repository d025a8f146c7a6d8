/*
 * Describes one storage volume attached to an instance: its size, type, encryption and snapshot
 * details, plus its attachment state, device and time. It links to the instance row by
 * AwsInstanceId and also keeps the provider's instance identifier in InstanceId, and most values
 * are nullable so they can stay unset.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AWS.EC2
{
	[ComVisible(false)]
	public class Volume : IEntity
	{
		public int AwsInstanceId { get; set; }

		public int Id { get; set; }

		public int? Size { get; set; }

		public DateTime? CreationDate { get; set; }

		public string State { get; set; }

		public string VolumeId { get; set; }

		public bool? IsEncrypted { get; set; }

		public string VolumeType { get; set; }

		public string SnapShotId { get; set; }

		public bool? IsDeleteOnTermation { get; set; }

		public int? Iops { get; set; }

		public string AvailabilityZone { get; set; }

		public string KmsKeyId { get; set; }

		public string AttachmentState { get; set; }

		public string Device { get; set; }

		public DateTime? AttachTime { get; set; }
		public DateTime LastChanged { get; set; }

		public string InstanceId { get; set; }
	}
}
