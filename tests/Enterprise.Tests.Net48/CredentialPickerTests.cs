using System;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The credential picker (Scanning/Credentials/SelectCredential.aspx: 003's precompiled page on its
    /// code-behind and LS.CF.SelectCredential) and the first-run wizard's actions (Firstrun/FirstRunActions.aspx,
    /// LS.CF.FirstRunActions) against the SQL Server stand-in.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class CredentialPickerTests
    {
        private const string Picker = "/Scanning/Credentials/SelectCredential.aspx?action=select&type=mapping";
        private readonly ConsoleSite _site;

        public CredentialPickerTests(ConsoleSite site)
        {
            _site = site;
        }

        private int AddCredential(string name, int type, bool global) =>
            Convert.ToInt32(_site.Sql("INSERT INTO tsysCredentials (Credname, Credtype, Username, GlobalKey) VALUES (@p0, @p1, 'user', @p2); SELECT SCOPE_IDENTITY()", name, type, global));

        [Fact]
        public void ThePickerOffersTheMappableCredentialsAndTheMicrosoftCloudTargets()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            int windows = AddCredential("Win " + tag, 1, false);
            int cloud = AddCredential("Msc " + tag, 23, false);  // MicrosoftCloudService
            int global = AddCredential("Global " + tag, 1, true);
            int target = new Random().Next(100000, 1000000);
            _site.Sql("INSERT INTO tsysO365V2ScanningTarget (ScanningTargetId, Name, ServerName) VALUES (@p0, @p1, 'SCANSRV')", target, "Tenant " + tag);
            try
            {
                string page = _site.Fetch(Picker + "&new=1");
                Assert.Matches("<li id=\"" + windows + "\"[^>]*class=\"\\s*windowscredential", page);
                // A Microsoft cloud service credential is clickable while a Microsoft 365 target exists.
                Assert.Matches("<li id=\"" + cloud + "\"[^>]*class=\"\\s*mscCredential\\s*\"", page);
                Assert.DoesNotContain("<li id=\"" + global + "\"", page);
                Assert.Contains("<option value=\"" + target + "\">Tenant " + tag + "</option>", page);
                // The mapping kinds' values are the ones the page's script switches on.
                Assert.Contains("<option value=\"IPRange\"", page);

                // For an IP range's mapping the credentials mapped to it already are left out.
                _site.Sql("INSERT INTO tsysIPRangeCredentials (IPrangeID, CredID, Priority) VALUES (@p0, @p1, 1)", target, windows);
                string mapping = _site.Fetch(Picker + "&mtype=IPRange&id=" + target);
                Assert.DoesNotContain("<li id=\"" + windows + "\"", mapping);
                Assert.Contains("<li id=\"" + cloud + "\"", mapping);
            }
            finally
            {
                _site.Sql("DELETE FROM tsysIPRangeCredentials WHERE IPrangeID = @p0", target);
                _site.Sql("DELETE FROM tsysO365V2ScanningTarget WHERE ScanningTargetId = @p0", target);
                _site.Sql("DELETE FROM tsysCredentials WHERE CredID IN (@p0, @p1, @p2)", windows, cloud, global);
            }
        }

        [Fact]
        public void ThePickersAddMapsTheSelectedCredentialsToTheChosenIpRange()
        {
            int windows = AddCredential("Win " + Guid.NewGuid().ToString("N").Substring(0, 8), 1, false);
            int range = new Random().Next(100000, 1000000);
            try
            {
                // The page's form as its script posts it: the mapping kind as the select's value (a CredentialMappingType name).
                string answer = _site.Fetch(Picker + "&new=1", "__VIEWSTATE=&selected=%5B%22" + windows + "%22%5D&mtype=IPRange&newID=" + range +
                    "&iprangeselect=" + range + "&iprangetext=10.1.0.1+-+10.1.0.9");
                Assert.Contains("\"IP Range\",\"10.1.0.1 - 10.1.0.9\"", answer);
                Assert.Equal(windows, Convert.ToInt32(_site.Sql("SELECT CredID FROM tsysIPRangeCredentials WHERE IPrangeID = @p0", range)));
            }
            finally
            {
                _site.Sql("DELETE FROM tsysIPRangeCredentials WHERE IPrangeID = @p0", range);
                _site.Sql("DELETE FROM tsysCredentials WHERE CredID = @p0", windows);
            }
        }

        [Fact]
        public void TheFirstRunLoginStepStoresTheBuiltInAdminOnlyWithAPasswordOfTheListedKinds()
        {
            const string page = "/Firstrun/FirstRunActions.aspx?action=saveadmincredentials";
            bool added = Convert.ToInt32(_site.Sql("SELECT COUNT(*) FROM [[string -2003549132]]].csw_SystemConfig")) == 0;
            if (added)
                _site.Sql(@"INSERT INTO [[string -2003549132]]].csw_SystemConfig (Config, Firstrun, Reportrefresh, AssetDashboard, UpdateCheck, LastUpdateCheck,
                    MassEditInfo, RenameWorkgroupCredential, Wolport, DoNotShrinkLogFiles, Showrolechanges, DefaultLanguage, UseFileEncryption, InstallStatus, BlockInOnPrem)
                    VALUES ('consolecred', 1, 0, 0, 0, GETDATE(), 0, 0, 9, 0, 0, 0, 0, 0, 0)");
            object[] before = { _site.Sql("SELECT TOP 1 AdminUserName FROM [[string -2003549132]]].csw_SystemConfig"),
                                _site.Sql("SELECT TOP 1 AdminPasswordHash FROM [[string -2003549132]]].csw_SystemConfig") };
            try
            {
                string refused = _site.Fetch(page, "adminAccountUsername=boss&adminAccountPassword=nouppercase1");
                Assert.Contains("\"Error\":true", refused);
                Assert.Contains("\"ErrorType\":\"password\"", refused);
                Assert.Equal(before[0], _site.Sql("SELECT TOP 1 AdminUserName FROM [[string -2003549132]]].csw_SystemConfig"));

                Assert.Contains("\"Error\":false", _site.Fetch(page, "adminAccountUsername=boss&adminAccountPassword=Secret12"));
                Assert.Equal("boss", _site.Sql("SELECT TOP 1 AdminUserName FROM [[string -2003549132]]].csw_SystemConfig"));
                string hash = (string)_site.Sql("SELECT TOP 1 AdminPasswordHash FROM [[string -2003549132]]].csw_SystemConfig");
                Assert.DoesNotContain("Secret12", hash);
                Assert.Equal(48, Convert.FromBase64String(hash).Length);  // salt and hash
                // The wizard now knows the login step is done.
                Assert.Contains("var adminCredentialsFilledIn = true;", _site.Fetch("/Firstrun/Default.aspx"));
            }
            finally
            {
                if (added)
                    _site.Sql("DELETE FROM [[string -2003549132]]].csw_SystemConfig WHERE Config = 'consolecred'");
                else
                    _site.Sql("UPDATE [[string -2003549132]]].csw_SystemConfig SET AdminUserName = @p0, AdminPasswordHash = @p1", before[0] ?? DBNull.Value, before[1] ?? DBNull.Value);
            }
        }
    }
}
