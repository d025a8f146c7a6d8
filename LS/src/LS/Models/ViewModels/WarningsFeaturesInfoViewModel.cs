using System;
using System.Collections.Generic;

namespace LS.Models.ViewModels
{
    /// <summary>What the main master's warnings and features menu (MainMaster/WarningsFeaturesInfo.aspx) shows;
    /// filled by LS.WS.WarningsFeaturesInfo.Load.</summary>
    public class WarningsFeaturesInfoViewModel
    {
        public License License;
        public bool ShowNewFeatures;
        public List<NewFeature> NewFeatures = new List<NewFeature>();
        /// <summary>The gated features the licence keeps disabled: icon, name and the link that enables them.</summary>
        public List<String[]> GatedFeatures = new List<String[]>();
        public String FeatureWarningQuerystring;
        public List<LocalInstallationNotification> LocalInstallationNotifications = new List<LocalInstallationNotification>();
        public int TotalCount;
    }
}
