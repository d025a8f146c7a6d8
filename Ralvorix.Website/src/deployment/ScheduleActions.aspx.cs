/*
 * Code-behind for the deployment schedules page: one DeploymentSchedules.Load call fills schedule,
 * configuration, package, asset, report, execution and scanning-server fields by reference.
 */
using System;
using LS;
using System.Data;
using System.Collections.Generic;

public partial class deployment_ScheduleActions : LS.NoViewStatePage
{
    public DataTable Schedules;
    public DataRow CurrentSchedule;
    public DataTable Configs;
    public DataRow CurrentConfig;
    public DataTable Packages;
    public DataTable AssetGroups;
    public DataTable Reports;
    public DataTable Assets;
    public DataTable SelectedAsset;
    public Dictionary<int, List<string>> SelectedAssets;
    public DataRow Settings;
    public Dictionary<string, DateTime> Executions;
    public Dictionary<string, DateTime> Execution; 
    public DataTable ScanningServers;
    public int licensedAssets;

    /// <summary>
    /// Runs when the page object is created, before Page_Load; a cached item that is not a License
    /// makes this cast throw.
    /// </summary>
    public License license = (License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License); 

    protected void Page_Load(object sender, EventArgs e)
    {
	    LS.CF.DeploymentSchedules.Load(ref Schedules, ref Configs, ref CurrentSchedule, ref CurrentConfig, ref Packages, ref AssetGroups, ref Reports, ref Assets, ref SelectedAsset, ref SelectedAssets, ref Settings, ref Executions, ref Execution, ref ScanningServers, ref licensedAssets);
    }
}
