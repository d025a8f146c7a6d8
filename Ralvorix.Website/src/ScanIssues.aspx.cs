/*
 * Loads the scan issues view model into ViewModel on every page load.
 */
using System;
using LS.Models.ViewModels;
using LS.WS;

public partial class Asset_ScanIssues : System.Web.UI.Page {
    public ScanIssuesViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e) {
        ViewModel = ScanIssues.Load();
    }
}
