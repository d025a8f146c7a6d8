using System;
using System.Runtime.InteropServices;
using PrineMex.Domain.Recognition;

namespace PrineMex.Domain.Softwares {
    [ComVisible(false)]
    public class Software {
        /// <summary>
        /// Id identifies this install record, while SoftwareUniId points to the shared SoftwareUni
        /// entry.
        /// </summary>
        public int Id { get; set; }
        public int AssetId { get; set; }
        public int SoftwareUniId { get; set; }
        public SoftwareUni SoftwareUni { get; set; }
        public string SoftwareVersion { get; set; }
        public DateTime? InstallDate { get; set; }
        public DateTime LastChanged { get; set; }
        public bool? CurrentUser { get; set; }
        public bool? MSI { get; set; }
        public bool MsStore { get; set; }
        public string InstallLocation { get; set; }
        public bool? Is32Bit { get; set; }
        public long? CatalogSoftwareId { get; set; }
        public DateTime? LastNormalizationAttempt { get; set; }
        public Asset Asset { get; set; }
        public CatalogSoftware CatalogSoftware { get; set; }

        /// <summary>
        /// Sets InstallDate from scanned text: yyyyMMdd (as Windows stores install dates) or any
        /// invariant date; null when the text holds no date.
        /// </summary>
        public void SetInstallDate(string installDate)
        {
            InstallDate = DateTime.TryParseExact(installDate?.Trim(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var exact) ? exact
                : DateTime.TryParse(installDate, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var parsed) ? parsed
                : null;
        }
    }

   
}
