using System;

namespace LS.Models.Office365
{
    /// <summary>A service plan of an Office 365 license (same shape as the service's Office365ServicePlan entity).</summary>
    public class Office365ServicePlan
    {
        public int Id { get; set; }
        public Guid ServicePlanId { get; set; }
        public int LicenseId { get; set; }
        public string ServicePlanName { get; set; }
        public string ProvisioningStatus { get; set; }
        public string AppliesTo { get; set; }
    }
}
