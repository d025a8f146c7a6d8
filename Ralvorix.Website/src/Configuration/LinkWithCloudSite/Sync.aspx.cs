using System;
using System.Linq;
using System.Security.Authentication;
using System.Web.UI;
using LS;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Utility;
using LS.Controllers;
using LS.Models.Cloud;
// LS.Constants (the markup's constants) derives from LS.Utility.Constants; both namespaces are imported here.
using Constants = LS.Utility.Constants;

// ReSharper disable once CheckNamespace
public partial class configuration_LinkWithCloudSite_Sync : LS.NoViewStatePage
{
    public bool IsAutoUpdateEnabled;
    public CloudConfiguration CloudConfig;
    public ChangeTrackingStatus SyncStatus;
    public bool IsLastFullSyncDateInError;

    public bool DisableRefreshButton
    {
        get
        {
            return CloudConfig != null && (CloudConfig.IsDeleted == true || CloudConfig.RefreshLicenseTokenStatus == RefreshTokenStatus.Requested);
        }
    }

    /// <summary>
    /// The refresh column appears only for RefreshTokenRequired. DisableRefreshButton can still
    /// grey it out while a refresh is pending or the link is being deleted.
    /// </summary>
    public bool ShowRefreshButton => CloudConfig != null && CloudConfig.Status == CloudConfigurationStatus.RefreshTokenRequired;

    public bool ShowRetryNowButton => CloudConfig != null && CloudConfig.Status == CloudConfigurationStatus.SettingUpRelation && !CloudConfig.IsInitialPushSuccessful && CloudConfig.HasInitialPushPreviousStatus;

    public string GetFeedbackMessage()
    {
        if (CloudConfig == null)
            return string.Empty;

        // If status is SettingUpRelation, use the status datetime
        return CloudConfig.Status == CloudConfigurationStatus.SettingUpRelation && CloudConfig.StatusLastChanged != null
            ? "[" + CloudConfig.StatusLastChanged.Value.ToString(LS.User.Current().DateTimeFormat) + "] " + CloudConfig.FeedbackMessage
            : CloudConfig.FeedbackMessage;
    }

    /// <summary>
    /// Only meaningful while the retry button is shown. It greys the button out once a retry has
    /// already been requested.
    /// </summary>
    public bool DisableRetryNowButton => ShowRetryNowButton && CloudConfig.RetryInitialPushNow;

    public string Color = "#81CA1C";

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.EditDefaults);

        SyncStatus = new ChangeTrackingController(new ChangeTrackingRepository()).GetChangeTrackingStatus();

        var controller = new CloudConfigurationController(new CloudConfigurationRepository());
        CloudConfig = controller.GetConfiguration(String.Empty);

        if (CloudConfig != null)
        {
            var environment = EnvironmentHelper.GetCurrentEnvironment();
            // Staging checks its own prerequisite URLs. The shared URLs are added for every
            // environment.
            var cloudUrlsToTest = environment == ConfigurationEnvironment.Staging ? Constants.CloudPlatformPrerequisiteUrlsToTestForStaging : Constants.CloudPlatformPrerequisiteUrlsToTest;
            var urls = cloudUrlsToTest.Concat(Constants.SharedUrlsToTestForAllEnvironments).ToArray();
            var hasInternetAccess = InternetAccessHelper.ServiceHasInternetAccess(urls);
            if(!hasInternetAccess)
            {
                // With no internet access, the displayed status is forced to SettingUpRelation.
                // The server check below is then skipped.
                CloudConfig.Status = CloudConfigurationStatus.SettingUpRelation;
                CloudConfig.FeedbackMessage = Constants.UnableToSyncWithCloudPlatformMessage.Replace("%reason%", "(Internet connection down)");
            }
            else
            {
                // Correct the sync status in case of a driect corrupt scan server deletion
                var deleted = General.ServiceDown(CloudConfig.ScanningServerName);
                if (deleted)
                {
                    // Only a Syncing status is downgraded to Misconfigured when the sync server is
                    // down. Other statuses keep their own message.
                    if (CloudConfig.Status == CloudConfigurationStatus.Syncing)
                    {
                        CloudConfig.Status = CloudConfigurationStatus.Misconfigured;
                        CloudConfig.FeedbackMessage = string.Empty;
                    }
                }
            }

            // The color is read after the status overrides above, so it matches the status shown.
            // Threshold example: a timeout of 259200 s is 3 days, so the full sync date is flagged
            // once it is older than 2 days. A timeout under one day gives a threshold in the
            // future.
            Color = CloudConfig.GetSyncColor();

            // A sync date is in 'error' state if it is very old, for 2 seperate reasons:
            //  1. First sync date is very old, meaning you just set up the connection yesterday & your scanning server is outdated / down. 
            //  2. On a previously set up connection, this date became older, meaning your server is lagging behind.
            if (CloudConfig.SendNonChangedDataTimeoutInSeconds != null)
                IsLastFullSyncDateInError = CloudConfig.LastSyncedDateTime < DateTime.Now.AddDays(-(TimeSpan.FromSeconds((double)CloudConfig.SendNonChangedDataTimeoutInSeconds).Days - 1));
        }

        // Determine if Auto-Update is enabled for ADP
        var automUpdateType = new ScanServerController(new ScanServerRepository()).GetAutoUpdateType();
        // Any auto-update type other than Manual counts as enabled.
        IsAutoUpdateEnabled = !automUpdateType.Equals(AutoUpdateType.Manual);
    }
}
