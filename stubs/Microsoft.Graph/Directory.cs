// Stand-in for the Microsoft Graph v4 SDK's directory models (see Entities.cs): the members the Azure AD and Office 365 (Graph) agents read. Named for
// System.Text.Json (MsGraphAgentBase pages with it, case-sensitively); Newtonsoft.Json binds them case-insensitively.
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Microsoft.Graph
{
    /// <summary>A directory object (/directoryObjects): the base of users, groups, devices and contacts; read as the type its "@odata.type" names.</summary>
    [JsonPolymorphic(TypeDiscriminatorPropertyName = "@odata.type", IgnoreUnrecognizedTypeDiscriminators = true,
        UnknownDerivedTypeHandling = JsonUnknownDerivedTypeHandling.FallBackToBaseType)]
    [JsonDerivedType(typeof(User), "#microsoft.graph.user")]
    [JsonDerivedType(typeof(Group), "#microsoft.graph.group")]
    [JsonDerivedType(typeof(Device), "#microsoft.graph.device")]
    [JsonDerivedType(typeof(OrgContact), "#microsoft.graph.orgContact")]
    public class DirectoryObject : Entity
    {
        [JsonPropertyName("deletedDateTime")]
        public System.DateTimeOffset? DeletedDateTime { get; set; }
    }

    /// <summary>A device registered in the directory (/devices).</summary>
    public class Device : DirectoryObject
    {
        [JsonPropertyName("accountEnabled")]
        public bool? AccountEnabled { get; set; }

        [JsonPropertyName("deviceId")]
        public string DeviceId { get; set; }

        [JsonPropertyName("displayName")]
        public string DisplayName { get; set; }

        [JsonPropertyName("isCompliant")]
        public bool? IsCompliant { get; set; }

        [JsonPropertyName("isManaged")]
        public bool? IsManaged { get; set; }

        [JsonPropertyName("manufacturer")]
        public string Manufacturer { get; set; }

        [JsonPropertyName("mdmAppId")]
        public string MdmAppId { get; set; }

        [JsonPropertyName("model")]
        public string Model { get; set; }

        [JsonPropertyName("onPremisesLastSyncDateTime")]
        public System.DateTimeOffset? OnPremisesLastSyncDateTime { get; set; }

        [JsonPropertyName("onPremisesSyncEnabled")]
        public bool? OnPremisesSyncEnabled { get; set; }

        [JsonPropertyName("operatingSystem")]
        public string OperatingSystem { get; set; }

        [JsonPropertyName("operatingSystemVersion")]
        public string OperatingSystemVersion { get; set; }

        [JsonPropertyName("profileType")]
        public string ProfileType { get; set; }

        [JsonPropertyName("registeredOwners")]
        public List<DirectoryObject> RegisteredOwners { get; set; }

        [JsonPropertyName("registrationDateTime")]
        public System.DateTimeOffset? RegistrationDateTime { get; set; }

        [JsonPropertyName("trustType")]
        public string TrustType { get; set; }
    }

    /// <summary>A directory group (/groups).</summary>
    public class Group : DirectoryObject
    {
        [JsonPropertyName("createdDateTime")]
        public System.DateTimeOffset? CreatedDateTime { get; set; }

        [JsonPropertyName("description")]
        public string Description { get; set; }

        [JsonPropertyName("displayName")]
        public string DisplayName { get; set; }

        [JsonPropertyName("expirationDateTime")]
        public System.DateTimeOffset? ExpirationDateTime { get; set; }

        [JsonPropertyName("mail")]
        public string Mail { get; set; }

        [JsonPropertyName("mailEnabled")]
        public bool? MailEnabled { get; set; }

        [JsonPropertyName("mailNickname")]
        public string MailNickname { get; set; }

        [JsonPropertyName("onPremisesDomainName")]
        public string OnPremisesDomainName { get; set; }

        [JsonPropertyName("onPremisesLastSyncDateTime")]
        public System.DateTimeOffset? OnPremisesLastSyncDateTime { get; set; }

        [JsonPropertyName("onPremisesNetBiosName")]
        public string OnPremisesNetBiosName { get; set; }

        [JsonPropertyName("onPremisesSamAccountName")]
        public string OnPremisesSamAccountName { get; set; }

        [JsonPropertyName("onPremisesSecurityIdentifier")]
        public string OnPremisesSecurityIdentifier { get; set; }

        [JsonPropertyName("onPremisesSyncEnabled")]
        public bool? OnPremisesSyncEnabled { get; set; }

        [JsonPropertyName("proxyAddresses")]
        public List<string> ProxyAddresses { get; set; }

        [JsonPropertyName("renewedDateTime")]
        public System.DateTimeOffset? RenewedDateTime { get; set; }

        [JsonPropertyName("securityEnabled")]
        public bool? SecurityEnabled { get; set; }

        [JsonPropertyName("securityIdentifier")]
        public string SecurityIdentifier { get; set; }

        [JsonPropertyName("visibility")]
        public string Visibility { get; set; }
    }

    /// <summary>The tenant (/organization).</summary>
    public class Organization : DirectoryObject
    {
        [JsonPropertyName("businessPhones")]
        public List<string> BusinessPhones { get; set; }

        [JsonPropertyName("city")]
        public string City { get; set; }

        [JsonPropertyName("country")]
        public string Country { get; set; }

        [JsonPropertyName("countryLetterCode")]
        public string CountryLetterCode { get; set; }

        [JsonPropertyName("displayName")]
        public string DisplayName { get; set; }

        [JsonPropertyName("onPremisesLastSyncDateTime")]
        public System.DateTimeOffset? OnPremisesLastSyncDateTime { get; set; }

        [JsonPropertyName("onPremisesSyncEnabled")]
        public bool? OnPremisesSyncEnabled { get; set; }

        [JsonPropertyName("postalCode")]
        public string PostalCode { get; set; }

        [JsonPropertyName("state")]
        public string State { get; set; }

        [JsonPropertyName("street")]
        public string Street { get; set; }
    }

    /// <summary>An organizational contact (/contacts).</summary>
    public class OrgContact : DirectoryObject
    {
        [JsonPropertyName("displayName")]
        public string DisplayName { get; set; }

        [JsonPropertyName("mail")]
        public string Mail { get; set; }
    }

    /// <summary>A user's password profile.</summary>
    public class PasswordProfile
    {
        [JsonPropertyName("forceChangePasswordNextSignIn")]
        public bool? ForceChangePasswordNextSignIn { get; set; }

        [JsonPropertyName("forceChangePasswordNextSignInWithMfa")]
        public bool? ForceChangePasswordNextSignInWithMfa { get; set; }

        [JsonPropertyName("password")]
        public string Password { get; set; }
    }

    /// <summary>A sign-in of the audit log (/auditLogs/signIns).</summary>
    public class SignIn : Entity
    {
        [JsonPropertyName("createdDateTime")]
        public System.DateTimeOffset? CreatedDateTime { get; set; }

        [JsonPropertyName("ipAddress")]
        public string IpAddress { get; set; }

        [JsonPropertyName("userDisplayName")]
        public string UserDisplayName { get; set; }

        [JsonPropertyName("userId")]
        public string UserId { get; set; }

        [JsonPropertyName("userPrincipalName")]
        public string UserPrincipalName { get; set; }
    }

    /// <summary>A directory user (/users).</summary>
    public partial class User
    {
        [JsonPropertyName("accountEnabled")]
        public bool? AccountEnabled { get; set; }

        [JsonPropertyName("businessPhones")]
        public List<string> BusinessPhones { get; set; }

        [JsonPropertyName("city")]
        public string City { get; set; }

        [JsonPropertyName("companyName")]
        public string CompanyName { get; set; }

        [JsonPropertyName("country")]
        public string Country { get; set; }

        [JsonPropertyName("createdDateTime")]
        public System.DateTimeOffset? CreatedDateTime { get; set; }

        [JsonPropertyName("department")]
        public string Department { get; set; }

        [JsonPropertyName("displayName")]
        public string DisplayName { get; set; }

        [JsonPropertyName("employeeId")]
        public string EmployeeId { get; set; }

        [JsonPropertyName("employeeType")]
        public string EmployeeType { get; set; }

        [JsonPropertyName("faxNumber")]
        public string FaxNumber { get; set; }

        [JsonPropertyName("givenName")]
        public string GivenName { get; set; }

        [JsonPropertyName("imAddresses")]
        public List<string> ImAddresses { get; set; }

        [JsonPropertyName("jobTitle")]
        public string JobTitle { get; set; }

        [JsonPropertyName("lastPasswordChangeDateTime")]
        public System.DateTimeOffset? LastPasswordChangeDateTime { get; set; }

        [JsonPropertyName("mail")]
        public string Mail { get; set; }

        [JsonPropertyName("manager")]
        public DirectoryObject Manager { get; set; }

        [JsonPropertyName("mobilePhone")]
        public string MobilePhone { get; set; }

        [JsonPropertyName("officeLocation")]
        public string OfficeLocation { get; set; }

        [JsonPropertyName("onPremisesDistinguishedName")]
        public string OnPremisesDistinguishedName { get; set; }

        [JsonPropertyName("onPremisesDomainName")]
        public string OnPremisesDomainName { get; set; }

        [JsonPropertyName("onPremisesImmutableId")]
        public string OnPremisesImmutableId { get; set; }

        [JsonPropertyName("onPremisesLastSyncDateTime")]
        public System.DateTimeOffset? OnPremisesLastSyncDateTime { get; set; }

        [JsonPropertyName("onPremisesSamAccountName")]
        public string OnPremisesSamAccountName { get; set; }

        [JsonPropertyName("onPremisesSecurityIdentifier")]
        public string OnPremisesSecurityIdentifier { get; set; }

        [JsonPropertyName("onPremisesSyncEnabled")]
        public bool? OnPremisesSyncEnabled { get; set; }

        [JsonPropertyName("onPremisesUserPrincipalName")]
        public string OnPremisesUserPrincipalName { get; set; }

        [JsonPropertyName("otherMails")]
        public List<string> OtherMails { get; set; }

        [JsonPropertyName("passwordPolicies")]
        public string PasswordPolicies { get; set; }

        [JsonPropertyName("passwordProfile")]
        public PasswordProfile PasswordProfile { get; set; }

        [JsonPropertyName("postalCode")]
        public string PostalCode { get; set; }

        [JsonPropertyName("proxyAddresses")]
        public List<string> ProxyAddresses { get; set; }

        [JsonPropertyName("state")]
        public string State { get; set; }

        [JsonPropertyName("streetAddress")]
        public string StreetAddress { get; set; }

        [JsonPropertyName("surname")]
        public string Surname { get; set; }

        [JsonPropertyName("userPrincipalName")]
        public string UserPrincipalName { get; set; }

        [JsonPropertyName("ageGroup")]
        public string AgeGroup { get; set; }

        [JsonPropertyName("assignedLicenses")]
        public List<AssignedLicense> AssignedLicenses { get; set; }

        [JsonPropertyName("assignedPlans")]
        public List<AssignedPlan> AssignedPlans { get; set; }

        [JsonPropertyName("consentProvidedForMinor")]
        public string ConsentProvidedForMinor { get; set; }

        [JsonPropertyName("legalAgeGroupClassification")]
        public string LegalAgeGroupClassification { get; set; }

        [JsonPropertyName("mailNickname")]
        public string MailNickname { get; set; }

        [JsonPropertyName("preferredLanguage")]
        public string PreferredLanguage { get; set; }

        [JsonPropertyName("usageLocation")]
        public string UsageLocation { get; set; }

        [JsonPropertyName("userType")]
        public string UserType { get; set; }
    }
}
