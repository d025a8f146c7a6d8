using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureAd
{
    [ComVisible(false)]
    public class AzureAdGroup
    {
        public int Id { get; set; }
        public Guid AzureId { get; set; }
        public DateTime? CreatedDateTime { get; set; }
        public DateTime? DeletedDateTime { get; set; }
        public string Description { get; set; }
        public string DisplayName { get; set; }
        public DateTime? ExpirationDateTime { get; set; }
        public string Mail { get; set; }
        public bool? MailEnabled { get; set; }
        public string MailNickname { get; set; }
        public string OnPremisesDomainName { get; set; }
        public DateTime? OnPremisesLastSyncDateTime { get; set; }
        public string OnPremisesNetBiosName { get; set; }
        public string OnPremisesSamAccountName { get; set; }
        public string OnPremisesSecurityIdentifier { get; set; }
        public bool? OnPremisesSyncEnabled { get; set; }
        public string ProxyAddresses { get; set; }
        public DateTime? RenewedDateTime { get; set; }
        public bool? SecurityEnabled { get; set; }
        public string SecurityIdentifier { get; set; }
        public string Visibility { get; set; }
        public AzureAdObject AzureAdObject { get; set; }
    }
}
