/*
 * Main asset payload exchanged with the cloud. It combines identity, network fields and lock flags
 * with a nested AssetCustom block and an AssetType.
 */
using PrineMex.LECServiceAgent.Domain.Enums;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AssetDto : ICloudDto
    {
        public int? AssetId { get; set; }
        public string AssetUnique { get; set; }
        public string AssetName { get; set; }
        public string Description { get; set; }
        public bool DescriptionLock { get; set; }
        public string IpAddress { get; set; }
        public bool AssetTypeLock { get; set; }
        public bool AssetNameLock { get; set; }
        public string Domain { get; set; }
        public string ScanServer { get; set; }
        public string Fqdn { get; set; }
        public string MacAddress { get; set; }
        public bool ManualMac { get; set; }
        public AssetCustomDto AssetCustom { get; set; }
        public string CloudId { get; set; }
        /// <summary>
        /// Widens the nullable int AssetId to long?, so an asset without a local id yields null.
        /// Unlike the other DTOs, this property has no JsonIgnore attribute.
        /// </summary>
        public long? OnPremId => AssetId;
        public AssetTypeDto AssetType { get; set; }
        /// <summary>
        /// Nullable, so a payload can leave the delete decision unset instead of defaulting to
        /// false.
        /// </summary>
        public bool? ShouldDeleteAsset { get; set; }
    }
}
