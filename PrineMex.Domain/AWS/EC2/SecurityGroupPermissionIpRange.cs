/*
 * Stores one CIDR range, with an optional description, that a security group rule applies to,
 * linked to that rule by AwsSecurityGroupPermissionId.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AWS.EC2
{
    [ComVisible(false)]
    public class SecurityGroupPermissionIpRange : IEntity
    {
        public SecurityGroupPermissionIpRange()
        {
        }

        public int Id { get; set; }

        public int AwsSecurityGroupPermissionId { get; set; }

        public string CidrIp { get; set; }

        public string Description { get; set; }

        public DateTime LastChanged { get; set; }
    }
}
