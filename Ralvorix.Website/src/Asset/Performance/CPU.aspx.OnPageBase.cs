/*
 * Loads CPU utilization chart data, the cached license and the asset's menu items into public
 * fields on page load. Every lookup uses the asset id taken from the request. The page also
 * records "PerformanceChart" as the current menu item in session state.
 */
using System;
using System.Web.Profile;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.PerformanceCounters;

public class Asset_Performance_CPU : PageBase
{
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    protected global_asax ApplicationInstance
    {
        get { return (global_asax)Context.ApplicationInstance; }
    }

    public int AssetId;
    public Dictionary<PerformanceMetricType, PerformanceChart> MetricData;
    public LS.License License;

    public List<PerformanceMetricType> MetricsToRender = new List<PerformanceMetricType> { PerformanceMetricType.CpuUtilization };
    public List<AssetMenuItem> MenuItems;

    protected void Page_Load(object sender, EventArgs e)
    {
        // int.Parse throws if "assetId" is missing or not an integer, so the page fails before any
        // data is fetched or the session value is set.
        AssetId = int.Parse(Request["assetId"]);

        var performanceController = new PerformanceController(new PerformanceCounterRepository());
        MetricData = performanceController.GetPerformanceMetricChartsData(AssetId, MetricsToRender);
        License = (LS.License) CacheController.GetFromCache(CacheItem.License);
        MenuItems = performanceController.GetMenuItems(AssetId);

        Session["menuitem"] = "PerformanceChart";
    }
}
