/*
 * Looks up the last scan date and the interval text for the asset named in the request. It throws
 * an ArgumentException early when the id cannot be parsed.
 */
using System;
using System.Web.Profile;
using LS.Controllers;
using LS.DAL;
using LS.Models;

public class Asset_Performance_LastScan : PageBase
{
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    protected global_asax ApplicationInstance
    {
        get { return (global_asax)Context.ApplicationInstance; }
    }

    /// <summary>
    /// Nullable, so an asset without a scan date can be held as null.
    /// </summary>
    public DateTime? LastScan;
    public string IntervalText;

    protected void Page_Load(object sender, EventArgs e)
    {
        var performanceController = new PerformanceController(new PerformanceCounterRepository());

        int assetId;
        // TryParse returns false both for a missing parameter and for non-numeric text, so both
        // cases end in the same ArgumentException.
        if (!int.TryParse(Request["assetId"], out assetId))
        {
            throw new ArgumentException("Tried to use the LastScan page with an asset id that could not be parsed.", nameof(assetId));
        }

        LastScan = performanceController.LastScanDateForAsset(assetId);
        IntervalText = performanceController.IntervalTextForAsset(assetId);
    }
}
