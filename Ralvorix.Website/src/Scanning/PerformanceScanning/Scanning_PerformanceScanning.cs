/*
 * On each load, reads the Server request value into ScanServer and fetches performance targets
 * through a controller on a new repository. License is read from the cache when the page object is
 * built, which happens before Page_Load.
 */
using System;
using System.Collections.Generic;
using LS;
using LS.DAL;
using LS.Controllers;
using LS.Models;

public partial class Scanning_PerformanceScanning : System.Web.UI.Page
{

    public List<PerformanceTarget> PerformanceTargets;
    public string ScanServer;
    public License License = (License)CacheController.GetFromCache(LS.Enums.CacheItem.License);

    protected void Page_Load(object sender, EventArgs e)
    {
        var performanceTargetController = new PerformanceTargetController(new PerformanceTargetRepository());
        ScanServer = Request["Server"];
        PerformanceTargets = performanceTargetController.GetPerformanceTargets();
    }
}
