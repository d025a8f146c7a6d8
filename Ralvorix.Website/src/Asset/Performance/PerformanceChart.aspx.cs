/*
 * Loads a single performance chart for the asset and metric type given in the request. Any scan
 * with a blank identifier gets the chart's name as its identifier instead.
 */
using System;
using System.Linq;
using LS.Models.PerformanceCounters;

public partial class Asset_Performance_PerformanceChart : System.Web.UI.Page
{
    /// <summary>
    /// Each page instance creates its own controller and repository when it is constructed.
    /// </summary>
    private readonly LS.Controllers.PerformanceController _performanceController = new LS.Controllers.PerformanceController(new LS.DAL.PerformanceCounterRepository());

    public PerformanceChart Chart;
    public PerformanceMetric PerformanceMetric;
    public LS.Enums.PerformanceMetricType MetricType;

    protected void Page_Load(object sender, EventArgs e)
    {
        var assetId = Int32.Parse(Request["assetId"]);
        // PerformanceMetricType arrives as an integer and is cast to the enum without a range
        // check.
        MetricType = (LS.Enums.PerformanceMetricType) Int32.Parse(Request["PerformanceMetricType"]);
        PerformanceMetric = _performanceController.GetPerformanceMetric(MetricType);
        Chart = _performanceController.GetPerformanceMetricChartData(assetId, MetricType, 0);

        // Each null check guards the next dereference, so a missing chart, scan list or settings
        // object skips the relabelling.
        if (Chart != null && Chart.Scans != null && Chart.Settings != null)
        {
            // Check for empty identifiers in Scans
            foreach (var scan in Chart.Scans.Where(x => string.IsNullOrWhiteSpace(x.Identifier)))
            {
                scan.Identifier = Chart.Settings.ChartName;
            }
        }
    }
}
