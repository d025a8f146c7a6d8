using System;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Pages whose markup Ralvorix.Website/src lays out (markup.txt) over their code-behind: the helpdesk
    /// ticket's notes (010's helpdesk_TicketNotes on LS.WS.TicketNotes.Load) and the credentials page's edit dialog
    /// (028's credentialsactions code-behind on LS.CF.Credentialsactions; it and the credentials page are precompiled classes
    /// in Ralvorix.Website/src/ASP), and the report options' dialogs (061's
    /// Dashboardactions on LS.CF.Dashboardactions), and the asset hover card's named query web50hover, against the SQL
    /// Server stand-in.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class LostMarkupPagesTests
    {
        private readonly ConsoleSite _site;

        public LostMarkupPagesTests(ConsoleSite site)
        {
            _site = site;
        }

        [Fact]
        public void TheTicketNotesAndTheCredentialEditDialogShowTheStoredRowsAndTheDialogSavesItsForm()
        {
            string mark = Guid.NewGuid().ToString("N").Substring(0, 8);
            int type = Convert.ToInt32(_site.Sql("INSERT INTO htbltickettypes (typename, timeworked) VALUES (@p0, '0'); SELECT SCOPE_IDENTITY()", "Type " + mark));
            int ticket = Convert.ToInt32(_site.Sql("INSERT INTO htblticket (subject, ticketstateid, tickettypeid, priority, fromuserid, spam, updated, [date], histid, flagged, ispersonal, resolvecalc, flaggeddate) " +
                "VALUES (@p0, 1, @p1, 1, 0, 0, GETDATE(), GETDATE(), 0, 0, 0, 0, '1900-01-01'); SELECT SCOPE_IDENTITY()", "Ticket " + mark, type));
            int credential = Convert.ToInt32(_site.Sql("INSERT INTO tsysCredentials (Credname, Credtype, Username, Password, Blank, KeyHash) VALUES (@p0, 3, 'root', '', 1, 0); SELECT SCOPE_IDENTITY()", "Cred " + mark));
            try
            {
                _site.Sql("INSERT INTO htblticketteam (ticketid, teamid) VALUES (@p0, 1)", ticket);
                int user = Convert.ToInt32(_site.Sql("SELECT MIN(userid) FROM htblusers"));
                string insert = "INSERT INTO htblnotes (ticketid, userid, note, [date], notetype) VALUES (@p0, @p1, @p2, GETDATE(), @p3)";
                _site.Sql(insert, ticket, user, "Description " + mark, 3);
                _site.Sql(insert, ticket, user, "<p>Reply " + mark + "</p>", 1);

                // The ticket's first page of notes: the reply with its writer, not the ticket's description (note type 3).
                string notes = _site.Fetch("/helpdesk/TicketNotes.aspx?tid=" + ticket + "&p=1");
                Assert.Contains("<p>Reply " + mark + "</p>", notes);
                Assert.Contains("<span class=\"ticketnotename\">" + _site.Sql("SELECT name FROM htblusers WHERE userid = @p0", user), notes);
                Assert.DoesNotContain("Description " + mark, notes);

                // The edit dialog shows the stored credential; its form posts back to the page, which saves it.
                string page = "/Scanning/Credentials/credentialsactions.aspx?action=editcred&id=" + credential;
                string dialog = _site.Fetch(page);
                Assert.Contains("id=\"frmEditCredentials\"", dialog);
                Assert.Contains("value=\"Cred " + mark + "\"", dialog);
                Assert.Contains("id=\"login\" name=\"login\" maxlength=\"500\" style=\"width: 270px;\" value=\"root\"", dialog);
                Assert.Contains("\"Error\":false", _site.Fetch(page, "__VIEWSTATE=&credtype=3&global=&name=Cred+" + mark + "&login=admin&password=*****"));
                Assert.Equal("admin", _site.Sql("SELECT Username FROM tsysCredentials WHERE CredID = @p0", credential));
            }
            finally
            {
                _site.Sql("DELETE FROM htblnotes WHERE ticketid = @p0; DELETE FROM htblticketteam WHERE ticketid = @p0; DELETE FROM htblticket WHERE ticketid = @p0", ticket);
                _site.Sql("DELETE FROM htbltickettypes WHERE tickettypeid = @p0; DELETE FROM tsysCredentials WHERE CredID = @p1", type, credential);
            }
        }

        [Fact]
        public void TheReportOptionsDialogsAddADashboardPageAndAReportThatThePageDetailsList()
        {
            // 061's dashboard configuration on configuration/Reports/ (its menu's "Report options"): the add-page dialog
            // posts back the name and image with their checksum as the dialog's script makes it ("Test" + "x.png").
            string actions = "/configuration/Reports/Dashboardactions.aspx?action=";
            Assert.Contains("\"Error\":false", _site.Fetch(actions + "addpage", "__VIEWSTATE=&pagename=Test&pageimage=x.png&chksm=5606741007"));
            int page = Convert.ToInt32(_site.Sql("SELECT MAX(PageID) FROM tsyspages WHERE Pagename = 'Test'"));
            try
            {
                Assert.Contains("<td class=\"pagename\">Test</td>", _site.Fetch("/configuration/Reports/"));
                string title = (string)_site.Sql("SELECT Reporttitle FROM tsysreports WHERE Reportquery = 'web40repallservers'");
                Assert.Contains(title, _site.Fetch(actions + "addreport&id=" + page, "__VIEWSTATE=&to=prio2_" + page + "&selected=%5B%22web40repallservers%22%5D"));
                // The page's details list the report under its stored row id, which its remove and order actions post.
                int report = Convert.ToInt32(_site.Sql("SELECT homepageID FROM tsysreportpages WHERE PageID = @p0", page));
                string details = _site.Fetch(actions + "showdashboarddetails&id=" + page);
                Assert.Contains("<tr id=\"" + report + "\">", details);
                Assert.Contains("<td>" + title + "</td>", details);
            }
            finally
            {
                _site.Sql("DELETE FROM tsysreportpages WHERE PageID = @p0; DELETE FROM tsyspages WHERE PageID = @p0", page);
            }
        }

        [Fact]
        public void RenamingADashboardPageInPlaceKeepsItsImage()
        {
            // The pages table's in-place edit posts the new name as "value" (dashboardtable).
            int page = Convert.ToInt32(_site.Sql("INSERT INTO tsyspages (Pagename, image) VALUES ('Old', 'x.png'); SELECT SCOPE_IDENTITY()"));
            try
            {
                Assert.Contains("\"Error\":false", _site.Fetch("/configuration/Reports/Dashboardactions.aspx?action=dashboardtable", "PageID=" + page + "&value=Renamed"));
                Assert.Equal("Renamed", _site.Sql("SELECT Pagename FROM tsyspages WHERE PageID = @p0", page));
                Assert.Equal("x.png", _site.Sql("SELECT image FROM tsyspages WHERE PageID = @p0", page));
            }
            finally
            {
                _site.Sql("DELETE FROM tsyspages WHERE PageID = @p0", page);
            }
        }

        [Fact]
        public void TheAssetHoverCardShowsTheAssetFromTheWeb50hoverQuery()
        {
            // hoverasset.aspx runs the named query web50hover (tsysDBObjects) for ?comp=<AssetID>.
            string name = "HOVER-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int id = Convert.ToInt32(_site.Sql("INSERT INTO tblAssets (AssetName, AssetUnique, Assettype, Domain, IPAddress, Username, Userdomain, Firstseen, Lastseen) " +
                "VALUES (@p0, @p0, -1, 'LAB', '10.1.2.3', 'jdoe', 'LAB', GETDATE(), GETDATE()); SELECT SCOPE_IDENTITY()", name));
            try
            {
                _site.Sql("INSERT INTO tblAssetCustom (AssetID, State, Lastchanged, DmidecodeError, Manufacturer) VALUES (@p0, 1, GETDATE(), 0, 'Acme')", id);
                _site.Sql("INSERT INTO tblADusers (Username, Userdomain, Displayname) VALUES ('jdoe', 'LAB', @p0)", "Jane " + name);
                string card = _site.Fetch("/hoverasset.aspx?comp=" + id);
                Assert.Contains(name.ToLowerInvariant(), card.ToLowerInvariant());
                Assert.Contains("10.1.2.3 - LAB", card);
                Assert.Contains("@manufacturer=Acme\">Acme</a>", card);
                Assert.Contains("Jane " + name, card);
            }
            finally
            {
                _site.Sql("DELETE FROM tblADusers WHERE Displayname = @p1; DELETE FROM tblAssetCustom WHERE AssetID = @p0; DELETE FROM tblAssets WHERE AssetID = @p0", id, "Jane " + name);
            }
        }

        [Fact]
        public void TheHardwarePageShowsTheComputerSystemAndScanTimeFromItsNamedQueries()
        {
            // hardware.aspx runs Web50hw<subdet> (no subdet: the computer system) and web50getScantime (?cfgname=).
            string name = "HW-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int id = Convert.ToInt32(_site.Sql("INSERT INTO tblAssets (AssetName, AssetUnique, Assettype) VALUES (@p0, @p0, -1); SELECT SCOPE_IDENTITY()", name));
            try
            {
                _site.Sql("INSERT INTO tblAssetCustom (AssetID, State, Lastchanged, DmidecodeError) VALUES (@p0, 1, GETDATE(), 0)", id);
                _site.Sql("INSERT INTO tblComputersystem (AssetID, SystemType, Manufacturer, Model) VALUES (@p0, 'x64-based PC', @p1, 'M1')", id, "Maker " + name);
                _site.Sql("INSERT INTO TsysWaittime (CFGCode, CFGname, Waitdays) VALUES (@p0, @p1, 3); INSERT INTO LastScans (AssetID, CFGcode, Lasttime, Scantime) VALUES (@p0, @p0, GETDATE(), 4)", id, name);
                string page = _site.Fetch("/hardware.aspx?AssetID=" + id + "&maindet=hardware&subdet=&cfgname=" + name);
                Assert.Contains("Maker " + name, page);
                Assert.Contains("waittime is 3 days.", page);
            }
            finally
            {
                _site.Sql("DELETE FROM LastScans WHERE AssetID = @p0; DELETE FROM TsysWaittime WHERE CFGname = @p1; DELETE FROM tblComputersystem WHERE AssetID = @p0; " +
                    "DELETE FROM tblAssetCustom WHERE AssetID = @p0; DELETE FROM tblAssets WHERE AssetID = @p0", id, name);
            }
        }

        [Fact]
        public void TheHardwarePagesTableShowsARecordWhoseDateIsEmpty()
        {
            // The OS tab (Web50hwOS) as a table: an operating system without an install date.
            string name = "OS-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int id = Convert.ToInt32(_site.Sql("INSERT INTO tblAssets (AssetName, AssetUnique, Assettype) VALUES (@p0, @p0, -1); SELECT SCOPE_IDENTITY()", name));
            try
            {
                _site.Sql("INSERT INTO tblAssetCustom (AssetID, State, Lastchanged, DmidecodeError) VALUES (@p0, 1, GETDATE(), 0); " +
                    "INSERT INTO ASSETS (AssetID, Assettype, AssetName, LocationID, ManualMAC, CreatedBy, ScannedBy) VALUES (@p0, -1, @p1, 0, 0, N'test', 0); " +
                    "INSERT INTO tblOperatingSystem (AssetId, Caption, InstallDate, Lastchanged) VALUES (@p0, @p2, NULL, GETDATE())", id, name, "Windows " + name);
                string page = _site.Fetch("/hardware.aspx?AssetID=" + id + "&maindet=hardware&subdet=OS");
                Assert.Contains("Windows " + name, page);
            }
            finally
            {
                _site.Sql("DELETE FROM ASSETS WHERE AssetID = @p0; DELETE FROM tblAssetCustom WHERE AssetID = @p0; DELETE FROM tblAssets WHERE AssetID = @p0", id);
            }
        }

        [Fact]
        public void TheLinuxUserLogonsTabShowsTheLogonsOfTheAssetsUsers()
        {
            // hardwarelinux.aspx runs Web50hwlinux<subdet>; a logon row holds no asset: it is its Linux user's (same Id).
            string name = "LX-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int id = Convert.ToInt32(_site.Sql("INSERT INTO tblAssets (AssetName, AssetUnique, Assettype) VALUES (@p0, @p0, 11); SELECT SCOPE_IDENTITY()", name));
            try
            {
                _site.Sql("INSERT INTO tblAssetCustom (AssetID, State, Lastchanged, DmidecodeError) VALUES (@p0, 1, GETDATE(), 0); " +
                    "INSERT INTO ASSETS (AssetID, Assettype, AssetName, LocationID, ManualMAC, CreatedBy, ScannedBy) VALUES (@p0, 11, @p1, 0, 0, N'test', 0)", id, name);
                int user = Convert.ToInt32(_site.Sql("INSERT INTO [[IDCNames.AssetsSchema]]].[[IDCNames.LinuxUsersTable]]] (AssetId, UserId, GroupId, Type, UserName, LastChanged) " +
                    "VALUES (@p0, 1000, 1000, N'Primary', @p1, GETDATE()); SELECT SCOPE_IDENTITY()", id, "u" + name));
                _site.Sql("INSERT INTO LinuxUserLogons (Id, Port, IpAddress, LogonTime, LastChanged) VALUES (@p0, 'pts/7', '10.9.8.7', GETDATE(), GETDATE())", user);
                string page = _site.Fetch("/hardwarelinux.aspx?AssetID=" + id + "&maindet=linuxUserInfo&subdet=LinuxUserLogons&long=0");
                Assert.Contains("u" + name, page);
                Assert.Contains("10.9.8.7", page);
            }
            finally
            {
                _site.Sql("DELETE FROM ASSETS WHERE AssetID = @p0; DELETE FROM tblAssetCustom WHERE AssetID = @p0; DELETE FROM tblAssets WHERE AssetID = @p0", id);
            }
        }

        [Fact]
        public void TheCredentialsPageShowsItsListsAndDialogsInTheScanningMenu()
        {
            // The folder's page, 028's precompiled class in the scanning master: it loads the two lists and opens the dialogs.
            string page = _site.Fetch("/Scanning/Credentials/");
            Assert.Contains("<a href=\"/Scanning/Credentials/\" id=\"credentials\">", page);
            Assert.Contains("$('#currentcredentials').load('/Scanning/Credentials/CurrentCredentials.aspx');", page);
            Assert.Contains("var credentialsActions = '/Scanning/Credentials/credentialsactions.aspx';", page);
        }
    }
}
