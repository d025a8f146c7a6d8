/*
 * Refers to one credential by CredId and CredCloudId with a Priority; OnPremId is CredId and so is
 * never null.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials
{
    public class SystemCredentialMappingDto : ICloudDto
    {
        public int CredId { get; set; }
        public int Priority { get; set; }
        public long? OnPremId => CredId;
        public string CloudId { get; set; }
        public string CredCloudId { get; set; }
    }
}
