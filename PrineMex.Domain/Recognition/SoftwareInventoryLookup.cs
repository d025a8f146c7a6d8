// The DL's CatalogSoftwareRepository fills it from the three raw inventory queries, the recognition API communicator
// sends it to the normalization service: one member per column those queries name.
using System;
using System.Collections.Generic;

namespace PrineMex.Domain.Recognition
{
    public class SoftwareInventoryLookup
    {
        public int Id { get; set; }
        public string AssetId { get; set; }
        public string AssetAttributeProgramName { get; set; }
        public string AssetAttributeVersion { get; set; }
        public string AssetAttributePublisher { get; set; }
        public string WindowsRegistrySoftwareProgramName { get; set; }
        public string WindowsRegistrySoftwareVersion { get; set; }
        public string WindowsRegistrySoftwarePublisher { get; set; }
        public string Description { get; set; }
        public string InstallDetails { get; set; }
        public string PackageName { get; set; }
        public string PackageVersion { get; set; }
        public string PackageVendor { get; set; }
        public string CatalogSoftwarePackageId { get; set; }
        public string CatalogSoftwarePackageVersion { get; set; }
        public string CatalogSoftwareProgramName { get; set; }
        public string CatalogSoftwareVersion { get; set; }
        public string CatalogSoftwarePublisher { get; set; }
        public string CatalogSoftwareArchitecture { get; set; }
        public string CatalogSoftwareLanguage { get; set; }
        public string CatalogSoftwareExtraParsedFields { get; set; }
        public string NormalizationRelations { get; set; }
        public DateTime? InstallDate { get; set; }
        public string InstallLocation { get; set; }
        public List<SoftwareRecognitionLookup> SoftwareRecognitions { get; set; } = new List<SoftwareRecognitionLookup>();
    }

    /// <summary>
    /// A row of dbo.fnCatalog_ConditionExecute: the recognition rule that matched an asset (only its AssetId is read).
    /// </summary>
    public class SoftwareRecognitionLookup
    {
        public string AssetId { get; set; }
    }
}
