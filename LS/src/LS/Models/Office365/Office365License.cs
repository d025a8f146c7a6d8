/*
 * Describes a license with its consumed and prepaid unit counts, part number, applicability and
 * status. The constructor does nothing, so Users and ServicePlans stay null until assigned. No
 * count, such as remaining units, is derived here.
 */
using System;
using System.Collections.Generic;

namespace LS.Models.Office365
{
    public class Office365License
    {
        public Office365License()
        {
        }

        public int LicenseId { get; set; }
        public int OrganizationId { get; set; }
        public Guid SkuId { get; set; }
        public int ConsumedUnits { get; set; }
        public int PrepaidUnitsEnabled { get; set; }
        public int PrepaidUnitsSuspended { get; set; }
        public int PrepaidUnitsWarning { get; set; }
        public string SkuPartNumber { get; set; }
        public string AppliesTo { get; set; }
        public string CapabilityStatus { get; set; }
        public List<Office365User> Users { get; set; }
        public List<Office365ServicePlan> ServicePlans { get; set; }

        public string DisplayName { get; set; }
    }
}
