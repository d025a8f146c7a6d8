/*
 * Groups what a scan found in one network container: its subnets, instances and security groups,
 * each held in a list the constructor creates empty. The container belongs to an Asset, referenced
 * both by AssetId and by the Asset property, and carries its region both as Region and as
 * RegionCode.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AWS.EC2
{
    [ComVisible(false)]
    public class Container : IEntity
    {
        public Container()
        {
            Subnets = new List<AwsSubnet>();
            Instances = new List<Instance>();
            SecurityGroups = new List<SecurityGroup>();
        }

        public List<AwsSubnet> Subnets { get; set; }

        public List<Instance> Instances { get; set; }

        public List<SecurityGroup> SecurityGroups { get; set; }

        /// <summary>
        /// AssetId and Asset describe the same link, so keep them in agreement when changing either
        /// one.
        /// </summary>
        public int AssetId { get; set; }
        public int Id { get; set; }

        public string Type { get; set; }

        public bool? IsDefault { get; set; }

        public string State { get; set; }

        public string VpcId { get; set; }

        public string Region { get; set; }

        public string Name { get; set; }

        public string RegionCode { get; set; }

        public string InstanceTenancy { get; set; }

        public DateTime LastChanged { get; set; }

        public Asset Asset { get; set; }
        public bool IsDalteLorExclusive { get; set; }
    }
}
