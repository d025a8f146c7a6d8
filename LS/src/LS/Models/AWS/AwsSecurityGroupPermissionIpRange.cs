/*
 * Data record that holds one CIDR string and its text under the permission named by
 * AwsSecurityGroupPermissionId.
 */
using System;

namespace LS.Models.AWS
{
    public class AwsSecurityGroupPermissionIpRange
    {
        public int AwsSecurityGroupPermissionIpRangeId { get; set; }

        public int AwsSecurityGroupPermissionId { get; set; }

        public string CidrIp { get; set; }

        public string Decription { get; set; }

        public DateTime LastChanged { get; set; }
    }
}
