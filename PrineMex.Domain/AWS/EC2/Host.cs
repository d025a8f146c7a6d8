/*
 * Holds one dedicated host's capacity and placement data, with nullable counts for cores, sockets,
 * vCPUs and capacity that may stay unset. The host tracks its placed instances in two ways:
 * Instances as linked entities and InstanceIds as plain identifier strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AWS.EC2
{
    [ComVisible(false)]
    public class Host : IEntity
    {
        public Host()
        {
            Instances = new List<Instance>();
            // Both lists start empty and are independent, and nothing here keeps InstanceIds in
            // step with Instances.
            InstanceIds = new List<string>();
        }

        public List<Instance> Instances { get; set; }

        public List<string> InstanceIds { get; set; }

        public int Id { get; set; }

        public string HostId { get; set; }

        public bool? AutoPlacement { get; set; }

        public string AvailabilityZone { get; set; }

        public int? AvailableVCpus { get; set; }

        public int? Cores { get; set; }

        public string InstanceType { get; set; }

        public int? Sockets { get; set; }

        public int? TotalVCpus { get; set; }

        public DateTime? ReleaseTime { get; set; }

        public int? AvailableCapacity { get; set; }

        public int? TotalCapacity { get; set; }

        public string State { get; set; }

        public DateTime LastChanged { get; set; }
    }
}
