/*
 * Builds the responses for a scanning-server settings page. It lists every scanning target
 * assigned to one scanning server, with a scan-now control and last-scan status for each. It also
 * adds, edits, loads and deletes preferred domain controllers, reassigns scanning exclusions to
 * servers, and adds AWS scanning regions. Each action reads its inputs from the current
 * HttpContext request, runs parameterised values through the DB helper, and reports through a
 * JsReturnObject whose AddedRows, Error and Emsg carry the result. ScanMethodsStatus,
 * AddOrEditPrefDomainController and ChangeExclusionServers write that object's JSON to the page
 * response, AddAwsRegion returns it, and the load and delete actions write nothing.
 */
using System;
using System.Data;
using System.Web.UI;
using LS.WS.Exclude;
using Newtonsoft.Json;
using System.Collections.Generic;
using LS.Controllers;
using LS.Controllers.Azure;
using LS.Controllers.Intune;
using LS.Enums;
using LS.Models;
using System.Web;
using LS.Controllers.Aws;
using LS.Exceptions;
using LS.Models.AWS;
using LS.Models.Office365;
using LS.Controllers.Office365;
using System.Linq;
using LS.Models.Azure;
using LS.Models.Intune;

namespace LS.CF
{
    public static partial class ScanningServerActions
    {
        #region ScanMethodsStatus
        /// <summary>
        /// Gathers every scanning target of the server named in the 'server' request value from
        /// eleven sources: seven tables and four cloud controllers. Each target becomes a row of
        /// six strings: type code, identifier or label, scan-now HTML, last-scan HTML, encoded
        /// error text, and a value that in every section equals the type code minus one. Sections
        /// run in a fixed order, so rows come out grouped by source.
        /// </summary>
        internal static void ScanMethodsStatus()
        {
            // The handler is cast to Page so the JSON can be written to its Response at the end,
            // which means this action has to be reached through a Page handler.
            var currentPage = (Page)HttpContext.Current.Handler;
            JsReturnObject returnobj = new JsReturnObject();
            // This one value filters every SQL query and is passed to each cloud controller. In
            // the cloud sections it is also reused in the scan-now link in place of a value from
            // the target.
            string servername = HttpContext.Current.Request["server"];

            try
            {
                // Domain targets use type code 1 and last-cell value 0.
                var dtActiveDir = DB.ExecuteDataset("Select Servername, Domainname, Netbiosname, Scannow, LastScanned, Enabled, ErrorText FROM tsysASDomains WHERE Servername = @servername", DB.NewDBParameter("@servername", servername));
                foreach (DataRow row in dtActiveDir.Rows)
                {
                    string lastscanned = "";
                    // A NULL LastScanned leaves the time cell empty. Otherwise the date is
                    // formatted with the current user's DateFormat and followed by a 24-hour HH:mm
                    // time, so a scan at 2:05 PM ends with ' 14:05'.
                    if (row["LastScanned"] != DBNull.Value)
                    {
                        var dt = (DateTime)row["LastScanned"];
                        lastscanned = dt.ToString(User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm");
                    }
                    var scannowmsg = "";
                    // A disabled target still gets the scan-now link, but with a disabled
                    // attribute added to its anchor tag.
                    if (!Utils.FixDbNull<bool>(row["Enabled"]))
                    {
                        scannowmsg = "disabled=disabled";
                    }
                    // The type value in the link matches the first cell of this section's rows.
                    // UniqueInfo carries the URL-encoded domain name and Servername the server,
                    // both encoded so special characters survive the query string.
                    var scannow = @"<a class='btn scannow scanbtn' " + scannowmsg + " href='ScanningServerActions.aspx?action=scantargetnow&amp;type=1&amp;UniqueInfo=" + HttpUtility.UrlEncode(row["domainname"].ToString()) + "&amp;Servername=" + HttpUtility.UrlEncode(row["servername"].ToString()) + "'><img src = '../../images/scannow.png' width='10' height='10' />Scan now</a>";
                    // A target already queued shows 'In scanning queue' instead of the link,
                    // whatever its Enabled state.
                    if (Utils.FixDbNull<bool>(row["ScanNow"]))
                    {
                        scannow = "<span class='lastScan'>In scanning queue</span>";
                    }
                    var lastscan = "<span class='lastScan'>" + lastscanned + "</span>";
                    // Any non-empty ErrorText turns the last-scan time red, and the encoded error
                    // text itself goes into the fifth cell.
                    if (row["ErrorText"].ToString() != "")
                    {
                        lastscan = "<span class='lastScan' style='color:red;'>" + lastscanned + "</span>";
                    }
                    // The label cell holds the HTML-encoded domain name and NetBIOS name joined by
                    // a '|||' separator.
                    returnobj.AddedRows.Add(new string[] { "1", HttpUtility.HtmlEncode(row["Domainname"].ToString()) + "|||" + HttpUtility.HtmlEncode(row["Netbiosname"].ToString()), scannow, lastscan, HttpUtility.HtmlEncode(row["ErrorText"].ToString()), "0" });
                }

                // Workgroup targets use type code 2 and last-cell value 1, with the workgroup name
                // as UniqueInfo.
                DataTable dtWorkgroup = DB.ExecuteDataset("SELECT Workgroup,Servername,ScanNow,LastScanned, Enabled, ErrorText from TsysASWorkgroups WHERE Servername = @servername", DB.NewDBParameter("@servername", servername));
                foreach (DataRow row in dtWorkgroup.Rows)
                {
                    string lastscanned = "";
                    if (row["LastScanned"] != DBNull.Value)
                    {
                        var dt = (DateTime)row["LastScanned"];
                        lastscanned = dt.ToString(User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm");
                    }
                    var scannowmsg = "";
                    if (!Utils.FixDbNull<bool>(row["Enabled"]))
                    {
                        scannowmsg = "disabled=disabled";
                    }
                    string scannow = "<a class='btn scannow scanbtn' " + scannowmsg + " href='ScanningServerActions.aspx?action=scantargetnow&amp;type=2&amp;UniqueInfo=" + HttpUtility.UrlEncode(row["Workgroup"].ToString()) + "&amp;Servername=" + HttpUtility.UrlEncode(row["Servername"].ToString()) + "'><img src = '" + General.PathPrefix() + "images/scannow.png' width='10' height='10' />Scan now</a>";
                    if (Utils.FixDbNull<bool>(row["ScanNow"]))
                    {
                        scannow = "<span class='lastScan'>In scanning queue</span>";
                    }
                    string lastscan = "<span class='lastScan'>" + lastscanned + "</span>";
                    if (row["ErrorText"].ToString() != "")
                    {
                        lastscan = "<span class='lastScan' style='color:red;'>" + lastscanned + "</span>";
                    }
                    returnobj.AddedRows.Add(new string[] { "2", HttpUtility.HtmlEncode(row["workgroup"].ToString()), scannow, lastscan, HttpUtility.HtmlEncode(row["ErrorText"].ToString()), "1" });
                }

                // IP ranges read their time from LastIPscan and select no ErrorText column. Their
                // error cell is therefore always empty and their time is never shown red.
                DataTable dtIPScans = DB.ExecuteDataset("SELECT Ipstart, Ipend, ScanNow, LastIPscan, Servername, Enabled, IprangeID FROM tsysIPScanRanges WHERE Servername = @servername", DB.NewDBParameter("@servername", servername));
                foreach (DataRow row in dtIPScans.Rows)
                {
                    string lastscanned = "";
                    if (row["LastIPscan"] != DBNull.Value)
                    {
                        var dt = (DateTime)row["LastIPscan"];
                        lastscanned = dt.ToString(User.Current().DateFormat) + " " + ((DateTime)row["LastIPscan"]).ToString("HH:mm");
                    }
                    var scannowmsg = "";
                    if (!Utils.FixDbNull<bool>(row["Enabled"]))
                    {
                        scannowmsg = "disabled=disabled";
                    }
                    // UniqueInfo here is the numeric IprangeID cast directly to int, so the column
                    // must hold an int value for the cast to succeed.
                    string scannow = "<a class='btn scannow scanbtn' " + scannowmsg + " href='ScanningServerActions.aspx?action=scantargetnow&amp;type=3&amp;UniqueInfo=" + (((int)row["IprangeID"])) + "&amp;Servername=" + HttpUtility.UrlEncode(row["Servername"].ToString()) + "'><img src = '" + General.PathPrefix() + "images/scannow.png' width='10' height='10' />Scan now</a>";
                    if (Utils.FixDbNull<bool>(row["ScanNow"]))
                    {
                        scannow = "<span class='lastScan'>In scanning queue</span>";
                    }
                    returnobj.AddedRows.Add(new string[] { "3", row["Ipstart"] + "-" + row["Ipend"], scannow, "<span class='lastScan'>" + lastscanned + "</span>", "", "2" });
                }

                // Asset group scans derive both their type code and last-cell value from the
                // stored Type column.
                DataTable dtScanGroups = DB.ExecuteDataset("SELECT Servername, Type, AssetGroupScanID, ScanNow, LastAssetTypescan, Enabled, Servername FROM tsysAssetGroupScan WHERE Servername = @servername", DB.NewDBParameter("@servername", servername));
                foreach (DataRow row in dtScanGroups.Rows)
                {

                    string lastscanned = "";
                    if (row["LastAssetTypescan"] != DBNull.Value)
                    {
                        var dt = (DateTime)row["LastAssetTypescan"];
                        lastscanned = dt.ToString(User.Current().DateFormat) + " " + ((DateTime)row["LastAssetTypescan"]).ToString("HH:mm");
                    }

                    // The type code is Type shifted by three, so Type 1 gives code 4 and last cell
                    // 3. A NULL Type turns into an empty string, int.Parse throws, and the
                    // remaining sections are skipped through the catch block.
                    var type = 3 + int.Parse(row["Type"].ToString());

                    var scannowmsg = "";
                    if (!Utils.FixDbNull<bool>(row["Enabled"]))
                    {
                        scannowmsg = "disabled=disabled";
                    }
                    string scannow = "<a class='btn scannow scanbtn' " + scannowmsg + " href='ScanningServerActions.aspx?action=scantargetnow&amp;type=" + type + "&amp;UniqueInfo=" + HttpUtility.UrlEncode(row["AssetGroupScanID"].ToString()) + "&amp;Servername=" + HttpUtility.UrlEncode(row["Servername"].ToString()) + "'><img src = '" + General.PathPrefix() + "images/scannow.png' width='10' height='10' />Scan now</a>";
                    if (Utils.FixDbNull<bool>(row["ScanNow"]))
                    {
                        scannow = "<span class='lastScan'>In scanning queue</span>";
                    }
                    returnobj.AddedRows.Add(new string[] { type.ToString(), row["assetGroupScanID"].ToString(), scannow, "<span class='lastScan'>" + lastscanned + "</span>", "", (2 + int.Parse(row["Type"].ToString())).ToString() });
                }

                // ADSI schedule rows derive their code from ScanType and carry ErrorText like the
                // domain and workgroup sections.
                DataTable dtASChedule = DB.ExecuteDataset("SELECT ScheduleID, Scantype, Enabled, LastScanned, ScanNow, Servername, ErrorText FROM tsysAdsischedule WHERE Servername = @servername", DB.NewDBParameter("@servername", servername));
                foreach (DataRow row in dtASChedule.Rows)
                {
                    string lastscanned = "";
                    if (row["LastScanned"] != DBNull.Value)
                    {
                        var dt = (DateTime)row["LastScanned"];
                        lastscanned = dt.ToString(User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm");
                    }
                    // Codes start after six, so ScanType 2 gives 8 in the link and first cell and
                    // 7 in the last cell.
                    var type = 6 + int.Parse(row["ScanType"].ToString());
                    var scannowmsg = "";
                    if (!Utils.FixDbNull<bool>(row["Enabled"]))
                    {
                        scannowmsg = "disabled=disabled";
                    }
                    string scannow = "<a class='btn scannow scanbtn' " + scannowmsg + " href='ScanningServerActions.aspx?action=scantargetnow&amp;type=" + type + "&amp;UniqueInfo=" + HttpUtility.UrlEncode(row["ScheduleID"].ToString()) + "&amp;Servername=" + HttpUtility.UrlEncode(row["Servername"].ToString()) + "'><img src = '" + General.PathPrefix() + "images/scannow.png' width='10' height='10' />Scan now</a>";
                    if (Utils.FixDbNull<bool>(row["ScanNow"]))
                    {
                        scannow = "<span class='lastScan'>In scanning queue</span>";
                    }
                    var lastscan = "<span class='lastScan'>" + lastscanned + "</span>";
                    if (row["ErrorText"].ToString() != "")
                    {
                        lastscan = "<span class='lastScan' style='color:red;'>" + lastscanned + "</span>";
                    }
                    returnobj.AddedRows.Add(new string[] { type.ToString(), row["ScheduleID"].ToString(), scannow, lastscan, HttpUtility.HtmlEncode(row["ErrorText"].ToString()), (5 + int.Parse(row["ScanType"].ToString())).ToString() });
                }

                // User account schedules have one fixed code, 9, with last-cell value 8.
                DataTable dtUserAccountSchedule = DB.ExecuteDataset("SELECT ScheduleID, Enabled, LastScanned, ScanNow, Servername, ErrorText FROM tsysUserSchedule WHERE Servername = @servername", DB.NewDBParameter("@servername", servername));
                foreach (DataRow row in dtUserAccountSchedule.Rows)
                {
                    string lastscanned = "";
                    if (row["LastScanned"] != DBNull.Value)
                    {
                        var dt = (DateTime)row["LastScanned"];
                        lastscanned = dt.ToString(User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm");
                    }
                    var scannowmsg = "";
                    if (!Utils.FixDbNull<bool>(row["Enabled"]))
                    {
                        scannowmsg = "disabled=disabled";
                    }
                    string scannow = "<a class='btn scannow scanbtn' " + scannowmsg + " href='ScanningServerActions.aspx?action=scantargetnow&amp;type=9&amp;UniqueInfo=" + HttpUtility.UrlEncode(row["ScheduleID"].ToString()) + "&amp;Servername=" + HttpUtility.UrlEncode(row["Servername"].ToString()) + "'><img src = '" + General.PathPrefix() + "images/scannow.png' width='10' height='10' />Scan now</a>";
                    if (Utils.FixDbNull<bool>(row["ScanNow"]))
                    {
                        scannow = "<span class='lastScan'>In scanning queue</span>";
                    }
                    var lastscan = "<span class='lastScan'>" + lastscanned + "</span>";
                    if (row["ErrorText"].ToString() != "")
                    {
                        lastscan = "<span class='lastScan' style='color:red;'>" + lastscanned + "</span>";
                    }
                    returnobj.AddedRows.Add(new string[] { "9", row["ScheduleID"].ToString(), scannow, lastscan, HttpUtility.HtmlEncode(row["ErrorText"].ToString()), "8" });
                }

                // Logon schedules select no ErrorText, so their error cell is empty and their time
                // is never highlighted.
                DataTable dtLogonSchedule = DB.ExecuteDataset("SELECT ScheduleID, Scantype, Enabled, LastScanned, ScanNow, Servername FROM tsyslogschedule WHERE Servername = @servername", DB.NewDBParameter("@servername", servername));
                foreach (DataRow row in dtLogonSchedule.Rows)
                {
                    string lastscanned = "";
                    if (row["LastScanned"] != DBNull.Value)
                    {
                        var dt = (DateTime)row["LastScanned"];
                        lastscanned = dt.ToString(User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm");
                    }
                    // Codes start after nine, so Scantype 1 gives 10 in the link and first cell
                    // and 9 in the last cell.
                    var type = 9 + int.Parse(row["Scantype"].ToString());
                    var scannowmsg = "";
                    if (!Utils.FixDbNull<bool>(row["Enabled"]))
                    {
                        scannowmsg = "disabled=disabled";
                    }
                    string scannow = "<a class='btn scannow scanbtn' " + scannowmsg + " href='ScanningServerActions.aspx?action=scantargetnow&amp;type=" + type + "&amp;UniqueInfo=" + HttpUtility.UrlEncode(row["ScheduleID"].ToString()) + "&amp;Servername=" + HttpUtility.UrlEncode(row["Servername"].ToString()) + "'><img src = '" + General.PathPrefix() + "images/scannow.png' width='10' height='10' />Scan now</a>";
                    if (Utils.FixDbNull<bool>(row["ScanNow"]))
                    {
                        scannow = "<span class='lastScan'>In scanning queue</span>";
                    }
                    returnobj.AddedRows.Add(new string[] { type.ToString(), row["ScheduleID"].ToString(), scannow, "<span class='lastScan'>" + lastscanned + "</span>", "", (8 + int.Parse(row["Scantype"].ToString())).ToString()});
                }
                
                // add scanning targets for AWS
                foreach (var awsScanningRegion in LS.Controllers.Aws.AwsConfigController.GetAllScanningRegions(servername))
                {
                    // Cloud targets come from typed controller objects, so Enabled, ScanNow and
                    // Lastscanned need no DBNull handling.
                    var lastscanned = "";
                    // Times on or before a fixed cutoff date are treated as never scanned and left
                    // blank, which also blanks a default DateTime.
                    if (awsScanningRegion.Lastscanned > new DateTime(2018, 9, 1))
                    {
                        lastscanned = awsScanningRegion.Lastscanned.ToString(User.Current().DateFormat) + " " + awsScanningRegion.Lastscanned.ToString("HH:mm");
                    }

                    var scannowmsg = awsScanningRegion.Enabled ? "" : "disabled='disabled'";
                    // The link uses the request's servername rather than a value from the region,
                    // and the integer ScanningRegionId is placed in the query without URL
                    // encoding.
                    var scannow = "<a class='btn scannow scanbtn' " + scannowmsg + " href='ScanningServerActions.aspx?action=scantargetnow&amp;type=12&amp;UniqueInfo=" + awsScanningRegion.ScanningRegionId + "&amp;Servername=" + HttpUtility.UrlEncode(servername) + "'><img src = '" + General.PathPrefix() + "images/scannow.png' width='10' height='10' />Scan now</a>";
                    if (awsScanningRegion.ScanNow)
                    {
                        scannow = "<span class='lastScan'>In scanning queue</span>";
                    }
                    // The red style is spliced into the same span only when ErrorText is
                    // non-empty. AWS regions use code 12 and last-cell value 11.
                    returnobj.AddedRows.Add(new string[] { "12", awsScanningRegion.ScanningRegionId.ToString(), scannow, "<span class='lastScan'" + (string.IsNullOrEmpty(awsScanningRegion.ErrorText) ? "" : " style='color:red;'") + ">" + lastscanned + "</span>", HttpUtility.HtmlEncode(awsScanningRegion.ErrorText), "11" });
                }

                // add scanning targets for Office365
                foreach (var scanningTarget in LS.Controllers.Office365.Office365ScanningTargetController.GetAllScanningTargets(servername))
                {
                    // Office 365 targets follow the AWS pattern with code 13, last-cell value 12
                    // and ScanningTargetId as UniqueInfo.
                    var lastscanned = "";
                    if (scanningTarget.Lastscanned > new DateTime(2018, 9, 1))
                    {
                        lastscanned = scanningTarget.Lastscanned.ToString(User.Current().DateFormat) + " " + scanningTarget.Lastscanned.ToString("HH:mm");
                    }

                    var scannowmsg = scanningTarget.Enabled ? "" : "disabled='disabled'";
                    var scannow = "<a class='btn scannow scanbtn' " + scannowmsg + " href='ScanningServerActions.aspx?action=scantargetnow&amp;type=13&amp;UniqueInfo=" + scanningTarget.ScanningTargetId + "&amp;Servername=" + HttpUtility.UrlEncode(servername) + "'><img src = '" + General.PathPrefix() + "images/scannow.png' width='10' height='10' />Scan now</a>";
                    if (scanningTarget.ScanNow)
                    {
                        scannow = "<span class='lastScan'>In scanning queue</span>";
                    }
                    returnobj.AddedRows.Add(new string[] { "13", scanningTarget.ScanningTargetId.ToString(), scannow, "<span class='lastScan'" + (string.IsNullOrEmpty(scanningTarget.ErrorText) ? "" : " style='color:red;'") + ">" + lastscanned + "</span>", HttpUtility.HtmlEncode(scanningTarget.ErrorText), "12"});
                }

                // add scanning targets for Azure
                foreach (var awsScanningRegion in AzureConfigController.GetAllScanningTargets(servername))
                {
                    // Each item in this loop is an Azure scanning target, with code 14, last-cell
                    // value 13 and ScanningTargetId as UniqueInfo.
                    var lastscanned = "";
                    if (awsScanningRegion.Lastscanned > new DateTime(2018, 9, 1))
                    {
                        lastscanned = awsScanningRegion.Lastscanned.ToString(User.Current().DateFormat) + " " + awsScanningRegion.Lastscanned.ToString("HH:mm");
                    }

                    var scannowmsg = awsScanningRegion.Enabled ? "" : "disabled='disabled'";
                    var scannow = "<a class='btn scannow scanbtn' " + scannowmsg + " href='ScanningServerActions.aspx?action=scantargetnow&amp;type=14&amp;UniqueInfo=" + awsScanningRegion.ScanningTargetId + "&amp;Servername=" + HttpUtility.UrlEncode(servername) + "'><img src = '" + General.PathPrefix() + "images/scannow.png' width='10' height='10' />Scan now</a>";
                    if (awsScanningRegion.ScanNow)
                    {
                        scannow = "<span class='lastScan'>In scanning queue</span>";
                    }
                    returnobj.AddedRows.Add(new string[] { "14", awsScanningRegion.ScanningTargetId.ToString(), scannow, "<span class='lastScan'" + (string.IsNullOrEmpty(awsScanningRegion.ErrorText) ? "" : " style='color:red;'") + ">" + lastscanned + "</span>", HttpUtility.HtmlEncode(awsScanningRegion.ErrorText), "13" });
                }

                // add scanning targets for Intune
                foreach (var awsScanningRegion in IntuneConfigController.GetAllScanningTargets(servername))
                {
                    // Intune targets use code 15, last-cell value 14, and take their identifier
                    // from Id rather than a ScanningTargetId.
                    var lastscanned = "";
                    if (awsScanningRegion.Lastscanned > new DateTime(2018, 9, 1))
                    {
                        lastscanned = awsScanningRegion.Lastscanned.ToString(User.Current().DateFormat) + " " + awsScanningRegion.Lastscanned.ToString("HH:mm");
                    }

                    var scannowmsg = awsScanningRegion.Enabled ? "" : "disabled='disabled'";
                    var scannow = "<a class='btn scannow scanbtn' " + scannowmsg + " href='ScanningServerActions.aspx?action=scantargetnow&amp;type=15&amp;UniqueInfo=" + awsScanningRegion.Id + "&amp;Servername=" + HttpUtility.UrlEncode(servername) + "'><img src = '" + General.PathPrefix() + "images/scannow.png' width='10' height='10' />Scan now</a>";
                    if (awsScanningRegion.ScanNow)
                    {
                        scannow = "<span class='lastScan'>In scanning queue</span>";
                    }
                    returnobj.AddedRows.Add(new string[] { "15", awsScanningRegion.Id.ToString(), scannow, "<span class='lastScan'" + (string.IsNullOrEmpty(awsScanningRegion.ErrorText) ? "" : " style='color:red;'") + ">" + lastscanned + "</span>", HttpUtility.HtmlEncode(awsScanningRegion.ErrorText), "14" });
                }
            }
            catch (Exception err)
            {
                // An exception in any section stops all later sections and is handed to
                // General.CatchException with returnobj by reference.
                General.CatchException(ref returnobj, err);
            }
            // This sits after the try/catch, so a response is written both on success and after a
            // caught failure.
            currentPage.Response.Write(returnobj.GetJson());
        }
        #endregion
        #region AddOrEditPrefDomainController

        /// <summary>
        /// Edit or Add preferred domain controller
        /// </summary>
        private static void AddOrEditPrefDomainController()
        {
            // Like the listing action, this relies on the handler being a Page so the JSON can be
            // written to its Response.
            var page = (Page)HttpContext.Current.Handler;
            JsReturnObject returnobj = new JsReturnObject();

            // id must parse as an integer or the action throws before any JSON is written. On add,
            // it only serves to exclude a row from the duplicate check and is then overwritten by
            // ExecuteInsert's out value.
            var id = int.Parse(page.Request["id"]);
            var netbios = page.Request["netbios"];
            var dns = page.Request["dns"];
            var servername = page.Request["servername"];

            // Rejects a NetBIOS name already used by another controller on the same scanning
            // server. Excluding the row's own id lets an edit keep its current name: editing id 5
            // to 'CORP' fails only if a different id on that server already has 'CORP'.
            if (DB.ExecuteDataset("SELECT * FROM tsysDomainControllers WHERE DomainNetbios = @netbios AND DomainControllerID <> @id AND Servername = @servername", DB.NewDBParameter("@netbios",netbios),DB.NewDBParameter("@id",id),DB.NewDBParameter("@servername",servername)).Rows.Count <= 0)
            {
                if (page.Request["action"] == "AddPreferredDomainController")
                {
                    var context = HttpContext.Current;
                    // The insert stores the server name, and its out parameter replaces id so the
                    // returned row carries the stored key.
                    DB.ExecuteInsert("INSERT INTO tsysDomainControllers (DomainControllerDns, DomainNetbios, ServerName) VALUES (@dns, @netbios, @servername)", out id, DB.NewDBParameter("@dns", dns), DB.NewDBParameter("@netbios", netbios), DB.NewDBParameter("@servername", servername));
                    // The log text reads the DNS name straight from the request, the same value as
                    // dns above.
                    LoggingController.InsertLogItem(LogAction.Added, "Added preferred domain controller: '" + context.Request["dns"] + "'. (Active Directory Preferred Domain Controller)", User.Current());
                }
                else if (page.Request["action"] == "EditPreferredDomainController")
                {
                    // The update changes only DNS and NetBIOS and matches by id alone, so the
                    // controller keeps its original server.
                    DB.ExecuteNonQuery("UPDATE tsysDomainControllers SET DomainControllerDns = @DomainControllerDns, DomainNetbios = @DomainNetbios WHERE DomainControllerID = @DomainControllerID", DB.NewDBParameter("@DomainControllerDns", dns), DB.NewDBParameter("@DomainNetbios", netbios), DB.NewDBParameter("@DomainControllerID", id));
                    LoggingController.InsertLogItem(LogAction.Changed, "Altered preferred domain controller. (Active Directory Preferred Domain Controller)", User.Current());
                }

                // The returned table row holds the id, the HTML-encoded DNS and NetBIOS values,
                // then edit and delete link cells marked with the editPrefDomainController and
                // table-action-deletelink classes.
                returnobj.AddedRows.Add(new[]
                {
                    id.ToString(),
                    HttpUtility.HtmlEncode(dns),
                    HttpUtility.HtmlEncode(netbios),
                    "<a href='#' class='editPrefDomainController'><img src='" + General.PathPrefix() +
                        "images/edit.png' width='16' height='16'/></a>",
                    "<a href='#' class='table-action-deletelink' rel='delPrefDomainController'><img src='" +
                        General.PathPrefix() + "images/delete16.png' width='16' height='16'/></a>"
                });
                // The DomainControllers update item is signalled after the add or edit has been
                // written.
                UpdateController.Update(UpdateItem.DomainControllers);
            }
            else
            {
                // The duplicate path changes nothing in the database and returns only the error
                // message.
                returnobj.Error = true;
                returnobj.Emsg = "A Preferred Domain Controller with this netbios already exists for this scanserver.";
            }
            page.Response.Write(returnobj.GetJson());
        }

        /// <summary>
        /// Fills the caller's DataRow with the controller matching the request id. Rows[0] throws
        /// when no row matches, so the id must exist.
        /// </summary>
        private static void LoadEditPrefDomainController(ref DataRow currentDomainController)
        {
            var page = (Page)HttpContext.Current.Handler;

            currentDomainController = DB.ExecuteDataset("SELECT TOP 1 * FROM tsysDomainControllers WHERE DomainControllerID = @id", DB.NewDBParameter("@id", page.Request["id"])).Rows[0];
        }
        #endregion
        #region DeletePrefDomainController
        /// <summary>
        /// Deletes the preferred domain controller that matches the given id
        /// </summary>
        private static void DeletePrefDomainController()
        {
            var context = HttpContext.Current;
            var page = (Page)HttpContext.Current.Handler;
            
            // Deletes by id alone without checking the server, and writes nothing to the response.
            DB.ExecuteNonQuery("DELETE FROM tsysDomainControllers WHERE DomainControllerID = @DomainControllerID", DB.NewDBParameter("@DomainControllerID", page.Request["id"]));
            UpdateController.Update(UpdateItem.DomainControllers);

            // The logged DNS name comes from the request, not from the deleted row.
            LoggingController.InsertLogItem(LogAction.Deleted, "Deleted preferred domain controller: '" + context.Request["dns"] + "'. (Active Directory Preferred Domain Controller)", User.Current());
        }
        #endregion
        #region ChangeExclusionServers
        /// <summary>
        /// Replaces the set of scanning servers an exclusion applies to. Every existing row for the
        /// target in the chosen exclusion table is deleted, then one row is inserted for each
        /// ticked server, carrying that server's own comment.
        /// </summary>
        private static void ChangeExclusionServers()
        {
            JsReturnObject returnObject = new JsReturnObject();
            var context = HttpContext.Current;
            var page = (Page)HttpContext.Current.Handler;
            try
            {
                // Every known server is listed so that its checkbox field can be looked up by
                // name.
                var servers = DB.ExecuteDataset("SELECT ServerName FROM tsysASServers");
                var type = context.Request["type"];
                var target = context.Request["target"];
                // Asset type exclusions store the AssetType value, so for type 3 the submitted
                // type name is looked up and replaced by that value before any delete or insert.
                if (type == "3")
                {
                    target = DB.ExecuteScalar("SELECT AssetType FROM tsysAssetTypes WHERE AssetTypename = @assettypename", DB.NewDBParameter("@assettypename", target)).ToString();
                }
                var serverSubmitted = new List<string>();

                foreach (DataRow server in servers.Rows)
                {
                    // A server counts as selected when its 'server'+name field equals 'on', the
                    // value a ticked checkbox posts. For example, server SCAN01 is read from
                    // 'serverSCAN01'.
                    if (context.Request["server" + server["ServerName"]] == "on") serverSubmitted.Add(server["ServerName"].ToString());
                }


                // With no server ticked nothing is deleted, and this message reaches the page as
                // Emsg through the catch below.
                if (serverSubmitted.Count == 0)
                {
                    throw new Exception("* No scanserver selected.");
                }

                var tablename = "";
                var columnname = "";
                // Table and column names come only from this fixed switch because they are
                // concatenated into the SQL text, while the target itself stays a parameter.
                switch (type)
                {
                    case "1":
                        tablename = "TsysDonotscan";
                        columnname = "AssetName";
                        break;
                    case "2":
                        tablename = "tsysDomainExclude";
                        columnname = "DomainName";
                        break;
                    case "3":
                        tablename = "tsysAssetTypeExclude";
                        columnname = "AssetType";
                        break;
                    case "4":
                        tablename = "tsysIPExclude";
                        columnname = "IPAddress";
                        break;
                }
                // Removes the target on every server, not just the ticked ones, so a server that
                // was unticked loses the exclusion.
                DB.ExecuteNonQuery("DELETE FROM " + tablename + " WHERE " + columnname + " = @target", DB.NewDBParameter("@target", target));
                foreach (var server in serverSubmitted)
                {
                    // Each insert takes its comment from the 'comment'+server field, e.g.
                    // 'commentSCAN01', so comments are stored per server.
                    DB.ExecuteNonQuery("INSERT INTO " + tablename + " (" + columnname + ", Comment, ServerName) VALUES(@targetname, @comment,@servername)", DB.NewDBParameter("@targetname", target), DB.NewDBParameter("@comment", context.Request["comment" + server]), DB.NewDBParameter("@servername", server));
                }
                // Signals the matching update item and logs the change for the exclusion type that
                // was edited.
                switch (type)
                {
                    case "1":
                        UpdateController.Update(UpdateItem.DoNotScan);
                        LoggingController.InsertLogItem(LogAction.Added, "Changed exclusion scanservers of type 'Windows computer'. (Scanning exclusions)", User.Current());
                        break;
                    case "2":
                        UpdateController.Update(UpdateItem.DomainExclusions);
                        LoggingController.InsertLogItem(LogAction.Added, "Changed exclusion scanservers of type 'Domain exclusion'. (Scanning exclusions)", User.Current());
                        break;
                    case "3":
                        UpdateController.Update(UpdateItem.AssetTypeExclusions);
                        LoggingController.InsertLogItem(LogAction.Added, "Changed exclusion scanservers of type 'Assettype exclusion'. (Scanning exclusions)", User.Current());
                        break;
                    case "4":
                        UpdateController.Update(UpdateItem.IpExcluxions);
                        LoggingController.InsertLogItem(LogAction.Added, "Changed exclusion scanservers of type 'IP Address exclusion'. (Scanning exclusions)", User.Current());
                        break;

                }

            }
            catch (Exception err)
            {
                // Any failure, including the no-server case, sets Error and uses the exception's
                // message as Emsg.
                returnObject.Error = true;
                returnObject.Emsg = err.Message;
            }
            page.Response.Write(returnObject.GetJson());
        }
        #endregion
        #region Aws Region
        /// <summary>
        /// Adds one AWS scanning region per selected region for a scanning server. It returns the
        /// result object rather than writing it, leaving the response to the caller.
        /// </summary>
        private static JsReturnObject AddAwsRegion()
        {
            var context = HttpContext.Current;
            // The submitted originalvalue is read up front so it can be passed to CatchException
            // if anything fails.
            var markdownOriginalValue = context.Request["originalvalue"];
            var returnObj = new JsReturnObject();
            try
            {

                // The server name arrives URL-encoded and is decoded before being stored on each
                // region.
                var scanningServerName = HttpUtility.UrlDecode(context.Request["servername"]);

                if (string.IsNullOrEmpty(context.Request["awsregions"])) throw new CustomException("No region selected.", "");
                // if all regions is selected then the js will submit 0 as regionId
                var regionIds = context.Request["awsregions"].Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries);
                // Any list containing 0 collapses to that single entry, so '3,0,5' becomes ['0'],
                // while '3,,5' yields ['3','5'] because empty entries are dropped by the split.
                if (regionIds.Contains("0")) regionIds = new[] {"0"};

                var description = context.Request["description"];
                // Null, empty or whitespace-only descriptions pass; only text over 1000 characters
                // is rejected, so 1001 characters fails.
                if (!string.IsNullOrWhiteSpace(description) && description.Length > 1000) throw new CustomException("The allowed max. charachters of the description field is 1000.", "");

                // enabledcheck is a checkbox, so only the posted value 'on' enables the new
                // regions.
                var enabled = context.Request["enabledcheck"] == "on";
                
                // The schedule is read from the request once and assigned to every region added
                // below.
                var scanSchedule = GetscanScheduleFromRequest(context);

                foreach (var regionIdString in regionIds)
                {
                    // A non-numeric id makes int.Parse throw, which is reported through the catch
                    // block.
                    var regionId = int.Parse(regionIdString);

                    var scanningTargetId = LS.Controllers.Aws.AwsConfigController.AddScanningRegion(new AwsScanningRegion()
                    {
                        Servername = scanningServerName,
                        Description = description,
                        Enabled = enabled,
                        RegionId = regionId,
                        Schedule = scanSchedule
                    });

                    // A returned id below 1 is treated as a failed insert. Regions added in
                    // earlier loop passes stay in place when this throws.
                    if (scanningTargetId < 1) throw new CustomException("A database error occurred.", "");
                    // The AWS update item is signalled after each successful insert, not once at
                    // the end.
                    UpdateController.Update(UpdateItem.AwsScanningRegions);

                    // The region name is looked up by id only to make the log entry readable.
                    var regionName = AwsConfigController.GetAwsRegionForRegionId(regionId).Name;
                    LoggingController.InsertLogItem(LogAction.Added, $"Added Aws scanning region for '{regionName}'. (Scanning targets)", User.Current());
                    // The credential mapping is updated for each new target id after its log
                    // entry.
                    CredentialMappingsController.UpdateMapping(CredentialMappingType.Aws, scanningTargetId.ToString());
                }
            }
            catch (Exception e)
            {
                // Failures become part of returnObj through CatchException, which also receives
                // the originalvalue read at the start.
                General.CatchException(ref returnObj, e, markdownOriginalValue);
            }

            return returnObj;
        }
        #endregion
    }
}
