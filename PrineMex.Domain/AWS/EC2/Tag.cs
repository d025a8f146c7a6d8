/*
 * Stores one key and value pair attached to an instance, linked to it by AwsInstanceId.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AWS.EC2
{
	[ComVisible(false)]
	public class Tag : IEntity
	{
		public int AwsInstanceId { get; set; }

		public int Id { get; set; }

		public string Key { get; set; }

		public string Value { get; set; }
		public DateTime LastChanged { get; set; }
	}
}
