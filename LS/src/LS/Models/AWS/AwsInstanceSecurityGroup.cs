/*
 * Link record that pairs one AwsInstanceId with one AwsSecurityGroupId. It also holds a list of
 * AwsSecurityGroup objects and the AwsInstance reference.
 */
using System;
using System.Collections.Generic;

namespace LS.Models.AWS
{
    public class AwsInstanceSecurityGroup
    {
        public int AwsInstanceSecurityGroupId { get; set; }

        public int AwsInstanceId { get; set; }

        public int AwsSecurityGroupId { get; set; }

        public DateTime LastChanged { get; set; }

        public List<AwsSecurityGroup> AwsSecurityGroups { get; set; }

        public AwsInstance AwsInstance { get; set; }
    }
}
