/*
 * Pairs a migration Guid with a linking token; OnPremId is a plain settable property, not derived
 * from another field.
 */
using System;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class NetworkDiscoveryMigrationDto : ICloudDto
    {
        public Guid NetworkDiscoveryMigrationId { get; set; }
        public string LinkingToken { get; set; }
        public long? OnPremId { get; set; }
        public string CloudId { get; set; }     
    }
}
