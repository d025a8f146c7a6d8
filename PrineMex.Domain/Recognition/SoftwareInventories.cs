// The software rows linked to the software catalog, with the members of ICatalogSoftwareRelation only: the generic T
// of the DL's CatalogSoftwareRepository's normalization queries and the entity names its GetTableName maps to
// CatalogSoftwareAssets, CatalogSoftwareMacOsSoftwareItems and CatalogSoftwareLinuxPackages.
using System;
using PrineMex.Domain.Interfaces;

namespace PrineMex.Domain.Recognition
{
    public class SoftwareInlineInventory : ICatalogSoftwareRelation
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public long? CatalogSoftwareId { get; set; }
        public DateTime? LastNormalizationAttempt { get; set; }
    }

    public class SoftwareMacOsInventory : ICatalogSoftwareRelation
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public long? CatalogSoftwareId { get; set; }
        public DateTime? LastNormalizationAttempt { get; set; }
    }

    public class SoftwareLinuxInventory : ICatalogSoftwareRelation
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public long? CatalogSoftwareId { get; set; }
        public DateTime? LastNormalizationAttempt { get; set; }
    }
}
