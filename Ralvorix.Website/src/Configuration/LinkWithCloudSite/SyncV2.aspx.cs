/*
 * After a site-permission check, Page_Load loads the cloud configuration through CloudSyncV2.Load
 * and exposes it, together with an auto-update flag, as public fields.
 */
using System;
using System.Web;
using System.Web.Profile;
using LS.Controllers;
using LS.DAL;
using LS.Models.Cloud;
using LS.Models.Configuration;
using LS.Models.ViewModels;
using LS.CF.Cloud;
using LS.CF.Generic.Java;
using LS.CF.ScanningServers;
using LS.Enums;
using LS.Errors;
using LS.Extensions;

public class configuration_LinkWithCloudSite_Sync : LS.NoViewStatePage
{
    public bool IsAutoUpdateEnabled;
    public CloudConfiguration CloudConfig;

    protected new DefaultProfile Profile
    {
        get { return (DefaultProfile) Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax) Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Site);

        // IsAutoUpdateEnabled is passed by ref, so the same call that returns CloudConfig can also
        // set the flag.
        CloudConfig = CloudSyncV2.Load(ref IsAutoUpdateEnabled);
    }
}
