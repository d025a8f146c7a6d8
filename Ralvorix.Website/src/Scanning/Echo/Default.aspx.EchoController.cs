/*
 * Loads the Echo asset groups into the view model for the page to render, but only for users
 * allowed view-only scanning.
 */
using System;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.ViewModels;

public partial class Scanning_Echo_Default : System.Web.UI.Page
{
    public EchoViewModel ViewModel = new EchoViewModel();
    public License License = (License)CacheController.GetFromCache(CacheItem.License);

    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check runs first, so no data loads for a redirected user.
        LS.User.Current().CheckRoleRedirect(Permission.ViewOnlyScanning);

        var controller = new EchoController(new EchoRepo());
        ViewModel.EchoAssetGroups = controller.GetEchoGroups();
    }
}
