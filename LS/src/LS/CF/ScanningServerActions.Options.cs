using System;
using System.Data;
using System.Web;
using System.Web.UI;

namespace LS.CF
{
    public static partial class ScanningServerActions
    {
        /// <summary>
        /// Loads the options the IP range schedule dialog shows, on the first request only. The fuller
        /// form of the two-table LoadOptions in ScanningServerActions.ScanTargets.cs (left out): ExtraInformation
        /// gets the AD domain's scan interval and rescan times (table and columns of the service's
        /// AdDomainScanningTarget mapping, named as the dialog reads them).
        /// </summary>
        public static void LoadOptions(object sender, EventArgs e, ref DataTable OptionInformations, ref DataTable SiteInformation, ref DataTable ExtraInformation)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            if (page.IsPostBack)
            {
                return;
            }

            switch (context.Request["type"])
            {
                case "IPrange":
                    var iprangeId = Int32.Parse(context.Request["IprangeID"]);
                    OptionInformations = DB.ExecuteDataset("SELECT * FROM tsysIPScanRanges WHERE IprangeID=@iprangeId", DB.NewDBParameter("@iprangeId", iprangeId));
                    break;

                case "AssetGroup":
                    OptionInformations = DB.ExecuteDataset("SELECT * FROM tsysAssetGroupScan WHERE AssetGroupScanID = @assetGroupScanId", DB.NewDBParameter("@assetGroupScanId", context.Request["AssetGroupScanID"]));
                    break;

                case "ActiveScanning":
                    // "domainname|||netbiosname", as in the scanning targets list.
                    var parts = context.Request["Domain"].Split(new string[] { "|||" }, StringSplitOptions.None);
                    var domain = parts[0];
                    var servername = context.Request["Servername"];
                    OptionInformations = DB.ExecuteDataset("SELECT * FROM tsysASOU WHERE OU like @ou AND Servername=@servername", DB.NewDBParameter("@ou", "%dc=" + domain.Split('.')[0] + ",dc=" + domain.Split('.')[1] + "%"), DB.NewDBParameter("@servername", servername));
                    SiteInformation = DB.ExecuteDataset("SELECT * FROM tsysASSites WHERE Netbiosname=@netbiosname AND Servername=@servername", DB.NewDBParameter("@netbiosname", parts[1]), DB.NewDBParameter("@servername", servername));
                    ExtraInformation = DB.ExecuteDataset(@"SELECT timeInSeconds AS IntervalInSeconds, min_rescan_time_in_seconds AS MinRescanTimeInSeconds, max_rescan_time_in_seconds AS MaxRescanTimeInSeconds
                                                           FROM Ad_domain_scanningTypes WHERE server_name=@servername AND domainname=@domainname",
                                                         DB.NewDBParameter("@servername", servername), DB.NewDBParameter("@domainname", domain));
                    break;

                case "azure":
                    OptionInformations = AzureConfigController.GetAzureScanningTargetFilters(Int32.Parse(context.Request["targetId"]));
                    break;
            }
        }
    }
}
