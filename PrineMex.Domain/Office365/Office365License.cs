/*
 * Holds one licensed SKU of an organization with its unit counts, the users linked to it and the
 * service plans it contains. Both lists start empty in the constructor, so they are not null
 * unless a caller assigns null.
 */
namespace PrineMex.Domain.Office365
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class Office365License : IEntity
    {
        public Office365License()
        {
            this.Users = new List<Office365User>();
            this.ServicePlans = new List<Office365ServicePlan>();
        }

        public int Id { get; set; }

        public int OrganizationId { get; set; }

        public Guid SkuId { get; set; }

        /// <summary>
        /// The unit counts are independent integers; no code here checks them against each other.
        /// </summary>
        public int ConsumedUnits { get; set; }

        public int PrepaidUnitsEnabled { get; set; }

        public int PrepaidUnitsSuspended { get; set; }

        public int PrepaidUnitsWarning { get; set; }

        public string SkuPartNumber { get; set; }

        public string AppliesTo { get; set; }

        public string CapabilityStatus { get; set; }

        public List<Office365User> Users { get; set; }

        /// <summary>
        /// Each Office365ServicePlan has its own LicenseId field, so plans can be linked by id as
        /// well as by being in this list.
        /// </summary>
        public List<Office365ServicePlan> ServicePlans { get; set; }
    }
}
