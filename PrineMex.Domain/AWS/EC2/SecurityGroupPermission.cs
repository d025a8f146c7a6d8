/*
 * Represents one rule of a security group: a protocol, an optional port range from FromPort to
 * ToPort, and the IP ranges it applies to, kept in a collection that starts empty. IsInbound is
 * nullable, so a rule's direction may be left unset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AWS.EC2
{
    [ComVisible(false)]
    public class SecurityGroupPermission : IEntity
    {
        public SecurityGroupPermission()
        {
            SecurityGroupPermissionIpRanges = new List<SecurityGroupPermissionIpRange>();
        }

        public ICollection<SecurityGroupPermissionIpRange> SecurityGroupPermissionIpRanges { get; set; }

        public int Id { get; set; }

        public int AWSSecurityGroupId { get; set; }

        public int? FromPort { get; set; }

        public int? ToPort { get; set; }

        public string IpProtocol { get; set; }

        public bool? IsInbound { get; set; }

        public DateTime LastChanged { get; set; }
    }
}
