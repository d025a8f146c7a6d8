using System.Runtime.InteropServices;

namespace PrineMex.Domain.Exchange
{
    [ComVisible(false)]
    public class ExchangeServer
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string Name { get; set; }
        public string DataPath { get; set; }
        public string Edition { get; set; }
        public string ExchangeLegacyDN { get; set; }
        public string ExchangeLegacyServerRole { get; set; }
        public bool? CustomerFeedbackEnabled { get; set; }
        public string InternetWebProxy { get; set; }
        public bool? IsHubTransportServer { get; set; }
        public bool? IsClientAccessServer { get; set; }
        public bool? IsExchange2007OrLater { get; set; }
        public bool? IsEdgeServer { get; set; }
        public bool? IsMailboxServer { get; set; }
        public bool? IsE14OrLater { get; set; }
        public bool? IsE15OrLater { get; set; }
        public bool? IsProvisionedServer { get; set; }
        public bool? IsUnifiedMessagingServer { get; set; }
        public bool? IsFrontendTransportServer { get; set; }
        public string NetworkAddress { get; set; }
        public string OrganizationalUnit { get; set; }
        public string AdminDisplayVersion { get; set; }
        public string Site { get; set; }
        public string ServerRole { get; set; }
        public bool? ErrorReportingEnabled { get; set; }
        public string StaticDomainControllers { get; set; }
        public string StaticGlobalCatalogs { get; set; }
        public string StaticConfigDomainController { get; set; }
        public string StaticExcludedDomainControllers { get; set; }
        public string MonitoringGroup { get; set; }
        public string CurrentDomainControllers { get; set; }
        public string CurrentGlobalCatalogs { get; set; }
        public string CurrentConfigDomainController { get; set; }
        public string ProductId { get; set; }
        public bool? IsExchangeTrialEdition { get; set; }
        public bool? IsExpiredExchangeTrialEdition { get; set; }
        public string MailboxProvisioningAttributes { get; set; }
        public string RemainingTrialPeriod { get; set; }
        public string Identity { get; set; }
        public bool? IsValid { get; set; }
        public string ExchangeVersion { get; set; }
        public string DistinguishedName { get; set; }
        public Guid? Guid { get; set; }
        public DateTime? WhenChangedUTC { get; set; }
        public DateTime? WhenCreatedUTC { get; set; }
        public string OrganizationId { get; set; }
        public string OriginatingServer { get; set; }
        public DateTime? LastScanned { get; set; }
        public List<ExchangeUser> Users { get; set; } = new List<ExchangeUser>();
        public List<ExchangeGroup> Groups { get; set; } = new List<ExchangeGroup>();
        public List<ExchangeMailbox> Mailboxes { get; set; } = new List<ExchangeMailbox>();
        public List<ExchangeLicense> Licenses { get; set; } = new List<ExchangeLicense>();
        public List<ExchangeActiveSyncDevice> ActiveSyncDevices { get; set; } = new List<ExchangeActiveSyncDevice>();
    }
}
