/*
 * Attaches a list of SystemCredentialMappingDto entries, initialised empty, to a single IP address
 * string; OnPremId mirrors the int Id and so is never null.
 */
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials
{
    public class UniqueIpCredentialDto : ICloudDto, IDtoWithId, IHasCredentials
    {
        public string IpAddress { get; set; }
        public int Id { get; set; }
        public long? OnPremId => Id;
        public string CloudId { get; set; }
        public List<SystemCredentialMappingDto> Credentials { get; set; } = new List<SystemCredentialMappingDto>();
    }
}
