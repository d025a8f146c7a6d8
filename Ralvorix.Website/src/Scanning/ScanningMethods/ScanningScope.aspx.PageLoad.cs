/*
 * Code-behind for the scanning scope page. Each load passes the ScanningOptions field by reference
 * to a shared loader, which may assign it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using LS;
using LS.Enums;

using Ralvorix.BaseClasses;
using Ralvorix.Models.Misc;
using Ralvorix.CustomModels;
using Ralvorix.Paging;
using Ralvorix.DataAccess;
using Ralvorix.ViewModels.DataTables;
using Ralvorix.Web.Modules;
using Ralvorix.ExtensionMethods;

using LS.Models.ActiveDirectory;

public partial class Scanning_ScanningMethods_ScanningScope : LS.NoViewStatePage
{
    /// <summary>
    /// Starts null and holds whatever the loader assigns during Page_Load.
    /// </summary>
    public AdScanningOptions ScanningOptions;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.CF.ScanningScope.Load(ref ScanningOptions);
    }
}
