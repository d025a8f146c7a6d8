using System.Collections.Generic;
using LS.Models.Cloud;
using LS.WS.Exclude;

namespace LS.Models.ViewModels
{
    /// <summary>What the top bar's notification menus (MainMaster/MenuNotifications.aspx) show: the scan-server
    /// notifications, unassigned tickets, helpdesk notifications and events of the user's cache, the licence's asset
    /// limit and the cloud configuration's state; filled by LS.WS.MenuNotifications.Load.</summary>
    public class MenuNotificationsViewModel
    {
        public JsHelpdeskCache HdCache;
        public License License;
        public int AssetCount;
        public List<CloudConfiguration> DsCloudConfig = new List<CloudConfiguration>();
        /// <summary>The cloud states the menu shows as an error (main.master.js: 5, 8 and 9).</summary>
        public List<CloudConfigurationStatus> CloudConfigurationErrorStatuses;
        public string FeatureWarningQuerystring;
    }
}
