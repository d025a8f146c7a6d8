/*
 * Builds the data for one asset's disk page from its assetId. It gathers four logical-disk
 * metrics: free space, queue length, writes and reads per second. It also reads the cached license
 * and the asset's menu items into public fields for the markup.
 */
using System;
using System.Collections.Generic;
using LS;
using LS.Enums;
using LS.Models;
using LS.Models.PerformanceCounters;

public partial class Asset_Performance_Disks : System.Web.UI.Page
{
    public Dictionary<PerformanceMetricType, PerformanceChart> MetricData;
    public int AssetId;
    public License License;

    public List<AssetMenuItem> MenuItems;

    /// <summary>
    /// All four metrics go to the controller in one call, and MetricData is keyed by the same enum
    /// type.
    /// </summary>
    public List<PerformanceMetricType> MetricsToRender = new List<PerformanceMetricType>
        {
            PerformanceMetricType.LogicalDiskPercentFreeSpace,
            PerformanceMetricType.LogicalDiskAvgDiskQueueLength,
            PerformanceMetricType.LogicalDiskDiskWritesSec,
            PerformanceMetricType.LogicalDiskDiskReadsSec
        };

    protected void Page_Load(object sender, EventArgs e)
    {
        AssetId = Int32.Parse(Request["assetId"]);
        var performanceController = new LS.Controllers.PerformanceController(new LS.DAL.PerformanceCounterRepository());
        MetricData = performanceController.GetPerformanceMetricChartsData(AssetId, MetricsToRender, 720);
        // The cache entry is cast directly to License.
        License = (License)LS.Controllers.CacheController.GetFromCache(CacheItem.License);
        MenuItems = performanceController.GetMenuItems(AssetId);
    }
}
