/*
 * For users with configUpdate permission, reads the stored cloud configuration and exposes it as
 * CloudConfig for the page markup.
 */
using System;
using LS;
using LS.Controllers;
using LS.DAL;

public partial class configuration_LinkWithCloudSite_Sync : NoViewStatePage
{
    public LS.Models.Cloud.CloudConfiguration CloudConfig;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.configUpdate);

        // A new repository and controller are built per request, unlike the overview page's shared
        // static instance.
        var cloudConfigurationRepo = new CloudConfigurationRepository();
        var cloudConfigurationController = new CloudConfigurationController(cloudConfigurationRepo);
        CloudConfig = cloudConfigurationController.GetConfiguration(string.Empty);
    }
}
