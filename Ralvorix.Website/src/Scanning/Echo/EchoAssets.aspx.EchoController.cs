/*
 * Fills the view model with Echo assets that EchoActions reads from the current HTTP context, once
 * the user passes the view-only scanning permission check.
 */
using System;
using System.Web;
using LS;
using LS.CF;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.ViewModels;

public partial class Scanning_Echo_EchoAssets : System.Web.UI.Page
{
    public EchoViewModel ViewModel = new EchoViewModel();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.ViewOnlyScanning);

        var actions = new EchoActions(new EchoController(new EchoRepo()), new ScanServerController(new ScanServerRepo()));
        actions.GetAssets(ViewModel, HttpContext.Current);
    }
}
