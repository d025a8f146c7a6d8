using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureAd
{
    [ComVisible(false)]
    public class AzureAdUser
    {
        public int Id { get; set; }
        public Guid AzureId { get; set; }
        public bool AccountEnabled { get; set; }
        public string BusinessPhones { get; set; }
        public DateTime? CreatedDateTime { get; set; }
        public string City { get; set; }
        public string CompanyName { get; set; }
        public string Country { get; set; }
        public DateTime? DeletedDateTime { get; set; }
        public string Department { get; set; }
        public string DisplayName { get; set; }
        public string EmployeeId { get; set; }
        public string EmployeeType { get; set; }
        public string FaxNumber { get; set; }
        public string GivenName { get; set; }
        public string ImAddresses { get; set; }
        public string JobTitle { get; set; }
        public DateTime LastChanged { get; set; }
        public DateTime? LastPasswordChangeDateTime { get; set; }
        public DateTime? LastLogon { get; set; }
        public string Mail { get; set; }
        public string ManagerUpn { get; set; }
        public string MobilePhone { get; set; }
        public string OfficeLocation { get; set; }
        public string OnPremisesDomainName { get; set; }
        public string OnPremisesOu { get; set; }
        public DateTime? OnPremisesLastSyncDateTime { get; set; }
        public string OnPremisesDistinguishedName { get; set; }
        public string OnPremisesImmutableId { get; set; }
        public string OnPremisesSamAccountName { get; set; }
        public string OnPremisesSecurityIdentifier { get; set; }
        public bool? OnPremisesSyncEnabled { get; set; }
        public string OnPremisesUserPrincipalName { get; set; }
        public string OtherMails { get; set; }
        public string PasswordPolicies { get; set; }
        public string PasswordProfile { get; set; }
        public string PostalCode { get; set; }
        public string ProxyAddresses { get; set; }
        public string StreetAddress { get; set; }
        public string Surname { get; set; }
        public string State { get; set; }
        public string UserPrincipalName { get; set; }
        public AzureAdObject AzureAdObject { get; set; }
    }
}
