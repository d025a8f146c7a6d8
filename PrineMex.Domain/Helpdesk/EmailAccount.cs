using System.Runtime.InteropServices;
using PrineMex.Domain.Helpdesk.Enums;

namespace PrineMex.Domain.Helpdesk
{
    [ComVisible(false)]
    public class EmailAccount
    {
        public int AccountId { get; set; }
        public string ServerOutgoing { get; set; }
        public string ServerIncoming { get; set; }
        public string Address { get; set; }
        public string DisplayName { get; set; }
        public int? SslIncoming { get; set; }
        public int? SslOutgoing { get; set; }
        public bool? AuthenticationIncoming { get; set; }
        public bool? AuthenticationOutgoing { get; set; }
        public string UsernameIncoming { get; set; }
        public string UsernameOutgoing { get; set; }
        public string PasswordIncoming { get; set; }
        public string PasswordOutgoing { get; set; }
        public int ServerPortOutgoing { get; set; }
        public int ServerPortIncoming { get; set; }
        public bool? Default { get; set; }
        public byte ProtocolByte { get; set; }
        public string InboxFoldersString { get; set; }
        /// <summary>
        /// The inbox folders held comma-separated in InboxFoldersString (callers trim each name).
        /// </summary>
        public IEnumerable<string> InboxFolders
        {
            get => (InboxFoldersString ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries);
            set => InboxFoldersString = value == null ? null : string.Join(",", value);
        }
        public string ArchiveFolder { get; set; }
        public string TrashFolder { get; set; }
        public DateTime LastChanged { get; set; }
        public byte? LastIncomingErrorByte { get; set; }
        public byte? LastOutgoingErrorByte { get; set; }
        public DateTime? LastTried { get; set; }
        public IEnumerable<EmailAccountAlias> Aliases { get; set; } = new List<EmailAccountAlias>();
        public int? PasswordKeyHash { get; set; }
        public bool NoIncoming { get; set; }
        public bool NoOutgoing { get; set; }
        public byte ProtocolOutgoingByte { get; set; }
        public Guid? ClientIdIncoming { get; set; }
        public Guid? TenantIdIncoming { get; set; }
        public string ClientSecretIncoming { get; set; }
        public Guid? ClientIdOutgoing { get; set; }
        public Guid? TenantIdOutgoing { get; set; }
        public string ClientSecretOutgoing { get; set; }
        public int? GraphEndpointIncoming { get; set; }
        public int? GraphEndpointOutgoing { get; set; }
        public Guid? AzureUserIdIncoming { get; set; }
        public Guid? AzureUserIdOutgoing { get; set; }
        public string UsernameOutgoingReal { get; set; }
        public IncomingMailProtocol Protocol { get; set; }
        public OutgoingMailProtocol ProtocolOutgoing { get; set; }
        public EmailError LastOutgoingError { get; set; }
        public EmailError LastIncomingError { get; set; }
    }
}
