namespace LS.CF
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Web;
    using LS.Authentication;
    using AuthenticationManager = LS.Authentication.AuthenticationManager;
    using LS.Controllers;
    using LS.DAL;
    using LS.Enums;
    using LS.Enums.Cloud;
    using LS.Exceptions;
    using LS.Models;
    using LS.Models.Cloud;
    using LS.Models.ViewModels;
    using LS.Utility;
    using LS.WS.Exclude;

    /// <summary>
    /// The cloud link's actions (configuration/LinkWithCloudSite/LinkWithCloudSiteActions.aspx, posted by the cloud link
    /// page's scripts): the dialogs' data, the prerequisite checks of a sync server, the cloud's device sign-in and the
    /// link's changes, which the service's cloud link jobs carry out from its CloudConfiguration row.
    /// </summary>
    public partial class CloudOptions
    {
        private const string DeviceCodeKey = "CloudDeviceCode";
        private const string AccessTokenKey = "CloudAccessToken";
        private const string SitesKey = "CloudSites";
        private const string HideRefreshTokenPopupKey = "CloudHideRefreshTokenPopup";

        /// <summary>The view model of the dialogs; an action posted by a script is answered with JSON and ends the request.</summary>
        public static CloudOptionsViewModel LoadActions()
        {
            User.Current().CheckRoleRedirect(Permission.EditConfiguration);
            _context = HttpContext.Current;
            _page = (System.Web.UI.Page)_context.Handler;
            var viewModel = new CloudOptionsViewModel
            {
                ScanServers = new ScanServerController().GetScanServers(0),
                LoginEndPoint = CloudSettings.LoginEndPoint,
                LecWebsite = CloudSettings.LecWebsite,
                IsAutoUpdateEnabled = new ScanServerController().GetAutoUpdateType() != AutoUpdateType.Manual,
                PrerequisitesList = PrerequisiteRows()
            };
            string action = _context.Request["action"] ?? "";
            bool posted = _context.Request.HttpMethod == "POST";
            JsReturnObject answer;
            switch (action.ToLowerInvariant())
            {
                case "addcloudconfiguration":
                    if (!posted)
                    {
                        StartSignIn(viewModel);
                        return viewModel;
                    }
                    answer = Answer(AddLink);
                    break;
                case "checkprerequisites":
                    if (!posted)
                        return viewModel;
                    answer = Answer(js => js.ReturnValue = _context.Request["scanServerSelect"]);
                    break;
                case "confirmunlinkinstallation":
                    if (!posted)
                        return viewModel;
                    answer = Answer(js => WithLink(link => Repository.UnlinkConfiguration(link.CloudConfigurationId, _context.Request["keepdata"] == "1")));
                    break;
                case "confirmretryinitialpush":
                    if (!posted)
                        return viewModel;
                    answer = Answer(js => WithLink(link => Repository.SetRetryInitialPushNow(link.CloudConfigurationId)));
                    break;
                case "getverification":
                    answer = Answer(js =>
                    {
                        StartSignIn(viewModel);
                        if (viewModel.Error != null)
                            throw new CustomException(viewModel.Error, "");
                        js.ReturnValues["UserCode"] = viewModel.UserCode;
                    });
                    break;
                case "getloginverification":
                    answer = Answer(GetLoginVerification);
                    break;
                case "getsites":
                    answer = Answer(js => js.ReturnValues["Sites"] = LoadSites());
                    break;
                case "retryprerequisitechecks":
                    answer = Answer(js => StartPrerequisiteChecks(_context.Request["servername"]));
                    break;
                case "checkprerequisiteresults":
                    answer = Answer(js => PrerequisiteResults(js, _context.Request["servername"]));
                    break;
                case "changeconfigserver":
                    answer = Answer(js => WithLink(link =>
                    {
                        string server = _context.Request["serverName"];
                        if (!viewModel.ScanServers.Any(x => string.Equals(x.ServerName, server, StringComparison.InvariantCultureIgnoreCase)))
                            throw new CustomException("Scanning server not found.", "");
                        Repository.SetScanningServer(link.CloudConfigurationId, server);
                    }));
                    break;
                case "showrefreshtokenpopup":
                    answer = Answer(js =>
                    {
                        CloudConfiguration link = new CloudConfigurationRepository().GetConfiguration("");
                        js.ReturnValues["ShowToken"] = link != null && link.RefreshLicenseTokenStatus == RefreshTokenStatus.Requested && _context.Session[HideRefreshTokenPopupKey] == null;
                        js.ReturnValues["CloudConfigStatus"] = link == null ? -1 : (int)link.Status;
                        js.ReturnValues["CloudConfigFeedback"] = link?.FeedbackMessage ?? "";
                    });
                    break;
                case "disablerefreshtokenpopup":
                    answer = Answer(js => _context.Session[HideRefreshTokenPopupKey] = true);
                    break;
                case "refreshlicensetoken":
                    answer = Answer(js => WithLink(link => Repository.SetRefreshLicenseTokenStatus(link.CloudConfigurationId, RefreshTokenStatus.Requested)));
                    break;
                default:
                    return viewModel;
            }
            _context.Response.Write(answer.GetJson());
            _context.Response.End();
            return viewModel;
        }

        /// <summary>Logs each change of the link's state (the service's jobs change it), once per change.</summary>
        public static void LogCloudConfigChanges(CloudConfiguration cloudConfig)
        {
            string state = cloudConfig == null ? "no link" : cloudConfig.ScanningServerName + ": " + cloudConfig.Status + (cloudConfig.IsDeleting ? " (unlinking)" : "");
            var application = HttpContext.Current.Application;
            if ((string)application["CloudConfigState"] == state)
                return;
            application["CloudConfigState"] = state;
            ErrorLogging.Info("Cloud link: " + state + (string.IsNullOrEmpty(cloudConfig?.FeedbackMessage) ? "" : " - " + cloudConfig.FeedbackMessage));
        }

        private static CloudConfigurationRepository Repository => new CloudConfigurationRepository();

        private static JsReturnObject Answer(Action<JsReturnObject> handler)
        {
            var js = new JsReturnObject();
            try
            {
                handler(js);
            }
            catch (Exception ex)
            {
                General.CatchException(ref js, ex);
            }
            return js;
        }

        private static void WithLink(Action<CloudConfiguration> change)
        {
            CloudConfiguration link = Repository.GetConfiguration("");
            if (link == null)
                throw new CustomException("This installation is not linked.", "");
            change(link);
        }

        /// <summary>Starts a device sign-in at the cloud: the user confirms its user code in the cloud's sign-in page.</summary>
        private static void StartSignIn(CloudOptionsViewModel viewModel)
        {
            try
            {
                DeviceSignIn signIn = new AuthenticationManager().StartDeviceSignIn();
                _context.Session[DeviceCodeKey] = signIn.DeviceCode;
                _context.Session.Remove(AccessTokenKey);
                viewModel.UserCode = signIn.UserCode;
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Cloud sign-in");
                viewModel.Error = "The " + Constants.CloudPlatform + " sign-in can't be reached: " + ex.Message;
            }
        }

        /// <summary>Waiting: an error without message; signed in: the user's sites.</summary>
        private static void GetLoginVerification(JsReturnObject js)
        {
            string deviceCode = _context.Session[DeviceCodeKey] as string;
            if (deviceCode == null)
                throw new CustomException("No sign-in was started. Retry the login with a new user code.", "");
            string token = new AuthenticationManager().PollDeviceSignIn(deviceCode);
            if (token == null)
            {
                js.Error = true;
                return;
            }
            _context.Session[AccessTokenKey] = token;
            _context.Session.Remove(DeviceCodeKey);
            js.ReturnValues["Sites"] = LoadSites();
        }

        private static List<Dictionary<string, string>> LoadSites()
        {
            string token = _context.Session[AccessTokenKey] as string;
            if (token == null)
                throw new CustomException("Sign in to " + Constants.CloudPlatform + " first.", "");
            List<KeyValuePair<string, string>> sites = new AuthenticationManager().GetSites(token);
            _context.Session[SitesKey] = sites;
            return sites.Select(site => new Dictionary<string, string> { { "Id", site.Key }, { "Name", site.Value } }).ToList();
        }

        /// <summary>The link form's post: a new link of the chosen site on the chosen sync server, for the service to set up.</summary>
        private static void AddLink(JsReturnObject js)
        {
            string token = _context.Session[AccessTokenKey] as string;
            var sites = _context.Session[SitesKey] as List<KeyValuePair<string, string>>;
            if (token == null || sites == null)
                throw new CustomException("Sign in to " + Constants.CloudPlatform + " first.", "");
            string siteId = _context.Request["sites"];
            string displayName = (_context.Request["displayName"] ?? "").Trim();
            string server = _context.Request["servername"];
            if (!sites.Any(site => site.Key == siteId))
                throw new CustomException("Choose a " + Constants.CloudPlatformSite + ".", "");
            if (displayName.Length == 0 || displayName.Length > 40)
                throw new CustomException("Enter an installation name of at most 40 characters.", "");
            if (new ScanServerRepository().GetScanServer(server) == null)
                throw new CustomException("Scanning server not found.", "");
            if (Repository.GetConfiguration("") != null)
                throw new CustomException("This installation is already linked.", "");
            WebUser user = User.Current();
            js.ReturnValue = Repository.AddLink(new CloudConfiguration
            {
                ClientName = sites.First(site => site.Key == siteId).Value,
                ClientKey = siteId,
                InstallationName = displayName,
                InstallationDescription = _context.Request["description"],
                ScanningServerName = server,
                UserName = user.UserName,
                UserDomain = user.UserDomain
            }, token);
            // The scan servers update themselves when asked (the service's AutoUpdateType Normal, 1).
            if (_context.Request["enableAutoUpdateCheckbox"] != null)
                DB.ExecuteNonQuery("UPDATE AutoUpdateConfig SET AutoUpdateType = @type, LastChanged = GETDATE()", DB.NewDBParameter("@type", (int)AutoUpdateType.Normal));
            _context.Session.Remove(AccessTokenKey);
        }

        /// <summary>The rows of the prerequisite checks dialog; the spans with ids are filled by its script from the results.</summary>
        private static List<PrerequisiteObject> PrerequisiteRows()
        {
            PrerequisiteObject Row(ItAssetDataPlatformPrerequisiteType type, string name, string error) =>
                new PrerequisiteObject { Number = (int)type, Name = name, ErrorMessage = error };
            const string server = "<span class=\"ServerName\"></span>";
            return new List<PrerequisiteObject>
            {
                Row(ItAssetDataPlatformPrerequisiteType.IsServiceUp, "Sync server is online", "The scanning service of " + server + " is not running."),
                Row(ItAssetDataPlatformPrerequisiteType.HasServiceTls1Dot2, "Sync server supports TLS 1.2", "TLS 1.2 is not enabled on " + server + "."),
                Row(ItAssetDataPlatformPrerequisiteType.HasServiceInternetAccess, "Sync server can reach " + Constants.CloudPlatform, server + " can't reach " + Constants.CloudPlatform + "."),
                Row(ItAssetDataPlatformPrerequisiteType.HasMinimumRalvorixVersion, "Sync server version", server + " runs version <span id=\"ServerVersion\"></span>; at least <span id=\"MinVersion\"></span> is needed."),
                Row(ItAssetDataPlatformPrerequisiteType.HasWebsiteTls1Dot2, "Web console supports TLS 1.2", "TLS 1.2 is not enabled on the web console's server."),
                Row(ItAssetDataPlatformPrerequisiteType.HasWebsiteInternetAccess, "Web console can reach " + Constants.CloudPlatform, "The web console's server can't reach " + Constants.CloudPlatform + "."),
                Row(ItAssetDataPlatformPrerequisiteType.HasValidRalvorixLicense, "Valid license", "<span id=\"LicenseError\"></span>"),
                Row(ItAssetDataPlatformPrerequisiteType.HasCorrectDatabaseRights, "Database rights", "<span id=\"DatabaseErrorMessage\"></span>"),
                Row(ItAssetDataPlatformPrerequisiteType.HasEnoughDiskSpace, "Disk space", "<span id=\"AvailableSpace\"></span> MB is available; <span id=\"RequiredSpace\"></span> MB is needed."),
                Row(ItAssetDataPlatformPrerequisiteType.HasItAssetDataPlatformEnoughCapacity, Constants.CloudPlatform + " capacity", "The installation holds more assets than its license allows."),
                Row(ItAssetDataPlatformPrerequisiteType.IsDatabaseHostedOnWindows, "Database hosted on Windows", "The database server does not run on Windows.")
            };
        }

        // The service's PrerequisiteResultStatus numbers: Unknown 0, Ok 1, NotOk 2 (Skipped 6: a check it needs failed).
        private const int Unknown = 0, Ok = 1, NotOk = 2, Skipped = 6;

        /// <summary>
        /// A new check of the server (LsData.CloudPrerequisitesCheck): the web console's own checks are written now, the
        /// sync server's (TLS, internet access, version) are left Unknown for the service's cloud prerequisites job.
        /// </summary>
        private static void StartPrerequisiteChecks(string serverName)
        {
            if (new ScanServerRepository().GetScanServer(serverName) == null)
                throw new CustomException("Scanning server not found.", "");
            Dictionary<string, int> website = WebsiteChecks(serverName, out _);
            DB.ExecuteNonQuery(@"INSERT INTO LsData.CloudPrerequisitesCheck (ServerName, HasServiceTls1Dot2, HasServiceInternetAccess, HasMinimumRalvorixVersion,
                HasWebsiteTls1Dot2, HasWebsiteInternetAccess, IsServiceUp, HasValidRalvorixLicense, HasCorrectDatabaseRights, HasEnoughDiskSpace,
                HasItAssetDataPlatformEnoughCapacity, CheckStarted, IsDatabaseHostedOnWindows)
                VALUES (@server, 0, 0, 0, @websiteTls, @websiteInternet, @serviceUp, @license, @rights, @space, @capacity, GETDATE(), @windows)",
                DB.NewDBParameter("@server", serverName),
                DB.NewDBParameter("@websiteTls", website["HasWebsiteTls1Dot2"]),
                DB.NewDBParameter("@websiteInternet", website["HasWebsiteInternetAccess"]),
                DB.NewDBParameter("@serviceUp", website["IsServiceUp"]),
                DB.NewDBParameter("@license", website["HasValidRalvorixLicense"]),
                DB.NewDBParameter("@rights", website["HasCorrectDatabaseRights"]),
                DB.NewDBParameter("@space", website["HasEnoughDiskSpace"]),
                DB.NewDBParameter("@capacity", website["HasItAssetDataPlatformEnoughCapacity"]),
                DB.NewDBParameter("@windows", website["IsDatabaseHostedOnWindows"]));
        }

        /// <summary>The latest check of the server: each row's result ("-1" running, "0" passed, "1" failed, "2" not run as one it needs failed) and the texts its failures show.</summary>
        private static void PrerequisiteResults(JsReturnObject js, string serverName)
        {
            DataTable checks = DB.ExecuteDataset("SELECT TOP 1 * FROM LsData.CloudPrerequisitesCheck WHERE ServerName = @server ORDER BY CloudPrerequisitesCheckId DESC",
                DB.NewDBParameter("@server", serverName ?? ""));
            if (checks.Rows.Count == 0)
                throw new CustomException("No prerequisite check was started for this server.", "");
            DataRow check = checks.Rows[0];
            foreach (ItAssetDataPlatformPrerequisiteType type in Enum.GetValues(typeof(ItAssetDataPlatformPrerequisiteType)))
            {
                int result = Convert.ToInt32(check[type.ToString()]);
                string code = result == Unknown ? "-1" : result == Ok || result == 5 ? "0" : result == Skipped ? "2" : "1";
                js.AddedRows.Add(new[] { ((int)type).ToString(), code });
            }
            WebsiteChecks(serverName, out Dictionary<string, string> texts);
            foreach (var text in texts)
                js.ReturnValues[text.Key] = text.Value;
            js.ReturnValues["MinVersion"] = check["MinimumRalvorixVersion"].ToString();
            js.ReturnValues["ServerVersion"] = new ScanServerRepository().GetScanServer(serverName)?.Version ?? "";
        }

        /// <summary>The checks the web console makes itself, with the texts its failures show.</summary>
        private static Dictionary<string, int> WebsiteChecks(string serverName, out Dictionary<string, string> texts)
        {
            texts = new Dictionary<string, string>();
            var results = new Dictionary<string, int>();
            int Result(bool passed) => passed ? Ok : NotOk;

            results["HasWebsiteTls1Dot2"] = Result(ServicePointManager.SecurityProtocol == 0 || ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Tls12));
            results["HasWebsiteInternetAccess"] = Result(InternetAccessHelper.ServiceHasInternetAccess(Constants.CloudPlatformPrerequisiteUrlsToTest));
            results["IsServiceUp"] = Result(!General.ServiceDown(serverName));

            License license = (License)CacheController.GetFromCache(CacheItem.License);
            results["HasValidRalvorixLicense"] = Result(license != null && license.Status == LicenseStatus.ValidKey);
            texts["LicenseError"] = license == null ? "No license is loaded." : "The license key is not valid (" + license.Status + ").";

            int assets = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets"));
            results["HasItAssetDataPlatformEnoughCapacity"] = Result(license != null && license.Assets > 0 && !license.AboveAssetLimit(assets));

            try
            {
                bool hasRole = false;
                General.CheckRalvorixuserHasDbCreatorRole(ref hasRole);
                results["HasCorrectDatabaseRights"] = Result(hasRole);
                texts["DatabaseErrorMessage"] = hasRole ? "" : "The database user is no member of the dbcreator role.";
            }
            catch (Exception ex)
            {
                results["HasCorrectDatabaseRights"] = NotOk;
                texts["DatabaseErrorMessage"] = HttpUtility.HtmlEncode(ex.Message);
            }

            // The change tracking the sync keeps grows with the database: as much free space as the database takes.
            long required = 0;
            try
            {
                required = Convert.ToInt64(DB.ExecuteScalar("SELECT SUM(CAST(size AS bigint)) * 8 / 1024 FROM sys.database_files"));
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Cloud prerequisites: database size");
            }
            long available = new DriveInfo(Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory)).AvailableFreeSpace / (1024 * 1024);
            results["HasEnoughDiskSpace"] = Result(available >= required);
            texts["AvailableSpace"] = available.ToString();
            texts["RequiredSpace"] = required.ToString();

            string version = "";
            try
            {
                version = Convert.ToString(DB.ExecuteScalar("SELECT @@VERSION"));
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Cloud prerequisites: database version");
            }
            results["IsDatabaseHostedOnWindows"] = Result(version.IndexOf("Windows", StringComparison.OrdinalIgnoreCase) >= 0);
            return results;
        }
    }
}
