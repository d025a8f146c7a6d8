/*
 * Fills the view model with the groups a DalteLorController returns, after a role check for
 * DalteLors; the markup reads the public ViewModel and License fields.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Scanning_Echo_Default : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.DalteLors);
        LS.Controllers.DalteLorController controller = new LS.Controllers.DalteLorController(new LS.DAL.DalteLorRepository());
        ViewModel.EchoAssetGroups = controller.GetDalteLorGroups();
    }

    /// <summary>
    /// Initialized at construction, so it exists before Page_Load writes to it.
    /// </summary>
    public LS.Models.ViewModels.EchoViewModel ViewModel = new LS.Models.ViewModels.EchoViewModel();
    public LS.License License = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
}
