/*
 * Data record for one address string that belongs to an AwsNetworkInterface, linked both by
 * AwsNetworkInterfaceId and by the matching object reference.
 */
using System;

namespace LS.Models.AWS
{
    public class AwsIpAddress
    {
        public int AwsIpAddressId { get; set; }

        public int AwsNetworkInterfaceId { get; set; }

        public string IpAddress { get; set; }

        public string Type { get; set; }

        public DateTime LastChanged { get; set; }

        public AwsNetworkInterface AwsNetworkInterface { get; set; }
    }
}
