/*
 * Serves the add, edit and delete requests for a scanning server's scan targets: IP ranges,
 * workgroups, and Active Directory domains with their OUs and sites. The handlers read form fields
 * from HttpContext.Current (DelIprange takes the context as a parameter). They check field lengths
 * where users type text, write through DB with named parameters, and call UpdateController.Update
 * after each successful write. Add and edit handlers return a JsReturnObject: AddedRows holds
 * prebuilt HTML cell strings, and Error and Emsg carry failures, including duplicate-key errors
 * from SQL Server or SQL Server Compact. AddScanTime reads a range's stored row, so it runs only
 * after that row is written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;
using HtmlAgilityPack;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Exceptions;
using LS.WS.Exclude;
using LS.Models;
using System.Web.Script.Serialization;
using System.Web.UI;
using LS.WS;
using System.Web.SessionState;

namespace LS.CF
{
    public static partial class ScanningServerActions
    {
        /// <summary>
        /// Creates an IP range scan target from the posted form and returns one table row for it.
        /// The steps run in a fixed order: length checks, leading-zero stripping, checksum check,
        /// duplicate check, insert, then the scan-time estimate and the row build. The last two
        /// need the inserted row and its new ID. Any failure lands in the final catch and is
        /// reported through rtn rather than thrown, including a missing field or a non-numeric
        /// number.
        /// </summary>
        static JsReturnObject AddIPrange()
        {
            // Captured before the try so the catch block can still read originalvalue from the
            // same request.
            var context = HttpContext.Current;
            JsReturnObject rtn = new JsReturnObject();
            try
            {
                int result;
                string start;
                string end;
                string desc;

                string servername = HttpUtility.UrlDecode(context.Request["servername"]);
                // The limits apply to the raw text before int.Parse: the ping time-out may have at
                // most two characters (up to 99), and each port at most five (up to 99999). A
                // missing field is null, so Length throws, and the catch turns that into an error
                // reply.
                if (context.Request["txtPingTimeout"].Length > 2)
                {
                    throw new CustomException("Ping Time-out is too big. Please enter a smaller number.", "");
                }
                if (context.Request["SSHPort"].Length > 5)
                {
                    throw new CustomException("SSH port is too big. Please enter a smaller number.", "");
                }
                if (context.Request["SIPPort"].Length > 5)
                {
                    throw new CustomException("SIP port is too big. Please enter a smaller number.", "");
                }
                start = Regex.Replace(context.Request["txtIpstart"], "0*([0-9]+)", "${1}");
                end = Regex.Replace(context.Request["txtIpend"], "0*([0-9]+)", "${1}");

                desc = context.Request["description"];
                // Null or blank descriptions skip the limit and are stored as sent; only text
                // longer than 1000 characters is refused.
                if (!String.IsNullOrWhiteSpace(desc) && desc.Length > 1000)
                {
                    throw new CustomException("The allowed max. charachters of the description field is 1000.", "");
                }

                // Checkboxes post "on" only when checked. Any other value, or an absent field,
                // gives 0, and these 1/0 integers go straight into the table columns.
                result = context.Request["enabledcheck"] == "on" ? 1 : 0;

                // Safe from overflow because of the two-character check above. Non-numeric text
                // throws FormatException into the catch.
                int pingtimeout = int.Parse(context.Request["txtPingTimeout"]);
                int chNewWindowsOnly = (context.Request["chNewWindowsOnly"] == "on") ? 1 : 0;
                int chWindows = (context.Request["chWindows"] == "on") ? 1 : 0;
                int chNoSSH = (context.Request["chNoSSH"] == "on") ? 1 : 0;
                int savePingedId = (context.Request["savePingedId"] == "on") ? 1 : 0;
                int ChPing = (context.Request["chPing"] == "on") ? 1 : 0;

                int chMon = (context.Request["chMon"] == "on") ? 1 : 0;
                int chTue = (context.Request["chTue"] == "on") ? 1 : 0;
              	int chWed = (context.Request["chWed"] == "on") ? 1 : 0;
                int chThu = (context.Request["chThu"] == "on") ? 1 : 0;
                int chFri = (context.Request["chFri"] == "on") ? 1 : 0;
                int chSat = (context.Request["chSat"] == "on") ? 1 : 0;
                int chSun = (context.Request["chSun"] == "on") ? 1 : 0;
                int chRecurring = (context.Request["chRecurring"] ?? "") == "on" ? 1 : 0;

                string monday = context.Request["txtMon"];
                string tuesday = context.Request["txtTue"];
                string wednesday = context.Request["txtWed"];
                string thursday = context.Request["txtThu"];
                string friday = context.Request["txtFri"];
                string saturday = context.Request["txtSat"];
                string sunday = context.Request["txtSun"];
                // The wait time defaults to an empty string when absent, so both the checksum text
                // and the insert get a value. The seven day-time texts get no default.
                string waittime = context.Request["txtRecurr"] ?? "";
                // minhourip picks the recurrence unit: exactly "Minutes" stores 1, and anything
                // else, including absence, stores 0.
                int chMinutesInterval = (context.Request["minhourip"] ?? "") == "Minutes" ? 1 : 0;

                // Ports are parsed only after the five-character check, so int.Parse never sees
                // more than five characters.
                int sshport = int.Parse(context.Request["SSHPort"]);
                int sipport = int.Parse(context.Request["SIPPort"]);

                // The checksum covers the address fields as posted, before zero stripping, plus
                // the parsed time-out and ports and the schedule texts. These are concatenated in
                // this order without separators. On a mismatch the method returns the empty rtn:
                // nothing is written and no error flag is set.
                if (!General.ValidChecksum(context.Request["chksm"], context.Request["txtIpstart"] + context.Request["txtIpend"] + pingtimeout + sshport + monday + tuesday + wednesday + thursday + friday + saturday + sunday + waittime + sipport))
                    return rtn;

                // The duplicate test uses the stripped addresses plus the server name, the same
                // triple later queries use to find the row. It throws a CustomException, so the
                // user sees a readable message instead of an insert error.
                var IpscanController = new IpScanRangeController(new IpScanRangeRepository());
                var iprangeexists = IpscanController.GetIpRangeExists(start, end, servername);

                if (iprangeexists)
                {
                    throw new CustomException("This IP range already exists for this scan server. " + Environment.NewLine +
                        "Please enter a unique IP range.", "");
                }
                int newID;
                // ExecuteInsert returns the new row's ID through newID, and the scan-now link, the
                // schedule and options links and the credential mapping all key on it. Columns are
                // not paired with fields by name: DontPing takes chPing, IPIgnoreWindows takes
                // chWindows, IPIgnoreKnownWindows takes chNewWindowsOnly and SavePingedIP takes
                // savePingedId.
                DB.ExecuteInsert(@"INSERT INTO tsysIPScanRanges 
                                        (Servername,Ipstart,Ipend,Enabled,PingTimeout,IPIgnoreWindows,DontPing,Day1,Day2,Day3,Day4,Day5,Day6,Day7,Day1time,Day2time,Day3time,
                                        Day4time,Day5time,Day6time,Day7time,NoSSH,Recurring,Minutes,Waittime,SSHport,SIPPort,SavePingedIP,Description,IPIgnoreKnownWindows)
                                        VALUES(@servername,@ipstart,@ipend,@enabled,@pingTimeout,@ipIgnoreWindows,@dontPing,@day1,@day2,@day3,@day4,@day5,@day6,@day7,
                                        @day1time,@day2time,@day3time,@day4time,@day5time,@day6time,@day7time,@noSsh,@recurring,@minutes,@waittime,@sshPort,@sipPort,
                                        @savePingedIp,@description,@newWindowsOnly)",
                                    out newID,
                                    DB.NewDBParameter("@servername", servername),
                                    DB.NewDBParameter("@ipstart", start),
                                    DB.NewDBParameter("@ipend", end),
                                    DB.NewDBParameter("@enabled", result),
                                    DB.NewDBParameter("@pingTimeout", pingtimeout),
                                    DB.NewDBParameter("@ipIgnoreWindows", chWindows),
                                    DB.NewDBParameter("@dontPing", ChPing),
                                    DB.NewDBParameter("@day1", chMon),
                                    DB.NewDBParameter("@day2", chTue),
                                    DB.NewDBParameter("@day3", chWed),
                                    DB.NewDBParameter("@day4", chThu),
                                    DB.NewDBParameter("@day5", chFri),
                                    DB.NewDBParameter("@day6", chSat),
                                    DB.NewDBParameter("@day7", chSun),
                                    DB.NewDBParameter("@day1time", monday),
                                    DB.NewDBParameter("@day2time", tuesday),
                                    DB.NewDBParameter("@day3time", wednesday),
                                    DB.NewDBParameter("@day4time", thursday),
                                    DB.NewDBParameter("@day5time", friday),
                                    DB.NewDBParameter("@day6time", saturday),
                                    DB.NewDBParameter("@day7time", sunday),
                                    DB.NewDBParameter("@noSsh", chNoSSH),
                                    DB.NewDBParameter("@recurring", chRecurring),
                                    DB.NewDBParameter("@minutes", chMinutesInterval),
                                    DB.NewDBParameter("@waittime", waittime),
                                    DB.NewDBParameter("@sshPort", sshport),
                                    DB.NewDBParameter("@sipPort", sipport),
                                    DB.NewDBParameter("@savePingedIp", savePingedId),
                                    DB.NewDBParameter("@description", desc),
                                    DB.NewDBParameter("@newWindowsOnly", chNewWindowsOnly));

                // Must follow the insert. AddScanTime on the next line also reads PingTimeout back
                // from the new row. If AddScanTime throws, the row stays inserted and the catch
                // reports the error without returning a table row.
                UpdateController.Update(UpdateItem.IpScanRanges);
                var dueTime = AddScanTime(start, end, servername);

                // dueTime has the form "<duration text>,<color>", and the duration text contains
                // no commas, so index 1 is always the color. With "#FF0000" (over four hours) the
                // range is drawn red with a help icon whose rel holds the duration from index 0;
                // otherwise it is drawn plain black.
                string dueTipmeRange = "<span style='color:#000000'>" + HttpUtility.HtmlEncode(start + "-" + end) + "</span>";
                if (dueTime.Split(new char[] { ',' })[1] == "#FF0000")
                {
                    dueTipmeRange = "<span style='color:#FF0000; float:left;'>" + HttpUtility.HtmlEncode(start + "-" + end) + "</span>" +
                        "<img align='absmiddle' class='infoImageBalloon' style='cursor: help;float:right;' src='../../images/unknown16.png' width='10' height='10' rel='EEstimate scanning time is " +
                        dueTime.Split(new char[]{','})[0] + "'/>";
                }

                // Fourteen cells in a fixed slot order, which AddWorkgroup and
                // ActiveScanningConfig reuse. The scan-now link is disabled when the range is not
                // enabled. The edit link's UniqueInfo is the URL-encoded "start-end", the form
                // DelIprange and EditIprange split on '-'.
                String[] Added = {"<a href='ScanningServerActions.aspx?action=scantargetnow&amp;type=3&amp;UniqueInfo=" + 
                                    newID + "&amp;Servername=" + HttpUtility.UrlEncode(servername) + "' " +
                                    (result == 0 ? "disabled='disabled'" : "") +
                                    " class='btn scannow scanbtn'><img alt='' src='"+General.PathPrefix()+"images/scannow.png' align='absbottom' width='10' height='10' style='padding-top: 2px;'>&nbsp;Scan now</a>"
                                 , HttpUtility.HtmlEncode(servername)
                                 , HttpUtility.HtmlEncode(start + "-" + end)
                                 , "<input type='checkbox' class='checkenabled iprangescanningenabled' name='chkEnabled' " + ConvertChecked(result) + " title='Enabled'/>"
                                 , "<img src='" + General.PathPrefix() + "images/network.gif' width='16' height='16'>"
                                 , "IP Range"
                                 , dueTipmeRange
                                 , HttpUtility.HtmlEncode(desc)
                                 , "<span class='lock'><a href='ShowSchedule.aspx?type=IPrange&amp;at=1&amp;IprangeID=" + newID
                                    + "' class='ShowIPSchedule showdetails'><img width='9' height='9' src='" + General.PathPrefix() + "images/expand.gif' style='padding-top:1px'/>&nbsp;Show schedule</a></span>"
                                 , "<span class='lock'><a href='ShowOptions.aspx?type=IPrange&amp;at=1&amp;IprangeID=" + newID
                                    + "' class='ShowIPOptions showdetails'><img width='9' height='9' src='" + General.PathPrefix() + "images/expand.gif' style='padding-top:1px'/>&nbsp;Show options</a></span>"
                                 , ""
                                 , "<a href='ScanningServerActions.aspx?action=actEditScanTarget&amp;type=3&UniqueInfo=" + 
                                        HttpUtility.UrlEncode(start + "-" + end) + "&amp;Servername=" + HttpUtility.UrlEncode(servername) + 
                                        "' class='actEditScanTarget' class='table-action-editlink AddForm'><img src='" + 
                                        General.PathPrefix() + "images/edit.png'/></a>"
                                 , "<a class='actDelScanTarget' href='#' rel='actDelScanTarget'><img src='" + General.PathPrefix() + "images/delete16.png'></a>"
                                 ,""};
                // The row is added only after the insert and the estimate succeed; the log entry
                // and mapping follow it.
                rtn.AddedRows.Add(Added);
                LoggingController.InsertLogItem(LogAction.Added, "Added Scanning target of type 'IP Range' with start '" + start + "' and end '" + end + "'. (Scanning targets)", User.Current());
                // The mapping is keyed by the new ID as text. DelIprange removes it by the same ID
                // before that ID is lost with the row.
                CredentialMappingsController.UpdateMapping(CredentialMappingType.IPRange, newID.ToString());
            }
            catch (Exception ex)
            {
                // Catches the CustomException validation messages above as well as parse and
                // database errors. rtn goes in by reference and is returned with whatever this
                // call sets.
                General.CatchException(ref rtn, ex, context.Request["originalvalue"]);
            }
            return rtn;
        }        
        /// <summary>
        /// Estimates a range's scan time and returns "D days H hours M minutes S second(s),color",
        /// where color is "#FF0000" above four hours and "#000" otherwise. The seconds are the
        /// address count times the range's stored ping time-out, divided by the server's
        /// IPscanThreads in integer division. The range row must already exist for this start, end
        /// and server, because Rows[0] is read unconditionally.
        /// </summary>
        internal static string AddScanTime(string ipstart, string ipend, string servername)
        {
            long total;
            long ips = 0;

            string[] ip1, ip2;
            int iptotal = 0;
            total = 0;
            string rtn;
            // Read as text here and parsed only in the final calculation.
            var ipRangePingTimeout = DB.ExecuteDataset("Select PingTimeout from TsysIPScanRanges Where Servername = @servername AND Ipstart = @ipstart AND Ipend = @ipend",
                DB.NewDBParameter("@servername", servername),
                DB.NewDBParameter("@ipstart", ipstart),
                DB.NewDBParameter("@ipend", ipend)).Rows[0]["PingTimeout"].ToString();

            // A start or end with fewer than four parts, or a non-numeric part, throws inside this
            // block. The empty catch then leaves ips at whatever was summed before the failing
            // octet and skips the +1.
            try
            {
                ip1 = ipstart.Split('.');
                ip2 = ipend.Split('.');

                if (ip1[0] != ip2[0])
                {
                    int pb = int.Parse(ip1[0]);
                    int pe = int.Parse(ip2[0]);
                    // The top two terms are multiplied as long because 255 * 2^24 exceeds int
                    // range. 255 * 256 in the third octet fits in int.
                    ips = ips + (long)(pe - pb) * 16777216;
                }
                if (ip1[1] != ip2[1])
                {
                    int pb = int.Parse(ip1[1]);
                    int pe = int.Parse(ip2[1]);
                    ips = ips + (long)(pe - pb) * 65536;
                }
                if (ip1[2] != ip2[2])
                {
                    int pb = int.Parse(ip1[2]);
                    int pe = int.Parse(ip2[2]);
                    ips = ips + (pe - pb) * 256;
                }
                if (ip1[3] != ip2[3])
                {
                    int pb = int.Parse(ip1[3]);
                    int pe = int.Parse(ip2[3]);
                    ips = ips + (pe - pb);
                }
                // Makes the count inclusive of both ends: a range whose start equals its end gives
                // 1.
                ips = ips + 1;
            }
            catch { }

            // If several server rows match, the last one's IPscanThreads wins. If none match,
            // iptotal stays 0, and the integer division below throws DivideByZeroException to the
            // caller.
            foreach (DataRow pingNrow in DB.ExecuteDataset("SELECT IPscanThreads from tsysASServers WHERE servername = @servername",
                DB.NewDBParameter("@servername", servername)).Rows)
            {
                iptotal = int.Parse(pingNrow["IPscanThreads"].ToString());
            }

            // Example: 252 addresses × ping time-out 5 ÷ 10 threads = 126 seconds, returned as "0
            // days 0 hours 2 minutes 6 second(s),#000".
            total = (ips * int.Parse(ipRangePingTimeout)) / iptotal;
            string warningColor = "#000";
            // set the limit on 4 hours 
            if (total > 4 * 60 * 60)
            {
                // The comparison is strictly greater than 14400 seconds, so exactly four hours
                // stays "#000".
                warningColor = "#FF0000";
            }
            // Days is uncapped, while Hours, Minutes and Seconds are remainders in 0-23 and 0-59.
            // The format string has no commas, so callers can split the result on ',' into exactly
            // the text and the color.
            TimeSpan t = TimeSpan.FromSeconds(total);

            rtn = string.Format("{0} days {1} hours {2} minutes {3} second(s)",
                    t.Days,
                    t.Hours,
                    t.Minutes,
                    t.Seconds) + "," + warningColor;

            return rtn;
        }
        /// <summary>
        /// Returns the HTML checked attribute for 1 and an empty string for every other value, so 0
        /// renders an unchecked box.
        /// </summary>
        static string ConvertChecked(int check)
        {
            if (check == 1)
            {
                return "checked='checked'";
            }
            return "";
        }
        /// <summary>
        /// Deletes the IP range named by servername and UniqueInfo, which comes in the "start-end"
        /// form the edit link builds, then drops its credential mapping. It returns nothing and has
        /// no catch, so any failure propagates to the caller.
        /// </summary>
        static void DelIprange(HttpContext context)
        {
            var c = context;
            string servername = HttpUtility.UrlDecode(c.Request["servername"]);
            string[] ipranges = c.Request["UniqueInfo"].Split('-');
            string ipend = ipranges[1].Replace(" ", "");
            string ipstart = ipranges[0].Replace(" ", "");
            // The ID must be read before the delete, because the row and its ID are gone
            // afterwards and the mapping removal needs the ID. TOP 1 yields one ID, while the
            // delete removes every row matching the same triple.
            int ID = Int32.Parse(DB.ExecuteScalar("SELECT TOP 1 IprangeID FROM tsysIPScanRanges WHERE Servername = @servername AND Ipstart = @ipstart AND Ipend = @ipend",
                DB.NewDBParameter("@servername", servername),
                DB.NewDBParameter("@ipstart", ipstart),
                DB.NewDBParameter("@ipend", ipend)).ToString());
            DB.ExecuteNonQuery("DELETE FROM tsysIPScanRanges WHERE Servername = @servername AND Ipstart = @Ipstart AND Ipend = @Ipend",
                DB.NewDBParameter("@servername", servername),
                DB.NewDBParameter("@Ipstart", ipstart),
                DB.NewDBParameter("@Ipend", ipend));
            // Runs after the delete and before the mapping is removed.
            UpdateController.Update(UpdateItem.IpScanRanges);
            CredentialMappingsController.RemoveMapping(ID.ToString(), CredentialMappingType.IPRange);
        }
        /// <summary>
        /// Updates an IP range found by its original start and end, which may themselves be
        /// changed, and returns a five-cell row. Fields come either from the full edit form or from
        /// a single inline "value"; a named field wins over value when present. SQL Server errors
        /// 2601 and 2627 and SQL Server Compact native error 25016 are reported as a duplicate
        /// range.
        /// </summary>
        static JsReturnObject EditIprange()
        {
            var context = HttpContext.Current;
            JsReturnObject rtn = new JsReturnObject();
            try
            {
                // PingTimeout, SSHPort and SIPPort are read unconditionally here and by int.Parse
                // below. Every request, inline ones included, needs these fields or it ends in the
                // general catch.
                if (context.Request["PingTimeout"].Length > 2)
                {
                    throw new CustomException("Ping Time-out is too big. Please enter a smaller number.", "");
                }
                if (context.Request["SSHPort"].Length > 5)
                {
                    throw new CustomException("SSH port is too big. Please enter a smaller number.", "");
                }
                if (context.Request["SIPPort"].Length > 5)
                {
                    throw new CustomException("SIP port is too big. Please enter a smaller number.", "");
                }

                string ipend;
                string ipstart;
                string originalipstart;

                var servername = HttpUtility.UrlDecode(context.Request["servername"]);
                // UniqueInfo holds the original "start-end"; its halves select the row in the
                // WHERE clause.
                string[] ipranges = context.Request["UniqueInfo"].Split(new char[] { '-' });
                var originalipend = ipranges[1] ?? Regex.Replace(context.Request["originalvalue"], "0*([0-9]+)", "${1}");
                originalipstart = ipranges[0] ?? Regex.Replace(context.Request["originalvalue"], "0*([0-9]+)", "${1}");
                // A posted Ipend or Ipstart is used as sent. Only the value fallback gets the
                // leading-zero stripping.
                ipend = context.Request["Ipend"] ?? Regex.Replace(context.Request["value"], "0*([0-9]+)", "${1}");
                ipstart = context.Request["Ipstart"] ?? Regex.Replace(context.Request["value"], "0*([0-9]+)", "${1}");
                // Ports are passed on as the posted strings without parsing; the five-character
                // checks above are their only limit.
                var sshport = context.Request["SSHport"] ?? context.Request["value"];
                var sipport = context.Request["SIPport"] ?? context.Request["value"];
                int pingtimeout = int.Parse(context.Request["PingTimeout"]);
                int chNewWindowsOnly = (context.Request["chNewWindowsOnly"] == "on") ? 1 : 0;
                int ignoreWindows = (context.Request["chWindows"] == "on") ? 1 : 0;
                int noSSH = (context.Request["chNoSSH"] == "on") ? 1 : 0;
                int savePingedIDs = (context.Request["savePingedId"] == "on") ? 1 : 0;
                int dontPing = (context.Request["chPing"] == "on") ? 1 : 0;
                

                // The day flags, day times, recurrence, unit and wait time all come from the
                // object GetscanScheduleFromRequest returns, not from separate fields as in
                // AddIPrange.
                var scanSchedule = GetscanScheduleFromRequest(context);

                int enabled;
                // Reads the field Enabled, not enabledcheck as the add handlers do; only "on"
                // gives 1.
                enabled = context.Request["Enabled"] == "on" ? 1 : 0;
                string desc = context.Request["Description"] ?? context.Request["value"];
                if (!String.IsNullOrWhiteSpace(desc) && desc.Length > 1000)
                {
                    throw new CustomException("The allowed max. charachters of the description field is 1000.", "");
                }
                // The WHERE matches the original start and end while SET writes the new ones, so
                // one statement can move the range. When no row matches, nothing is updated.
                // IPIgnoreKnownWindows takes chNewWindowsOnly.
                DB.ExecuteNonQuery(@"UPDATE tsysIPScanRanges SET Ipstart = @ipstart, Ipend = @ipend, Enabled = @enabled, PingTimeout = @pingTimeout, IPIgnoreWindows = @ipIgnoreWindows, 
                                    DontPing = @dontPing, Day1 = @day1, Day2 = @day2, Day3 = @day3, Day4 = @day4, Day5 = @day5, Day6 = @day6, Day7 = @day7, Day1time = @day1time, 
                                    Day2time = @day2time, Day3time = @day3time, Day4time = @day4time, Day5time = @day5time, Day6time = @day6time, Day7time = @day7time, NoSSH = @noSsh, 
                                    Recurring = @recurring, Minutes = @minutes, Waittime = @waittime, SSHport = @sshPort, SIPPort = @sipPort, SavePingedIP = @savePingedIp, 
                                    Description = @description, IPIgnoreKnownWindows = @ipIgnoreKnownWindows 
                                    WHERE Servername = @servername AND Ipstart = @originalIpstart AND Ipend = @originalIpend",
                                    DB.NewDBParameter("@servername", servername),
                                    DB.NewDBParameter("@originalIpstart", originalipstart),
                                    DB.NewDBParameter("@originalIpend", originalipend),
                                    DB.NewDBParameter("@ipstart", ipstart),
                                    DB.NewDBParameter("@ipend", ipend),

                                    DB.NewDBParameter("@enabled", enabled),
                                    DB.NewDBParameter("@pingTimeout", pingtimeout),

                                    DB.NewDBParameter("@ipIgnoreWindows", ignoreWindows),
                
                                    DB.NewDBParameter("@dontPing", dontPing),      

                                    DB.NewDBParameter("@day1", scanSchedule.Day1),
                                    DB.NewDBParameter("@day2", scanSchedule.Day2),
                                    DB.NewDBParameter("@day3", scanSchedule.Day3),
                                    DB.NewDBParameter("@day4", scanSchedule.Day4),
                                    DB.NewDBParameter("@day5", scanSchedule.Day5),
                                    DB.NewDBParameter("@day6", scanSchedule.Day6),
                                    DB.NewDBParameter("@day7", scanSchedule.Day7),
                                    
                                    DB.NewDBParameter("@day1time", scanSchedule.Day1Time),
                                    DB.NewDBParameter("@day2time", scanSchedule.Day2Time),
                                    DB.NewDBParameter("@day3time", scanSchedule.Day3Time),
                                    DB.NewDBParameter("@day4time", scanSchedule.Day4Time),
                                    DB.NewDBParameter("@day5time", scanSchedule.Day5Time),
                                    DB.NewDBParameter("@day6time", scanSchedule.Day6Time),
                                    DB.NewDBParameter("@day7time", scanSchedule.Day7Time),

                                    DB.NewDBParameter("@noSsh", noSSH),

                                    DB.NewDBParameter("@recurring", scanSchedule.Recurring),

                                    DB.NewDBParameter("@minutes", scanSchedule.Minutes),
                                    DB.NewDBParameter("@waittime", scanSchedule.Waittime),
                
                                    
                                    DB.NewDBParameter("@sshPort", sshport),
                                    DB.NewDBParameter("@sipPort", sipport),

                                    DB.NewDBParameter("@savePingedIp", savePingedIDs),

                                    DB.NewDBParameter("@description", desc),

                                    DB.NewDBParameter("@ipIgnoreKnownWindows", chNewWindowsOnly)
                                    );

                // Runs only after the update succeeds; a database error jumps straight to the
                // SQL-specific catch blocks.
                UpdateController.Update(UpdateItem.IpScanRanges);

            // Computed for the new start and end and reads the row just updated, so it must follow
            // the UPDATE.
            var dueTime = AddScanTime(ipstart, ipend, servername);

            string dueTipmeRange = "<span style='color:#000000'>" + HttpUtility.HtmlEncode(ipstart + "-" + ipend) + "</span>";
            // Same "<text>,<color>" split as in AddIPrange: red with a help icon above four hours,
            // black otherwise.
            if (dueTime.Split(new char[] { ',' })[1] == "#FF0000")
            {
                dueTipmeRange = "<span style='color:#FF0000; float:left;'>" + HttpUtility.HtmlEncode(ipstart + "-" + ipend) + "</span>" +
                    "<img align='absmiddle' class='infoImageBalloon' style='cursor: help;float:right;' src='" + General.PathPrefix() + "images/unknown16.png' width='10' height='10' rel='EEstimate scanning time is " +
                    dueTime.Split(new char[] { ',' })[0] + "'/>";
            }
                // The ID is looked up by the new start and end, which now identify the row, and
                // the credential mapping is refreshed under it.
                var IpRangeID = (int)DB.ExecuteScalar("SELECT IprangeID FROM tsysIPScanRanges WHERE Servername=@servername AND Ipstart=@ipstart AND Ipend=@ipend",
                    DB.NewDBParameter("@servername", servername),
                    DB.NewDBParameter("@ipstart", ipstart),
                    DB.NewDBParameter("@ipend", ipend));
                CredentialMappingsController.UpdateMapping(CredentialMappingType.IPRange, IpRangeID.ToString());

                // Five cells in this order: colored range, description, range text, edit link and
                // the enabled flag as "1" or "0". The edit link carries the new "start-end", so
                // the next edit or delete finds the row.
                rtn.AddedRows.Add(new[] { dueTipmeRange,
                                                HttpUtility.HtmlEncode(desc),
                                                HttpUtility.HtmlEncode(ipstart + "-" + ipend),
                                                "<a href='ScanningServerActions.aspx?action=actEditScanTarget&amp;type=3&UniqueInfo=" + 
                                                    HttpUtility.UrlEncode(ipstart + "-" + ipend) + "&amp;Servername=" + HttpUtility.UrlEncode(servername) + 
                                                    "' class='actEditScanTarget' class='table-action-editlink AddForm'><img src='" + 
                                                    General.PathPrefix() + "images/edit.png'/></a>",enabled.ToString()});
            }
            catch (SqlException r)
            {
                rtn.Error = true;
                // Only the first error in the collection is checked. Numbers 2601 and 2627 give
                // the duplicate message, and any other error shows its code and text.
                if (r.Errors[0].Number == 2601 || r.Errors[0].Number == 2627)
                {
                    rtn.Emsg = "This IP range already exists! \n Please enter a unique IP range.";
                }
                else
                {
                    rtn.Emsg = r.ErrorCode + ": " + r.Message;
                }
            }
            catch (SqlCeException r)
            {
                rtn.Error = true;
                // SQL Server Compact reports the same case as native error 25016.
                if (r.Errors[0].NativeError == 25016)
                {
                    rtn.Emsg = "This IP range already exists! \n Please enter a unique IP range.";
                }
                else
                {
                    rtn.Emsg = r.ErrorCode + ": " + r.Message;
                }
            }
            catch (Exception ex)
            {
                General.CatchException(ref rtn, ex, context.Request["originalvalue"]);
            }
            return rtn;
        }
        /// <summary>
        /// Adds a workgroup scan target and returns fourteen cells in the same slots as AddIPrange,
        /// with "Autoscan" where IP ranges show the schedule link. There is no checksum and no
        /// duplicate pre-check; a duplicate is recognised from the insert error in the catch
        /// blocks.
        /// </summary>
        private static JsReturnObject AddWorkgroup()
        {
            var context = HttpContext.Current;
            JsReturnObject rtn = new JsReturnObject();
            string servername = HttpUtility.UrlDecode(context.Request["Servername"]);

            string workgroup = context.Request["WorkgroupTxt"];
            string desc = context.Request["Description"];
            // This check runs before the try, so its CustomException goes to the caller instead of
            // into rtn as in the other handlers.
            if (!String.IsNullOrWhiteSpace(desc) && desc.Length > 1000)
            {
                throw new CustomException("The allowed max. charachters of the description field is 1000.", "");
            }
            // Only "on" gives 1; the value also decides whether the scan-now link is disabled and
            // whether the checkbox renders checked.
            int result = context.Request["enabledcheck"] == "on" ? 1 : 0;
            try
            {
                DB.ExecuteNonQuery("INSERT INTO tsysASWorkgroups(Servername, Workgroup, Description, Enabled) VALUES(@Servername,@Workgroup,@Description,@Enabled)",
                    DB.NewDBParameter("@Servername", servername),
                    DB.NewDBParameter("@Workgroup", workgroup),
                    DB.NewDBParameter("@Description", desc),
                    DB.NewDBParameter("@Enabled", result));

                // Called only after the insert succeeds.
                UpdateController.Update(UpdateItem.AsWorkgroups);

                // UniqueInfo carries the URL-encoded workgroup name with type=2, and the name is
                // also HTML-encoded into rel.
                String[] Added = {"<a href='ScanningServerActions.aspx?action=scantargetnow&amp;type=2&amp;UniqueInfo=" + 
                                    HttpUtility.UrlEncode(workgroup) + "&amp;Servername=" +
                                        HttpUtility.UrlEncode(servername) + "' rel='" +
                                        HttpUtility.HtmlEncode(workgroup) + "' " + 
                                        (result == 0 ? "disabled='disabled'" : "") + 
                                        " class='btn scannow scanbtn'><img alt='' src='"+General.PathPrefix()+"images/scannow.png' align='absbottom' width='10' height='10' style='padding-top: 2px;'>&nbsp;Scan now</a>"
                                 , HttpUtility.HtmlEncode(servername)
                                 , HttpUtility.HtmlEncode(workgroup)
                                 , "<input type='checkbox' class='checkenabled workgroupscanningenabled' name='chkEnabled' " + ConvertChecked(result) + " title='Enabled'/>"
                                 , "<img src='"+General.PathPrefix()+"images/workgroup.png' width='16' height='16'>"
                                 , "Workgroup"
                                 , HttpUtility.HtmlEncode(workgroup)
                                 , HttpUtility.HtmlEncode(desc)
                                 , "Autoscan"
                                 , ""
                                 , ""
                                 , "<a href='ScanningServerActions.aspx?action=actEditScanTarget&amp;type=2&UniqueInfo=" + 
                                    HttpUtility.UrlEncode(workgroup) + "&amp;Servername=" + HttpUtility.UrlEncode(servername) + 
                                        "' class='actEditScanTarget' class='table-action-editlink AddForm'><img src='" + 
                                        General.PathPrefix() + "images/edit.png'/></a>"
                                 , "<a class='actDelScanTarget' href='#' rel='actDelScanTarget'><img src='" + General.PathPrefix() + "images/delete16.png'></a>"
                                 ,""};
                rtn.AddedRows.Add(Added);
                LoggingController.InsertLogItem(LogAction.Added, "Added Scanning target of type 'Workgroup' with name '" + workgroup + "'. (Scanning targets)", User.Current());
            }
            catch (SqlException ex)
            {
                rtn.Error = true;
                // Numbers 2601 and 2627 on the first error are taken as an existing workgroup;
                // other errors show code and message.
                if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                {
                    rtn.Emsg = "This workgroup already exists! \n Please enter a unique workgroup.";
                }
                else
                {
                    rtn.Emsg = ex.ErrorCode + ": " + ex.Message;
                }
            }
            catch (SqlCeException ex)
            {
                rtn.Error = true;
                // The SQL Server Compact equivalent of the duplicate check above.
                if (ex.Errors[0].NativeError == 25016)
                {
                    rtn.Emsg = "This workgroup already exists! \n Please enter a unique workgroup.";
                }
                else
                {
                    rtn.Emsg = ex.ErrorCode + ": " + ex.Message;
                }
            }
            catch (Exception ex)
            {
                General.CatchException(ref rtn, ex, context.Request["originalvalue"]);
            }
            return rtn;
        }
        /// <summary>
        /// Adds an Active Directory domain target with its OUs and sites for one server. OUs arrive
        /// '$'-separated in ous and sites in sites, and each kept entry becomes one row. Those
        /// inserts run before the checksum check, so they are written even when the domain row is
        /// not. The domain row and the fourteen-cell reply are produced only when the checksum over
        /// DomDNS + DomNetbios is valid; otherwise rtn returns empty with no error flag.
        /// </summary>
        private static JsReturnObject ActiveScanningConfig()
        {
            var context = HttpContext.Current;
            string domDNS, domain;
            JsReturnObject rtn = new JsReturnObject();
            try
            {
                string servername = HttpUtility.UrlDecode(context.Request["Servername"]);
                domDNS = context.Request["DomDNS"];

                string domNetbios = context.Request["DomNetbios"];
                string desc = context.Request["Description"];
                if (!String.IsNullOrWhiteSpace(desc) && desc.Length > 1000)
                {
                    throw new CustomException("The allowed max. charachters of the description field is 1000.", "");
                }
                string updatedou;
                int result = context.Request["enabledcheck"] == "on" ? 1 : 0;

                // A missing ous field makes Split throw, and the general catch reports it before
                // anything is written.
                string[] ouNames = context.Request["ous"].Split(new char[] { '$' });
                // Builds the lowercase name suffix: "corp.example.com" gives
                // ",dc=corp,dc=example,dc=com". The leading comma stays, because Trim removes only
                // whitespace.
                var domparts = domDNS.Split('.');
                string netbiosname = context.Request["DomNetbios"];
                domain = "";
                foreach (var domPart in domparts)
                {
                    domain += ",";
                    domain += "dc=" + domPart;
                }
                domain = domain.Trim().ToLower();

                foreach (string ou in ouNames)
                {
                    // An entry is skipped when removing the suffix and all commas leaves nothing,
                    // as with the empty string after a trailing '$'. With the suffix above,
                    // "OU=Sales,DC=corp,DC=example,DC=com" lowers, loses the suffix to become
                    // "ou=sales", and is kept.
                    if (ou.ToLower().Replace(domain, "").Replace(",", "").Trim() != "")
                    {
                        updatedou = Utils.SplitTrimAndJoin(ou, new List<string> { ",", "dc=", "ou=", "cn=" });
                        // The suffix is appended only when the lowered result lacks it. A result
                        // of "ou=sales" would become "ou=sales,dc=corp,dc=example,dc=com".
                        if (!updatedou.ToLower().Contains(domain))
                        { updatedou += domain; }
                        DB.ExecuteNonQuery("INSERT INTO tsysASOU(OU, Servername) VALUES(@newou,@servername)",
                            DB.NewDBParameter("@newou", updatedou),
                            DB.NewDBParameter("@servername", servername));
                    }
                }

                // Called once after all OU inserts, and again below after the sites, rather than
                // once per row.
                UpdateController.Update(UpdateItem.AsOU);
                // Every site row gets the same NetBIOS name from DomNetbios, and empty entries
                // from '$' splitting are skipped.
                foreach (string site in context.Request["sites"].Split('$'))
                {
                    if (site != "")
                    {
                        DB.ExecuteNonQuery("INSERT INTO tsysASSites(Servername, Sitename, NetbiosName) VALUES(@Servername,@Sitename,@NetbiosName)",
                            DB.NewDBParameter("@Servername", servername),
                            DB.NewDBParameter("@Sitename", site),
                            DB.NewDBParameter("@NetbiosName", netbiosname));
                    }
                }

                UpdateController.Update(UpdateItem.ASSites);

                // The checksum covers only the DNS and NetBIOS names concatenated; the OU and site
                // rows above are already written when it is checked.
                if (General.ValidChecksum(context.Request["chksm"], domDNS + domNetbios))
                {
                    DB.ExecuteNonQuery("INSERT INTO tsysASDomains(Servername, Domainname, Netbiosname, Description, Enabled) VALUES(@Servername,@Domainname,@Netbiosname,@Description,@Enabled)",
                        DB.NewDBParameter("@Servername", servername),
                        DB.NewDBParameter("@Domainname", domDNS),
                        DB.NewDBParameter("@Netbiosname", domNetbios),
                        DB.NewDBParameter("@Description", desc),
                        DB.NewDBParameter("@Enabled", result));

                    // Both update items are passed together after the domain insert.
                    UpdateController.Update(UpdateItem.AsDomains, UpdateItem.DomainUserScanning);

                    // The options and edit links join the DNS and NetBIOS names with "|||", each
                    // URL-encoded separately. The scan-now link carries only the DNS name, and the
                    // display cell reads like "corp.example.com(CORP)".
                    String[] Added = {"<a href='ScanningServerActions.aspx?action=scantargetnow&amp;type=1&amp;UniqueInfo=" + 
                                        HttpUtility.UrlEncode(domDNS) + "&amp;Servername=" + 
                                        HttpUtility.UrlEncode(servername) + "' " + (result == 0 ? "disabled='disabled'" : "") +
                                        " class='btn scannow scanbtn'><img alt='' src='" + General.PathPrefix() + "images/scannow.png' align='absbottom' width='10' height='10' style='padding-top: 2px;'>&nbsp;Scan now</a>"
                                     , HttpUtility.HtmlEncode(servername)
                                     , HttpUtility.HtmlEncode(domDNS + "|||" + domNetbios)
                                     , "<input type='checkbox' class='checkenabled activescanningenabled' name='chkEnabled' " + ConvertChecked(result) + " title='Enabled'/>"
                                     , "<img src='" + General.PathPrefix() + "images/domain.gif' width='16' height='16'>"
                                     , "Active Directory Domain"
                                     , HttpUtility.HtmlEncode(domDNS + "(" + domNetbios.ToUpper()) + ")"
                                     , HttpUtility.HtmlEncode(desc)
                                     , "Active scanning"
                                     , "<span class='lock'><a href='ShowOptions.aspx?type=ActiveScanning&amp;at=1&amp;Domain=" +
                                        HttpUtility.UrlEncode(domDNS) + "|||" + HttpUtility.UrlEncode(domNetbios) + "&amp;Servername="
                                        + HttpUtility.UrlEncode(servername)
                                        + "' class='ShowAssetGroupOptions showdetails'><img width='9' height='9' src='" + General.PathPrefix() + "images/expand.gif' style='padding-top:1px'/>&nbsp;Show options</a></span>"
                                     , ""
                                     , "<a href='ScanningServerActions.aspx?action=actEditScanTarget&amp;type=1&UniqueInfo=" + 
                                        HttpUtility.UrlEncode(domDNS) + "|||" + HttpUtility.UrlEncode(domNetbios) + "&amp;Servername=" + HttpUtility.UrlEncode(servername) + 
                                        "' class='actEditScanTarget' class='table-action-editlink AddForm'><img src='" + 
                                        General.PathPrefix() + "images/edit.png'/></a>"
                                     , "<a class='actDelScanTarget' href='#' rel='actDelScanTarget'><img src='" + General.PathPrefix() + "images/delete16.png'></a>"
                                     ,""};
                    rtn.AddedRows.Add(Added);
                    LoggingController.InsertLogItem(LogAction.Added, "Added Scanning target of type 'Active directory domain' with name '" + domDNS + "'. (Scanning targets)", User.Current());
                }
            }
            catch (SqlException ex)
            {
                rtn.Error = true;
                // One message serves whichever insert in the try raised the error: OU, site or
                // domain.
                if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                {
                    rtn.Emsg = "This DNS name already exists! \n Please enter a unique DNS name.";
                }
                else
                {
                    rtn.Emsg = ex.ErrorCode + ": " + ex.Message;
                }
            }
            catch (SqlCeException ex)
            {
                rtn.Error = true;
                // The SQL Server Compact equivalent, using native error 25016.
                if (ex.Errors[0].NativeError == 25016)
                {
                    rtn.Emsg = "This DNS name already exists! \n Please enter a unique DNS name.";
                }
                else
                {
                    rtn.Emsg = ex.ErrorCode + ": " + ex.Message;
                }
            }
            catch (Exception ex)
            {
                General.CatchException(ref rtn, ex, context.Request["originalvalue"]);
            }
            return rtn;
        }
    }
}
