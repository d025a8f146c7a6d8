namespace LS.CF
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Text;
    using LS.Exceptions;
    using LS.Controllers;
    using LS.DAL;
    using LS.Enums;
    using LS.Models;
    using LS.Models.Cloud;
    using LS.WS.Exclude;
    using Newtonsoft.Json;

    public partial class CloudOptions
    {
        private static readonly CloudConfigurationController CloudConfigurationController= new CloudConfigurationController(new CloudConfigurationRepository());
        [ThreadStatic]
        private static System.Web.UI.Page _page;
        [ThreadStatic]
        private static HttpContext _context;

        public static void Load(object sender, EventArgs e, ref List<CloudConfiguration> cloudConfigs, ref List<ScanServer> scanServers, ref bool hideCloudTab, ref bool ralvorixuserHasDbCreatorRole, ref bool isSqlServer)
        {
            _page = (System.Web.UI.Page)HttpContext.Current.Handler;
            _context = HttpContext.Current;

            User.Current().CheckRoleRedirect(Permission.EditConfiguration);
            scanServers = new ScanServerController().GetScanServers(0);
            cloudConfigs = CloudConfigurationController.GetConfigurations("");
            hideCloudTab = (bool)new ConfigController(new ConfigRepository()).GetConfig(new[] { "HideCloudTab" }).Rows[0]["HideCloudTab"];

            isSqlServer = (bool)HttpContext.Current.Application["IsSqlServer"];
            General.CheckRalvorixuserHasDbCreatorRole(ref ralvorixuserHasDbCreatorRole);
        }

        public static void LoadActions(ref List<ScanServer> scanServers, ref bool ralvorixuserHasDbCreatorRole, ref bool isSqlServer)
        {
            User.Current().CheckRoleRedirect(Permission.EditConfiguration);
            _page = (System.Web.UI.Page)HttpContext.Current.Handler;
            _context = HttpContext.Current;
            scanServers = new ScanServerController().GetScanServers(0); 

            switch (_context.Request["action"]?.ToLowerInvariant())
            {
                case "addcloudconfig":
                    if (_page.IsPostBack)
                        SaveCloudConfig(scanServers);
                    break;

                case "delcloudconfig":
                    DeleteCloudConfig();
                    break;

                case "hidecloudtab":
                    HideCloudTab();
                    break;

                case "changeconfigserver":
                    ChangeConfigServer(scanServers);
                    break;

                case "getcloudconfiguration":
                    GetCloudConfiguration();
                    break;

                case "checkdbcreatorrole":
                    isSqlServer = (bool)HttpContext.Current.Application["IsSqlServer"];
                    General.CheckRalvorixuserHasDbCreatorRole(ref ralvorixuserHasDbCreatorRole);
                    break;
            }
        }

        private static void GetCloudConfiguration()
        {
            List<CloudConfiguration> cloudConfigs = CloudConfigurationController.GetConfigurations("");
            _context.Response.Write(JsonConvert.SerializeObject(cloudConfigs));
        }

        private static void SaveCloudConfig(List<ScanServer> scanServers)
        {
            var js = new JsReturnObject();
            StringBuilder scanserverHtml;
            try {
                var encodedData = Convert.FromBase64String(_context.Request["loginQueryString"]);
                var decodedData = Encoding.UTF8.GetString(encodedData);

                var valueDic = JsonConvert.DeserializeObject<Dictionary<string, string>>(decodedData).ToDictionary(x => x.Key?.ToLowerInvariant(), x => x.Value);
                
                if(CloudConfigurationController.GetConfigurations("").Any(x => x.ClientKey == valueDic["clientkey"])) {
                    throw new CustomException("A configuration with this client key has already been added.", "");
                }

                string scanningServer = scanServers.Count == 1 ? scanServers[0].ServerName : _context.Request["scanningServer"];

                var config = new CloudConfiguration
                {
                    EnablePushToCloud = true,
                    ClientKey = valueDic["clientkey"],
                    InstallKey = valueDic["installkey"],
                    ClientName = valueDic["clientname"],
                    UserName = User.Current().UserName,
                    AccessToken = valueDic["accesstoken"],
                    RefreshToken = valueDic["refreshtoken"],
                    ScanningServerName = scanningServer,
                    UserDomain = User.Current().UserDomain,
                    Status = CloudConfigurationStatus.Unlinked,
                    FeedbackMessage = "Initializing"
                };
                int configId = CloudConfigurationController.AddConfiguration(config);

                scanserverHtml = new StringBuilder();
                if (scanServers.Count == 1)
                {
                    scanserverHtml.Append(HttpUtility.HtmlEncode(scanningServer));
                }
                else
                {
                    scanserverHtml.Append("<select class=\"configscanserver stylish\">");
                    foreach (var scanServer in scanServers)
                    {
                        var selected = string.Equals(scanningServer, scanServer.ServerName, StringComparison.InvariantCultureIgnoreCase) ? "selected=\"selected\"" : "";
                        scanserverHtml.Append("<option value=\"" + HttpUtility.HtmlEncode(scanServer.ServerName) + "\" " + selected + ">" + HttpUtility.HtmlEncode(scanServer.ServerName) + "</option>");
                    }
                    scanserverHtml.Append("</select>");
                }
                js.AddedRows.Add(new[] { configId.ToString(), "<a href=\"https://app.cloudportal.example/" + HttpUtility.UrlEncode(valueDic["clientname"]) + "/login\" target=\"_blank\">" + HttpUtility.HtmlEncode(valueDic["clientname"]) + "</a>", scanserverHtml.ToString(), $"{config.Status}", config.FeedbackMessage ?? "" });
                var ajt = new LS.AssetJournal.AssetJournalTracker();
                ajt.IsEnabled = false;
                UpdateController.Update(UpdateItem.CloudConfig);
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex, "Invalid install token.");
                js.Error = true;
                js.Emsg = "Invalid install token. Create or copy your install token in the Ralvorix Enterprise online portal.";
            }
            _page.Response.Write(js.GetJson());
        }

        private static void DeleteCloudConfig()
        {
            var js = new JsReturnObject();
            try
            {
                var configId = int.Parse(_context.Request["configid"]);
                CloudConfigurationController.DeleteConfiguration(configId);
                UpdateController.Update(UpdateItem.CloudConfig);
                var ajt = new LS.AssetJournal.AssetJournalTracker();
                ajt.IsEnabled = false;
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);
                js.Error = true;
                js.Emsg = ex.Message;
            }
            _page.Response.Write(js.GetJson());
        }

        private static void HideCloudTab()
        {
            User.Current().CheckRoleRedirect(Permission.EditConfiguration);
            var js = new JsReturnObject();
            try
            {
                var value = int.Parse(_context.Request["value"]);
                new ConfigController(new ConfigRepository()).SetHideCloudTab(value == 1);
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);
                js.Error = true;
                js.Emsg = ex.Message;
            }
            _page.Response.Write(js.GetJson());
        }

        private static void ChangeConfigServer(List<ScanServer> scanServers)
        {
            User.Current().CheckRoleRedirect(Permission.EditConfiguration);
            var js = new JsReturnObject();
            try
            {
                var configId = int.Parse(_context.Request["configid"]);
                string serverName = _context.Request["serverName"];
                if (!scanServers.Any(x => string.Equals(x.ServerName, serverName, StringComparison.InvariantCultureIgnoreCase)))
                {
                    throw new CustomException("Scanning server not found.", "");
                }
                CloudConfigurationController.ChangeConfigurationScanServer(configId, serverName);
                UpdateController.Update(UpdateItem.CloudConfig);
            }
            catch (Exception ex)
            {
                General.CatchException(ref js, ex);
            }
            _page.Response.Write(js.GetJson());
        }
    }
}
