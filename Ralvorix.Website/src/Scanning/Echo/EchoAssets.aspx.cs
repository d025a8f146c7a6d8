/*
 * Builds an EchoActions from a DalteLorController and a ScanServerController, each with its own
 * repository, and has it fill the public ViewModel using the current HTTP context, after a role
 * check.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Scanning_Echo_EchoAssets : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.DalteLors);
        LS.CF.EchoActions echoActions = new LS.CF.EchoActions(new LS.Controllers.DalteLorController(new LS.DAL.DalteLorRepository()), new LS.Controllers.ScanServerController(new LS.DAL.ScanServerRepository()));
        echoActions.GetAssets(ViewModel, HttpContext.Current);
    }

    public LS.Models.ViewModels.EchoViewModel ViewModel = new LS.Models.ViewModels.EchoViewModel();
}
