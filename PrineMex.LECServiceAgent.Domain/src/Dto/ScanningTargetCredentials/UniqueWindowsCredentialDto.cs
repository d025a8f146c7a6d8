using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials
{
    /// <summary>
    /// The credentials mapped to one Windows computer (by its AssetUnique), as the cloud sends them; the form of
    /// UniqueIpCredentialDto with the computer in place of the IP address.
    /// </summary>
    public class UniqueWindowsCredentialDto : ICloudDto, IDtoWithId, IHasCredentials
    {
        public string AssetUnique { get; set; }
        public int Id { get; set; }
        public long? OnPremId => Id;
        public string CloudId { get; set; }
        public List<SystemCredentialMappingDto> Credentials { get; set; } = new List<SystemCredentialMappingDto>();
    }
}
