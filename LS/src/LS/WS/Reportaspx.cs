using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using LS.CustomControls;
using LS.Enums;

namespace LS.WS
{
    /// <summary>
    /// Code for the report pages (Report/report.aspx, Scanning/report.aspx, Software/report.aspx and
    /// the report insert): the report named by "det", its parameters ("@name" in the query string)
    /// and the report options of the section masters' left menu.
    /// </summary>
    public static class Reportaspx
    {
        /// <summary>
        /// Fills the report page's fields. url is the report's query string (the rescan and export
        /// links carry it), reportname the report ("det"), dbparams its "@" parameters as they are
        /// added to ReportJson.aspx's address, isreadonly and dschanges as the reports master sets
        /// them. showExport and showLifecycleDataInfoBlock are left as the page set them: nothing
        /// tells their rules.
        /// </summary>
        public static void Report_Load(object sender, EventArgs e, ref string url, ref string title, ref string reportname, ref string dbparams,
            ref bool isreadonly, ref DataTable dschanges, ref int licensedAssets, ref bool showExport, ref bool showLifecycleDataInfoBlock)
        {
            HttpContext context = HttpContext.Current;
            url = Utils.GetEncodedQueryString();

            string det = context.Request["det"];
            reportname = det ?? string.Empty;
            // "all" (the report list) and "changes", and any name that is no saved report, can't be edited.
            isreadonly = string.IsNullOrEmpty(det) || det == "all" || det == "changes" || !General.IsReport(det);

            title = context.Request["title"];
            if (string.IsNullOrEmpty(title) && !isreadonly)
                title = Convert.ToString(DB.ExecuteScalar("SELECT Reporttitle FROM tsysreports WHERE Reportquery = @reportquery", DB.NewDBParameter("@reportquery", det)));

            StringBuilder parameters = new StringBuilder();
            foreach (string key in context.Request.QueryString.AllKeys.Where(x => x != null && x.StartsWith("@")))
                parameters.Append("&" + HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(context.Request.QueryString[key]));
            dbparams = parameters.ToString();

            dschanges = DB.ExecuteDataset("SELECT * FROM tsyshisttables ORDER BY Display", true);
            // Assets of type 208 don't count against the license.
            int.TryParse(Convert.ToString(DB.ExecuteScalar("SELECT COUNT(AssetID) FROM tblAssets WHERE Assettype <> 208", true)), out licensedAssets);
        }

        /// <summary>
        /// The report options of the new layout's left menu: rescan, wake on LAN and ping (shown by
        /// the report's script once it has assets), the exports, and the hidden Deployment block. Empty
        /// off the report pages. url is the report's query string.
        /// </summary>
        public static string LeftMenuReportOptions(string url, bool isAssetRadar)
        {
            HttpContext context = HttpContext.Current;
            if (!context.Request.Url.ToString().Contains("report.aspx"))
                return string.Empty;

            string prefix = General.PathPrefix();
            string det = (context.Request["det"] ?? string.Empty).ToLower();
            var links = new System.Collections.Generic.List<LsControl>();
            if (!isAssetRadar)
            {
                links.Add(new NavigationLinkControl { CssClass = "clickrescan", Image = "fullscan.png", ImageLocation = "actions", Text = "Rescan asset(s)",
                    Link = prefix + "rescan.aspx?" + url + "&full=1", Permission = Permission.Rescan, SpecialRequirements = det != "" && det != "changes" && det != "web50deploymentlogs",
                    DefaultHidden = true, ExtraAttributes = new System.Collections.Generic.Dictionary<string, string> { { "target", "frmrescan" }, { "data-action", "rescan" } } });
                links.Add(new NavigationLinkControl { CssClass = "clickwol clicklink", Image = "action.png", Text = "Wake On Lan Assets",
                    Link = prefix + "rescan.aspx?" + url + "&full=1&wol=1", Permission = Permission.WakeOnLan, SpecialRequirements = det != "" && det != "web50deploymentlogs",
                    DefaultHidden = true, ExtraAttributes = new System.Collections.Generic.Dictionary<string, string> { { "target", "frmrescan" } } });
                links.Add(new NavigationLinkControl { ID = "pinglink", CssClass = "clicklink", Image = "tester.png", ImageLocation = "actions", Text = "Ping Assets",
                    Link = "javascript:pingassets()", DefaultHidden = true });
            }
            links.Add(new NavigationLinkControl { ID = "exportxls", CssClass = "clicklink exportlink", Image = "excel.png", Text = "Export to Excel", Link = prefix + "export.aspx?export=xls&" + url });
            links.Add(new NavigationLinkControl { CssClass = "clicklink exportlink", Image = "csv.png", Text = "Export to CSV", Link = prefix + "export.aspx?export=csv&type=2&" + url });
            links.Add(new NavigationLinkControl { CssClass = "clicklink exportlink", Image = "xml.png", Text = "Export to XML", Link = prefix + "export.aspx?export=xml&type=2&" + url });

            StringBuilder menu = new StringBuilder(new NavigationFrameControl { Text = "Report options", Links = links.ToArray() }.ToString());
            if (!isAssetRadar)
            {
                menu.Append("<div class=\"deploymentMenu\" style=\"display: none\">");
                menu.Append(new NavigationFrameControl { Text = "Deployment", Links = new LsControl[]
                {
                    new NavigationLinkControl { CssClass = "executeNow clicklink", Image = "package.png", Text = "Deploy package", Link = "#" }
                } }.ToString());
                menu.Append("</div>");
            }
            return menu.ToString();
        }
    }
}
