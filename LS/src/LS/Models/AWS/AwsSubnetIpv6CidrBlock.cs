/*
 * Data record for one IPv6 block of a subnet; its id fields use an AWS prefix, as in AWSSubnetId
 * rather than AwsSubnetId.
 */
using System;

namespace LS.Models.AWS
{
    public class AwsSubnetIpv6CidrBlock
    {
        public int AWSSubnetIpv6CidrBlockId { get; set; }

        public int AWSSubnetId { get; set; }

        public string Ipv6CidrBlock { get; set; }

        public string State { get; set; }

        public DateTime LastChanged { get; set; }
    }
}
