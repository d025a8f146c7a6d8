/*
 * Code-behind for the admin page that links the installation with the cloud site. On each load it
 * fetches the cloud configuration status, raises a token-refresh notice, and updates the
 * license-change notification. It then reads the installation code, the deleting and initial-push
 * flags and the cloud configuration into public fields for the markup. A postback is answered with
 * a no-authorisation redirect. Only a non-postback load runs the environment version check, which
 * adds or removes the version-mismatch notification.
 */
using System;
using LS;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Utility;
using LS.Models;
using LS.General;
using LS.Enums;
using LS.Exceptions.CloudConfigExceptions;
using LS.DAL;
using System.Web.Services;
using LS.ConfigFiles;
using LS.Services;
using LS.Controllers;

public partial class configuration_LinkWithCloudSite_Default : NoViewStatePage
{
    public string InstallationCode;
    public bool IsDeleting;
    public bool IsInitialPush;
    public ConfigurationLinkWithCloudSiteModel ViewModel;
    public CloudConfiguration CloudConfig;
    public bool HasNoConfigOrHasSingleScanServer = false;
    public bool ShowSyncing = false;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Admin);

        // Reset explicitly on each load because the field is public and its initializer alone only
        // covers construction.
        HasNoConfigOrHasSingleScanServer = false;

        var statsCollectionServices = new CloudConfigurationService();
        ViewModel = statsCollectionServices.GetCloudConfigurationStatus();
        // For a BadRequest status the feedback text is blanked, so the view model carries no
        // message for that case.
        if (ViewModel.CloudConfigStatus.Equals(CloudConfigStatus.BadRequest))
        {
            ViewModel.CloudConfigStatusFeedbackMessage = "";
        }
        if (ViewModel.RefreshedToken)
        {
            //token refresh is active on this installation, refreshtoken button gets disabled.
            var errorTable = TableMessages.ErrorTable("This installation's token has been refreshed. To complete the refresh, restart Ralvorix service", "be reactivated");
            // The flag is reset after building the notice, so the token-refreshed notification is
            // raised once per refresh rather than on every later load.
            statsCollectionServices.ResetRefreshedTokenFlag(ViewModel);
            LocalInstallationNotifications.TokenRefreshed.ChangeOrAddForSingleInstallation(ServerSettings.Get.Conn, errorTable);
        }

        string licenseChangeTableContent = "";

        try
        {
            // The sign chooses the message. For example, 2 gives a warning that 2 more devices can
            // be managed, and -3 gives an error about 3 too many assets. Zero leaves the content
            // empty.
            int extraCals = new LicenseService().LicenseChange(true);
            if (extraCals > 0)
            {
                licenseChangeTableContent = TableMessages.WarningTable("Your company license has been updated,<br/>" + extraCals + " additional device(s) can be managed", "Extend your installation");
            }
            else if (extraCals < 0)
            {
                licenseChangeTableContent = TableMessages.ErrorTable("Your company license has been updated, you have " + Math.Abs(extraCals) +
                    " too many assets. Please contact your " + Constants.CloudPlatformSite + " admin if you wish to increase the allowed managed assets.<br/><br/>" +
                    "New assets will not be managed.", "Accept license change", "setlicensechange");
            }
        }
        catch (Exception ex)
        {
            // A failure is logged and replaced by an error table, so the page still renders and
            // the notification update below still runs.
            ServerLogger.LogError(ex.Source, ex.Message, ex);
            licenseChangeTableContent = TableMessages.ErrorTable("There was a problem getting your active license information.<br/>"
                + "We advice you to contact " + Constants.CloudPlatformSiteAndNonParticularNoun, "Information");
        }

        // Runs on every load, including with empty content when the license count did not change.
        LocalInstallationNotifications.LicenseChanged.ChangeOrAddForSingleInstallation(ServerSettings.Get.Conn, licenseChangeTableContent);

        LSConfigFileValues lsconfig = LSConfigFileValues.GetLSConfigFileValues();
        InstallationCode = lsconfig.CustomerCode;
        IsDeleting = LSConfigFile.CloudConfigIsDeleting();
        IsInitialPush = LSConfigFile.CloudConfigIsInitialPush();
        CloudConfig = new CloudConfigurationController().GetCloudConfiguration();

        // The fields above are already loaded, but a postback is never processed; it only triggers
        // the no-authorisation redirect and skips the version check.
        if (IsPostBack)
        {
            LS.User.RedirectNoAuthorisation();
            return;
        }

        DoCloudConfigVersionCheck();
    }

    /// <summary>
    /// Static, so it can run without a page instance; it shares the connection from ServerSettings
    /// with the notification calls.
    /// </summary>
    public static void DoCloudConfigVersionCheck()
    {
        var conn = ServerSettings.Get.Conn;
        CloudConfiguration cloudConfig = new CloudConfigurationController().GetCloudConfiguration(conn, true, true);

        // A null configuration falls into the else branch, so with no cloud link any mismatch
        // notice is removed.
        if (cloudConfig != null && cloudConfig.CloudConfigVersion != Constants.Version)
        {
            string versionMismatchTable = "You are connected to a different environment version (" + cloudConfig.CloudConfigVersion + "). A reconnect is recommended when this environment is lost.<br/>" +
                "<button type=\"button\" class=\"btn-sync\" id=\"setretryinitialpushnowflag\" value=\" Reconnect to Ralvorix Cloud\"> Reconnect to Ralvorix Cloud</button>";
            LocalInstallationNotifications.CloudConfigVersionMismatch.ChangeOrAddForSingleInstallation(conn, versionMismatchTable);
        }
        else
        {
            // Clears a notice left from an earlier mismatch once the stored version equals
            // Constants.Version again.
            LocalInstallationNotifications.CloudConfigVersionMismatch.RemoveForSingleInstallation(conn);
        }
    }

}
