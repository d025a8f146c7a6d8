// Stand-in for the Microsoft Graph v4 SDK's tenant models (see Entities.cs): the members the Office 365 (Graph) agent reads.
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Microsoft.Graph
{
    /// <summary>A domain of the tenant (/domains); its id is the domain name.</summary>
    public class Domain : Entity
    {
        [JsonPropertyName("authenticationType")]
        public string AuthenticationType { get; set; }

        [JsonPropertyName("availabilityStatus")]
        public string AvailabilityStatus { get; set; }

        [JsonPropertyName("isAdminManaged")]
        public bool? IsAdminManaged { get; set; }

        [JsonPropertyName("isDefault")]
        public bool? IsDefault { get; set; }

        [JsonPropertyName("isInitial")]
        public bool? IsInitial { get; set; }

        [JsonPropertyName("isRoot")]
        public bool? IsRoot { get; set; }

        [JsonPropertyName("isVerified")]
        public bool? IsVerified { get; set; }

        [JsonPropertyName("state")]
        public DomainState State { get; set; }

        [JsonPropertyName("supportedServices")]
        public List<string> SupportedServices { get; set; }
    }

    /// <summary>The status of an operation on a domain.</summary>
    public class DomainState
    {
        [JsonPropertyName("lastActionDateTime")]
        public System.DateTimeOffset? LastActionDateTime { get; set; }

        [JsonPropertyName("operation")]
        public string Operation { get; set; }

        [JsonPropertyName("status")]
        public string Status { get; set; }
    }

    /// <summary>A service plan assigned to a user or the tenant.</summary>
    public class AssignedPlan
    {
        [JsonPropertyName("assignedDateTime")]
        public System.DateTimeOffset? AssignedDateTime { get; set; }

        [JsonPropertyName("capabilityStatus")]
        public string CapabilityStatus { get; set; }

        [JsonPropertyName("service")]
        public string Service { get; set; }

        [JsonPropertyName("servicePlanId")]
        public System.Guid? ServicePlanId { get; set; }
    }

    /// <summary>A license assigned to a user.</summary>
    public class AssignedLicense
    {
        [JsonPropertyName("skuId")]
        public System.Guid? SkuId { get; set; }
    }

    /// <summary>A commercial subscription of the tenant (/subscribedSkus).</summary>
    public class SubscribedSku : Entity
    {
        [JsonPropertyName("appliesTo")]
        public string AppliesTo { get; set; }

        [JsonPropertyName("capabilityStatus")]
        public string CapabilityStatus { get; set; }

        [JsonPropertyName("consumedUnits")]
        public int? ConsumedUnits { get; set; }

        [JsonPropertyName("prepaidUnits")]
        public LicenseUnitsDetail PrepaidUnits { get; set; }

        [JsonPropertyName("servicePlans")]
        public List<ServicePlanInfo> ServicePlans { get; set; }

        [JsonPropertyName("skuId")]
        public System.Guid? SkuId { get; set; }

        [JsonPropertyName("skuPartNumber")]
        public string SkuPartNumber { get; set; }
    }

    /// <summary>The prepaid license units of a subscription.</summary>
    public class LicenseUnitsDetail
    {
        [JsonPropertyName("enabled")]
        public int? Enabled { get; set; }

        [JsonPropertyName("suspended")]
        public int? Suspended { get; set; }

        [JsonPropertyName("warning")]
        public int? Warning { get; set; }
    }

    /// <summary>A service plan of a subscription.</summary>
    public class ServicePlanInfo
    {
        [JsonPropertyName("appliesTo")]
        public string AppliesTo { get; set; }

        [JsonPropertyName("provisioningStatus")]
        public string ProvisioningStatus { get; set; }

        [JsonPropertyName("servicePlanId")]
        public System.Guid? ServicePlanId { get; set; }

        [JsonPropertyName("servicePlanName")]
        public string ServicePlanName { get; set; }
    }

    /// <summary>A personal contact (/contacts of a mailbox).</summary>
    public class Contact : Entity
    {
        [JsonPropertyName("displayName")]
        public string DisplayName { get; set; }

        [JsonPropertyName("emailAddresses")]
        public List<EmailAddress> EmailAddresses { get; set; }
    }
}
