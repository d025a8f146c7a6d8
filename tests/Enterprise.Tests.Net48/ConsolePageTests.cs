using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The console's pages against the SQL Server stand-in (tests/run.sh starts it and sets ENTERPRISE_SQLSERVER_CONNECTION):
    /// the site is started as the README does, signs its user in from the database, and the tests write the rows the
    /// pages read.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class ConsolePageTests
    {
        private readonly ConsoleSite _site;

        public ConsolePageTests(ConsoleSite site)
        {
            _site = site;
        }

        [Fact]
        public void TheDashboardAtTheRootShowsTheWidgetsOfTheUsersTab()
        {
            // The first request signs the user in, which gives a new user the default tabs; the nav bar links them.
            string first = _site.Fetch("/");
            var link = System.Text.RegularExpressions.Regex.Match(first, @"Default\.aspx\?tabid=(\d+)");
            Assert.True(link.Success, first);
            int tabId = int.Parse(link.Groups[1].Value);

            // The dashboard widget (control 1) of a report page the test writes: its report's title and total.
            string title = "Console test report " + Guid.NewGuid().ToString("N").Substring(0, 8);
            int pageId = Convert.ToInt32(_site.Sql("INSERT INTO tsyspages (Pagename, image) VALUES (@p0, 'report.png'); SELECT SCOPE_IDENTITY()", title));
            _site.Sql("INSERT INTO tsysreports (ReportQuery, ReportTitle) VALUES (@p0, @p1)", "tblState", title);
            _site.Sql("INSERT INTO tsysreportpages (HomepageQuery, PageID, Priority, Sortorder, Showcolor) VALUES ('tblState', @p0, 1, 1, 1)", pageId);
            int tabControlId = Convert.ToInt32(_site.Sql("INSERT INTO tsysWebTabControls (TabID, ControlID, RowID, ColumnID, State) VALUES (@p0, 1, 1, 1, @p1); SELECT SCOPE_IDENTITY()",
                tabId, "<state><SelectPage>" + pageId + "</SelectPage></state>"));

            string page = _site.Fetch("/?tabid=" + tabId);
            Assert.Contains("id=\"drbox" + tabControlId + "\"", page);
            // The page's script fills the box from the widget's page.
            var loader = System.Text.RegularExpressions.Regex.Match(page, @"\$\.get\('([^']+)', \{ TabControlID : " + tabControlId + "}");
            Assert.True(loader.Success, page);
            string widget = _site.Fetch("/" + loader.Groups[1].Value + "?TabControlID=" + tabControlId);
            Assert.Contains(">" + title + "</a>", widget);
            // The widgets' configuration page lists the widget's page.
            Assert.Contains(">DashBoard.aspx<", _site.Fetch("/configuration/Widgets/"));

            // A tab added on the dashboard's add-tab page (its form with the name's checksum, as setChksm makes it) is
            // linked in the nav bar and opens.
            string secondTab;
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                secondTab = client.UploadString("http://127.0.0.1:" + ConsoleSite.Port + "/AddTabs.aspx", "__VIEWSTATE=&txtTabs=Second+tab&chksm=5540132740").Trim();
            }
            Assert.NotEqual("0", secondTab);
            Assert.Contains("Default.aspx?tabid=" + secondTab + "\"", _site.Fetch("/"));
            Assert.Contains("<title>Second tab - Ralvorix", _site.Fetch("/Default.aspx?tabid=" + secondTab).Replace("\r", "").Replace("\n", "").Replace("\t", ""));
        }

        [Fact]
        public void TheWarningsMenuListsTheGatedFeaturesTheMissingLicenceDisables()
        {
            string name = "Console test feature " + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Sql("INSERT INTO dbo.NewFeature (Name, Icon, Link, Version, IsGated) VALUES (@p0, 'feature.png', 'https://vendor.example/feature', '1.0', 1)", name);

            // The menu the main master runs on every page.
            string menu = _site.Fetch("/MainMaster/WarningsFeaturesInfo.aspx");
            Assert.Contains("Features disabled", menu);
            Assert.Contains(name, menu);
        }

        [Fact]
        public void TheAssetPageSummarisesTheAssetAndOffersTheTabsOfItsKind()
        {
            int assetId = new Random().Next(100000, 1000000);
            string model = "Model " + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Sql("INSERT INTO tblAssets (AssetID, AssetName, Assettype, Domain, IPAddress, Firstseen, Lastseen) VALUES (@p0, 'PC-CONSOLE', -1, 'RALVORIX', '10.0.0.9', GETDATE(), GETDATE())", assetId);
            _site.Sql("INSERT INTO tblAssetCustom (AssetID, State, Lastchanged, DmiDecodeError, Manufacturer, Model) VALUES (@p0, 1, GETDATE(), 0, 'Dell Inc.', @p1)", assetId, model);

            string page = _site.Fetch("/asset.aspx?AssetID=" + assetId);
            string summary = page.Substring(page.IndexOf("id=\"assetsummary\"", StringComparison.Ordinal));
            Assert.Contains(model, summary);
            // A Windows asset's tabs: its software and performance pages.
            Assert.Contains("softcomp.aspx?AssetID=" + assetId, page);
            Assert.Contains("Asset/Performance/cpu.aspx?AssetID=" + assetId, page);
        }

        [Fact]
        public void TheLdapListShowsTheStatusTheChosenScanServerFound()
        {
            string description = "Console test domain " + Guid.NewGuid().ToString("N").Substring(0, 8);
            int ldapId = Convert.ToInt32(_site.Sql("INSERT INTO tblADLDAPConfiguration (Description, Dns, Netbios, LdapPort, LdapsPort, LastChanged) VALUES (@p0, 'test.example', 'TEST', 389, NULL, GETDATE()); SELECT SCOPE_IDENTITY()", description));
            _site.Sql("INSERT INTO tblADLDAPConfigurationServer (LdapId, ServerName, LdapStatus, LdapError, LdapsStatus) VALUES (@p0, 'SCANNER1', 2, 'connection refused', 0)", ldapId);

            string list = _site.Fetch("/Scanning/ScanningMethods/LdapConfigurations.aspx?Server=SCANNER1");
            string row = list.Substring(list.IndexOf("data-ldapid=\"" + ldapId + "\"", StringComparison.Ordinal));
            row = row.Substring(0, row.IndexOf("</tr>", StringComparison.Ordinal));
            Assert.Contains(description, row);
            Assert.Contains("images/nok.png", row);
            Assert.Contains("connection refused", row);
            Assert.Contains("LDAPS disabled", row);

            // Another scan server has not tested it.
            string other = _site.Fetch("/Scanning/ScanningMethods/LdapConfigurations.aspx?Server=SCANNER2");
            Assert.DoesNotContain("connection refused", other);
        }

        [Fact]
        public void TheKnowledgebaseImportTakesNoAttachmentFromOutsideTheKnowledgebaseFiles()
        {
            // A file of the server outside Knowledgebase/kbfiles, listed in the import's attachments column.
            string attachment = Path.GetTempFileName();
            string csv = Path.Combine(Path.GetTempPath(), "kbimport-" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllText(csv, "category,title,text,attachments\r\nGeneral,Console import " + Guid.NewGuid().ToString("N") + ",Text," + attachment + "\r\n");
            try
            {
                string answer;
                using (var client = new WebClient())
                    answer = System.Text.Encoding.UTF8.GetString(client.UploadFile("http://127.0.0.1:" + ConsoleSite.Port + "/Knowledgebase/KnowledgebasePageActions.aspx?action=importarticles", csv));
                Assert.Contains("File '" + attachment + "' does not exist.", answer);
            }
            finally
            {
                File.Delete(attachment);
                File.Delete(csv);
            }
        }
    }
}
