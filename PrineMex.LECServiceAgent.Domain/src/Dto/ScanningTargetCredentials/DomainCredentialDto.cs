/*
 * Attaches a list of SystemCredentialMappingDto entries, initialised empty, to a domain name that
 * IsWorkGroup marks as a workgroup. OnPremId mirrors the int Id, so it is never null.
 */
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials
{
    public class DomainCredentialDto : ICloudDto, IDtoWithId, IHasCredentials
    {
        public string DomainName { get; set; }
        public int Id { get; set; }
        public long? OnPremId => Id;
        public string CloudId { get; set; }
        public bool IsWorkGroup { get; set; }
        public List<SystemCredentialMappingDto> Credentials { get; set; } = new List<SystemCredentialMappingDto>();
    }
}
