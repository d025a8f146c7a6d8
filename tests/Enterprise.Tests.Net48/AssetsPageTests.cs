using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The all-assets page (Assets.aspx, 104's markup on its code-behind and LS.WS.Assets) and its grid's data
    /// (AssetActions.aspx?action=getallassets) against the SQL Server stand-in.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class AssetsPageTests
    {
        private readonly ConsoleSite _site;

        public AssetsPageTests(ConsoleSite site)
        {
            _site = site;
        }

        private JObject Grid(string filters) =>
            JObject.Parse(_site.Fetch("/AssetActions.aspx?action=getallassets&page=1&top=100&order=asc&orderby=2&scanningissues=0&s54=-1" + filters));

        [Fact]
        public void ThePageShowsTheCustomFieldAndItsGridListsTheWrittenAssetWithItsValue()
        {
            string name = "Asset-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string field = "Contract " + name;
            _site.Sql("INSERT INTO tsysCustomNames (Customname, Displayname, [Type], [Values]) VALUES ('Custom1', @p0, '0', '')", field);
            int id = Convert.ToInt32(_site.Sql("INSERT INTO tblAssets (AssetName, AssetUnique, Assettype, Domain, Firstseen) VALUES (@p0, @p0, -1, 'LAB', GETDATE()); SELECT SCOPE_IDENTITY()", name));
            try
            {
                _site.Sql("INSERT INTO tblAssetCustom (AssetID, State, Lastchanged, DmidecodeError, Custom1, Model) VALUES (@p0, 1, GETDATE(), 0, 'C-42', 'M1')", id);

                Assert.Contains("data-field=\"Custom1\" data-customname=\"" + field + "\"", _site.Fetch("/Assets.aspx"));

                JObject grid = Grid("&s1=" + name);
                Assert.Equal("1", (string)grid["Emsg"]);
                JArray row = (JArray)grid["AddedRows"].Single();
                Assert.Equal(new[] { id.ToString(), name, "LAB", "M1", "C-42" }, new[] { 0, 2, 4, 6, 32 }.Select(i => (string)row[i]));

                Assert.Equal("0", (string)Grid("&s1=" + name + "&s32=nomatch")["Emsg"]);
            }
            finally
            {
                _site.Sql("DELETE FROM tblAssetCustom WHERE AssetID = @p0; DELETE FROM tblAssets WHERE AssetID = @p0; DELETE FROM tsysCustomNames WHERE Displayname = @p1", id, field);
            }
        }

        [Fact]
        public void TheEditingModeStoresACellAndTheDeleteRemovesTheCheckedAsset()
        {
            string name = "Edit-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int id = Convert.ToInt32(_site.Sql("INSERT INTO tblAssets (AssetName, AssetUnique, Assettype) VALUES (@p0, @p0, -1); SELECT SCOPE_IDENTITY()", name));
            try
            {
                _site.Sql("INSERT INTO tblAssetCustom (AssetID, State, Lastchanged, DmidecodeError) VALUES (@p0, 1, GETDATE(), 0)", id);
                string edit = "{\"data\":\"Rack 7\",\"field\":\"Custom3\",\"type\":\"0\",\"assetid\":\"" + id + "\"}";
                Assert.Contains("\"Error\":false", _site.Fetch("/AssetActions.aspx?action=editcustomfield", "data=" + Uri.EscapeDataString(edit)));
                Assert.Equal("Rack 7", _site.Sql("SELECT Custom3 FROM tblAssetCustom WHERE AssetID = @p0", id));

                _site.Fetch("/AssetActions.aspx?action=remove", "AssetIDS=" + Uri.EscapeDataString("{\"" + id + "\":\"" + name + "\"}"));
                Assert.Equal(0, Convert.ToInt32(_site.Sql("SELECT COUNT(*) FROM tblAssets WHERE AssetID = @p0", id)));
            }
            finally
            {
                _site.Sql("DELETE FROM tblAssetCustom WHERE AssetID = @p0; DELETE FROM tblAssets WHERE AssetID = @p0", id);
            }
        }

        [Fact]
        public void TheCustomFieldColumnsFollowTheirColumnNumberAsTheGridsCellsDo()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Sql("INSERT INTO tsysCustomNames (Customname, Displayname, [Type], [Values]) VALUES ('Custom10', @p0, '0', ''), ('Custom2', @p1, '0', '')", "Tenth " + tag, "Second " + tag);
            try
            {
                string page = _site.Fetch("/Assets.aspx");
                int second = page.IndexOf("Second " + tag, StringComparison.Ordinal), tenth = page.IndexOf("Tenth " + tag, StringComparison.Ordinal);
                Assert.True(second >= 0 && tenth > second, "Custom2's column comes before Custom10's");
            }
            finally
            {
                _site.Sql("DELETE FROM tsysCustomNames WHERE Displayname LIKE @p0", "% " + tag);
            }
        }
    }
}
