/*
 * Data record for a volume attached to one AwsInstance through AwsInstanceId, with its size, type,
 * encryption flag and IOPS as plain values.
 */
using System;

namespace LS.Models.AWS
{
    public class AwsVolume
    {
        public int AwsVolumeId { get; set; }

        public int AwsInstanceId { get; set; }

        /// <summary>
        /// Size and Iops are ints and read 0 when unset.
        /// </summary>
        public int Size { get; set; }

        public DateTime CreationDate { get; set; }

        public string State { get; set; }

        public string VolumeId { get; set; }

        public bool Encrypted { get; set; }

        public string VolumeType { get; set; }

        public bool DeleteOnTermination { get; set; }

        public int Iops { get; set; }

        public DateTime LastChanged { get; set; }

        public AwsInstance AwsInstance { get; set; }
    }
}
