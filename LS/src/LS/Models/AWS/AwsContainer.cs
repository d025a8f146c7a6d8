/*
 * Data record that groups subnets, instances and security groups under one integer key. It also
 * holds an AssetId and a region, both as strings and as an AwsRegion object.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace LS.Models.AWS
{
    public class AwsContainer
    {
        public int AwsContainerId { get; set; }

        public int AssetId { get; set; }

        public string AssetName { get; set; }

        public string Type { get; set; }

        public bool IsDefault { get; set; }

        public string State { get; set; }

        public string VpcId { get; set; }

        public string RegionCode { get; set; }

        public string Region { get; set; }

        public DateTime LastChanged { get; set; }

        /// <summary>
        /// These lists are not initialised here, so they stay null until something assigns them.
        /// </summary>
        public List<AwsSubnet> AwsSubnets { get; set; }

        public List<AwsInstance> AwsInstances { get; set; }

        public List<AwsSecurityGroup> AwsSecurityGroups { get; set; }

        public AwsRegion AwsRegion { get; set; }
    }
}
