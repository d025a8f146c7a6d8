/*
 * Reads a metric type and a chart interval from the request and passes them to the performance
 * controller to update that metric's chart interval. It returns an empty JsReturnObject.
 */
using LS;
using LS.DAL;
using System.Web;
using LS.Enums;
using LS.WS.Exclude;
using System.Web.Profile;
using LS.Controllers;
using Newtonsoft.Json;

public class Asset_Performance_PerformanceActions : PageBase
{
    private readonly PerformanceController _performanceController = new PerformanceController(new PerformanceCounterRepository());

    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    private JsReturnObject SetChartInterval()
    {
        // The value is parsed as a long and then cast, so any numeric value converts even if no
        // enum member has it. Non-numeric input throws.
        var metricType = (PerformanceMetricType)long.Parse(Request["MetricType"]);
        var interval = int.Parse(Request["chartInterval"]);

        _performanceController.UpdateChartInterval(metricType, interval);

        return new JsReturnObject();
    }
}
