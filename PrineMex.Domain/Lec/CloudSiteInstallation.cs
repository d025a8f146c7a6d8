using System.Runtime.InteropServices;

namespace PrineMex.Domain.Lec
{
    [ComVisible(false)]
    public class CloudSiteInstallation : ICloud
    {
        public int CloudSiteInstallationId { get; set; }
        public Guid SiteId { get; set; }
        public Guid InstallKey { get; set; }
        public string Status { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public string License { get; set; }
        public string Fqdn { get; set; }
        public DateTime LastChangedUtc { get; set; }
        public string CloudId { get; set; }
        /// <summary>
        /// The installation's property identifiers as the cloud reads them out (a JSON object, e.g. its fqdn); not stored
        /// (CloudSiteInstallationsManager takes the Fqdn from them).
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string PropertyIdentifiers { get; set; }
    }
}
