/*
 * Runs the first-run setup wizard. Load() builds the list of wizard steps, and on a POST it first
 * hands off to the event-style Load overload. On a first GET that overload only sends a one-time
 * analytics call. On a postback it saves the whole wizard form: it reads the first tsysASServers
 * row, turns the chosen local interface ranges into scan ranges and IP locations, stores the
 * chosen global credentials, sets up domain or workgroup scanning, applies an optional licence key
 * and clears the Firstrun flag. GetInterfaces and FirstrunCredentials supply the interface rows
 * and credential cards whose form field names the save path reads back. ToNumeric turns an address
 * into the number used for overlap checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.Controllers.Azure;
using LS.Controllers.Intune;
using LS.Controllers.Office365;
using LS.Enums;
using LS.Models;
using LS.WS.Exclude;
using System.Web;
using LS.Models.AWS;
using LS.Models.Azure;
using LS.Models.Intune;
using LS.Models.Office365;

using System.Web.UI;
namespace LS.WS
{
    public static class FirstRun
{
        /// <summary>The step list's width in pixels, which its steps share.</summary>
        private const int MenuWidth = 600;

        /// <summary>
        /// The wizard's steps (FirstRunPages' order): the welcome, the licence key while none is entered (the e-mail
        /// capture overlay, whose key button the wizard's Next clicks), the built-in admin's credentials, the IP ranges
        /// and the first scan. A POST is the wizard's form, which the older form of this page saves.
        /// </summary>
        public static Models.ViewModels.FirstRunViewModel Load()
        {
            Tracker.SetValue("Inno Setup CodeFile: FR", "1");
            // Saving comes before the model is built, so the licence check below already sees a
            // key entered in this same POST and drops the Unlock step.
            if (HttpContext.Current.Request.HttpMethod == "POST")
            {
                // The overload needs these two ref arguments, but this caller throws their values
                // away.
                bool is64bit = false, isLicenseFilledIn = false;
                // The sender is null because the overload ignores it and takes the page from
                // HttpContext.Current.Handler.
                Load(null, EventArgs.Empty, ref is64bit, ref isLicenseFilledIn);
            }
            var model = new Models.ViewModels.FirstRunViewModel();
            model.MenuItems.Add(new Models.ViewModels.FirstRunMenuItem(FirstRunPages.Welcome, "Welcome", "Firstrun/Welcome.aspx"));
            // The Unlock step is listed only while no licence is stored, so the step count is four
            // or five.
            if (!new LicenseController(new LS.DAL.ConfigRepository()).IsLicenseFilledIn())
                model.MenuItems.Add(new Models.ViewModels.FirstRunMenuItem(FirstRunPages.Unlock, "Unlock", "EmailCapture.aspx"));
            model.MenuItems.Add(new Models.ViewModels.FirstRunMenuItem(FirstRunPages.ConfigureLogin, "Configure login", "Firstrun/AdminCredentials.aspx"));
            model.MenuItems.Add(new Models.ViewModels.FirstRunMenuItem(FirstRunPages.ConfigureScanning, "Configure scanning", "Firstrun/IpRanges.aspx"));
            model.MenuItems.Add(new Models.ViewModels.FirstRunMenuItem(FirstRunPages.Scan, "Scan", "Firstrun/FirstrunScan.aspx"));
            // The 600 pixels are split evenly across the steps: five steps give 120 each, and four
            // steps (licence already entered) give 150 each.
            model.MenuItemWidth = MenuWidth / model.MenuItems.Count;
            // The built-in admin's credentials are the service's configuration (csw_SystemConfig, under the schema its
            // mapping names by a hidden string).
            DataTable admin = DB.ExecuteDataset("SELECT TOP 1 AdminUserName, AdminPasswordHash FROM [[string -2003549132]]].csw_SystemConfig");
            // Credentials count as filled in only when a config row exists and both the user name
            // and the password hash are non-empty; a DBNull value counts as empty.
            model.AreAdminCredentialsFilledIn = admin.Rows.Count > 0 && !string.IsNullOrEmpty(Utils.FixDbNull<string>(admin.Rows[0]["AdminUserName"]))
                && !string.IsNullOrEmpty(Utils.FixDbNull<string>(admin.Rows[0]["AdminPasswordHash"]));
            return model;
        }

        /// <summary>
        /// Has the shape of a page event handler. It sets is64bit and isLicenseFilledIn before it
        /// splits on IsPostBack, so callers get both values on either path. The current handler
        /// must be a Page, or the cast below throws InvalidCastException. Access and the
        /// EditConfiguration role are checked before anything is read or written.
        /// </summary>
        public static void Load(Object sender, EventArgs e,ref bool is64bit,ref bool isLicenseFilledIn)
        {
            Page pg = (Page) HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            General.CheckWebsiteAccess();
            User.Current().CheckRoleRedirect(Permission.EditConfiguration);

            // The licence object comes from the cache and is only used to build the analytics
            // values on the non-postback path.
            License license = (License) CacheController.GetFromCache(CacheItem.License);
            LicenseController licenseController = new LicenseController(new LS.DAL.ConfigRepository());
            isLicenseFilledIn = licenseController.IsLicenseFilledIn();

            // Everything below treats the first server row as the scanning server; an empty table
            // makes Rows[0] throw.
            DataTable dtASServers = DB.ExecuteDataset("SELECT TOP 1 * FROM tsysASServers");
            
            string sServerName = dtASServers.Rows[0]["Servername"].ToString();
            string sDNSName = dtASServers.Rows[0]["DNSName"].ToString();
            string sNetbiosDomainName = dtASServers.Rows[0]["DomainName"].ToString();
            // The direct casts need the IsDomain and is64bit columns to hold real booleans; a
            // DBNull value throws InvalidCastException.
            bool IsDomain = (bool)dtASServers.Rows[0]["IsDomain"];


            // This is the server's current range (lower-case startIP/endIP), kept apart from
            // StartIP/EndIP below, which collect the first selected interface range.
            string startIP = dtASServers.Rows[0]["startIP"].ToString();
            string endIP = dtASServers.Rows[0]["endIP"].ToString();
            is64bit = (bool) dtASServers.Rows[0]["is64bit"];
            // Two flags that only feed the analytics query string: wserver is sent as 0 for an IIS
            // server, and sqlv as 0 when the application flag IsSqlServer is set.
            bool IISServer = CacheController.GetFromCache(CacheItem.IISVersion).ToString().ToLower() == "iis server";
            bool SQLserver = (bool) HttpContext.Current.Application["IsSqlServer"];
            
            
            // A first GET never saves anything. At most it registers the analytics script, and
            // then it returns.
            if (!pg.IsPostBack)
            {

                bool parsedBool;
                // A bit column reads back as "True" or "False". Any other text leaves parsedBool
                // false, and the analytics are skipped.
                Boolean.TryParse(DB.ExecuteDataset("SELECT TOP 1 Firstrun FROM TsysConfig").Rows[0]["Firstrun"].ToString(), out parsedBool);
                if (parsedBool)
                {
                    /*---ANALYTICS---*/
                    
                    string state = HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(license.Status.ToString()));
                    string edition = HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(license.Edition.ToString()));
                    string orderReference = HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(license.OrderReference??""));
                    string osVersion = HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Environment.OSVersion.ToString()));
                    string dotnetVersion = HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(General.GetLatestDotNetVersion() ?? ""));
                    string orderedBy = HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(license.Orderedby??""));
                    // A JSONP GET with a fixed callback name that reports licence state, edition,
                    // order data, asset state, web version, server type, OS and .NET version;
                    // trversion is fixed at 2.
                    string script = "$.ajax( { type:'Get', dataType: 'jsonp', jsonpCallback: 'callback'," +
                                    "url:'https://update.vendor.example/updatejson.aspx?state=" + state + "&type=" + edition + "&orderedby=" + orderedBy + "&orderref=" + orderReference + "&assetstate=" +
                                    HttpUtility.JavaScriptStringEncode(User.Current().AssetState) + "&ver=" + HttpUtility.JavaScriptStringEncode(HttpContext.Current.Application["webversion"].ToString()) + "&wserver=" + (IISServer ? "0" : "1") + "&sqlv=" + (SQLserver ? "0" : "1") +
                                    "&OS=" + osVersion + "&dnet=" + dotnetVersion + "&trversion=2&callback=?' })";

                    // The script is registered under the key "script" for this page type, and the
                    // final true makes ASP.NET wrap it in script tags.
                    pg.ClientScript.RegisterStartupScript(pg.GetType(), "script", script, true);   
                    
                }

                Tracker.SetValue("Inno Setup CodeFile: WI", "1");
                return;
            }
            


            //POST

            PasswordEncryption encryption = ((CredentialEncryption)context.Application["CredentialEncryption"]).CredentialEncryptionAlgorithm;
            // One algorithm and key pair, taken from application state, encodes and stores every
            // credential saved below.
            int? encryptionKey = ((CredentialEncryption) context.Application["CredentialEncryption"]).credentialEncryptionHash;
            var credentialController = new CredentialController(new LS.DAL.CredentialRepository());

            // Scan interfaces
            if (context.Request["cbScanIP"] != null && context.Request["cbScanIP"] == "on")
            {
                try
                {
                    // Form fields are named per interface row, so InterfaceID 3 reads
                    // firstrunInterface3, txtIPStart3 and txtIPEnd3. A row is used only if it is
                    // ticked and both range boxes are non-blank.
                    DataTable interfaces = GetInterfaces();
                    bool rangeFound = false;
                    string StartIP = "";
                    string EndIP = "";
                    List<Dictionary<string, string>> newIpRanges = new List<Dictionary<string, string>>();
                    if (interfaces.Rows.Count > 0)
                    {
                        foreach (DataRow dr in interfaces.Rows)
                        {
                            bool selected = context.Request["firstrunInterface" + dr["InterfaceID"]] == "on";
                            string ipStart = context.Request["txtIPStart" + dr["InterfaceID"]];
                            string ipEnd = context.Request["txtIPEnd" + dr["InterfaceID"]];

                            if (!string.IsNullOrWhiteSpace(ipStart) && !string.IsNullOrWhiteSpace(ipEnd))
                            {
                                if (selected)
                                {
                                    // The first selected range is remembered, so it can become the
                                    // server's own range if no selected range matches the one
                                    // already stored.
                                    if (string.IsNullOrWhiteSpace(StartIP) && string.IsNullOrWhiteSpace(EndIP))
                                    {
                                        StartIP = ipStart;
                                        EndIP = ipEnd;
                                    }
                                    
                                    // An exact match with the server's stored range means the
                                    // server row is left unchanged at the end of this block.
                                    if (ipStart == startIP && ipEnd == endIP)
                                        rangeFound = true;

                                    try
                                    {
                                        // The scan range is inserted only if this exact start/end
                                        // pair is not already stored. It is enabled on all seven
                                        // days at 12:00, with ScanNow and SavePingedIP set.
                                        // @enabled is the selected flag, which is true on this
                                        // path.
                                        if (DB.ExecuteDataset("SELECT IprangeID FROM tsysIPScanRanges WHERE Ipstart = @ipStart AND Ipend = @ipEnd", DB.NewDBParameter("@ipStart", ipStart), DB.NewDBParameter("@ipEnd", ipEnd)).Rows.Count == 0)
                                        {
                                            int newId;
                                            DB.ExecuteInsert(@"INSERT INTO tsysIPScanRanges (Servername,Ipstart,Ipend,Enabled,Day1,Day2,Day3,Day4,Day5,Day6,Day7,
                                                                    Day1time,Day2time,Day3time,Day4time,Day5time,Day6time,Day7time,ScanNow,SavePingedIP) 
                                                                    VALUES (@servername,@startip,@endip,@enabled,1,1,1,1,1,1,1,'1900-01-01 12:00:00.000','1900-01-01 12:00:00.000',
                                                                    '1900-01-01 12:00:00.000','1900-01-01 12:00:00.000','1900-01-01 12:00:00.000','1900-01-01 12:00:00.000',
                                                                    '1900-01-01 12:00:00.000',1,1)", out newId, DB.NewDBParameter("@servername", sServerName),
                                                DB.NewDBParameter("@startip", ipStart), DB.NewDBParameter("@endip", ipEnd), DB.NewDBParameter("@enabled", selected));
                                            // The new range id is given to the credential mapping
                                            // controller, so the range gets the IPRange credential
                                            // mapping.
                                            CredentialMappingsController.UpdateMapping(CredentialMappingType.IPRange, newId.ToString());
                                        }
                                    }
                                    catch
                                    {
                                    }

                                    // Register IP range with IPLocation Feature
                                    try
                                    {
                                        IPAddress iStart, iEnd;
                                        // If a text value does not parse, the address stays null,
                                        // ToNumeric throws, and the catch below skips only this
                                        // range's IP location.
                                        IPAddress.TryParse(ipStart, out iStart);
                                        IPAddress.TryParse(ipEnd, out iEnd);


                                        var iStartNumeric = ToNumeric(iStart);
                                        var iEndNumeric = ToNumeric(iEnd);

                                        bool iIpFound = false;
                                        // A range is skipped if it meets an entry already
                                        // collected in this request. That is the case when either
                                        // endpoint is at or above that entry's start, and either
                                        // endpoint is at or below its end. This check only sees
                                        // ranges collected so far, not stored ones.
                                        foreach (var rangeToAdd in newIpRanges)
                                        {
                                            if (iStartNumeric >= Convert.ToInt64(rangeToAdd["startIp"]) || iEndNumeric >= Convert.ToInt64(rangeToAdd["startIp"]))
                                            {
                                                if (iStartNumeric <= Convert.ToInt64(rangeToAdd["endIp"]) || iEndNumeric <= Convert.ToInt64(rangeToAdd["endIp"]))
                                                {
                                                    iIpFound = true;
                                                    break;
                                                }
                                            }
                                        }

                                        if (!iIpFound)
                                        {
                                            // The numeric forms are kept for comparisons, and the
                                            // typed text is kept for the realstart/realend
                                            // columns. The location is labelled "Local Subnet - "
                                            // plus the interface name.
                                            var newIpRange = new Dictionary<string, string>() { { "startIp", iStartNumeric.ToString() }, { "endIp", iEndNumeric.ToString() }, { "realStart", ipStart }, { "realEnd", ipEnd },{ "ipLocation", "Local Subnet - " + dr["Name"] } };
                                            newIpRanges.Add(newIpRange);
                                        }
                                    }
                                    catch
                                    {

                                    }

                                }
                            }
                        }

                        if (newIpRanges.Count != 0)
                        {
                            try
                            {
                                // Stored locations other than LocationID -1 are compared against
                                // each new range before it is inserted.
                                DataTable dtIpLocations = DB.ExecuteDataset("SELECT * FROM tsysiplocations where LocationID <> -1");
                                foreach (var newDictIpRange in newIpRanges)
                                {
                                    // iIpFound starts true, meaning "free to insert". It is
                                    // cleared when a stored location meets the new range under the
                                    // same either-endpoint test as above.
                                    bool iIpFound = true;
                                    foreach (DataRow drIpLocation in dtIpLocations.Rows)
                                    {
                                        if (Convert.ToInt64(drIpLocation["StartIP"]) >= Convert.ToInt64(newDictIpRange["startIp"]) || Convert.ToInt64(drIpLocation["EndIp"]) >= Convert.ToInt64(newDictIpRange["startIp"]))
                                        {
                                            if (Convert.ToInt64(drIpLocation["StartIP"]) <= Convert.ToInt64(newDictIpRange["endIp"]) || Convert.ToInt64(drIpLocation["EndIp"]) <= Convert.ToInt64(newDictIpRange["endIp"]))
                                            {
                                                iIpFound = false;
                                                break;
                                            }
                                        }
                                    }

                                    if (iIpFound)
                                    {
                                        DB.ExecuteNonQuery("INSERT INTO tsysiplocations (startip,endip,IPlocation,realstart,realend) VALUES (@startip,@endip,@IPlocation,@realstart,@realend)", DB.NewDBParameter("@startip", newDictIpRange["startIp"]), DB.NewDBParameter("@endip", newDictIpRange["endIp"]), DB.NewDBParameter("@IPlocation", newDictIpRange["ipLocation"]), DB.NewDBParameter("@realstart", newDictIpRange["realStart"]), DB.NewDBParameter("@realend", newDictIpRange["realEnd"]));
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    // The server's range changes only when no selected range equals the stored one
                    // and at least one range was selected.
                    if (!rangeFound && !string.IsNullOrWhiteSpace(StartIP) && !string.IsNullOrWhiteSpace(EndIP))
                    {
                        DB.ExecuteNonQuery("UPDATE tsysasservers SET StartIP=@StartIP, EndIP=@EndIP WHERE servername=@servername", DB.NewDBParameter("@servername", sServerName), DB.NewDBParameter("@StartIP", StartIP), DB.NewDBParameter("@EndIP", EndIP));
                    }
                }
                catch
                {

                }

                

                // Runs even if anything in the interface block threw, because the catch above
                // swallows every exception.
                UpdateController.Update(new UpdateItem[]{UpdateItem.IPLocations,UpdateItem.IpScanRanges});

                DB.ExecuteDataset("UPDATE tsysASServers SET IPscannow = 1 WHERE Servername=@q1", DB.NewDBParameter("@q1", sServerName));
                

                
            }

            // Windows credentials

            string username = context.Request["WinUsername"] ?? "";
            string password = "";

            if ((context.Request["WinPass"] ?? "") != "")
            {
                password = encryption.EncodePassword(context.Request["WinPass"]);
            }

            // If checkbox 1 is unticked or the user name is empty, the typed password (possibly
            // empty) is still stored, but under a fixed local account name instead of the typed
            // one.
            if (context.Request["selectedCredential" + 1] != "on" || string.IsNullOrEmpty(username))
            {
                try
                {
                    credentialController.UpdateGlobalCredential(".\\lansweeperuser", password, CredentialType.Windows, encryptionKey); 
                }
                catch (Exception)
                {
                }
                
            }
            else
            {
                // A bare name gets a prefix. With IsDomain and DNS name "ad.local", "admin"
                // becomes "ad.local\admin"; on a workgroup it becomes ".\admin". Names with a
                // backslash or an "@" are kept as they are.
                if (username.Split('\\').Length < 2 && !username.Contains("@"))
                {
                    username = (IsDomain ? sDNSName : ".") + "\\" + username;
                }

                try
                {
                    credentialController.UpdateGlobalCredential(username, password, CredentialType.Windows, encryptionKey);
                }
                catch (Exception)
                {
                }
            }

            if (IsDomain)
            {

                // The domain user scan schedule is keyed by server, the ADSI form of the DNS name
                // and the NetBIOS domain. It is added only when missing, enabled every day with
                // ScanNow set.
                if (DB.ExecuteDataset("SELECT Enabled FROM tsysUserSchedule WHERE Servername = @p1 AND Scantarget = @p2 AND Netbiosdomain = @p3", DB.NewDBParameter("@p1", sServerName), DB.NewDBParameter("@p2", General.ConvertDNSToADSI(sDNSName)), DB.NewDBParameter("@p3", sNetbiosDomainName)).Rows.Count == 0)
                {
                    DB.ExecuteDataset(@"INSERT INTO tsysUserSchedule(Servername,Scantarget,Netbiosdomain,Enabled,ScanNow, Day1, Day2, Day3, Day4, Day5, Day6, Day7) 
                            VALUES(@server,@target,@netbios,1,1,1,1,1,1,1,1,1)", DB.NewDBParameter("@server", sServerName),DB.NewDBParameter("@target", General.ConvertDNSToADSI(sDNSName)), DB.NewDBParameter("@netbios", sNetbiosDomainName));
                    UpdateController.Update(UpdateItem.DomainUserScanning);
                }

                try
                {
                    // A failed insert, for example a row that already exists, also skips the
                    // AsDomains update, because both calls share the same try.
                    DB.ExecuteDataset("INSERT INTO tsysASDomains(Servername,Domainname,Netbiosname) VALUES(@q1,@q2,@q3)", DB.NewDBParameter("@q1", sServerName), DB.NewDBParameter("@q2", sDNSName), DB.NewDBParameter("@q3", sNetbiosDomainName));
                    UpdateController.Update(UpdateItem.AsDomains);
                }
                catch (Exception)
                {
                }
                

                // The LDAP path is built by hand from the DNS labels, so "ad.local" becomes
                // "dc=ad,dc=local".
                string[] dnsNameSplit = sDNSName.Split('.');
                string ldapPath = "dc=" + string.Join(",dc=", dnsNameSplit);

                // A schedule with Scantype 2 for this path is created only when none exists. Its
                // days and times come from General.CreateDefaultScanSchedule.
                if (DB.ExecuteDataset("SELECT ScheduleID FROM tsysAdsischedule WHERE Scantarget = @adsiPath AND Netbiosdomain = @netbiosName AND Servername = @servername AND Scantype = 2", DB.NewDBParameter("@adsiPath", ldapPath), DB.NewDBParameter("@netbiosName", sNetbiosDomainName), DB.NewDBParameter("@servername", sServerName)).Rows.Count == 0)
                {
                    ScanSchedule schedule = General.CreateDefaultScanSchedule();
                    int newId;
                    DB.ExecuteInsert(@"INSERT INTO tsysAdsischedule(Servername,Scantarget,Scantype,Netbiosdomain,Enabled,Day1,Day2,Day3,Day4,Day5,Day6,Day7,
                                Day1time,Day2time,Day3time,Day4time,Day5time,Day6time,Day7time) 
                                VALUES(@servername,@scantarget,@scantype,@netbiosdomain,@enabled,@day1,@day2,@day3,@day4,@day5,@day6,@day7,@day1time,@day2time,@day3time,
                                @day4time,@day5time,@day6time,@day7time)", out newId, DB.NewDBParameter("@servername", sServerName), DB.NewDBParameter("@scantarget", ldapPath),
                        DB.NewDBParameter("@scantype", 2), DB.NewDBParameter("@netbiosdomain", sNetbiosDomainName),
                        DB.NewDBParameter("@enabled", 1), DB.NewDBParameter("@day1", schedule.Day1), DB.NewDBParameter("@day2", schedule.Day2),
                        DB.NewDBParameter("@day3", schedule.Day3), DB.NewDBParameter("@day4", schedule.Day4), DB.NewDBParameter("@day5", schedule.Day5),
                        DB.NewDBParameter("@day6", schedule.Day6), DB.NewDBParameter("@day7", schedule.Day7), DB.NewDBParameter("@day1time", schedule.Day1Time),
                        DB.NewDBParameter("@day2time", schedule.Day2Time), DB.NewDBParameter("@day3time", schedule.Day3Time), DB.NewDBParameter("@day4time", schedule.Day4Time),
                        DB.NewDBParameter("@day5time", schedule.Day5Time), DB.NewDBParameter("@day6time", schedule.Day6Time), DB.NewDBParameter("@day7time", schedule.Day7Time));
                }
                DB.ExecuteNonQuery("UPDATE tsysASServers SET activescanning = 1 WHERE Servername=@Servername", DB.NewDBParameter("@Servername", sServerName));

            }
            else
            {
                try
                {
                    // Workgroup setup uses the DomainName column as the workgroup name.
                    DB.ExecuteDataset("INSERT INTO tsysASWorkgroups(Servername, Workgroup) VALUES(@q1,@q2)", DB.NewDBParameter("@q1", sServerName), DB.NewDBParameter("@q2", sNetbiosDomainName));
                    DB.ExecuteNonQuery("UPDATE tsysASServers SET workgroupscanning=1 WHERE Servername=@Servername", DB.NewDBParameter("@Servername", sServerName));
                }
                catch (Exception)
                {
                }
                
                // workgroupscanning is set here even when the insert inside the try failed.
                DB.ExecuteNonQuery("UPDATE tsysASServers SET workgroupscanning=1 WHERE Servername=@Servername", DB.NewDBParameter("@Servername", sServerName));
                UpdateController.Update(UpdateItem.AsWorkgroups);
            }


            //SSH credentials
            if (context.Request["selectedCredential" + 3] == "on")
            {
                // The SSH credential (checkbox 3) is saved only when both a user name and an
                // encoded password are present. An empty entry saves nothing, unlike the Windows
                // fallback above.
                string sshUsername = context.Request["SSHUsername"];
                string sshPassword = "";

               if ((context.Request["SSHPass"] ?? "") != "")
                {
                    sshPassword = encryption.EncodePassword(context.Request["SSHPass"]);
                }

               if (!string.IsNullOrEmpty(sshUsername) && !string.IsNullOrEmpty(sshPassword))
               {

                   try
                   {
                       credentialController.UpdateGlobalCredential(sshUsername, sshPassword, CredentialType.SSH, encryptionKey);
                   }
                   catch (Exception)
                   {
                   }
                   
               }
            }

            //SNMP credentials
            if (context.Request["selectedCredential" + 2] == "on")
            {
                // The SNMP community (checkbox 2) is encoded like a password and stored with an
                // empty user name. An empty community saves nothing.
                string password1 = (context.Request["SNMPcom"] ?? "") != "" ? encryption.EncodePassword(context.Request["SNMPcom"]) : "";
                try
                {
                    if (!string.IsNullOrEmpty(password1))
                    {
                        credentialController.UpdateGlobalCredential(string.Empty, password1, CredentialType.SNMP, encryptionKey);
                    }
                }
                catch (Exception)
                {
                }
                
            }

            //VMWare credentials
            if (context.Request["selectedCredential"+4] == "on")
            {
                // Checkbox 4, saved only when both the user name and the encoded password are
                // non-empty; any exception while saving is swallowed.
                string vmwareUsername = context.Request["VMwareUsername"];
                string vmwarePassword = "";

                if ((context.Request["VMwarePass"] ?? "") != "")
                {
                    vmwarePassword = encryption.EncodePassword(context.Request["VMwarePass"]);
                }

                if (!string.IsNullOrEmpty(vmwareUsername) && !string.IsNullOrEmpty(vmwarePassword))
                {

                    try
                    {
                        credentialController.UpdateGlobalCredential(vmwareUsername, vmwarePassword, CredentialType.VMware, encryptionKey);
                    }
                    catch (Exception)
                    {
                    }
                    
                }

            }

            if (context.Request["selectedCredential" + 7] == "on")
            {
                // Checkbox 7 follows the same rule as checkbox 4. The variable names are reused,
                // but this block has its own scope.
                string vmwareUsername = context.Request["VCenterUsername"] ?? "";
                string vmwarePassword = !string.IsNullOrEmpty(context.Request["VCenterPass"]) ? encryption.EncodePassword(context.Request["VCenterPass"]) : "";

                if (!string.IsNullOrEmpty(vmwareUsername) && !string.IsNullOrEmpty(vmwarePassword))
                {
                    try
                    {
                        credentialController.UpdateGlobalCredential(vmwareUsername, vmwarePassword, CredentialType.VCenter, encryptionKey);
                    }
                    catch (Exception)
                    {
                    }
                   
                }
            }

            if (context.Request["selectedCredential" + 8] == "on")
            {
                // Checkbox 8 follows the same both-fields rule.
                string citrixUsername = context.Request["CitrixUsername"] ?? "";
                string citrixPassword = !string.IsNullOrEmpty(context.Request["CitrixPass"]) ? encryption.EncodePassword(context.Request["CitrixPass"]) : "";

                if (!string.IsNullOrEmpty(citrixUsername) && !string.IsNullOrEmpty(citrixPassword))
                {
                    try
                    {
                        credentialController.UpdateGlobalCredential(citrixUsername, citrixPassword, CredentialType.Citrix, encryptionKey);
                    }
                    catch (Exception)
                    {
                    }
                    
                }
            }

            if (context.Request["selectedCredential" + 10] == "on")
            {
                string awsAccessKey = context.Request["AwsUsername"] ?? "";
                string awsSecretKey = !string.IsNullOrEmpty(context.Request["AwsPass"]) ? encryption.EncodePassword(context.Request["AwsPass"]) : "";
                // A missing region gives -1, which the check below rejects. The parse sits outside
                // the try, so a non-numeric value throws out of Load.
                int regionId = string.IsNullOrEmpty(context.Request["firstrunAwsRegion"]) ? -1 : int.Parse(context.Request["firstrunAwsRegion"]);

                if (!string.IsNullOrEmpty(awsAccessKey) && !string.IsNullOrEmpty(awsSecretKey) && regionId > -1)
                {
                    try
                    {
                        credentialController.UpdateGlobalCredential(awsAccessKey, awsSecretKey, CredentialType.AWS, encryptionKey);

                        // A scanning region is added only when the chosen id is among the regions
                        // known for this server. Mapping and update happen only for a positive new
                        // id, but the credential above is already stored by then.
                        if (AwsConfigController.GetAllRegions(sServerName, -1).Any(x => x.RegionId == regionId))
                        {
                            int newId = AwsConfigController.AddScanningRegion(new AwsScanningRegion() { RegionId = regionId, Description = "", Enabled = true, ScanNow = true, Schedule = General.CreateDefaultScanSchedule(), Servername = sServerName });

                            if (newId > 0)
                            {
                                UpdateController.Update(UpdateItem.AwsScanningRegions);
                                CredentialMappingsController.UpdateMapping(CredentialMappingType.Aws, newId.ToString());
                            }
                        }
                    }
                    catch (Exception)
                    {
                        //ignored
                    }
                }
            }

            if (context.Request["selectedCredential" + 11] == "on")
            {
                string azureAppId = context.Request["AzureAppId"] ?? "";
                string azureAppSecret = !string.IsNullOrEmpty(context.Request["AzureAppSecret"]) ? encryption.EncodePassword(context.Request["AzureAppSecret"]) : "";
                string azureDirId = context.Request["AzureDirectoryId"] ?? "";
                string azureSubId = context.Request["AzureSubId"] ?? "";

                // Checkbox 11 needs all four fields non-blank. This block has no try, so an
                // exception from the controllers propagates out of Load.
                if (!string.IsNullOrWhiteSpace(azureAppId) && !string.IsNullOrWhiteSpace(azureAppSecret) && !string.IsNullOrWhiteSpace(azureDirId) && !string.IsNullOrWhiteSpace(azureSubId))
                {
                    int newId;
                    // The directory id is stored as the user name, the encoded secret as the
                    // password, and the application id as the last argument.
                    credentialController.UpdateGlobalCredential(azureDirId, azureAppSecret, CredentialType.Azure, encryptionKey, null, azureAppId);

                    // The scan target is named by the subscription id and uses the default
                    // schedule with ScanNow set.
                    var scanTarget = new AzureScanningTarget()
                    {
                        Name = azureSubId,
                        Description = "",
                        Enabled = true,
                        ScanNow = true,
                        Schedule = General.CreateDefaultScanSchedule(),
                        Servername = sServerName
                    };

                    newId = new AzureConfigController().AddScanningTarget(scanTarget);

                    if (newId > 0)
                    {
                        UpdateController.Update(UpdateItem.AzureScanningTargets);
                        CredentialMappingsController.UpdateMapping(CredentialMappingType.Azure, newId.ToString());
                    }
                }
            }

            if (context.Request["selectedCredential" + 13] == "on")
            {
                string intuneUser = context.Request["IntuneUsername"] ?? "";
                string intunePass = !string.IsNullOrEmpty(context.Request["IntunePassword"]) ? encryption.EncodePassword(context.Request["IntunePassword"]) : "";
                string intuneId = context.Request["IntuneAppId"] ?? "";

                if (!string.IsNullOrWhiteSpace(intuneUser) && !string.IsNullOrWhiteSpace(intunePass) && !string.IsNullOrWhiteSpace(intuneId))
                {
                    // Unlike the global credentials above, this creates a separate credential
                    // named "Intune" that carries the application id. Its id is then attached to
                    // the new target at position 1.
                    var credentialId = credentialController.AddCredential("Intune", intuneUser, intunePass, false, CredentialType.Intune, false, encryptionKey, intuneId);

                    var scanTarget = new IntuneScanningTarget()
                    {
                        Description = "",
                        Enabled = true,
                        ScanNow = true,
                        Schedule = General.CreateDefaultScanSchedule(),
                        Servername = sServerName
                    };

                    var intuneController = new IntuneConfigController();
                    var newId = intuneController.AddScanningTarget(scanTarget);

                    if (newId > 0)
                    {
                        intuneController.AddCredentialToScanningTarget(newId, credentialId, 1);
                        UpdateController.Update(UpdateItem.IntuneScanningTargets);
                        CredentialMappingsController.UpdateMapping(CredentialMappingType.Intune, newId.ToString());
                    }
                }
            }

            if (context.Request["selectedCredential" + 12] == "on")
            {
                string office365User = context.Request["Office365Username"] ?? "";
                string office365Pass = !string.IsNullOrEmpty(context.Request["Office365Pass"]) ? encryption.EncodePassword(context.Request["Office365Pass"]) : "";

                if (!string.IsNullOrEmpty(office365User) && !string.IsNullOrEmpty(office365Pass))
                {
                    // A named credential is created first. It is attached only when both the
                    // credential id and the target id are positive, while the update and mapping
                    // depend on the target id alone.
                    var credentialId = credentialController.AddCredential("Office 365", office365User, office365Pass, false, CredentialType.Office365, false, encryptionKey);

                    var newId = Office365ScanningTargetController.AddScanningTarget(new Office365ScanningTarget()
                    {
                        Description = "",
                        Enabled = true,
                        ScanNow = true,
                        Schedule = General.CreateDefaultScanSchedule(),
                        Servername = sServerName
                    });

                    if (credentialId > 0 && newId > 0)
                    {
                        Office365ScanningTargetController.AddCredential(newId, credentialId, 1);
                    }

                    if (newId > 0)
                    {
                        UpdateController.Update(UpdateItem.Office365ScanningTargets);
                        CredentialMappingsController.UpdateMapping(CredentialMappingType.Office365, newId.ToString());
                    }
                }
            }

            bool enableWarrantyTracking = true;
            // An optional licence key from the "license" field. A failure is only logged to file,
            // so the rest of the save still completes.
            string desiredLicense = context.Request["license"];
            if (!string.IsNullOrWhiteSpace(desiredLicense))
            {
                try
                {
                    var lc = new LicenseController(new LS.DAL.ConfigRepository());
                    var newLicense = lc.CreateLicenseWithKey(desiredLicense);
                    lc.AddLicense(newLicense);
                }
                catch (Exception ex)
                {
                    ErrorLogging.LogToFile(ex);
                }
            }

            DB.ExecuteDataset("UPDATE TsysConfig SET updatecheck = 1");
            // enableWarrantyScanning is written as true, and IPscannow is set again whether or not
            // interface ranges were chosen.
            DB.ExecuteDataset("UPDATE tsysASServers SET IPscannow = 1, enableWarrantyScanning = @enableWarrantyTracking WHERE Servername = @servername", DB.NewDBParameter("@servername", sServerName), DB.NewDBParameter("@enableWarrantyTracking", enableWarrantyTracking));

            WebUser wu =  User.Current();

            // The current web user goes into the session and into the cached user dictionary under
            // the session id. The lock on that shared dictionary serializes writers across
            // requests.
            context.Session["Webuser"] = wu;
            var webUsers = (Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers);
            lock (webUsers) webUsers[context.Session.SessionID] = wu;

            // Once this is 0, later GETs skip the analytics branch above.
            DB.ExecuteDataset("UPDATE TsysConfig SET Firstrun = 0");
            User.Current().SessionObjects["updatecheck"] = "";
            // In SQL Server, subtracting an integer from a datetime subtracts days, so the last
            // update check is set ten days in the past.
            DB.ExecuteDataset("UPDATE tsysconfig SET LastUpdateCheck = getdate()-10");

            // The final update covers the config, credentials and server rows written during the
            // save.
            UpdateController.Update(UpdateItem.TsysConfig, UpdateItem.Credentials, UpdateItem.AsServers);
        }

        public static List<InitialNetworkInterface> GetInitialNetworkInterfaces()
        {
            // Each column is turned into a string with ToString, so DBNull values become empty
            // strings. The column names must match the ones Load reads from the same table.
            return GetInterfaces().Rows.Cast<DataRow>().Select(r => new InitialNetworkInterface
            {
                InterfaceId = r["InterfaceID"].ToString(),
                Name = r["Name"].ToString(),
                IpStart = r["IpStart"].ToString(),
                IpEnd = r["IpEnd"].ToString()
            }).ToList();
        }

        /// <summary>
        /// The first-run built-in credential page shows the scanning server's name, read as in
        /// FirstrunCredentials.
        /// </summary>
        public static void GetFirstRunBuiltInCredentialNecessaryData(ref string serverName)
        {
            // Takes the first server row, like the other readers here; an empty table makes
            // Rows[0] throw.
            serverName = DB.ExecuteDataset("SELECT TOP 1 Servername FROM tsysASServers").Rows[0]["Servername"].ToString();
        }

        public static DataTable GetInterfaces()
        {
            // The single source of interface rows for both the save path in Load and
            // GetInitialNetworkInterfaces.
            return DB.ExecuteDataset("SELECT * FROM tsysInitialNetworkInterfaces");
        }

        public static void FirstrunCredentials(ref List<FirstrunCredential> credentials, ref bool is64Bit,
            ref string serverName)
        {
            // Reads the same first server row as Load and returns is64Bit and the server name
            // through the ref parameters.
            DataTable dtASServers = DB.ExecuteDataset("SELECT TOP 1 * FROM tsysASServers");

            string sNetbiosDomainName = dtASServers.Rows[0]["DomainName"].ToString();
            bool IsDomain = (bool)dtASServers.Rows[0]["IsDomain"];
            string ralvorixUser = (dtASServers.Rows[0]["Currentuser"].ToString());
            is64Bit = (bool)dtASServers.Rows[0]["is64bit"];
            serverName = dtASServers.Rows[0]["Servername"].ToString();

            // Each card's number matches the selectedCredential number that Load pairs with the
            // same credential type, and each field key (for example WinUsername) is a form name
            // Load reads, so renaming one side breaks the save. The Windows default user is
            // NETBIOS\Administrator on a domain; otherwise it is the server row's Currentuser, or
            // ".\Administrator" when that is empty.
            credentials = new List<FirstrunCredential>
            {
                new FirstrunCredential(1, CredentialType.Windows, "Windows computers", new List<FirstrunCredentialTitle> { new FirstrunCredentialTitle("Windows", "WINDOWS-SCANNING-ICON-48x48-NOCIRCLE.png") },
                                        new List<FirstrunCredentialField> { 
                                        new FirstrunCredentialField("Username", "WinUsername","Username", false, IsDomain? sNetbiosDomainName + "\\Administrator" : String.IsNullOrEmpty(ralvorixUser)? @".\Administrator" : ralvorixUser," windowslogin usernamecheck medium"),
                                        new FirstrunCredentialField("Password", "WinPass","Password",true,""," medium")
                                        },""),
                new FirstrunCredential(3, CredentialType.SSH, "Linux & Mac computers", new List<FirstrunCredentialTitle> { new FirstrunCredentialTitle("Mac", "LINUX-MAC-SCANNING-ICON-48x48-NOCIRCLE.png"), new FirstrunCredentialTitle("Linux", "LINUX-MAC-SCANNING-ICON-48x48-NOCIRCLE.png") }, 
                                        new List<FirstrunCredentialField> { 
                                        new FirstrunCredentialField("SSH Username", "SSHUsername","SSH Username",false,"root"," medium"),
                                        new FirstrunCredentialField("Password", "SSHPass","Password",true,""," medium")
                                        },""),
                new FirstrunCredential(2, CredentialType.SNMP, "network devices", new List<FirstrunCredentialTitle> { new FirstrunCredentialTitle("Network devices ", "NETWORK-DEVICES-SCANNING-ICON-48x48-NOCIRCLE.png") },
                                        new List<FirstrunCredentialField> { 
                                        new FirstrunCredentialField("SNMP Community", "SNMPcom","",false,"public"," required medium")
                                        },"This includes switches, printers ..."),
                new FirstrunCredential(7, CredentialType.VCenter, "VMware vCenter servers", new List<FirstrunCredentialTitle> { new FirstrunCredentialTitle("VMware vCenter", "VCENTER-SCANNING-ICON-48x48-NOCIRCLE.png") },
                                        new List<FirstrunCredentialField> { 
                                        new FirstrunCredentialField("Username", "VCenterUsername","Username",false,"administrator@vsphere.local"," medium"),
                                        new FirstrunCredentialField("Password", "VCenterPass","Password",true,""," medium")
                                        },""),
                new FirstrunCredential(4, CredentialType.VMware, "VMware ESXi servers", new List<FirstrunCredentialTitle> { new FirstrunCredentialTitle("VMware ESXi", "VMWARE-SCANNING-ICON-48x48-NOCIRCLE.png") },
                                        new List<FirstrunCredentialField> { 
                                        new FirstrunCredentialField("Username", "VMwareUsername","Username",false,"root"," medium"),
                                        new FirstrunCredentialField("Password", "VMwarePass","Password",true,""," medium")
                                        },""),
                new FirstrunCredential(8, CredentialType.Citrix, "Citrix XenServers", new List<FirstrunCredentialTitle> { new FirstrunCredentialTitle("XenServer", "CITRIX-SCANNING-ICON-48x48-NOCIRCLE.png") },
                                        new List<FirstrunCredentialField> { 
                                        new FirstrunCredentialField("Username", "CitrixUsername","User",false,"root"," medium"),
                                        new FirstrunCredentialField("Password", "CitrixPass","Password",true,""," medium")
                                        },""),
                new FirstrunCredential(10, CredentialType.AWS, "AWS", new List<FirstrunCredentialTitle> { new FirstrunCredentialTitle("Amazon", "AWS-SCANNING-ICON-48x48-NOCIRCLE.png") },
                                        new List<FirstrunCredentialField> { 
                                        new FirstrunCredentialField("Access Key", "AwsUsername","Access Key",false,""," medium"),
                                        new FirstrunCredentialField("Secret Key", "AwsPass", "Secret Key",true,""," medium")
                                        },""),
                new FirstrunCredential(11, CredentialType.Azure, "Azure", new List<FirstrunCredentialTitle> { new FirstrunCredentialTitle("Azure", "AZURE-SCANNING-ICON-48x48-NOCIRCLE.png") },
                                        new List<FirstrunCredentialField> { 
                                        new FirstrunCredentialField("Subscription ID", "AzureSubId","Subscription ID",false,""," medium"),
                                        new FirstrunCredentialField("Directory ID", "AzureDirectoryId", "Directory ID",false,""," medium"),
                                        new FirstrunCredentialField("Application ID", "AzureAppId", "Application ID",false,""," medium"),
                                        new FirstrunCredentialField("Application Password", "AzureAppSecret", "Application Password",true,""," medium")
                                        },""),
                new FirstrunCredential(13, CredentialType.Intune, "Intune devices", new List<FirstrunCredentialTitle> { new FirstrunCredentialTitle("Intune", "INTUNE-ICON-48x48-NOCIRCLE.png") },
                                        new List<FirstrunCredentialField> { 
                                        new FirstrunCredentialField("Username", "IntuneUsername","Username",false,""," medium"),
                                        new FirstrunCredentialField("Password", "IntunePassword", "Password",true,""," medium"),
                                        new FirstrunCredentialField("Application ID", "IntuneAppId", "Application ID",false,""," medium")
                                        },""),
                new FirstrunCredential(12, CredentialType.Office365, "Office 365", new List<FirstrunCredentialTitle> { new FirstrunCredentialTitle("Office 365", "OFFICE365-ICON-48x48-NOCIRCLE.png") },
                                        new List<FirstrunCredentialField> { 
                                        new FirstrunCredentialField("Username", "Office365Username","Username",false,""," medium"),
                                        new FirstrunCredentialField("Password", "Office365Pass","Password",true,""," medium")
                                        },"")
            };
        }

        public static long ToNumeric(IPAddress ipaddress)
        {
            // Only the first four bytes are read, so an IPv4 address is expected. A null address
            // throws NullReferenceException, which the callers' catch absorbs.
            var ip = ipaddress.GetAddressBytes();
            long iNumeric = 0;
            for (int i = 0; i < 4; i++)
            {
                iNumeric *= 1000;
                iNumeric += ip[i];
            }
            return iNumeric;
        }
    }
}
