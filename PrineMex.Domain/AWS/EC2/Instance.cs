/*
 * Holds the recorded state of one EC2 instance as a plain entity: its child collections, integer
 * links to its asset, container and optional host, subnet and image, and the text and flag values
 * read from a scan. Apart from the constructor and IsVpc it has no logic, and every other member
 * is a public get/set property. Nullable values such as CoreCount, SourceDestCheck and LaunchTime
 * let an unreported value stay distinct from zero, false or a default date.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// EC2 instance with its interfaces, volumes, groups, codes, GPUs and tags.
    /// </summary>
    [ComVisible(false)]
    public class Instance : IEntity
    {
        /// <summary>
        /// Fills every collection with an empty list so code can add interfaces, volumes, groups,
        /// codes, GPUs and tags at once. A list later set to null through its setter loses this.
        /// </summary>
        public Instance()
        {
            NetworkInterfaces = new List<AwsNetworkInterface>();
            Volumes = new List<Volume>();
            SecurityGroups = new List<SecurityGroup>();
            ProductCodes = new List<ProductCode>();
            ElasticGpus = new List<ElasticGpu>();
            Tags = new List<Tag>();
        }

        public List<AwsNetworkInterface> NetworkInterfaces { get; set; }

        public List<Volume> Volumes { get; set; }
        public List<SecurityGroup> SecurityGroups { get; set; }

        public List<ProductCode> ProductCodes { get; set; }

        public List<ElasticGpu> ElasticGpus { get; set; }

        public List<Tag> Tags { get; set; }

        public int AssetId { get; set; }

        /// <summary>
        /// Unlike the nullable links below, AwsContainerId is a plain int, so every instance
        /// carries a container link.
        /// </summary>
        public int AwsContainerId { get; set; }

        /// <summary>
        /// Host, subnet and image links are optional.
        /// </summary>
        public int? HostId { get; set; }

        public int? AwsSubnetId { get; set; }

        public int? AmiId { get; set; }

        public int Id { get; set; }

        public string InstanceId { get; set; }

        public string State { get; set; }

        public string Platform { get; set; }

        public string Kernel { get; set; }

        public string Name { get; set; }

        public string Environment { get; set; }

        public string KeyPairName { get; set; }

        public string VirtualizationType { get; set; }

        public string PublicDnsName { get; set; }

        public string PublicIpAddress { get; set; }

        public string Hypervisor { get; set; }

        public string Architecture { get; set; }

        public string InstanceProfileId { get; set; }

        public string InstanceProfileArn { get; set; }

        public string RootDeviceName { get; set; }

        public string RootDeviceType { get; set; }

        public string CpuCredits { get; set; }

        public string Region { get; set; }

        public string RegionCode { get; set; }

        public string AvailabilityZone { get; set; }

        public string GroupName { get; set; }

        public string LifeCycle { get; set; }

        public int? CoreCount { get; set; }

        public int? ThreadsPerCore { get; set; }

        public DateTime LastChanged { get; set; }

        /// <summary>
        /// The string ids VpcId, ImageId and SubnetId sit beside the integer links AwsContainerId,
        /// AmiId and AwsSubnetId, and nothing in this class keeps the two in step.
        /// </summary>
        public string VpcId { get; set; }

        public string ImageId { get; set; }

        public string SubnetId { get; set; }

        public string InstanceType { get; set; }

        public string PrivateDnsName { get; set; }

        public string PrivateIpAddress { get; set; }

        public string RamdiskId { get; set; }

        public bool? SourceDestCheck { get; set; }

        public string SriovNetSupport { get; set; }

        public string StateTransitionReason { get; set; }

        public string StateReason { get; set; }

        public bool? EnaSupport { get; set; }

        public DateTime? LaunchTime { get; set; }

        /// <summary>
        /// True whenever VpcId is non-empty.
        /// </summary>
        public bool IsVpc
        {
            // Computed on each read with no setter, so it cannot drift from VpcId: null or ""
            // gives false, and "vpc-1" gives true.
            get { return !string.IsNullOrEmpty(VpcId); }
        }

        public Asset Asset { get; set; }

        public Ami Ami { get; set; }

        public Host Host { get; set; }
        public bool IsDalteLorExclusive { get; set; }
    }
}
