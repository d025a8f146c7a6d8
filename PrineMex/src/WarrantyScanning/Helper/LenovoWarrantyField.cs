/*
 * Lenovo warranty fields, each tagged with a Description text that, for most members, equals the
 * member name.
 */
using System.ComponentModel;

namespace PrineMex.WarrantyScanning.Helper
{
    public enum LenovoWarrantyField
    {
        /// <summary>
        /// EndDate and StartDate carry shorter Description texts than their member names, and Sla's
        /// text is upper-case.
        /// </summary>
        [Description("End")]
        EndDate,
        [Description("Start")]
        StartDate,
        [Description("Name")]
        Name,
        [Description("SLA")]
        Sla,
        [Description("Description")]
        Description,
        [Description("CountryCode")]
        CountryCode,
        [Description("CountryName")]
        CountryName,
        [Description("AssetLocation")]
        AssetLocation,
    }
}
