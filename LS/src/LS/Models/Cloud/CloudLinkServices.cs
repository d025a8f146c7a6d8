using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.Cloud;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LS.Utility
{
    /// <summary>The cloud link's texts (the service's Constants name the first ones alike) and the addresses its checks reach.</summary>
    public partial class Constants
    {
        public const string CloudPlatform = "Cloud";
        public const string CloudPlatformSite = "Cloud site";
        public const string CloudPlatformSiteAndParticularNoun = "the Cloud site";
        public const string CloudPlatformSiteAndNonParticularNoun = "a Cloud site";
        public const string CloudPlatformSiteLinkAndNonParticularNoun = "link with a Cloud site";
        public const string CloudPlatformSiteLinkingAndNonParticularNoun = "linking with a Cloud site";
        public const string CloudPlatformSiteUnlinkVerbAndParticularNoun = "unlink from the Cloud site";
        public const string CloudPlatformSyncedAndParticularNoun = "synced with the Cloud";
        public const string CloudPlatformSyncAndParticularNoun = "sync with the Cloud";
        public const string CloudPlatformPageTitle = CloudPlatformMenuItem;
        public const string CloudPlatformPageLinkButton = "Link with Cloud site";
        public const string CloudPlatformPageUnlinkButton = "Unlink from Cloud site";
        public const string CloudPlatformPageUnlinkTitle = "Unlink from Cloud site";
        public const string UnableToSyncWithCloudPlatformMessage = "Unable to sync with the Cloud %reason%";
        /// <summary>The notice shown when the browser runs no scripts (a placeholder).</summary>
        public const string NoScriptError = "[lost: no script error]";

        /// <summary>The cloud's addresses the internet checks reach: the sign-in service and the cloud's API (settings CloudLoginEndPoint, CloudApiUrl).</summary>
        public static string[] CloudPlatformPrerequisiteUrlsToTest => new[] { CloudSettings.LoginEndPoint, CloudSettings.ApiUrl };
        public static string[] CloudPlatformPrerequisiteUrlsToTestForStaging => CloudPlatformPrerequisiteUrlsToTest;
        /// <summary>The cloud's website, reached in every environment (setting CloudLecWebsite).</summary>
        public static string[] SharedUrlsToTestForAllEnvironments => new[] { CloudSettings.LecWebsite };
    }

    /// <summary>The vendor cloud's environment this installation links with (setting CloudEnvironment, Live unless it says Staging).</summary>
    public enum ConfigurationEnvironment
    {
        Live,
        Staging
    }

    public static class EnvironmentHelper
    {
        public static ConfigurationEnvironment GetCurrentEnvironment()
        {
            return string.Equals(ConfigurationManager.AppSettings["CloudEnvironment"], "Staging", StringComparison.OrdinalIgnoreCase) ? ConfigurationEnvironment.Staging : ConfigurationEnvironment.Live;
        }
    }

    /// <summary>The cloud's addresses, from the site's settings (web.config appSettings).</summary>
    public static class CloudSettings
    {
        /// <summary>The cloud's sign-in service (device sign-in, tokens).</summary>
        public static string LoginEndPoint => Setting("CloudLoginEndPoint");
        /// <summary>The cloud's website (sites are made there).</summary>
        public static string LecWebsite => Setting("CloudLecWebsite");
        /// <summary>The cloud's API (sites of the signed-in user, versions of the scan servers).</summary>
        public static string ApiUrl => Setting("CloudApiUrl");

        private static string Setting(string name)
        {
            return (ConfigurationManager.AppSettings[name] ?? "").TrimEnd('/');
        }
    }

    public static class InternetAccessHelper
    {
        /// <summary>Whether each address answers (with any HTTP status) within five seconds.</summary>
        public static bool ServiceHasInternetAccess(string[] urls)
        {
            return urls.All(Reachable);
        }

        public static bool Reachable(string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = 5000;
                using (request.GetResponse())
                    return true;
            }
            catch (WebException ex) when (ex.Response != null)
            {
                ex.Response.Dispose();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

namespace LS
{
    public static partial class General
    {
        /// <summary>Compares two versions (a.b.c.d): below zero when the first is older, above when newer; zero when equal or either isn't a version.</summary>
        public static int CompareVersions(string first, string second)
        {
            return Version.TryParse(first, out Version a) && Version.TryParse(second, out Version b) ? a.CompareTo(b) : 0;
        }
    }
}

namespace LS.Authentication
{
    /// <summary>A scan server version the cloud accepts.</summary>
    public class PlatformRalvorixVersion
    {
        public string Version { get; set; }
        public string EnvironmentName { get; set; }
        public DateTime ReleasedOn { get; set; }
    }

    /// <summary>A device sign-in started at the cloud: the code the user enters and the code the site polls with.</summary>
    public class DeviceSignIn
    {
        public string DeviceCode { get; set; }
        public string UserCode { get; set; }
    }

    /// <summary>
    /// The cloud platform's sign-in as the console uses it: the device sign-in (a user code the user confirms in the
    /// cloud's sign-in page, which the site polls for the user's tokens), the signed-in user's sites and the scan
    /// server versions the cloud accepts. Addresses: the settings CloudLoginEndPoint and CloudApiUrl.
    /// </summary>
    public class AuthenticationManager
    {
        public const string DeviceCodeGrant = "urn:ietf:params:oauth:grant-type:device_code";

        /// <summary>The newest version of the cloud's environment, or null when it lists none.</summary>
        public PlatformRalvorixVersion GetPlatformRalvorixVersion()
        {
            string environment = Utility.EnvironmentHelper.GetCurrentEnvironment().ToString();
            return JsonConvert.DeserializeObject<List<PlatformRalvorixVersion>>(Get(Utility.CloudSettings.ApiUrl + "/versions", null))
                ?.Where(x => x.EnvironmentName == environment).OrderByDescending(x => x.ReleasedOn).FirstOrDefault();
        }

        public DeviceSignIn StartDeviceSignIn()
        {
            JObject answer = JObject.Parse(Post(Utility.CloudSettings.LoginEndPoint + "/oauth/device/code", "client_id=ralvorix-console"));
            return new DeviceSignIn { DeviceCode = (string)answer["device_code"], UserCode = (string)answer["user_code"] };
        }

        /// <summary>The user's access token once the user code is confirmed; null while it waits. A refused or expired code throws.</summary>
        public string PollDeviceSignIn(string deviceCode)
        {
            try
            {
                JObject answer = JObject.Parse(Post(Utility.CloudSettings.LoginEndPoint + "/oauth/token",
                    "grant_type=" + Uri.EscapeDataString(DeviceCodeGrant) + "&device_code=" + Uri.EscapeDataString(deviceCode ?? "") + "&client_id=ralvorix-console"));
                return (string)answer["access_token"];
            }
            catch (WebException ex) when (ex.Response != null)
            {
                string body;
                using (var reader = new StreamReader(ex.Response.GetResponseStream()))
                    body = reader.ReadToEnd();
                JObject error = JObject.Parse(body);
                if ((string)error["error"] == "authorization_pending" || (string)error["error"] == "slow_down")
                    return null;
                throw new InvalidOperationException((string)error["error_description"] ?? (string)error["error"]);
            }
        }

        /// <summary>The signed-in user's sites (id and name).</summary>
        public List<KeyValuePair<string, string>> GetSites(string accessToken)
        {
            return JArray.Parse(Get(Utility.CloudSettings.ApiUrl + "/api/sites", accessToken))
                .Select(site => new KeyValuePair<string, string>((string)site["id"], (string)site["name"])).ToList();
        }

        private static string Get(string url, string accessToken)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = 10000;
            if (accessToken != null)
                request.Headers[HttpRequestHeader.Authorization] = "Bearer " + accessToken;
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }

        private static string Post(string url, string form)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.Timeout = 10000;
            request.ContentType = "application/x-www-form-urlencoded";
            byte[] body = Encoding.UTF8.GetBytes(form);
            using (var stream = request.GetRequestStream())
                stream.Write(body, 0, body.Length);
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }
    }
}

namespace LS.DAL
{
    public class ChangeTrackingRepository
    {
        public ChangeTrackingStatus GetChangeTrackingStatus()
        {
            DataTable table = DB.ExecuteDataset(@"SELECT MIN(LastSent) AS LastFullSync, MAX(LastSent) AS LastMinSync,
                SUM(CASE WHEN LastSent IS NULL OR LastUpdated > LastSent THEN 1 ELSE 0 END) AS Pending FROM tblChangeTracking");
            DataRow row = table.Rows[0];
            return new ChangeTrackingStatus
            {
                LastFullSyncDate = row["LastFullSync"] as DateTime?,
                LastMinSyncDate = row["LastMinSync"] as DateTime?,
                PendingChanges = row["Pending"] == DBNull.Value ? 0 : Convert.ToInt32(row["Pending"])
            };
        }
    }

    public partial class CloudConfigurationRepository
    {
        /// <summary>Unlinks: the service takes the link down, keeping the cloud's data (Keep, 3) or deleting it (Delete, 2).</summary>
        public void UnlinkConfiguration(int cloudConfigurationId, bool keepData)
        {
            DB.ExecuteNonQuery("UPDATE CloudConfiguration SET IsDeleted = 1, CloudConfigurationDeleteAction = @action WHERE CloudConfigurationID = @id",
                DB.NewDBParameter("@action", keepData ? 3 : 2), DB.NewDBParameter("@id", cloudConfigurationId));
        }

        public void SetRetryInitialPushNow(int cloudConfigurationId)
        {
            DB.ExecuteNonQuery("UPDATE CloudConfiguration SET RetryInitialPushNow = 1 WHERE CloudConfigurationID = @id", DB.NewDBParameter("@id", cloudConfigurationId));
        }

        public void SetRefreshLicenseTokenStatus(int cloudConfigurationId, RefreshTokenStatus status)
        {
            DB.ExecuteNonQuery("UPDATE CloudConfiguration SET RefreshLicenseTokenStatus = @status WHERE CloudConfigurationID = @id",
                DB.NewDBParameter("@status", (int)status), DB.NewDBParameter("@id", cloudConfigurationId));
        }

        public void SetScanningServer(int cloudConfigurationId, string serverName)
        {
            DB.ExecuteNonQuery("UPDATE CloudConfiguration SET ScanningServerName = @server WHERE CloudConfigurationID = @id",
                DB.NewDBParameter("@server", serverName), DB.NewDBParameter("@id", cloudConfigurationId));
        }

        /// <summary>A new link for the service to set up (SettingUpRelation) with the signed-in user's token.</summary>
        public int AddLink(CloudConfiguration configuration, string accessToken)
        {
            DB.ExecuteInsert(@"INSERT INTO CloudConfiguration (ClientName, ClientKey, InstallationName, InstallationDescription, ScanningServerName, UserName, UserDomain,
                AccessToken, Status, StatusLastChanged, LinkStartUtc, EnablePushToCloud, IsDeleted, IsInitialPushSuccessful, RetryInitialPushNow, FeedbackMessage)
                VALUES (@clientName, @clientKey, @installationName, @description, @server, @userName, @userDomain, @accessToken, @status, GETDATE(), GETUTCDATE(), 1, 0, 0, 0, @feedback)",
                out int id,
                DB.NewDBParameter("@clientName", configuration.ClientName),
                DB.NewDBParameter("@clientKey", configuration.ClientKey),
                DB.NewDBParameter("@installationName", configuration.InstallationName),
                DB.NewDBParameter("@description", configuration.InstallationDescription ?? ""),
                DB.NewDBParameter("@server", configuration.ScanningServerName),
                DB.NewDBParameter("@userName", configuration.UserName),
                DB.NewDBParameter("@userDomain", configuration.UserDomain),
                DB.NewDBParameter("@accessToken", new Encryption.DataEncryption().Encrypt(accessToken)),
                DB.NewDBParameter("@status", ((int)CloudConfigurationStatus.SettingUpRelation).ToString()),
                DB.NewDBParameter("@feedback", configuration.FeedbackMessage ?? ""));
            return id;
        }
    }

    public partial class ScanServerRepository
    {
        /// <summary>One page of the scan servers by name (a top of zero or less: all from the page's start).</summary>
        public List<ScanServer> GetScanServers(int top, int page, bool excludeCloudSyncServer)
        {
            string syncServer = excludeCloudSyncServer ? CloudSyncServerName() : null;
            List<ScanServer> servers = DB.ExecuteDataset("SELECT * FROM tsysAsServers WHERE Servername <> @sync ORDER BY Servername",
                DB.NewDBParameter("@sync", syncServer ?? "")).DataTableToList<ScanServer>();
            // Page 0 holds one server fewer (the sync server comes first), so a later page starts one earlier.
            int skip = page == 0 ? 0 : page * top - 1;
            return servers.Skip(Math.Max(skip, 0)).Take(top > 0 ? top : int.MaxValue).ToList();
        }

        public string CloudSyncServerName()
        {
            object name = DB.ExecuteScalar("SELECT TOP 1 ScanningServerName FROM CloudConfiguration ORDER BY CloudConfigurationID DESC");
            return name == null || name == DBNull.Value ? null : name.ToString();
        }

        public int GetScanServerCount()
        {
            return Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysAsServers"));
        }

        public AutoUpdateType GetAutoUpdateType()
        {
            object type = DB.ExecuteScalar("SELECT TOP 1 AutoUpdateType FROM AutoUpdateConfig");
            return type == null || type == DBNull.Value ? AutoUpdateType.None : (AutoUpdateType)Convert.ToInt32(type);
        }
    }
}

namespace LS.Controllers
{
    public class ChangeTrackingController
    {
        private readonly ChangeTrackingRepository _repository;

        public ChangeTrackingController(ChangeTrackingRepository repository)
        {
            _repository = repository;
        }

        public ChangeTrackingStatus GetChangeTrackingStatus()
        {
            return _repository.GetChangeTrackingStatus();
        }
    }

    public partial class ScanServerController
    {
        /// <summary>One page of the scan servers, without the cloud link's sync server when asked (the page shows it first).</summary>
        public List<ScanServer> GetScanServers(int top, int page, bool excludeCloudSyncServer)
        {
            return _scanServerRepository.GetScanServers(top, page, excludeCloudSyncServer);
        }

        /// <summary>The cloud link's sync server; null without a link or when it is no scan server.</summary>
        public ScanServer GetCloudSyncingScanServer()
        {
            string name = _scanServerRepository.CloudSyncServerName();
            return name == null ? null : _scanServerRepository.GetScanServer(name);
        }

        public int GetScanServerCount()
        {
            return _scanServerRepository.GetScanServerCount();
        }

        public AutoUpdateType GetAutoUpdateType()
        {
            return _scanServerRepository.GetAutoUpdateType();
        }
    }
}

namespace LS.Models
{
    /// <summary>The database's sizes as SQL Server's sp_spaceused tells them (its two result sets' first rows).</summary>
    public class DatabaseSizeInfo
    {
        public string DatabaseName { get; set; }
        public string DatabaseSize { get; set; }
        public string UnallocatedSpace { get; set; }
        public string Reserved { get; set; }
        public string Data { get; set; }
        public string IndexSize { get; set; }
        public string Unused { get; set; }
    }
}

namespace LS.Controllers
{
    /// <summary>The console's database server and the database's sizes (the cloud link's database page).</summary>
    public class DatabaseInfoController
    {
        public string GetDatabaseServerName()
        {
            return Convert.ToString(DB.ExecuteScalar("SELECT SERVERPROPERTY('ServerName')"));
        }

        /// <param name="dirtyread">Read without waiting for other transactions' locks, as DB.ExecuteDataset's flag.</param>
        public DatabaseSizeInfo GetDatabaseSizeInfo(bool dirtyread)
        {
            DataTable space = DB.ExecuteDataset("EXEC sp_spaceused", dirtyread);
            DataRow row = space.Rows.Count > 0 ? space.Rows[0] : null;
            string Text(string column) => row != null && space.Columns.Contains(column) ? row[column].ToString() : "";
            return new DatabaseSizeInfo
            {
                DatabaseName = Text("database_name"),
                DatabaseSize = Text("database_size"),
                UnallocatedSpace = Text("unallocated space"),
                Reserved = Text("reserved"),
                Data = Text("data"),
                IndexSize = Text("index_size"),
                Unused = Text("unused")
            };
        }
    }
}
