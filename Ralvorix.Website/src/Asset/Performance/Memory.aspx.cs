/*
 * On load, fetches chart data for the free disk space metric for the requested asset, passing 720
 * as an extra argument to the controller. It also reads the license from cache and the asset's
 * menu items into public fields. Unlike the other pages here that derive from PageBase, it derives
 * directly from Page and sets no session value.
 */
using System;
using System.Web.Profile;
using System.Collections.Generic;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.PerformanceCounters;

public class Asset_Performance_Memory : System.Web.UI.Page
{
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    public Dictionary<PerformanceMetricType, PerformanceChart> MetricData;
    public int AssetId;
    public LS.License License;

    public List<PerformanceMetricType> MetricsToRender = new List<PerformanceMetricType> { PerformanceMetricType.FreeDiskSpaceMegabytes };
    public List<AssetMenuItem> MenuItems;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Int32.Parse throws on a missing or non-numeric id, which stops the load before any query
        // runs.
        AssetId = Int32.Parse(this.Request["assetId"]);

        var performanceController = new PerformanceController(new PerformanceCounterRepository());
        MetricData = performanceController.GetPerformanceMetricChartsData(AssetId, MetricsToRender, 720);
        License = (LS.License) CacheController.GetFromCache(CacheItem.License);
        MenuItems = performanceController.GetMenuItems(AssetId);
    }
}
