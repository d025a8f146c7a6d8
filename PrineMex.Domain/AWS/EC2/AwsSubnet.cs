/*
 * Stores one scanned subnet with its address block, availability data and state, plus the
 * instances placed in it and any IPv6 blocks attached to it. Both child lists start empty in the
 * constructor so loaders can append to them directly. AwsContainerId links the subnet to its
 * owning container record.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AWS.EC2
{
    [ComVisible(false)]
    public class AwsSubnet : IEntity
    {
        public AwsSubnet()
        {
            Instances = new List<Instance>();
            SubnetIpv6Cidrs = new List<SubnetIpv6Cidr>();
        }

        public List<Instance> Instances { get; set; }

        public List<SubnetIpv6Cidr> SubnetIpv6Cidrs { get; set; }

        public int AwsContainerId { get; set; }

        public int Id { get; set; }

        public string SubnetId { get; set; }

        public string AvailabilityZone { get; set; }

        public int? AvailableIpAddressCount { get; set; }

        public string CidrBlock { get; set; }

        public bool? IsDefaultForAz { get; set; }

        public bool? IsMapPublicIpOnLaunch { get; set; }

        public string State { get; set; }

        public string VpcId { get; set; }

        public DateTime LastChanged { get; set; }
    }
}
