/*
 * Holds a server name, an AssetRadarMode and a CloudId; OnPremId has no setter or initializer, so
 * it is always null.
 */
using PrineMex.Domain.Enums;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AssetRadarDto : ICloudDto
    {
        public string ServerName { get; set; }
        public AssetRadarMode AssetRadarMode { get; set; }
        public string CloudId { get; set; }
        public long? OnPremId { get; }
    }
}
