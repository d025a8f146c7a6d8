public partial class reporttest : LS.NoViewStatePage
{
    /// <summary>
    /// These public fields are filled by reference in Page_Load and read by the page markup.
    /// </summary>
    public string url;
    public string title;
    public string reportname, dbparams;
    public bool isreadonly;
    public System.Data.DataTable dschanges, ScanServers;
    public int licensedAssets;
    public bool showExport;
    /// <summary>
    /// Used to show or hide the Lifecycle Data Availability Information block.
    /// </summary>
    public bool ShowLifecycleDataInfoBlock;

    /// <summary>
    /// Read from the cache each time a page instance is created, before Page_Load runs.
    /// </summary>
    public LS.License license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);

    #region Page Specific

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // The permission check comes first, so users without ViewReports are redirected before any
        // report data is loaded.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewReports);
        // Report_Load writes its results straight into this page's fields through the ref
        // arguments.
        LS.WS.Reportaspx.Report_Load(sender, e, ref url, ref title, ref reportname, ref dbparams, ref isreadonly, ref dschanges, ref licensedAssets, ref showExport, ref ShowLifecycleDataInfoBlock);
    }

    #endregion
}
