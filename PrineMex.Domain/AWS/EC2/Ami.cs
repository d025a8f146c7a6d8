/*
 * Holds one scanned machine image's attributes as a storable entity, with the instances linked to
 * it kept in Instances. The nullable fields, such as EnaSupport, Public and CreationDate, can be
 * left unset, which is different from false or a default date.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AWS.EC2
{
    [ComVisible(false)]
    public class Ami : IEntity
    {
        public Ami()
        {
            // Starts as an empty list so callers can add linked instances without a null check,
            // but assigning null through the setter removes that guarantee.
            Instances = new List<Instance>();
        }

        public List<Instance> Instances { get; set; }

        public int Id { get; set; }

        public string ImageId { get; set; }

        public string Architecture { get; set; }
        public DateTime? CreationDate { get; set; }
        public string Description { get; set; }

        public bool? EnaSupport { get; set; }

        public string ImageLocation { get; set; }

        public string ImageOwnerAlias { get; set; }

        public string ImageType { get; set; }

        public string Name { get; set; }

        public string OwnerId { get; set; }

        public bool? Public { get; set; }

        public string State { get; set; }

        public string StateReason { get; set; }

        public string RootDeviceName { get; set; }

        public string RootDeviceType { get; set; }

        public string VirtualizationType { get; set; }

        public string SriovNetSupport { get; set; }

        public string Platform { get; set; }

        public string Hypervisor { get; set; }

        /// <summary>
        /// This is not nullable, so a new Ami holds DateTime.MinValue here until a value is
        /// assigned.
        /// </summary>
        public DateTime LastChanged { get; set; }
    }
}
