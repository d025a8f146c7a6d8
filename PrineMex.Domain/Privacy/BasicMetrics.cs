using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Privacy
{
    [ComVisible(false)]
    public class BasicMetrics
    {
        public Guid InstallState { get; set; }
        public string OrderReference { get; set; }
        public DateTime LastCheckInDate { get; set; }
        public string CurrentVersion { get; set; }
        public int NrOfAssets { get; set; }
        public string Email { get; set; }
        public string WebServer { get; set; }
        public string Database { get; set; }
        public string OS { get; set; }
        public string LicenseType { get; set; }
        public string LicenseState { get; set; }
        public string LicenseKey { get; set; }
        public int InstallationMode { get; set; }
        /// <summary>Null when there is no licence problem.</summary>
        public string LicenseFailure { get; set; }
        public List<WebsiteClick> WebsiteClicks { get; set; }
        /// <summary>"Demo" or "Licensed".</summary>
        public string Mode { get; set; }

        // The latest cloud prerequisites check (PCS): the results that changed since the last one, its start and end,
        // this server's version and whether it has a proxy.
        public int? PCSWebserverInternetAccess { get; set; }
        public int? PCSWebserverTLS { get; set; }
        public Enums.PrerequisiteResultStatus? PCSSyncserverInternetAccess { get; set; }
        public Enums.PrerequisiteResultStatus? PCSSyncserverTLS { get; set; }
        public int? PCSSyncserverStatus { get; set; }
        public int? PCSLSCloudCapacity { get; set; }
        public int? PCSDatabase { get; set; }
        public int? PCSDatabaseHostedInWin { get; set; }
        public int? PCSDiskSpace { get; set; }
        public bool? PCSTLSAutocorrectDone { get; set; }
        public DateTime? PCSStart { get; set; }
        public string PCSLSVersion { get; set; }
        public DateTime? PCSEnds { get; set; }
        public bool? PCSProxySettingsConfigures { get; set; }
    }
}
