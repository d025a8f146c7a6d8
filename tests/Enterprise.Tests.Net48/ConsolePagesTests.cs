using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The website settings (configuration/WebUsers: 100's page on its code-behind, and the actions its scripts
    /// post) and the server options' auto-update tables against the SQL Server stand-in (tests/run.sh starts it and sets ENTERPRISE_SQLSERVER_CONNECTION), on a
    /// site started as the README does.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class ConsolePagesTests
    {
        private readonly ConsoleSite _site;

        public ConsolePagesTests(ConsoleSite site)
        {
            _site = site;
        }

        [Fact]
        public void TheWebsiteSettingsListTheWebsiteAccessAndTheSignedInUsers()
        {
            // The site's own user stays on the list, so other pages signing in meanwhile keep their access.
            string member = @"RALVORIX\Console test " + Guid.NewGuid().ToString("N").Substring(0, 8);
            object before = _site.Sql("SELECT TOP 1 WebsiteAccess FROM tsysConfig");
            _site.Sql("UPDATE tsysConfig SET WebsiteAccess = @p0", @"RALVORIX\admin," + member);
            try
            {
                string page = _site.Fetch("/configuration/WebUsers/Default.aspx");
                Assert.Contains("<li title=\"" + WebUtility.HtmlEncode(member) + "\">", page);
                Assert.Contains("id=\"webaccesseveryone\" style=\"float: left; display: none; \"", page);
                // This request's session is among the signed-in users, with its address.
                Assert.Contains("<td class=\"lock\">127.0.0.1</td>", page);
            }
            finally
            {
                _site.Sql("UPDATE tsysConfig SET WebsiteAccess = @p0", before);
            }
        }

        [Fact]
        public void TheSignInLayoutActionStoresTheSettingItNamesAndRefusesOtherNames()
        {
            string text = "Console footer " + Guid.NewGuid().ToString("N").Substring(0, 8);
            string answer = _site.Fetch("/configuration/WebUsers/WebUserActions.aspx?action=loginlayout", "name=loginfootertext&value=" + Uri.EscapeDataString(text));
            Assert.Contains("\"Error\":false", answer);
            // The answered row is the layout in the order the page's script reads it: the footer text is the fifth.
            Assert.Matches("\"AddedRows\":\\[\\[(\"[^\"]*\",){4}\"" + text + "\"", answer);
            Assert.Equal(text, _site.Sql("SELECT TOP 1 loginfootertext FROM TsysCustomLayout"));

            string refused = _site.Fetch("/configuration/WebUsers/WebUserActions.aspx?action=loginlayout", "name=" + Uri.EscapeDataString("loginfootertext = 'x', loginlogo") + "&value=y");
            Assert.Contains("\"Error\":true", refused);
            Assert.Equal(text, _site.Sql("SELECT TOP 1 loginfootertext FROM TsysCustomLayout"));
        }

        [Fact]
        public void TheAutoUpdateTablesShowTheUpdatesOfTheScanServersWithTheServicesStatuses()
        {
            string available = "Console update " + Guid.NewGuid().ToString("N").Substring(0, 8);
            string installed = "Console install " + Guid.NewGuid().ToString("N").Substring(0, 8);
            int updateId = Convert.ToInt32(_site.Sql("INSERT INTO glidr.ls_as_autoupdate (autoupdate_version, severity, space_required_mb, description, manual_installation_required, is_valid) VALUES ('99.1.0.1', 0, 10, @p0, 0, 1); SELECT SCOPE_IDENTITY()", available));
            try
            {
                // The service's PendingUpdate (7) waits for the services to stop; 8 is an installation it reverted.
                _site.Sql("INSERT INTO glidr.ls_as_autoupdater (autoupdater_status, date_installation, scanservername, autoupdate_id) VALUES (7, GETDATE(), 'SCANNER1', @p0)", updateId);
                _site.Sql("INSERT INTO glidr.ls_as_autoupdater_history (date_installation, autoupdater_status, scanservername, description, autoupdate_version, sent_to_api) VALUES (GETDATE(), 8, 'SCANNER1', @p0, '99.0.0.1', 0)", installed);

                string page = _site.Fetch("/configuration/ServerOptions/AutoUpdateTables.aspx?server=SCANNER1");
                string row = page.Substring(page.IndexOf("title=\"" + available + "\"", StringComparison.Ordinal));
                row = row.Substring(0, row.IndexOf("</tr>", StringComparison.Ordinal));
                Assert.Contains("99.1.0.1", row);
                Assert.Contains("infoImageBalloon2", row);
                row = page.Substring(page.IndexOf("title=\"" + installed + "\"", StringComparison.Ordinal));
                row = row.Substring(0, row.IndexOf("</tr>", StringComparison.Ordinal));
                Assert.Contains("style=\"color: red\"", row);
                Assert.Contains("infoImageBalloon2", row);
            }
            finally
            {
                _site.Sql("DELETE FROM glidr.ls_as_autoupdater WHERE autoupdate_id = @p0", updateId);
                _site.Sql("DELETE FROM glidr.ls_as_autoupdater_history WHERE description = @p0", installed);
                _site.Sql("DELETE FROM glidr.ls_as_autoupdate WHERE autoupdate_id = @p0", updateId);
            }
        }

        [Fact]
        public void TheReportEditorShowsTheCatalogAndHoldsAtMostThreeEditorSessionsAUser()
        {
            var session = new CookieContainer();
            string page = _site.Fetch("/Report/editreport.aspx", null, session);
            Assert.Contains("<div class=\"qb-ui-tree-item-name\">tblAssets</div>", page);
            string id = System.Text.RegularExpressions.Regex.Match(page, "freeaqb', \\{ aqbid: '(\\w+)'").Groups[1].Value;
            Assert.NotEmpty(id);
            _site.Fetch("/Report/editreport.aspx", null, session);
            _site.Fetch("/Report/editreport.aspx", null, session);
            Assert.Contains("Too many reports being added or edited", _site.Fetch("/Report/editreport.aspx", null, session));
            Assert.Contains("\"ReturnValue\":\"0\"", _site.Fetch("/Report/EditReportActions.aspx?action=checkaqbavailability", "", session));
            _site.Fetch("/Report/EditReportActions.aspx?action=freeaqb", "aqbid=" + id, session);
            Assert.DoesNotContain("Too many reports", _site.Fetch("/Report/editreport.aspx", null, session));
        }

        [Fact]
        public void TheHelpdeskTicketGridShowsThePageOfTheTabsTicketsInItsOrder()
        {
            int state = new Random().Next(100000, 900000);
            _site.Sql("INSERT INTO htblhistory (histid, typeid, userid, ticketstateid) VALUES (@p0, 1, 0, @p0)", state);
            string insert = "INSERT INTO htblticket (subject, ticketstateid, tickettypeid, priority, fromuserid, spam, updated, [date], histid, flagged, ispersonal, resolvecalc, flaggeddate) " +
                "VALUES (@p0, @p1, 1, 1, @p3, 0, @p2, @p2, @p1, 0, 0, 0, '1900-01-01'); SELECT SCOPE_IDENTITY()";
            // The site's user's tickets: a user who is no agent sees only its own.
            object user = _site.Sql("SELECT userid FROM htblusers WHERE username = 'admin' AND userdomain = 'RALVORIX'");
            int older = Convert.ToInt32(_site.Sql(insert, "Older grid ticket " + state, state, DateTime.Now.AddDays(-2), user));
            int newer = Convert.ToInt32(_site.Sql(insert, "Newer grid ticket " + state, state, DateTime.Now.AddDays(-1), user));
            _site.Sql("INSERT INTO htblticketteam (ticketid, teamid) SELECT ticketid, 1 FROM htblticket WHERE ticketstateid = @p0", state);
            try
            {
                // The tab holds the state's tickets, one a page, newest change first; its second page is the older ticket.
                var session = new CookieContainer();
                _site.Fetch("/helpdesk/HelpdeskActions.aspx?action=createsessionticketfilter", "fid=0&statusfilters=" + Uri.EscapeDataString("{\"" + state + "\":\"\"}") +
                    "&typefilters={}&priorityfilters={}&teamfilters={}&agentfilters={}&clientfilters={}&sourcefilters={}&flagged=0&top=1&page=2&order=0&sort=9", session);
                string grid = _site.Fetch("/helpdesk/HelpdeskActions.aspx?action=alltickets&fid=0", null, session);
                Assert.Contains("\"Error\":false,\"Emsg\":\"2,", grid);
                Assert.Contains("\"page\":2,\"pages\":2", grid);
                Assert.Contains("Older grid ticket " + state, grid);
                Assert.DoesNotContain("Newer grid ticket", grid);
            }
            finally
            {
                _site.Sql("DELETE FROM htblticketteam WHERE ticketid IN (@p0, @p1)", older, newer);
                _site.Sql("DELETE FROM htblticket WHERE ticketstateid = @p0", state);
                _site.Sql("DELETE FROM htblhistory WHERE histid = @p0", state);
            }
        }

        [Fact]
        public void TheScanningServerExclusionFormOpenedForNoServerListsTheServersUnchecked()
        {
            string server = "C3" + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Sql("INSERT INTO tsysASServers (Servername, ServiceLastPolled) VALUES (@p0, GETDATE())", server);
            try
            {
                string page = _site.Fetch("/Scanning/ScanningMethods/ScanningServerActions.aspx?action=acteditexclusion");
                Assert.Contains("name=\"server" + server + "\" id=\"server" + server + "\" style=\"margin-top: 2px;\" />", page);
            }
            finally
            {
                _site.Sql("DELETE FROM tsysASServers WHERE Servername = @p0", server);
            }
        }

        [Fact]
        public void TheScanningServerExclusionFormOffersTheTypesNotExcludedAndTheEventsWithTheirTypesIcons()
        {
            string server = "C3" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int source = new Random().Next(100000, 900000);
            _site.Sql("INSERT INTO tsysAssetTypeExclude (AssetType, ServerName) VALUES (77, @p0)", server);
            _site.Sql("INSERT INTO tblNtlogSource (Sourcename, SourcenameID) VALUES (@p0, @p1)", server, source);
            _site.Sql("INSERT INTO tblNtlog (AssetID, Eventcode, EventlogID, Eventtype, SourcenameID) VALUES (1, 4625, @p0, 2, @p0)", source);
            try
            {
                string page = _site.Fetch("/Scanning/ScanningMethods/ScanningServerActions.aspx?action=acteditexclusion&Servername=" + server);
                Assert.Contains("class=\"chkbxTypeExclusion\" value=\"211\"", page);
                Assert.DoesNotContain("class=\"chkbxTypeExclusion\" value=\"77\"", page);
                string row = page.Substring(page.IndexOf("<tr title=\"" + server + "\"", StringComparison.Ordinal));
                Assert.Contains("images/evwarning.png", row.Substring(0, row.IndexOf("</tr>", StringComparison.Ordinal)));
            }
            finally
            {
                _site.Sql("DELETE FROM tblNtlog WHERE SourcenameID = @p0", source);
                _site.Sql("DELETE FROM tblNtlogSource WHERE SourcenameID = @p0", source);
                _site.Sql("DELETE FROM tsysAssetTypeExclude WHERE ServerName = @p0", server);
            }
        }

        [Fact]
        public void TheServerMailOptionsSaveThePostedMailServerForTheScanServer()
        {
            string server = "CONSOLEMAIL" + new Random().Next(100000, 900000);
            _site.Sql("INSERT INTO tsysMailConfig (Servername) VALUES (@p0)", server);
            try
            {
                // chksm is the script's checksum of chkr "abc" (its character codes divided by 15).
                string saved = _site.Fetch("/configuration/Emailalerts/ServerMailOptions.aspx?action=savemailconfig&servername=" + server,
                    "protocol=1&SMTPserver=mail.console.test&SMTPport=587&SMTPSSL=1&chkr=abc&chksm=653266&servername=" + server);
                Assert.Contains("\"Error\":false", saved);
                Assert.Matches("value=\"mail.console.test\"[^>]*name=\"SMTPserver\"", _site.Fetch("/configuration/Emailalerts/ServerMailOptions.aspx?servername=" + server));
            }
            finally
            {
                _site.Sql("DELETE FROM tsysMailConfig WHERE Servername = @p0", server);
            }
        }

        /// <summary>
        /// An asset's tab lists the rows written for the asset: the AD groups its computer is a member of, the scan issues
        /// the scan wrote for it, the drivers the driver scanner saved, the programs the SCCM site reported. Each row's
        /// statements get the asset as @p0, the row's name as @p1 and, from @p2 on, the ids the statements before them
        /// return; the page must match the pattern ({0} the name).
        /// </summary>
        [Theory]
        [InlineData("/Asset/AdGroups.aspx?assetId=", "<td>{0}</td>\\s*<td>Console test</td>",
            new[] { "INSERT INTO tblADObjects (sAMAccountName) VALUES ('PC$'); SELECT SCOPE_IDENTITY()", "INSERT INTO tblADObjects (sAMAccountName) VALUES (@p1); SELECT SCOPE_IDENTITY()",
                "INSERT INTO tblADComputers (ADObjectID, AssetID) VALUES (@p2, @p0)", "INSERT INTO tblADGroups (ADObjectID, name, Description) VALUES (@p3, @p1, 'Console test')",
                "INSERT INTO tblADMembership (ChildAdObjectID, ParentAdObjectID) VALUES (@p2, @p3)" },
            new[] { "DELETE FROM tblADMembership WHERE ChildAdObjectID = @p2", "DELETE FROM tblADGroups WHERE ADObjectID = @p3", "DELETE FROM tblADComputers WHERE ADObjectID = @p2",
                "DELETE FROM tblADObjects WHERE ADObjectID IN (@p2, @p3)" })]
        [InlineData("/Asset/ScanIssues.aspx?popup=1&assetid=", "class=\"scanIssuesPopup\"[\\s\\S]*<td>{0}</td>",
            new[] { "INSERT INTO tblErrors (AssetID, ErrorType, ErrorText, Lastchanged) VALUES (@p0, 3, @p1, GETDATE())" },
            new[] { "DELETE FROM tblErrors WHERE AssetID = @p0" })]
        [InlineData("/Asset/Drivers.aspx?AssetID=", "<td[^>]*>\\s*{0}\\s*</td>[\\s\\S]*Console friendly[\\s\\S]*Console provider[\\s\\S]*1\\.2\\.3",
            new[] { "INSERT INTO [[string -2003549132]]].[[string -2003433684]]] (DeviceName, DeviceClass, DriverProviderName, CreationDate) VALUES (@p1, 'SYSTEM', 'Console provider', GETDATE()); SELECT SCOPE_IDENTITY()",
                "INSERT INTO Relations.PnpSignedDriver (AssetId, DriverUniId, DeviceId, FriendlyName, DriverVersion, IsSigned, LastChanged) VALUES (@p0, @p2, 'PCI\\CONSOLE', 'Console friendly', '1.2.3', 1, GETDATE())" },
            new[] { "DELETE FROM Relations.PnpSignedDriver WHERE AssetId = @p0", "DELETE FROM [[string -2003549132]]].[[string -2003433684]]] WHERE [[string -2003433490]]] = @p2" })]
        [InlineData("/Asset/SCCM/SummarySections/sccmsoftware.aspx?assetid=", "<span>{0}</span></td>\\s*<td[^>]*><span>1.2.3</span>",
            new[] { "INSERT INTO Sccm_Servers (ServerName, Domain) VALUES ('SCCM1', 'RALVORIX'); SELECT SCOPE_IDENTITY()",
                "INSERT INTO Sccm_Sites (Sccm_ServerID, Code, Name, Status) VALUES (@p2, 'S01', 'Site', 'Active'); SELECT SCOPE_IDENTITY()",
                "INSERT INTO Inv.SccmAsset (SccmSiteId, AssetId, ResourceId, Name, LastScanDate, SccmAssetTypeId, HasClient) VALUES (@p3, @p0, 1, 'PC1', GETDATE(), 1, 1); SELECT SCOPE_IDENTITY()",
                "INSERT INTO [[string -2003549132]]].[[string -2003426917]]] ([[string -2003426753]]], [[string -2003538415]]], [[string -2003545053]]], [[string -2003426772]]]) VALUES (@p4, @p1, '1.2.3', 'True')" },
            new[] { "DELETE FROM Sccm_Servers WHERE Sccm_ServerID = @p2" })]
        public void TheAssetsTabListsTheRowsWrittenForTheAsset(string page, string pattern, string[] rows, string[] cleanup)
        {
            string name = "Console row " + Guid.NewGuid().ToString("N").Substring(0, 8);
            int asset = Convert.ToInt32(_site.Sql("INSERT INTO ASSETS (AssetUnique, Assettype, AssetName, LocationID, ManualMAC, LastChanged, CreatedBy, ScannedBy) VALUES (@p0, -1, @p0, 1, 0, GETDATE(), 'test', 0); SELECT SCOPE_IDENTITY()", name));
            var values = new List<object> { asset, name };
            try
            {
                foreach (string row in rows)
                {
                    object id = _site.Sql(row, values.ToArray());
                    if (id != null) values.Add(Convert.ToInt32(id));
                }
                Assert.Matches(string.Format(pattern, name), _site.Fetch(page + asset));
            }
            finally
            {
                foreach (string row in cleanup) _site.Sql(row, values.ToArray());
                _site.Sql("DELETE FROM ASSETS WHERE AssetID = @p0", asset);
            }
        }

        // The main master's pieces, the user page.

        [Fact]
        public void TheWarningsMenuShowsTheInstallationNoticesThroughItsNoticePage()
        {
            string title = "Console notice " + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Sql("INSERT INTO dbo.LocalInstallationNotification (Criticality, Category, Icon, Title, Description, IsDismissable) VALUES ('Critical', 'Installation', 'alert.png', @p0, 'Notice text', 1)", title);
            try
            {
                Assert.Matches("<strong>" + title + "</strong>\\s*</dd>\\s*<dd class=\"notificationDescription\">\\s*Notice text", _site.Fetch("/MainMaster/WarningsFeaturesInfo.aspx"));
                // Asked for by itself, the notice page has no notice to show.
                Assert.DoesNotContain("localInstallationNotificationTable", _site.Fetch("/MainMaster/LocalInstallationNotificationsInfo.aspx"));
            }
            finally
            {
                _site.Sql("DELETE FROM dbo.LocalInstallationNotification WHERE Title = @p0", title);
            }
        }

        [Fact]
        public void TheUserPageShowsTheAdUsersDataOnItsTabs()
        {
            string name = "cu" + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Sql("INSERT INTO tblADusers (Username, Userdomain, Displayname, City, IsEnabled, LastLogon, ExtensionAttribute3) VALUES (@p0, 'RALVORIX', @p1, @p2, 0, '2026-01-02 10:00', @p3)",
                name, "Display " + name, "City " + name, "Attribute " + name);
            try
            {
                string page = _site.Fetch("/user.aspx?username=" + name + "&userdomain=RALVORIX");
                Assert.Contains("Display " + name, page);
                // The header's marker and the audit tab's state (026's page on its code-behind).
                Assert.Matches("Disabled in AD</span>", page);
                Assert.Contains("@enabled=0\">Disabled in AD</a>", page);
                // The address tab and the extension attributes tab.
                Assert.Matches("<strong>City:</strong>&nbsp;</td><td align=\"left\" class=\"stippel\">City " + name + "</td>", page);
                Assert.Contains(">Attribute " + name + "<", page);
            }
            finally
            {
                _site.Sql("DELETE FROM tblADusers WHERE Username = @p0", name);
            }
        }

        [Fact]
        public void TheServerOptionsShowTheServersOptionsAndSaveThePostedForm()
        {
            string server = "CONSOLETEST" + new Random().Next(1000, 9999);
            _site.Sql("INSERT INTO tsysASServers (Servername, IsAutoUpdateFetcher, IPScanThreads, ConcurrentThreads, NACOMPDAYS, DELHIST) VALUES (@p0, 0, 1, 1, 77, 1)", server);
            try
            {
                string page = _site.Fetch("/configuration/ServerOptions/Default.aspx?server=" + server);
                string days = System.Text.RegularExpressions.Regex.Match(page, "<input type=\"text\" value=\"77\" name=\"([^\"]*NACOMPDAYS)\"").Groups[1].Value;
                Assert.NotEmpty(days);
                Assert.Matches("name=\"[^\"]*\\$DELHIST\" checked=\"checked\"", page);

                // The saved form: the day count posted, the history clean-up unchecked (not posted).
                _site.Fetch("/configuration/ServerOptions/Default.aspx?server=" + server, Uri.EscapeDataString(days) + "=12");
                Assert.Equal(12, Convert.ToInt32(_site.Sql("SELECT NACOMPDAYS FROM tsysASServers WHERE Servername = @p0", server)));
                Assert.False(Convert.ToBoolean(_site.Sql("SELECT DELHIST FROM tsysASServers WHERE Servername = @p0", server)));
            }
            finally
            {
                _site.Sql("DELETE FROM tsysASServers WHERE Servername = @p0", server);
            }
        }

        [Fact]
        public void TheFetcherDialogOffersTheScanServersAndMakesTheChosenOneTheOnlyUpdateFetcher()
        {
            string server = "CONSOLEFETCH" + new Random().Next(1000, 9999);
            object before = _site.Sql("SELECT TOP 1 Servername FROM tsysASServers WHERE IsAutoUpdateFetcher = 1");
            _site.Sql("INSERT INTO tsysASServers (Servername, IsAutoUpdateFetcher, IPScanThreads, ConcurrentThreads) VALUES (@p0, 0, 1, 1)", server);
            try
            {
                string actions = "/configuration/ServerOptions/ServerOptionsActions.aspx?action=addautoupdatefetcher&server=" + server;
                Assert.Contains("<option value=\"" + server + "\"", _site.Fetch(actions));
                Assert.Contains("\"ReturnValue\":\"" + server + "\"", _site.Fetch(actions, "Fetcher=" + server));
                Assert.Equal(server, _site.Sql("SELECT Servername FROM tsysASServers WHERE IsAutoUpdateFetcher = 1"));
            }
            finally
            {
                _site.Sql("DELETE FROM tsysASServers WHERE Servername = @p0", server);
                if (before != null)
                    _site.Sql("UPDATE tsysASServers SET IsAutoUpdateFetcher = 1 WHERE Servername = @p0", before);
            }
        }

        [Fact]
        public void TheLinuxSoftwareTabListsTheSoftwareTheLinuxScanSavedOfTheChosenKind()
        {
            string name = "console-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The service's asset (its software's) and the console's (the asset master's) under one id.
            // (an id of its own, as the other tests take, since tblAssets numbers its rows apart from ASSETS)
            int assetRow = new Random().Next(100000, 1000000);
            _site.Sql("SET IDENTITY_INSERT ASSETS ON; INSERT INTO ASSETS (AssetID, AssetUnique, Assettype, AssetName, LocationID, ManualMAC, LastChanged, CreatedBy, ScannedBy) VALUES (@p1, @p0, 11, @p0, 1, 0, GETDATE(), 'test', 0); SET IDENTITY_INSERT ASSETS OFF", name, assetRow);
            int asset = assetRow;
            _site.Sql("INSERT INTO tblAssets (AssetID, AssetName, Assettype, Domain, Firstseen, Lastseen) VALUES (@p0, 'LINUX-CONSOLE', 11, 'RALVORIX', GETDATE(), GETDATE())", asset);
            _site.Sql("INSERT INTO tblAssetCustom (AssetID, State, Lastchanged, DmiDecodeError) VALUES (@p0, 1, GETDATE(), 0)", asset);
            try
            {
                foreach (string type in new[] { "dpkg", "snap" })
                {
                    int uni = Convert.ToInt32(_site.Sql("INSERT INTO custom.SoftwareUni (SoftwareName, SoftwarePublisher, Approved, OSType, Added) VALUES (@p0, 'Publisher', 1, 1, GETDATE()); SELECT SCOPE_IDENTITY()", name + "-" + type));
                    _site.Sql("INSERT INTO LinuxSoftware (AssetId, SoftwareUniId, Version, LastChanged, Type) VALUES (@p0, @p1, '1.0', GETDATE(), @p2)", assetRow, uni, type);
                }
                Assert.Contains(">" + name + "-dpkg<", _site.Fetch("/softlinux.aspx?AssetID=" + assetRow));
                // The snap filter (3) keeps the snap only.
                string snaps = _site.Fetch("/softlinux.aspx?AssetID=" + assetRow + "&filter=3");
                Assert.Contains(">" + name + "-snap<", snaps);
                Assert.DoesNotContain(">" + name + "-dpkg<", snaps);
            }
            finally
            {
                _site.Sql("DELETE FROM ASSETS WHERE AssetID = @p0", assetRow);
                _site.Sql("DELETE FROM custom.SoftwareUni WHERE SoftwareName LIKE @p0", name + "%");
                _site.Sql("DELETE FROM tblAssetCustom WHERE AssetID = @p0", asset);
                _site.Sql("DELETE FROM tblAssets WHERE AssetID = @p0", asset);
            }
        }

        [Fact]
        public void TheRelationsPageShowsTheParentUnderTheTypesReverseName()
        {
            int id = new Random().Next(100000, 1000000);
            string name = "Console parent " + id;
            _site.Sql("INSERT INTO tblAssets (AssetID, AssetName, Assettype, Domain, Firstseen, Lastseen) VALUES (@p0, @p1, -1, 'RALVORIX', GETDATE(), GETDATE())", id, name);
            _site.Sql("INSERT INTO tsysAssetRelationTypes (RelationTypeID, Name, ReverseName) VALUES (@p0, 'Powers', @p1)", id, "Powered by " + id);
            _site.Sql("INSERT INTO tblAssetRelations (RelationID, ParentAssetID, ChildAssetID, Type) VALUES (@p0, @p0, @p1, @p0)", id, id + 1);
            try
            {
                Assert.Matches("<td>Powered by " + id + "</td>\\s*<td><a href=\"/asset.aspx\\?AssetID=" + id + "\">" + name + "</a>",
                    _site.Fetch("/Asset/Relations/EditRelations.aspx?AssetID=" + (id + 1)));
            }
            finally
            {
                _site.Sql("DELETE FROM tblAssetRelations WHERE RelationID = @p0", id);
                _site.Sql("DELETE FROM tsysAssetRelationTypes WHERE RelationTypeID = @p0", id);
                _site.Sql("DELETE FROM tblAssets WHERE AssetID = @p0", id);
            }
        }

        [Fact]
        public void TheFirstRunWizardWalksItsStepsWithTheUnlockStepWhileNoKeyIsEntered()
        {
            int id = new Random().Next(100000, 1000000);
            _site.Sql("INSERT INTO tsysInitialNetworkInterfaces (InterfaceID, Name, IpStart, IpEnd) VALUES (@p0, @p1, '10.9.0.1', '10.9.0.254')", id, "Console nic " + id);
            try
            {
                string wizard = _site.Fetch("/Firstrun/Default.aspx");
                // Welcome, Unlock (no key), Configure login, Configure scanning, Scan.
                Assert.Equal(5, System.Text.RegularExpressions.Regex.Matches(wizard, "data-menuItem=\"").Count);
                Assert.Contains("data-step=\"2\" data-menuItem=\"2\"", wizard);
                // The scanning step (IpRanges.aspx, run inside the wizard's form) offers the interface.
                Assert.Contains("id=\"txtIPStart" + id + "\" name=\"txtIPStart" + id + "\" value=\"10.9.0.1\"", wizard);
            }
            finally
            {
                _site.Sql("DELETE FROM tsysInitialNetworkInterfaces WHERE InterfaceID = @p0", id);
            }
        }

        // console3's pages: the top bar's search, the e-mail alerts' actions, the scanning scope, the database options, the Asset Radar servers.

        [Fact]
        public void TheTopBarSearchOpensTheAssetTheQueryNames()
        {
            int id = new Random().Next(100000, 1000000);
            string name = "GOTO-" + id;
            _site.Sql("INSERT INTO tblAssets (AssetID, AssetName, Assettype, Domain, Firstseen, Lastseen) VALUES (@p0, @p1, -1, 'RALVORIX', GETDATE(), GETDATE())", id, name);
            try
            {
                var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + ConsoleSite.Port + "/goto.aspx?q=" + name + "&t=&s=&item=quicksearch");
                request.AllowAutoRedirect = false;
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                    Assert.EndsWith("/asset.aspx?AssetID=" + id, response.Headers["Location"]);
                }
            }
            finally
            {
                _site.Sql("DELETE FROM tblAssets WHERE AssetID = @p0", id);
            }
        }

        [Fact]
        public void TheEmailAlertActionsAnswerTheMailTestAndTheEventText()
        {
            string server = "MAILTEST-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int code = new Random().Next(100000, 1000000);
            _site.Sql("INSERT INTO tsysMailConfig (Servername, MailServer, Error, CurrentError, LastMailTime) VALUES (@p0, 'smtp.gmail.com', 1, 'Mail Error: refused', GETDATE())", server);
            _site.Sql("INSERT INTO tblNtlogMessage (MessageID, Message) VALUES (@p0, 'Event text ' + CAST(@p0 AS nvarchar(10)))", code);
            _site.Sql("INSERT INTO tblNtlog (AssetID, Eventcode, SourcenameID, MessageID, TimeGenerated) VALUES (1, @p0, 7, @p0, '2026-01-01 10:00:00')", code);
            try
            {
                string answer = _site.Fetch("/configuration/Emailalerts/Emailactions.aspx?action=testmailconfig&servername=" + server, "");
                Assert.Matches("\"AddedRows\":\\[\\[\"1\",\"[0-9-]+ [0-9:]+\",\"Mail Error: refused\",\"true\"\\]\\]", answer);
                Assert.Equal("Event text " + code, _site.Fetch("/Configuration/Emailalerts/Emailactions.aspx?action=geteventdetails&EventID=" + code + "&SourcenameID=7"));
            }
            finally
            {
                _site.Sql("DELETE FROM tsysMailConfig WHERE Servername = @p0", server);
                _site.Sql("DELETE FROM tblNtlog WHERE Eventcode = @p0; DELETE FROM tblNtlogMessage WHERE MessageID = @p0", code);
            }
        }

        [Fact]
        public void TheScanningScopeShowsTheServersAdOptionsAndSavesThePostedOnes()
        {
            string server = "SCOPE-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Sql("INSERT INTO tsysASServers (Servername, IsAutoUpdateFetcher, IPScanThreads, ConcurrentThreads, SADDCOMP, SADDUSER, RMDIUSER) VALUES (@p0, 0, 1, 1, 1, 1, 1)", server);
            try
            {
                string page = _site.Fetch("/Scanning/ScanningMethods/ScanningScope.aspx?Server=" + server);
                Assert.Contains("name=\"ScanDisabledComputers\" data-cy=\"server-options-saddcomp\" checked=\"checked\"/>", page);
                // Users that are removed when disabled are not offered for scanning.
                Assert.Contains("name=\"ScanDisabledUsers\" disabled=\"disabled\"/>", page);

                Assert.Equal("", _site.Fetch("/Scanning/ScanningMethods/ScanningScope.aspx?action=saveoptions&Server=" + server, "ScanLastLogon=on").Trim());
                Assert.Equal(false, _site.Sql("SELECT SADDCOMP FROM tsysASServers WHERE Servername = @p0", server));
                Assert.Equal(true, _site.Sql("SELECT ScanLastLogon FROM tsysASServers WHERE Servername = @p0", server));
            }
            finally
            {
                _site.Sql("DELETE FROM tsysASServers WHERE Servername = @p0", server);
            }
        }

        [Fact]
        public void TheDatabaseOptionsShowAndSaveTheServersCleanupOptionsAndListTheTables()
        {
            string server = "DBOPT-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Sql(@"INSERT INTO tsysASServers (Servername, IsAutoUpdateFetcher, IPScanThreads, ConcurrentThreads, Listenport, NACOMPDAYS, DELHIST, REFRADCOMP, REFRADUSERS,
                DELCOMP, NACOMP, RMADUSER, RMDIUSER, MAKEACTIVE, RMADCOMP, NAADCOMP, RMDICOMP, NADICOMP) VALUES (@p0, 0, 1, 1, 9524, 45, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0)", server);
            try
            {
                string page = _site.Fetch("/Configuration/DatabaseOptions/Options.aspx?servername=" + server);
                Assert.Contains("<input id=\"NACOMP\" type=\"checkbox\" name=\"NACOMP\" checked=\"checked\" />", page);
                Assert.Contains("value=\"45\" name=\"NACOMPDAYS\"", page);

                // The form's autosave posts every field (unchecked boxes are left out).
                _site.Fetch("/Configuration/DatabaseOptions/Options.aspx?servername=" + server, "__VIEWSTATE=&MAKEACTIVE=on&NACOMPDAYS=60&DELCOMPDAYS=9&DELHISTDAYS=1&DELEVENTDAYS=1&DELSYSLOGDAYS=1&DELLOGONINFO=1&Listenport=9524&ConcurrentThreads=2&IPscanThreads=1");
                Assert.Equal(60, _site.Sql("SELECT NACOMPDAYS FROM tsysASServers WHERE Servername = @p0", server));
                Assert.Equal(false, _site.Sql("SELECT NACOMP FROM tsysASServers WHERE Servername = @p0", server));
                Assert.Equal(true, _site.Sql("SELECT MAKEACTIVE FROM tsysASServers WHERE Servername = @p0", server));

                // The database page loads its table sizes from its own folder.
                Assert.Contains("<td>tsysASServers</td>", _site.Fetch("/configuration/DatabaseServer/options.aspx?action=getsizes"));
            }
            finally
            {
                _site.Sql("DELETE FROM tsysASServers WHERE Servername = @p0", server);
            }
        }

        [Fact]
        public void TheAssetRadarServersPageKeepsItsLicenceCheck()
        {
            // With no licence key (the only state here) the servers are not listed.
            string page = _site.Fetch("/Scanning/AssetRadar/Servers.aspx");
            Assert.Contains("[lost: Asset Radar licence notice]", page);
            Assert.DoesNotContain("id=\"assetradarservers\"", page);
        }
    }
}
