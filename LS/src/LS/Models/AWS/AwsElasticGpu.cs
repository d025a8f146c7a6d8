/*
 * Data record tied to one AwsInstance by the integer AwsInstanceId, with the AwsInstance property
 * as the matching object reference.
 */
using System;

namespace LS.Models.AWS
{
    public class AwsElasticGpu
    {
        public int AwsElasticGpuId { get; set; }

        public int AwsInstanceId { get; set; }

        public string ElasticGpuId { get; set; }

        public string Health { get; set; }

        public string State { get; set; }

        public string Type { get; set; }

        public string AvailabilityZone { get; set; }

        public DateTime LastChanged { get; set; }

        public AwsInstance AwsInstance { get; set; }
    }
}
