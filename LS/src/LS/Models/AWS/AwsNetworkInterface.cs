/*
 * Data record owned by an AwsInstance through AwsInstanceId. It holds the interface's addresses
 * and attachment details, plus a list of AwsIpAddress children that point back to it.
 */
using System.Collections.Generic;
using System;

namespace LS.Models.AWS
{
    public class AwsNetworkInterface
    {
        public int AwsNetworkInterfaceId { get; set; }

        public int AwsInstanceId { get; set; }

        public string NetworkInterfaceId { get; set; }

        public string PrivateIpAddress { get; set; }

        public string PrivateDnsName { get; set; }

        public string MacAddress { get; set; }

        public string SubnetId { get; set; }

        public string OwnerId { get; set; }

        /// <summary>
        /// SourceDestCheck and DeleteOnTermination are plain bool, so an unset value means false.
        /// </summary>
        public bool SourceDestCheck { get; set; }

        public string Status { get; set; }

        public DateTime AttachTime { get; set; }

        public bool DeleteOnTermination { get; set; }

        public DateTime LastChanged { get; set; }

        public AwsInstance AwsInstance { get; set; }

        /// <summary>
        /// AwsIpAddresses is null until assigned, unlike the child lists on AwsInstance.
        /// </summary>
        public List<AwsIpAddress> AwsIpAddresses { get; set; }
    }
}
