/*
 * Data record under one AwsSecurityGroup that holds a port range and a protocol, plus a list of
 * AwsSecurityGroupPermissionIpRange children.
 */
using System;
using System.Collections.Generic;

namespace LS.Models.AWS
{
    public class AwsSecurityGroupPermission
    {
        public int AwsSecurityGroupPermissionId { get; set; }

        public int AwsSecurityGroupId { get; set; }

        /// <summary>
        /// FromPort and ToPort are plain ints, so unset values read 0.
        /// </summary>
        public int FromPort { get; set; }

        public int ToPort { get; set; }

        public string IpProtocol { get; set; }

        public DateTime LastChanged { get; set; }

        public List<AwsSecurityGroupPermissionIpRange> AwsSecurityGroupPermissionIpRanges { get; set; }
    }
}
