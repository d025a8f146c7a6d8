using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials
{
    /// <summary>
    /// ScanningTargetCredentialDto corresponds with the rows inside the Scanning Targets - Credentials windows.
    /// </summary>
    public class ScanningTargetCredentialDto : ICloudDto, IDtoWithId, IHasCredentials
    {
        public int ScanningTargetId { get; set; }
        public string ScanningTargetCloudId { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// OnPremId mirrors Id, while ScanningTargetId refers to the scanning target itself.
        /// </summary>
        public long? OnPremId => Id;
        public string CloudId { get; set; }
        public List<SystemCredentialMappingDto> Credentials { get; set; } = new List<SystemCredentialMappingDto>();
    }
}
