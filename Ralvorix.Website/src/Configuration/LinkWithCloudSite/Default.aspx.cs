/*
 * Loads the cloud options view model and the cloud configuration after a site-permission check,
 * logs the loaded configuration, and exposes both as public fields along with a flag derived from
 * them.
 */
using System;
using System.Web.Profile;
using LS.CF;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.Cloud;
using LS.Models.ViewModels;

public class configuration_LinkWithCloudSite_Default : LS.NoViewStatePage
{
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    protected new DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    public CloudOptionsViewModel ViewModel;
    public CloudConfiguration CloudConfig;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Site);
        CloudConfigurationController controller = new CloudConfigurationController(new CloudConfigurationRepository());
        ViewModel = CloudOptions.LoadActions();
        CloudConfig = controller.GetConfiguration("");

        CloudOptions.LogCloudConfigChanges(CloudConfig);
    }

    public bool HasNoConfigOrHasSingleScanServer
    {
        // Short-circuiting means ScanServers is not read when CloudConfig is null; with a
        // configuration and one scan server this is true, and with two it is false.
        get { return CloudConfig == null || ViewModel.ScanServers.Count < 2; }
    }
}
