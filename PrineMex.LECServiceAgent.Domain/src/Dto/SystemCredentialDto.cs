/*
 * Carries a stored credential between the on-premises side and the cloud. One flat class covers
 * several kinds of credential, including SSH, Azure, Intune and API key fields, with Credtype and
 * SshSubType telling which fields apply.
 */
using PrineMex.Utilities.Credentials;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class SystemCredentialDto : ICloudDto
    {
        public int CredId { get; set; }
        public string CredName { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int Credtype { get; set; }
        public bool Blank { get; set; }
        public byte Flags { get; set; }
        public string Password2 { get; set; }
        public bool GlobalKey { get; set; }
        public string SshKey { get; set; }
        public int? KeyHash { get; set; }
        public System.Guid? AzureApplicationId { get; set; }
        public System.Guid? IntuneApplicationId { get; set; }
        public string JsonKey { get; set; }
        public string ApiUrl { get; set; }
        public string ApiKey { get; set; }
        public string SccmServer { get; set; }
        public string Context { get; set; }
        
        public string CloudId { get; set; }
        
        /// <summary>
        /// Read-only and taken from CredId, so a CredId of 42 gives an OnPremId of 42. It changes
        /// whenever CredId changes.
        /// </summary>
        public long? OnPremId => CredId;

        public string CertificateThumbprint { get; set; }
        
        public SshCredentialSubType SshSubType { get; set; }
        public int? PrivacyProtocol { get; set; }
        public int? AuthenticationDigest { get; set; }
    }
}
