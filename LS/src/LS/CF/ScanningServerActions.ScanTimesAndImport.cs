/*
 * Serves page requests for scanning server settings in three ways: it writes an active-scanning
 * timing value to a server row, estimates how long an IP range or subnet scan will take, and
 * imports IP scan ranges from an uploaded CSV. Every estimate uses one formula: the address count
 * times the per-address timeout in seconds, divided by the server's IPscanThreads. The result is
 * formatted as days, hours, minutes and seconds, plus a colour that becomes "#FF0000" above four
 * hours. The request-driven methods read from the current HttpContext and write a comma-separated
 * string to the response, while the overloads with parameters return that same string. The import
 * inserts rows one at a time, deletes them all if any row fails, and replies with JSON.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.NetworkInformation;
using System.IO;
using System.Text.RegularExpressions;
using System.Net.Mail;
using System.Collections.Generic;
using LS.Exceptions;
using LS.Enums;
using LS.Controllers;
using System.Web.Mail;

namespace LS.CF
{
    public static partial class ScanningServerActions
    {
        #region Active Scanning Tab

        /// <summary>
        /// Applies one active-scanning timing change sent by the page. The "changed" key picks
        /// which tsysASServers column gets "value" for the row named by "servername", and itemName
        /// gives the label for the change log. Only minTime, maxTime and interval map to a column.
        /// The row is updated first, then UpdateController is called with AsServers, and then the
        /// change is logged for the current user.
        /// </summary>
        private static void EditActiveScanningSettings()
        {
            HttpContext context = HttpContext.Current;
            string sqlChecker, itemName;
            string setting = context.Request["changed"];
            string value = context.Request["value"];
            string serverName = context.Request["servername"];
            sqlChecker = "";
            itemName = "";

            switch (setting)
            {
                case "minTime":
                    sqlChecker = "ActiveScanningMinRescanTime=@value";
                    itemName = "Min. time between scan (per asset)";
                    break;

                case "maxTime":
                    sqlChecker = "ActiveScanningMaxRescanTime=@value";
                    itemName = "Max. time between scan (per asset)";
                    break;

                case "interval":
                    sqlChecker = "ActiveScanningInterval=@value";
                    itemName = "Check interval";
                    break;
            }
            // Only the column name is built into the SQL text, and it comes from the fixed strings
            // in the switch; the value and the server name are passed as parameters.
            DB.ExecuteNonQuery("UPDATE tsysASServers SET " + sqlChecker + " WHERE Servername=@servername", DB.NewDBParameter("@value", value), DB.NewDBParameter("@servername", serverName));
            UpdateController.Update(UpdateItem.AsServers);
            LoggingController.InsertLogItem(LogAction.Changed, "Altered '" + itemName + "'. (Active scanning)", User.Current());
        }

        #endregion

        #region Calculating scantimes

        /// <summary>
        /// Estimates the duration for a range that is already stored for the server. It uses that
        /// range's saved PingTimeout instead of a timeout from the request, and writes only
        /// "duration,colour" with no range label.
        /// </summary>
        private static void ScanTimeRange()
        {
            Page selectedpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string ipStart = context.Request["ipstart"];
            string ipEnd = context.Request["ipend"];
            string serverName = context.Request["servername"];
            // Reads the first matching row, so the range must already be stored for this server
            // with exactly this start and end text.
            string pingTimeOut = DB.ExecuteDataset("Select PingTimeout from TsysIPScanRanges Where Servername = @servername AND Ipstart = @ipstart AND Ipend = @ipend", DB.NewDBParameter("@servername", serverName), DB.NewDBParameter("@ipstart", ipStart), DB.NewDBParameter("@ipend", ipEnd)).Rows[0]["PingTimeout"].ToString();
            int ipscanThreads = 0;
            long numberOfIPs = IpStartAndIpEndCompare(ipStart, ipEnd);
            // If several rows match, the last row's IPscanThreads is used; the total is divided by
            // it because the threads are counted as scanning in parallel.
            foreach (DataRow ds in DB.ExecuteDataset("SELECT IPscanThreads from tsysASServers WHERE servername = @servername", DB.NewDBParameter("@servername", serverName)).Rows)
                ipscanThreads = int.Parse(ds["IPscanThreads"].ToString());

            // Seconds are addresses × timeout ÷ threads with integer division. For example, 254
            // addresses × 4 s ÷ 10 threads = 101 s, shown as "0 days 0 hours 1 minutes 41
            // second(s)".
            long numberOfIpsMultipliedWithTimeOut = (numberOfIPs * int.Parse(pingTimeOut)) / ipscanThreads;
            const string limit = "#000";
            string colour = "#FF0000";
            // 4*60*60 is 14400 seconds, so estimates up to and including four hours keep "#000"
            // and longer ones get "#FF0000".
            if (numberOfIpsMultipliedWithTimeOut <= 4 * 60 * 60)
                colour = limit;
            // TimeSpan.Days has no upper cap, so very long estimates show large day counts while
            // hours, minutes and seconds stay within their normal ranges.
            TimeSpan time = TimeSpan.FromSeconds(numberOfIpsMultipliedWithTimeOut);
            string seconds = String.Format("{0} days {1} hours {2} minutes {3} second(s)", time.Days, time.Hours, time.Minutes, time.Seconds);
            selectedpage.Response.Write(seconds + "," + colour);
        }

        /// <summary>
        /// Computes the same estimate from arguments and returns "duration,colour,start-end". The
        /// range label is HTML-encoded so the caller can place it in markup.
        /// </summary>
        private static string GetScanTime(string ipstart, string ipend, int timeout, string servername)
        {
            int ipscanThreads = 0;
            long numberOfIPs = IpStartAndIpEndCompare(ipstart, ipend);
            foreach (DataRow ds in DB.ExecuteDataset("SELECT IPscanThreads from tsysASServers WHERE servername = @servername", DB.NewDBParameter("@servername", servername)).Rows)
                ipscanThreads = int.Parse(ds["IPscanThreads"].ToString());

            long numberOfIpsMultipliedWithTimeOut = (numberOfIPs * timeout) / ipscanThreads;
            const string limit = "#000";
            string colour = "#FF0000";
            if (numberOfIpsMultipliedWithTimeOut <= 4 * 60 * 60)
                colour = limit;
            TimeSpan time = TimeSpan.FromSeconds(numberOfIpsMultipliedWithTimeOut);
            string seconds = String.Format("{0} days {1} hours {2} minutes {3} second(s)", time.Days, time.Hours, time.Minutes, time.Seconds);

            return seconds + "," + colour + "," + HttpUtility.HtmlEncode(ipstart + "-" + ipend);
        }

        /// <summary>
        /// Estimates a range that has not been saved yet. The timeout comes from the "timeout"
        /// request value, and the reply "duration,colour,start-end" matches the string returned by
        /// the overload with parameters.
        /// </summary>
        private static void GetScanTime()
        {
            Page selectedpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string IPstart = context.Request["ipstart"];
            string IPend = context.Request["ipend"];
            string TimeOut = context.Request["timeout"];
            string Servername = context.Request["servername"];
            int ipscanThreads = 0;
            long numberOfIPs = IpStartAndIpEndCompare(IPstart, IPend);
            foreach (DataRow ds in DB.ExecuteDataset("SELECT IPscanThreads from tsysASServers WHERE servername = @servername", DB.NewDBParameter("@servername", Servername)).Rows)
                ipscanThreads = int.Parse(ds["IPscanThreads"].ToString());

            // int.Parse throws on a missing or non-numeric timeout, so the request must send whole
            // seconds.
            long numberOfIpsMultipliedWithTimeOut = (numberOfIPs * int.Parse(TimeOut)) / ipscanThreads;
            const string limit = "#000";
            string colour = "#FF0000";
            if (numberOfIpsMultipliedWithTimeOut <= 4 * 60 * 60)
                colour = limit;
            TimeSpan time = TimeSpan.FromSeconds(numberOfIpsMultipliedWithTimeOut);
            string seconds = String.Format("{0} days {1} hours {2} minutes {3} second(s)", time.Days, time.Hours, time.Minutes, time.Seconds);
            // The label is rebuilt from the raw request values and HTML-encoded because it is
            // echoed back into the page.
            selectedpage.Response.Write(seconds + "," + colour + "," + HttpUtility.HtmlEncode(context.Request["ipstart"] + "-" + context.Request["ipend"]));
        }

        //counts the number of ip adresses in a range
        private static long IpStartAndIpEndCompare(string ipstart, string ipend)
        {
            long ipCount = 0;
            try
            {
                string[] IpBegin = ipstart.Split('.');
                string[] IpEnd = ipend.Split('.');

                // Octets are compared as text, so identical text adds nothing; equal numbers
                // written differently, such as "01" and "1", are parsed and add 0.
                if (IpBegin[0] != IpEnd[0])
                {
                    int ipbegin = int.Parse(IpBegin[0]);
                    int ipendNum = int.Parse(IpEnd[0]);
                    ipCount = (long)(ipendNum - ipbegin) * 16777216 + ipCount;
                }
                if (IpBegin[1] != IpEnd[1])
                {
                    int ipbegin = int.Parse(IpBegin[1]);
                    int ipendNum = int.Parse(IpEnd[1]);
                    ipCount = (long)(ipendNum - ipbegin) * 65536 + ipCount;
                }
                if (IpBegin[2] != IpEnd[2])
                {
                    int ipbegin = int.Parse(IpBegin[2]);
                    int ipendNum = int.Parse(IpEnd[2]);
                    ipCount = (long)(ipendNum - ipbegin) * 256 + ipCount;
                }
                if (IpBegin[3] != IpEnd[3])
                {
                    int ipbegin = int.Parse(IpBegin[3]);
                    int ipendNum = int.Parse(IpEnd[3]);
                    ipCount = (ipendNum - ipbegin) + ipCount;
                }
                // Adding 1 makes the range inclusive, so a single address where start equals end
                // counts as 1.
                ipCount = 1 + ipCount;
            }
            catch
            {

            }
            // If splitting or parsing throws, the count built so far is returned without the +1,
            // which is 0 when the first step fails.
            return ipCount;
        }

        //Should return a numeric representation from the IP address
        internal static object IPtoIPnumeric(string ipAddress)
        {
            object functionReturnValue = DBNull.Value;

            // Always assume Ip address is in right format

            if (!String.IsNullOrEmpty(ipAddress))
            {
                try
                {
                    int i;
                    // The separator expression reduces to the single character '.'.
                    string[] ipSplitArray = ipAddress.Split(Convert.ToChar(".").ToString().ToCharArray());
                    functionReturnValue = ipSplitArray[0];
                    for (i = 1; i <= 3; i++)
                    {
                        // Octets that are empty or longer than three characters match no case and
                        // are left out of the result.
                        switch (ipSplitArray[i].Length)
                        {
                            case 1:
                                {
                                    //one
                                    functionReturnValue += "00" + ipSplitArray[i];
                                    break;
                                }

                            case 2:
                                {
                                    //two
                                    functionReturnValue += "0" + ipSplitArray[i];
                                    break;
                                }
                            case 3:
                                {
                                    //three
                                    functionReturnValue += ipSplitArray[i];
                                    break;
                                }
                        }

                    }


                }
                catch (Exception)
                {
                    functionReturnValue = DBNull.Value;
                }
            }
            // The value is always returned as a string, even though the declared type is object.
            return functionReturnValue.ToString();

        }

        /// <summary>
        /// Subnet form of the estimate. The address count is 2^(32−range), and the per-address
        /// timeout is fixed at 4 seconds. For example, a /24 has 256 addresses, and with 8 threads
        /// it takes 256×4÷8 = 128 s, shown as "0 days 0 hours 2 minutes 8 second(s)". Returns
        /// "duration,colour,ip/range" with the label HTML-encoded.
        /// </summary>
        private static string GetSubnetTime(string ip, int range, string servername)
        {
            int ipscanThreads = 0;
            long numberOfIPs = 0;

            try
            {
                numberOfIPs = (int)(Math.Pow(2, (32 - range)));
            }
            catch (Exception) { }



            foreach (DataRow ds in DB.ExecuteDataset("SELECT IPscanThreads from tsysASServers WHERE servername = @servername", DB.NewDBParameter("@servername", servername)).Rows)
                ipscanThreads = int.Parse(ds["IPscanThreads"].ToString());

            long numberOfIpsMultipliedWithTimeOut = (numberOfIPs * 4) / ipscanThreads;
            string colour = "#000";
            // Matches the other handlers' rule: anything above 14400 seconds switches to
            // "#FF0000".
            if (numberOfIpsMultipliedWithTimeOut > 4 * 60 * 60)
                colour = "#FF0000";
            TimeSpan time = TimeSpan.FromSeconds(numberOfIpsMultipliedWithTimeOut);
            string seconds = String.Format("{0} days {1} hours {2} minutes {3} second(s)", time.Days, time.Hours, time.Minutes, time.Seconds);
            return seconds + "," + colour + "," + HttpUtility.HtmlEncode(ip + "/" + range);
        }

        /// <summary>
        /// Request-driven form of the subnet estimate. It reads "ip", "range" and "servername" and
        /// writes the same three-part string as the overload.
        /// </summary>
        private static void GetSubnetTime()
        {
            Page selectedpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string Servername = context.Request["servername"];
            int ipscanThreads = 0;
            long numberOfIPs = 0;


            try
            {
                // A missing or non-numeric range throws inside the try and leaves numberOfIPs at
                // 0, so the reply shows a zero duration.
                int range = int.Parse(context.Request["range"]);

                numberOfIPs = (int)(Math.Pow(2, (32 - range)));
            }
            catch (Exception) { }


            foreach (DataRow ds in DB.ExecuteDataset("SELECT IPscanThreads from tsysASServers WHERE servername = @servername", DB.NewDBParameter("@servername", Servername)).Rows)
                ipscanThreads = int.Parse(ds["IPscanThreads"].ToString());

            long numberOfIpsMultipliedWithTimeOut = (numberOfIPs * 4) / ipscanThreads;
            const string limit = "#000";
            string colour = "#FF0000";
            if (numberOfIpsMultipliedWithTimeOut <= 4 * 60 * 60)
                colour = limit;
            TimeSpan time = TimeSpan.FromSeconds(numberOfIpsMultipliedWithTimeOut);
            string seconds = String.Format("{0} days {1} hours {2} minutes {3} second(s)", time.Days, time.Hours, time.Minutes, time.Seconds);
            selectedpage.Response.Write(seconds + "," + colour + "," + HttpUtility.HtmlEncode(context.Request["ip"] + "/" + context.Request["range"]));
        }

        #endregion

        #region Importing IP scan ranges

        /// <summary>
        /// Imports IP scan ranges from an uploaded CSV as an all-or-nothing batch. Each data row is
        /// checked and inserted in its own try, and row errors are collected. Any collected error
        /// is rethrown after the loop so the outer catch sets Error, and then the inserted IDs are
        /// deleted again. The import is logged and credential mappings are refreshed only when
        /// nothing failed.
        /// </summary>
        private static void ImportScanningRanges()
        {
            Page selectedpage = (Page)HttpContext.Current.Handler;
            WS.Exclude.JsReturnObject returnObject;
            string returnMessage;
            FileUpload fileUpload;
            HttpContext context = HttpContext.Current;

            // The upload control is found by its ID on the current page, and the response is
            // cleared so that only the JSON reply is sent.
            fileUpload = (FileUpload)selectedpage.FindControl("FileUpload");
            returnMessage = "";
            returnObject = new WS.Exclude.JsReturnObject();
            context.Response.Clear();

            int importedCounter = 0;
            List<int> iprangeIDlist = new List<int>();
            int rowCounter = 0;

            // A missing file or zero-length content skips the import and goes to the size message
            // in the else branch.
            if (fileUpload.PostedFile != null && fileUpload.PostedFile.ContentLength > 0)
            {
                string fileExtension = Path.GetExtension(fileUpload.FileName).ToLower();

                try
                {
                    // The extension check ignores case because of ToLower; anything other than
                    // .csv is thrown to the outer catch and reported.
                    if (fileExtension != ".csv")
                    {
                        returnMessage += "Only file extensions .csv are allowed.";
                        throw new CustomException(returnMessage, "");
                    }

                    Stream st = fileUpload.PostedFile.InputStream;

                    try
                    {
                        List<string[]> csvRecords = General.ParseCSV(st, -1);

                        if (csvRecords.Count > 0)
                        {
                            // startAmount is the lowest IprangeID present before any insert, or 0
                            // for an empty table; it is used only to choose the wording of the
                            // duplicate message.
                            DataTable tb = DB.ExecuteDataset("SELECT TOP 1 IprangeID FROM tsysIPScanRanges ORDER BY IprangeID ASC");
                            int startAmount = tb.Rows.Count > 0 ? (int)tb.Rows[0][0] : 0;

                            foreach (string[] record in csvRecords)
                            {
                                rowCounter++;

                                // A row is processed only when its first cell is not "start ip",
                                // its second is not "end ip", and it has more than nine fields;
                                // other rows are skipped without any message. The column order is
                                // start IP, end IP, description, ping timeout, dont-ping,
                                // save-pinged-IP, ignore-Windows, new-Windows-only, no-SSH, SSH
                                // port, SIP port.
                                if (!(record[0].ToLower() != "start ip" && record[1].ToLower() != "end ip" && record.Length > 9))
                                    continue;

                                string servername = HttpUtility.UrlDecode(context.Request["servername"]);

                                string ipstart;
                                string ipend;
                                string description;
                                int enabled;
                                int pingTimeout;
                                int savePingedIp;
                                int noSsh;
                                int sshPort;
                                int dontPing;
                                int sipPort;
                                int newWindowsOnly;
                                int ipIgnoreWindows;
                                string nextScan;

                                try
                                {
                                    bool startIPisOk;
                                    bool endIPisOk;
                                    startIPisOk = RegexValidation.IPv4(record[0]);
                                    endIPisOk = RegexValidation.IPv4(record[1]);
                                    if (!startIPisOk || !endIPisOk)
                                    {
                                        // The message names whichever address failed: "Invalid
                                        // Start IP.", "Invalid End IP." or "Invalid Start IP and
                                        // End IP.".
                                        throw new CustomException("Invalid " + (!(startIPisOk) ? "Start IP" : "End IP") + ((!startIPisOk && !endIPisOk) ? " and End IP" : "") + ".", "");
                                    }

                                    ipstart = Regex.Replace(record[0], "0*([0-9]+)", "${1}").Trim();
                                    ipend = Regex.Replace(record[1], "0*([0-9]+)", "${1}").Trim();
                                    description = record[2];
                                    enabled = 1;
                                    // int.Parse throws on any empty or non-numeric option cell,
                                    // which sends the row to the catch so it is reported.
                                    pingTimeout = int.Parse(record[3]);
                                    newWindowsOnly = int.Parse(record[7]);
                                    ipIgnoreWindows = int.Parse(record[6]);
                                    noSsh = int.Parse(record[8]);
                                    savePingedIp = int.Parse(record[5]);
                                    dontPing = int.Parse(record[4]);
                                    // Dont-ping forces save-pinged-IP off, and ignore-Windows
                                    // forces new-Windows-only off, so neither pair is ever stored
                                    // with both flags set.
                                    if (dontPing == 1)
                                        savePingedIp = 0;
                                    if (ipIgnoreWindows == 1)
                                        newWindowsOnly = 0;
                                    sshPort = int.Parse(record[9]);
                                    sipPort = int.Parse(record[10]);
                                    // Every imported range gets 12:00 as its daily time for all
                                    // seven days.
                                    nextScan = "12:00";

                                    #region importrange required validation

                                    if (String.Equals(ipstart, "") || String.Equals(ipend, ""))
                                    {
                                        throw new CustomException("No range specified.", "");
                                    }


                                    #endregion
                                    // The duplicate check uses the start and end with leading
                                    // zeros removed, so a row written with leading zeros still
                                    // matches a stored range.
                                    DataTable ipRangeCount = DB.ExecuteDataset("SELECT IprangeID FROM tsysIPScanRanges WHERE Servername = @servername AND Ipstart = @ipstart AND Ipend = @ipend", DB.NewDBParameter("@servername", servername), DB.NewDBParameter("@ipstart", ipstart), DB.NewDBParameter("@ipend", ipend));

                                    if (ipRangeCount.Rows.Count > 0)
                                    {
                                        // The wording compares the matching ID with startAmount:
                                        // an ID above it is reported as repeated within the file,
                                        // and any other as already existing.
                                        throw new CustomException((int)ipRangeCount.Rows[0][0] > startAmount ? "This IP range has already been mentioned in the import file." : "This IP range already exists.", "");
                                    }

                                    int iprangeID;
                                    // The insert enables all seven days, sets Recurring to 0 and
                                    // both Minutes and Waittime to 1, and stores newWindowsOnly in
                                    // IPIgnoreKnownWindows; the new ID comes back through
                                    // iprangeID.
                                    DB.ExecuteInsert("INSERT INTO tsysIPScanRanges (Servername,Ipstart,Ipend,Enabled,PingTimeout,IPIgnoreWindows,DontPing,Day1,Day2,Day3,Day4,Day5,Day6,Day7,Day1time,\n                                                            Day2time,Day3time,Day4time,Day5time,Day6time,Day7time,NoSSH,Recurring,Minutes,Waittime,SSHport,SIPport,SavePingedIP,Description,IPIgnoreKnownWindows) \n                                                            VALUES(@servername,@ipstart,@ipend,@enabled,@pingTimeout,@ipIgnoreWindows,@dontPing,1,1,1,1,1,1,1,@time,@time,@time,@time,@time,@time,@time,@neSsh,\n                                                            0,1,1,@sshPort,@sipPort,@savePingedIp,@description,@newWindowsOnly)",
                                             out iprangeID,
                                             DB.NewDBParameter("@servername", servername),
                                             DB.NewDBParameter("@ipstart", ipstart),
                                             DB.NewDBParameter("@ipend", ipend),
                                             DB.NewDBParameter("@enabled", enabled),
                                             DB.NewDBParameter("@pingTimeout", pingTimeout),
                                             DB.NewDBParameter("@ipIgnoreWindows", ipIgnoreWindows),
                                             DB.NewDBParameter("@dontPing", dontPing),
                                             DB.NewDBParameter("@neSsh", noSsh),
                                             DB.NewDBParameter("@time", nextScan),
                                             DB.NewDBParameter("@sshPort", sshPort),
                                             DB.NewDBParameter("@savePingedIp", savePingedIp),
                                             DB.NewDBParameter("@description", description),
                                             DB.NewDBParameter("@newWindowsOnly", newWindowsOnly),
                                             DB.NewDBParameter("@sipPort", sipPort)
                                        );
                                    // Each new ID is kept so the whole batch can be deleted if any
                                    // row fails, or its credential mappings refreshed if none
                                    // does.
                                    iprangeIDlist.Add(iprangeID);
                                    importedCounter++;
                                }
                                catch (Exception ex)
                                {
                                    if (record[0].ToLower() != "start ip")
                                    {
                                        // The explanation line is added once, before the first row
                                        // error. Each error line then gives the 1-based row number
                                        // counted over all CSV records, including skipped ones,
                                        // then the addresses when present and the exception text.
                                        if (returnMessage == "")
                                        {
                                            returnMessage += "<br>Some of the rows in the csv could not be imported! Could be that the key has already been imported, or some information is missing. <br>";
                                        }
                                        if (record[0] != "" || record[1] != "")
                                        {
                                            returnMessage += "<br>Row " + rowCounter + ":&nbsp;" + HttpUtility.HtmlEncode(record[0]) + "-" + HttpUtility.HtmlEncode(record[1]) + "&nbsp;&nbsp;&nbsp;" + ex.Message;
                                        }
                                        else
                                        {
                                            returnMessage += "<br>Row " + rowCounter + ":&nbsp;" + ex.Message;
                                        }

                                        // Emsg holds the collected text so the checks after the
                                        // loop can tell whether any row failed.
                                        returnObject.Emsg = returnMessage;
                                    }

                                }
                            }

                            // When nothing was inserted, the collected text is thrown with a
                            // format hint in front; when some rows were inserted but any row
                            // failed, the text is thrown as it is. Either throw reaches the outer
                            // catch.
                            if (importedCounter == 0)
                            {
                                throw new CustomException("There are no valid entries in this file, or the file does not have the correct format. <br><br>" + returnObject.Emsg, "");
                            }
                            if (!String.IsNullOrEmpty(returnObject.Emsg))
                            {
                                throw new CustomException(returnObject.Emsg, "");
                            }
                        }

                    }
                    finally
                    {
                        // The upload stream is disposed whether parsing succeeds or throws.
                        if (st != null)
                        {
                            st.Dispose();
                        }
                    }
                }
                catch (Exception ex)
                {
                    returnObject.Error = true;
                    // The "Could not process" prefix is added only when no row was inserted; a
                    // partial import reports just the thrown message.
                    returnObject.Emsg = (importedCounter > 0 ? "" : "Could not process this file. The file might not have the correct format or have no correct entries. <br><br>") + ex.Message;
                }

                // Any error after inserts deletes every range inserted by this request; the IN
                // list is built only from the integer IDs.
                if (returnObject.Error && iprangeIDlist.Count > 0)
                {
                    DB.ExecuteNonQuery("DELETE FROM tsysIPScanRanges WHERE IprangeID IN (" + String.Join(",", iprangeIDlist) + ")");
                }

                if (!returnObject.Error)
                {
                    // The import is logged only when the whole file went in.
                    LoggingController.InsertLogItem(LogAction.Changed, "Imported IP Ranges from file '" + fileUpload.FileName + "'. (Scanning targets)", User.Current());
                }
            }
            else
            {
                returnObject.Error = true;
                // Reached when there is no file or an empty one; the limit in the text comes from
                // the application's MaxFileSize value.
                returnObject.Emsg = "Filesize has to be between 0MB and " + context.Application["MaxFileSize"] + "MB.";
            }

            // Mappings are refreshed for each inserted range only after a successful import, so
            // IDs that were deleted again are never passed on.
            if (!returnObject.Error)
            {
                // Update Credentials mapping for iprange
                foreach (int iprangeID in iprangeIDlist)
                {
                    CredentialMappingsController.UpdateMapping(CredentialMappingType.IPRange, iprangeID.ToString());
                }
            }

            // The JSON from returnObject is the whole body, since the response was cleared at the
            // start.
            context.Response.Write(returnObject.GetJson());
        }

        #endregion
    }
}
