/*
 * Data record for a host whose capacity counts are ints; AwsInstance points at it through
 * AwsHostId.
 */
using System;

namespace LS.Models.AWS
{
    public class AwsHost
    {
        public int AWSHostId { get; set; }

        public string HostId { get; set; }

        public bool AutoPlacement { get; set; }

        public string AvailabilityZone { get; set; }

        public int AvailableVCpus { get; set; }

        public int Cores { get; set; }

        public string InstanceType { get; set; }

        public int Sockets { get; set; }

        public int TotalVCpus { get; set; }

        public DateTime ReleaseTime { get; set; }

        public int AvailableCapacity { get; set; }

        public int TotalCapacity { get; set; }

        /// <summary>
        /// State is an int here, unlike the string State fields on the other records.
        /// </summary>
        public int State { get; set; }

        public DateTime LastChanged { get; set; }
    }
}
