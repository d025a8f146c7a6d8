/*
 * Declares a metric type, a metric and a chart as public fields, next to typed profile and
 * application accessors. Nothing in this class assigns the fields.
 */
using LS;
using LS.DAL;
using System.Web;
using LS.Enums;
using LS.WS.Exclude;
using System.Web.Profile;
using LS.Controllers;
using Newtonsoft.Json;
using LS.Models.PerformanceCounters;

public class Asset_Performance_PerformanceChart : PageBase
{
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    protected global_asax ApplicationInstance
    {
        get { return (global_asax)Context.ApplicationInstance; }
    }

    public PerformanceMetricType MetricType;
    public PerformanceMetric PerformanceMetric;
    public PerformanceChart Chart;
}
