/*
 * Describes one security group found by a scan, with its instances and permission rules held as
 * collections the constructor creates empty. AwsContainerId is nullable, so a group can exist
 * without a link to a container.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AWS.EC2
{
    [ComVisible(false)]
    public class SecurityGroup : IEntity
    {
        public SecurityGroup()
        {
            Instances = new List<Instance>();
            SecurityGroupPermissions = new List<SecurityGroupPermission>();
        }

        public ICollection<Instance> Instances { get; set; }

        public ICollection<SecurityGroupPermission> SecurityGroupPermissions { get; set; }

        public int? AwsContainerId { get; set; }

        public int Id { get; set; }

        public string GroupId { get; set; }

        public string Name { get; set; }

        public string OwnerId { get; set; }

        public string Description { get; set; }

        public DateTime LastChanged { get; set; }

        public string VpcId { get; set; }
    }
}
