using System.Data;

namespace LS.Models.ViewModels
{
    /// <summary>What the scan server's mail options (configuration/Emailalerts/ServerMailOptions.aspx) show; filled by
    /// LS.CF.ServerMailOptions.Load.</summary>
    public class ServerMailOptionsViewModel
    {
        public string ScanServer;
        public bool AlertReports;
        public bool EventAlerts;
        /// <summary>The server's tsysMailConfig row.</summary>
        public DataRow MailConfig;
        /// <summary>More than one scan server: the page offers to use the configuration for all of them.</summary>
        public bool SeveralServers;
    }
}
