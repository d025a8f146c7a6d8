/*
 * Loads the relay configuration, the general configuration and the scan server list into a new
 * view model, after a role check for DalteLors. Unlike the other two pages, it creates ViewModel
 * and License inside Page_Load, so both are null until then.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Scanning_Echo_RemoteServiceConfiguration : LS.NoViewStatePage
{
    public LS.Models.ViewModels.EchoViewModel ViewModel { get; set; }
    public LS.License License { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {
        ViewModel = new LS.Models.ViewModels.EchoViewModel();
        License = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.DalteLors);
        LS.Controllers.DalteLorController controller = new LS.Controllers.DalteLorController(new LS.DAL.DalteLorRepository());
        LS.Controllers.ConfigController configController = new LS.Controllers.ConfigController(new LS.DAL.ConfigRepository());
        ViewModel.RelayConfig = controller.GetDalteLorRelayConfig();
        // Passes an empty string array, not null.
        ViewModel.Config = configController.GetConfig(new string[0]);
        // The server rows are ordered by Servername.
        ViewModel.Scanservers = LS.DB.GetDataFromCache(false, 30, "web60scanServers", "SELECT * FROM tsysASServers ORDER BY Servername", new System.Data.IDbDataParameter[0]);
    }
}
