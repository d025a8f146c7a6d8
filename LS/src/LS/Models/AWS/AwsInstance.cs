/*
 * Central record of this set. It links through integer ids to a container, subnet, host and image,
 * and each of these has a matching object property. It also owns lists of security group links,
 * GPUs, product codes, volumes and network interfaces, whose records point back with
 * AwsInstanceId.
 */
using System.Collections.Generic;
using System;

namespace LS.Models.AWS
{
    public class AwsInstance
    {
        public int AwsInstanceId { get; set; }

        public int AssetId { get; set; }

        public string AssetName { get; set; }

        public int AwsContainerId { get; set; }

        public int AwsSubnetId { get; set; }

        public int AwsHostId { get; set; }

        public int AwsAmiId { get; set; }

        public string InstanceId { get; set; }

        public string InstanceType { get; set; }

        /// <summary>
        /// Child collections start as empty lists, so code can add to them or loop over them
        /// without a null check, unlike the lists on AwsContainer and AwsSubnet.
        /// </summary>
        public List<AwsInstanceSecurityGroup> AwsInstanceSecurityGroups { get; set; } = new List<AwsInstanceSecurityGroup>();

        public List<AwsElasticGpu> AwsElasticGpus { get; set; } = new List<AwsElasticGpu>();

        public string State { get; set; }

        public string Platform { get; set; }

        public string Kernel { get; set; }

        public string Name { get; set; }

        public string Environment { get; set; }

        public string KeyPairName { get; set; }

        public string VirtualizationType { get; set; }

        public string PublicDnsName { get; set; }

        public string PublicIpAddress { get; set; }

        public List<AwsProductCode> AwsProductCodes { get; set; } = new List<AwsProductCode>();

        public string Hypervisor { get; set; }

        public List<AwsVolume> AwsVolumes { get; set; } = new List<AwsVolume>();

        public string Architecture { get; set; }

        public string InstanceProfileId { get; set; }

        public string InstanceProfileArn { get; set; }

        public string RootDeviceName { get; set; }

        public string RootDeviceType { get; set; }

        public string CpuCredits { get; set; }

        public string Region { get; set; }

        public string AvailabilityZone { get; set; }

        public string GroupName { get; set; }

        public string LifeCycle { get; set; }

        /// <summary>
        /// CoreCount and ThreadsPerCore are plain ints and read 0 when unset.
        /// </summary>
        public int CoreCount { get; set; }

        public int ThreadsPerCore { get; set; }

        public string ImageId { get; set; }

        public DateTime LastChanged { get; set; }

        public string VpcId { get; set; }

        /// <summary>
        /// LastSeen, LastTried and LastChanged are non-nullable DateTime fields, so each holds
        /// DateTime.MinValue until it is set.
        /// </summary>
        public DateTime LastSeen { get; set; }

        public DateTime LastTried { get; set; }

        public List<AwsNetworkInterface> AwsNetworkInterfaces { get; set; } = new List<AwsNetworkInterface>();

        /// <summary>
        /// These object properties stay null until assigned, even when the matching id field is
        /// set.
        /// </summary>
        public AwsContainer AwsContainer { get; set; }

        public AwsSubnet AwsSubnet { get; set; }

        public AwsHost AwsHost { get; set; }

        public AwsAmi AwsAmi { get; set; }
    }
}
