using System;
using System.Net;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The asset actions page (029's code-behind on LS.WS.AssetActions), the QR codes and licence export (005's pages on
    /// LS.General), the asset groups' JSON page (012) and the cloud link's overview (124) on the console site against
    /// the SQL Server stand-in.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class CloudLinkPagesTests
    {
        private readonly ConsoleSite _site;

        public CloudLinkPagesTests(ConsoleSite site)
        {
            _site = site;
        }

        private int NewAsset(string name, int type = -1)
        {
            int id = new Random().Next(100000, 1000000);
            _site.Sql("INSERT INTO tblAssets (AssetID, AssetName, Assettype, Domain, Firstseen, Lastseen) VALUES (@p0, @p1, @p2, 'RALVORIX', GETDATE(), GETDATE())", id, name, type);
            _site.Sql("INSERT INTO tblAssetCustom (AssetID, State, Lastchanged, DmiDecodeError) VALUES (@p0, 1, GETDATE(), 0)", id);
            return id;
        }

        [Fact]
        public void ACommentAddedToAnAssetIsStoredAndCountedOnItsPage()
        {
            int asset = NewAsset("PC-COMMENT");
            string text = "Console comment " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Contains("name=\"comment\"", _site.Fetch("/AssetActions.aspx?action=addcomment&assetid=" + asset));

            string answer = _site.Fetch("/AssetActions.aspx?action=addcomment", "addingassets=" + asset + "&comment=" + Uri.EscapeDataString(text));
            Assert.Contains("\"Error\":false", answer);
            Assert.Equal(text, _site.Sql("SELECT Comment FROM tblAssetComments WHERE AssetId = @p0", asset));
            Assert.Equal(@"RALVORIX\admin", _site.Sql("SELECT AddedBy FROM tblAssetComments WHERE AssetId = @p0", asset));
            Assert.Matches("commentsTitle\">\\s*Comments\\(1\\)", _site.Fetch("/asset.aspx?AssetID=" + asset));

            // An empty comment is refused.
            Assert.Contains("\"Error\":true", _site.Fetch("/AssetActions.aspx?action=addcomment", "addingassets=" + asset + "&comment="));
        }

        [Fact]
        public void AnAssetAddedToALocationShowsItAndLeavesItWhenRemoved()
        {
            int asset = NewAsset("PC-LOCATED");
            string locationName = "Floor " + Guid.NewGuid().ToString("N").Substring(0, 8);
            int location = NewAsset(locationName, 66);

            Assert.Contains("\"Error\":false", _site.Fetch("/AssetActions.aspx?action=addtolocation&assetid=" + asset, "locationid=" + location));
            Assert.Contains("PrintPreview.aspx?assetid=" + location + "&type=location", _site.Fetch("/asset.aspx?AssetID=" + asset));

            _site.Fetch("/AssetActions.aspx?action=removelocation&assetid=" + asset, "");
            Assert.Equal(0, Convert.ToInt32(_site.Sql("SELECT COUNT(*) FROM tblAssetRelations WHERE ChildAssetID = @p0 AND Type = 14", asset)));

            // The location page's asset selection answers the asset's pin row, then its save adds the pin (temporary id -1)
            // and places it on the map.
            Assert.Contains("[\"" + asset + "\",\"PC-LOCATED\"", _site.Fetch("/AssetActions.aspx?action=selectasset&multiple=1&type=location", "addingassets=" + asset));
            string saved = _site.Fetch("/AssetActions.aspx?action=savemap2&assetid=" + location,
                "relationsadd=-1|" + asset + "&delete=" + Uri.EscapeDataString("[\"\"]") + "&Relations=" + Uri.EscapeDataString("{\"-1\":\"120;45\"}"));
            Assert.Contains("\"Error\":false", saved);
            Assert.Matches("data-left=\"120\" data-top=\"45\"[^>]*data-relation=\"\\d+\" title=\"PC-LOCATED\"", _site.Fetch("/location.aspx?AssetID=" + asset));
        }

        [Fact]
        public void TheMassEditSetsTheCustomFieldsOfEveryChosenAssetAndNoOtherColumn()
        {
            int first = NewAsset("PC-MASS1"), second = NewAsset("PC-MASS2");
            string value = "CC-" + Guid.NewGuid().ToString("N").Substring(0, 6);
            _site.Sql("IF NOT EXISTS (SELECT 1 FROM tsysCustomNames WHERE Customname = 'Custom1') INSERT INTO tsysCustomNames (Customname, Displayname) VALUES ('Custom1', 'Cost centre')");

            string answer = _site.Fetch("/AssetActions.aspx?action=assetfieldschange", "addingassets=" + first + "," + second + "&Custom1=" + value + "&Model=changed");
            Assert.Contains("\"Error\":false", answer);
            Assert.Equal(2, Convert.ToInt32(_site.Sql("SELECT COUNT(*) FROM tblAssetCustom WHERE Custom1 = @p0", value)));
            // A field that is no custom field nor the state is not written.
            Assert.Equal(DBNull.Value, _site.Sql("SELECT Model FROM tblAssetCustom WHERE AssetID = @p0", first));
        }

        [Fact]
        public void TheQRCodesOfTheChosenAssetsAreAnImageAndAPdfSheet()
        {
            int first = NewAsset("PC-QR1"), second = NewAsset("PC-QR2");
            var session = new CookieContainer();
            Assert.Equal("[\"name\",\"black\",\"200\",\"1\"]",
                _site.Fetch("/AssetActions.aspx?action=qrcodesingle", "addingassets=" + first + "&type=name&color=black&size=200&showname=1", session));
            Assert.Contains("JFIF", _site.Fetch("/QRCodes.aspx?single=1&type=name&color=black&size=200&showname=1", null, session));

            _site.Fetch("/AssetActions.aspx?action=qrcodes", "addingassets=" + first + "," + second + "&type=name", session);
            string pdf = _site.Fetch("/QRCodes.aspx?type=name&orientation=portrait&document=3x8&color=black&papertype=A4&url=1&textalign=center&titleposition=bottom", null, session);
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("/Count 1", pdf);

            // Without a choice in the session there is nothing to draw.
            Assert.Equal("No Assets selected.", _site.Fetch("/QRCodes.aspx?single=1"));
        }

        [Fact]
        public void TheLicenceExportExportsNothingWithoutAValidKey()
        {
            Assert.Contains("\"Error\":true", _site.Fetch("/exportlicenses.aspx"));
        }

        [Fact]
        public void AssetsAddedToAGroupAreListedAsItsAssets()
        {
            int asset = NewAsset("PC-GROUPED");
            int group = Convert.ToInt32(_site.Sql("INSERT INTO tblAssetGroups (AssetGroup, Builtin, Dynamic) VALUES (@p0, 0, 0); SELECT SCOPE_IDENTITY()", "Group " + asset));
            string path = "/configuration/Assetgroups/AssetgroupsJson.aspx?groupid=" + group + "&action=";

            Assert.Contains("[\"" + asset + "\",\"PC-GROUPED\"", _site.Fetch(path + "addassets&list=1&search=PC-GROUPED"));
            Assert.Contains("\"Error\":false", _site.Fetch(path + "addassets", "addingassets=" + asset));
            Assert.Contains("[\"" + asset + "\",\"PC-GROUPED\"", _site.Fetch(path + "groupassets"));
            Assert.Contains("[\"" + group + "\",\"Group " + asset + "\",\"1\"]", _site.Fetch(path + "groups"));
        }

        [Fact]
        public void TheCloudOverviewShowsTheServicesLinkAndItsSyncServer()
        {
            string installation = "Install " + Guid.NewGuid().ToString("N").Substring(0, 8);
            string server = "SYNC" + new Random().Next(1000, 10000);
            _site.Sql("INSERT INTO tsysASServers (Servername, ServiceLastPolled) VALUES (@p0, GETDATE())", server);
            int id = Convert.ToInt32(_site.Sql("INSERT INTO CloudConfiguration (ClientName, InstallationName, ScanningServerName, Status, IsDeleted) VALUES ('Console site', @p0, @p1, '2', 0); SELECT SCOPE_IDENTITY()", installation, server));
            try
            {
                string page = _site.Fetch("/configuration/LinkWithCloudSite/CloudOverview.aspx");
                Assert.Contains(installation, page);
                // The pages keep the scan servers for 30 seconds (web60scanServers): the new one shows once they reload them.
                var shown = System.Diagnostics.Stopwatch.StartNew();
                while (!page.Contains("images/ok.png\" alt=\"\" width=\"16\" height=\"16\" /> " + server) && shown.Elapsed.TotalSeconds < 40)
                {
                    System.Threading.Thread.Sleep(2000);
                    page = _site.Fetch("/configuration/LinkWithCloudSite/CloudOverview.aspx");
                }
                Assert.Matches("images/ok.png\"[^>]*/> " + server, page);
                Assert.Contains("<td id=\"cloudoverviewstatus\">Synced</td>", page);
            }
            finally
            {
                _site.Sql("DELETE FROM CloudConfiguration WHERE CloudConfigurationID = @p0", id);
            }
        }
    }
}
