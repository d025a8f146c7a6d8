/*
 * Holds one service plan within a license, linked by LicenseId, with its name, provisioning status
 * and what it applies to.
 */
namespace PrineMex.Domain.Office365
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class Office365ServicePlan : IEntity
    {
        public int Id { get; set; }

        public Guid ServicePlanId { get; set; }
        public int LicenseId { get; set; }

        public string ServicePlanName { get; set; }

        public string ProvisioningStatus { get; set; }

        public string AppliesTo { get; set; }
    }
}
