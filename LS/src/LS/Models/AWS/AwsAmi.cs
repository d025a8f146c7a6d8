/*
 * Plain data record that keeps an integer key, AwsAmiId, alongside the string ImageId. It has no
 * behaviour, and AwsInstance refers to it through AwsAmiId and its AwsAmi property.
 */
using System;

namespace LS.Models.AWS
{
    public class AwsAmi
    {
        public int AwsAmiId { get; set; }

        public string ImageId { get; set; }

        public string Architecture { get; set; }

        /// <summary>
        /// CreationDate and LastChanged are non-nullable, so an unset value reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime CreationDate { get; set; }

        public string Description { get; set; }

        public bool EnaSupport { get; set; }

        public string ImageLocation { get; set; }

        public string ImageOwnerAlias { get; set; }

        public string ImageType { get; set; }

        public string Name { get; set; }

        public string OwnerId { get; set; }

        /// <summary>
        /// Public and EnaSupport are plain bool, so an unset value means false.
        /// </summary>
        public bool Public { get; set; }

        public string State { get; set; }

        public string StateReason { get; set; }

        public string Rootdevicename { get; set; }

        public string Rootdevicetype { get; set; }

        public string SriovNetSupport { get; set; }

        public string VirtualizationType { get; set; }

        public string Platform { get; set; }

        public string Hypervisor { get; set; }

        public DateTime LastChanged { get; set; }

    }
}
