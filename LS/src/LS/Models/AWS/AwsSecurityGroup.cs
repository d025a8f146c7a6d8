/*
 * Data record for a security group that links back to instances through AwsInstanceSecurityGroup
 * and holds its AwsSecurityGroupPermission entries; both lists stay null until assigned.
 */
using System;
using System.Collections.Generic;

namespace LS.Models.AWS
{
    public class AwsSecurityGroup
    {
        public int AwsSecurityGroupId { get; set; }

        public string GroupId { get; set; }

        public string Name { get; set; }

        public DateTime LastChanged { get; set; }

        public List<AwsInstanceSecurityGroup> AwsInstanceSecurityGroups { get; set; }

        public List<AwsSecurityGroupPermission> AwsSecurityGroupPermissions { get; set; }
    }
}
