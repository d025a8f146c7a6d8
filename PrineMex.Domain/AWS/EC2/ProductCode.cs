/*
 * Stores one product code and its type found on an instance, linked to the instance row through
 * AwsInstanceId.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AWS.EC2
{
	[ComVisible(false)]
	public class ProductCode : IEntity
	{
		public int AwsInstanceId { get; set; }

		public int Id { get; set; }

		public string ProductCodeId { get; set; }

		public string ProductCodeType { get; set; }

		public DateTime LastChanged { get; set; }
	}
}
