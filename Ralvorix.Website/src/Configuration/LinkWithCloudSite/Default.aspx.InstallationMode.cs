/*
 * Code-behind that, on load, reads the installation mode, the cloud action options and the current
 * cloud configuration, then exposes flags the markup reads to pick which state to show. The flags
 * depend on Page_Load having filled these fields first.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Enums;
using System.Linq.Expressions;
using LS.Authentication;
using LS.CF;
using LS.Controllers;
using LS.Utility;
using LS.DAL;
using LS.Models.Cloud;
using LS.Models.ViewModels;

public partial class configuration_LinkWithCloudSite_Default : LS.NoViewStatePage
{
    public CloudOptionsViewModel ViewModel;
    public SiteMode InstallationMode;
    public CloudConfiguration CloudConfig;

    public bool IsInitialPush
    {
        get
        {
            // True only while the status is Syncing and LastSyncedDateTime still holds
            // default(DateTime).
            return CloudConfig != null && CloudConfig.Status == CloudConfigurationStatus.Syncing && CloudConfig.LastSyncedDateTime == default(DateTime);
        }
    }

    public bool IsDeleting
    {
        get
        {
            return CloudConfig != null && (CloudConfig.Status == CloudConfigurationStatus.Disabling || CloudConfig.IsDeleted == true);
        }
    }

    public bool HasNoConfigOrHasSingleScanServer
    {
        get
        {
            // A null config short-circuits, so ViewModel.ScanServers is read only when a config
            // exists.
            return CloudConfig == null || ViewModel.ScanServers.Count < 2;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        var controller = new CloudConfigurationController(new CloudConfigurationRepository());
        InstallationMode = controller.GetInstallationMode();
        ViewModel = CloudOptions.LoadActions();
        CloudConfig = controller.GetConfiguration(String.Empty);
        CloudOptions.LogCloudConfigChanges(CloudConfig);
    }
}
