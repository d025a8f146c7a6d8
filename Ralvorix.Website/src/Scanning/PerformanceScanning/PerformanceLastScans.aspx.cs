/*
 * Passes the initially empty public Scans list by reference to LS.CF.PerformanceLastScans.Load on
 * each page load.
 */
using System;
using System.Collections.Generic;
using LS;
using LS.Models;

public partial class Scanning_PerformanceScanning_PerformanceLastScans : System.Web.UI.Page
{
    public List<PerformanceTargetScan> Scans = new List<PerformanceTargetScan>();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.CF.PerformanceLastScans.Load(ref Scans);
    }
}
