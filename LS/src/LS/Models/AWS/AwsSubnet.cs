/*
 * Data record for a subnet inside one AwsContainer, linked by AwsContainerId. Instances point at
 * it through AwsSubnetId, and it holds its IPv6 block records.
 */
using System.Collections.Generic;
using System;

namespace LS.Models.AWS
{
    public class AwsSubnet
    {
        public int AwsSubnetId { get; set; }

        public int AwsContainerId { get; set; }

        public string SubnetId { get; set; }

        public string AvailabilityZone { get; set; }

        /// <summary>
        /// AvailableIpAddressCount is a plain int and reads 0 when unset.
        /// </summary>
        public int AvailableIpAddressCount { get; set; }

        public string CidrBlock { get; set; }

        public bool DefaultForAz { get; set; }

        public bool MapPublicIpOnLaunch { get; set; }

        public string State { get; set; }

        public DateTime LastChanged { get; set; }

        public AwsContainer AwsContainer { get; set; }

        /// <summary>
        /// Both lists stay null until assigned, unlike the child lists on AwsInstance.
        /// </summary>
        public List<AwsInstance> AwsInstances { get; set; }

        public List<AwsSubnetIpv6CidrBlock> AwsSubnetIpv6CidrBlocks { get; set; }
    }
}
