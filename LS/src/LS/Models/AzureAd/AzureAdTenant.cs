using System;

namespace LS.Models.AzureAd
{
    /// <summary>The Azure AD tenant an object was scanned from, with its organization's display name.</summary>
    public class AzureAdTenant
    {
        public Guid TenantId { get; set; }
        public string Name { get; set; }
    }
}
