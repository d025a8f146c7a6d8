using System;
using System.Runtime.InteropServices;
using PrineMex.Domain.Enums;
using PrineMex.Utilities;

namespace PrineMex.Domain.AWS.EC2
{
	/// <summary>
	/// Address on an AWS network interface; the type is stored as text through TypeString.
	/// </summary>
	[ComVisible(false)]
	public class IpAddress : IEntity
	{
		public IpAddress(string ip, AwsIpAddressType type, DateTime lastChanged)
		{
			Ip = ip;
			Type = type;
			LastChanged = lastChanged;
		}

		// For EF Core when loading rows: Type is not mapped, so it comes back through TypeString.
		private IpAddress()
		{
		}

		public int Id { get; set; }

		public int AwsNetworkInterfaceId { get; set; }

		public string Ip { get; set; }

		public AwsIpAddressType Type { get; set; }

		/// <summary>
		/// Parsing ignores case and throws for an unknown or null name.
		/// </summary>
		public string TypeString
		{
			get => Type.ToString();
			set => Type = value.ParseEnum<AwsIpAddressType>();
		}

		public DateTime LastChanged { get; set; }
	}
}
