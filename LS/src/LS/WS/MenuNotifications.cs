using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Enums;
using LS.DAL;
using LS.Models.Cloud;
using LS.Models.ViewModels;

namespace LS.WS
{
    /// <summary>
    /// Code for MainMaster/MenuNotifications.aspx: the user's helpdesk cache with the scan servers' notifications (the
    /// helpdesk cache loop's scan-server list, as the main master reads it), the licence and asset count the asset
    /// limit is checked with, and the cloud configurations.
    /// </summary>
    public static class MenuNotifications
    {
        /// <summary>The cloud configuration states the scan-server menu shows as errors (main.master.js: CloudConfigurationErrorStatuses = [5, 8, 9]).</summary>
        public static readonly List<CloudConfigurationStatus> CloudConfigurationErrorStatuses = new List<CloudConfigurationStatus> { CloudConfigurationStatus.Error, (CloudConfigurationStatus)8, (CloudConfigurationStatus)9 };

        public static MenuNotificationsViewModel Load()
        {
            HttpContext context = HttpContext.Current;
            var model = new MenuNotificationsViewModel();
            model.License = (License)CacheController.GetFromCache(CacheItem.License);
            int.TryParse(DB.ExecuteScalar("SELECT COUNT(AssetID) FROM tblAssets WHERE Assettype <> 208").ToString(), out model.AssetCount);
            model.FeatureWarningQuerystring = MainMaster.FeatureWarningQuerystring(model.License);
            model.DsCloudConfig = new CloudConfigurationController(new CloudConfigurationRepository()).GetConfigurations();
            model.CloudConfigurationErrorStatuses = CloudConfigurationErrorStatuses;

            model.HdCache = User.Current().Cache;
            var scanServers = (List<string[]>)context.Application["scanserverlist"] ?? new List<string[]>();
            model.HdCache.ScanServers = new ConcurrentBag<string[]>(scanServers);
            model.HdCache.ScanServerNotifications = ScanServerNotifications.From(scanServers, model.DsCloudConfig.Select(config => config.ScanningServerName));
            return model;
        }
    }
}
