/*
 * Handles web requests that add and remove scanning exclusions and add and remove scanning
 * targets, reading every input from form fields of the current HttpContext request. Adding an
 * exclusion first checks each selected scanning server, or every row of tsysASServers when
 * isGlobal is set, for an existing entry. Only if none is found does it insert one row per server,
 * so a request either inserts for all chosen servers or reports which servers already hold the
 * exclusion. Each exclusion add or delete that reaches the database then calls
 * UpdateController.Update with the matching UpdateItem and writes a log entry. EditExclusions,
 * DelExclusions and AddScanningTargets finish by writing a JsReturnObject as JSON to the page
 * response, reporting problems through its Error and Emsg fields. DelScanTargets instead hands the
 * context to per-type delete helpers.
 */
namespace LS.CF {
    using System;
    using System.Data;
    using System.Web;
    using LS.Enums;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Web.SessionState;
    using System.Linq;
    using System.Data.SqlClient;
    using System.Data.SqlServerCe;
    using System.ServiceModel;
    using LS.Exceptions;
    using System.Data.Common;
    using System.IO;
    using LS.Controllers;

    static public partial class ScanningServerActions  {

        /// <summary>
        /// Edit the exlcusions
        /// </summary>
        internal static void EditExclusions() {
            // The handler is cast to Page so the JSON result can be written to its Response at the
            // end; every path, including each catch, reaches that final write.
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext ctx = HttpContext.Current;
            // jso starts as a non-error result; branches set Error and Emsg only when something is
            // already excluded or an exception is caught, so a request that changes nothing still
            // answers with this default object.
            WS.Exclude.JsReturnObject jso = new WS.Exclude.JsReturnObject();
            try {
                string strerror = "";
                // Every exclusion type needs a comment field: it is read and trimmed before any
                // branch, so a request without it throws here and is reported through the generic
                // catch.
                var comment = ctx.Request["comment"].Trim();
                // A ticked checkbox posts "on"; when isGlobal is set, every row of tsysASServers
                // is targeted and the per-server checkboxes are ignored.
                var isGlobal = ctx.Request["isGlobal"] == "on";
                var windowsComputer = ctx.Request["excludewindows"];
                var domainName = ctx.Request["domainName"];
                // The server list is loaded once and reused by every branch for both the duplicate
                // check and the inserts; each server's checkbox field is named "server" followed
                // by its ServerName, e.g. "serverA".
                DataTable dtServers = DB.ExecuteDataset("SELECT ServerName FROM tsysASServers");
                // Holds server names for types 1, 2 and 4, and asset type names for type 3; any
                // entry blocks all inserts for the request.
                List<string> scanningServersUsed = new List<string>();

                // If there are multiple scanning servers, check to see if at least one is selected
                if(!isGlobal && dtServers.Rows.Count > 1) {
                    bool hasOneServerSelected = false;
                    foreach(DataRow sRow in dtServers.Rows) {
                        if(ctx.Request["server" + sRow["ServerName"]] == "on") {
                            hasOneServerSelected = true;
                            break;
                        }
                    }
                    if(!hasOneServerSelected) {
                        throw new Exception("* No scanserver selected.");
                    }
                }

                // The exclusions field selects the kind: "1" Windows computer name, "2" domain,
                // "3" asset types, "4" IP address or range, "5" event source and ID. Any other
                // value leaves jso untouched.
                if(ctx.Request["exclusions"] == "1") {
                    // The checksum is validated against the untrimmed posted value; when it does
                    // not match, nothing is checked or inserted and the default non-error result
                    // is written.
                    if(General.ValidChecksum(ctx.Request["chksm"], windowsComputer)) {
                        // Trimmed only after the checksum check, so the name that is compared and
                        // stored carries no surrounding spaces.
                        windowsComputer = windowsComputer.Trim();
                        foreach(DataRow sRow in dtServers.Rows) {
                            if(isGlobal || ctx.Request["server" + sRow["ServerName"]] == "on") {
                                // The duplicate check runs for every selected server before any
                                // insert: if even one chosen server already excludes this name, no
                                // server gets a new row.
                                object serverSetting = DB.ExecuteScalar("SELECT AssetName FROM TsysDonotscan WHERE Servername = @ServerName AND Assetname=@Assetname",
                                                                DB.NewDBParameter("@ServerName", sRow["ServerName"].ToString()),
                                                                DB.NewDBParameter("@Assetname", windowsComputer));
                                if(serverSetting != null) {
                                    scanningServersUsed.Add(sRow["ServerName"].ToString());
                                }
                            }
                        }
                        // With a single server the message has no list; otherwise the names are
                        // joined into HTML list items, e.g. servers A and B give
                        // "<li>A</li><li>B</li>" inside the ul.
                        if(scanningServersUsed.Count > 0) {
                            if(dtServers.Rows.Count == 1) {
                                strerror = "This computer is already excluded.";
                            } else {
                                strerror = "This computer is already exluded for the following scanservers: <ul style=\"margin: 5px 0px 0px 0px;\"><li>";
                                strerror += string.Join("</li><li>", scanningServersUsed) + "</li></ul>";
                            }
                        } else {
                            // Uses the same server filter as the check loop, giving one
                            // TsysDonotscan row per selected server, each with the same name and
                            // comment.
                            foreach(DataRow sRow in dtServers.Rows) {
                                if(isGlobal || ctx.Request["server" + sRow["ServerName"]] == "on") {
                                    DB.ExecuteNonQuery("INSERT INTO TsysDonotscan(AssetName, Comment, ServerName) VALUES(@AssetName, @Comment,@ServerName)",
                                                        DB.NewDBParameter("@AssetName", windowsComputer),
                                                        DB.NewDBParameter("@Comment", comment),
                                                        DB.NewDBParameter("@ServerName", sRow["ServerName"]));
                                }
                            }
                        }
                        // strerror stays empty only when the inserts ran, so the update notice and
                        // log entry follow a real change and the error fields are set otherwise.
                        if(string.IsNullOrEmpty(strerror)) {
                            LS.Controllers.UpdateController.Update(UpdateItem.DoNotScan);
                            LoggingController.InsertLogItem(LogAction.Added, "Added Exclusion of type 'Windows computer'. (Scanning exclusions)", User.Current());
                        } else {
                            jso.Error = true;
                            jso.Emsg = strerror;
                        }
                    }
                } else if(ctx.Request["exclusions"] == "2") {
                    // Mirrors the Windows computer branch against tsysDomainExclude: checksum on
                    // the raw value, trim, per-server duplicate check, then one row per selected
                    // server.
                    if(General.ValidChecksum(ctx.Request["chksm"], domainName)) {
                        domainName = domainName.Trim();
                        foreach(DataRow sRow in dtServers.Rows) {
                            if(isGlobal || ctx.Request["server" + sRow["ServerName"]] == "on") {
                                object serverSetting = DB.ExecuteScalar("SELECT DomainName FROM tsysDomainExclude WHERE Servername = @ServerName AND DomainName = @DomainName",
                                                                DB.NewDBParameter("@ServerName", sRow["ServerName"].ToString()),
                                                                DB.NewDBParameter("@DomainName", domainName));
                                if(serverSetting != null) {
                                    scanningServersUsed.Add(sRow["ServerName"].ToString());
                                }
                            }
                        }
                        if(scanningServersUsed.Count > 0) {
                            if(dtServers.Rows.Count == 1) {
                                strerror = "This domain is already excluded.";
                            } else {
                                strerror = "This domain is already exluded for the following scanservers:<ul style=\"margin: 5px 0px 0px 0px;\"><li>";
                                strerror += string.Join("</li><li>", scanningServersUsed) + "</li></ul>";
                            }
                        } else {
                            foreach(DataRow sRow in dtServers.Rows) {
                                if(isGlobal || ctx.Request["server" + sRow["ServerName"]] == "on") {
                                    DB.ExecuteNonQuery("INSERT INTO tsysDomainExclude(ServerName, DomainName, Comment) VALUES(@ServerName, @DomainName, @Comment)",
                                                        DB.NewDBParameter("@ServerName", sRow["ServerName"]),
                                                        DB.NewDBParameter("@DomainName", domainName),
                                                        DB.NewDBParameter("@Comment", comment));
                                }
                            }
                        }
                        if(string.IsNullOrEmpty(strerror)) {
                            LS.Controllers.UpdateController.Update(UpdateItem.DomainExclusions);
                            LoggingController.InsertLogItem(LogAction.Added, "Added Exclusion of type 'Domain exclusion'. (Scanning exclusions)", User.Current());
                        } else {
                            jso.Error = true;
                            jso.Emsg = strerror;
                        }
                    }
                } else if(ctx.Request["exclusions"] == "3") {//assetexclussions
                    // excludedTypes is a comma-separated list of AssetType values; empty pieces
                    // are dropped, so ",,3," yields just "3", and an empty list throws before any
                    // query runs.
                    string[] assettypes = (ctx.Request["excludedTypes"] ?? "").Trim().Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    if(assettypes.Length == 0) {
                        throw new CustomException("* " + Tr.Do("Select at least one asset type"), "");
                    }

                    // Check to see if one or more of the asset types are already excluded for all scanservers (or the selected ones)
                    for(int i = 0; i < assettypes.Length; i++) {
                        // The type row is loaded only to put its AssetTypename into the error
                        // list; Rows[0] is read only when an existing exclusion row was found for
                        // that type.
                        DataTable dtAssetType = DB.ExecuteDataset("select AssetType, AssetTypename, AssetTypeIcon16 from tsysAssetTypes where AssetType = @assettype", DB.NewDBParameter("@assettype", assettypes[i]));

                        foreach(DataRow sRow in dtServers.Rows) {
                            if(isGlobal || ctx.Request["server" + sRow["ServerName"]] == "on") {
                                DataTable dtServerSetting = DB.ExecuteDataset("SELECT AssetType FROM tsysAssetTypeExclude WHERE AssetType = @assettype AND ServerName = @ScanServer",
                                                                DB.NewDBParameter("@assettype", assettypes[i]),
                                                                DB.NewDBParameter("@ScanServer", sRow["ServerName"]));
                                // The break stops at the first server that already excludes this
                                // type, so each type name appears at most once in the list even
                                // when several servers hold it.
                                if(dtServerSetting.Rows.Count > 0) {
                                    scanningServersUsed.Add(dtAssetType.Rows[0]["AssetTypename"].ToString());
                                    break;
                                }
                            }
                        }
                    }
                    // Unlike the other branches, this message always uses the list form, whatever
                    // the server count, and it sets the error fields directly.
                    if(scanningServersUsed.Count > 0) {
                        strerror = "The following asset types are already excluded for the selected scanservers:<ul style=\"margin: 5px 0px 0px 0px;\"><li>";
                        strerror += string.Join("</li><li>", scanningServersUsed) + "</li></ul>";
                        jso.Error = true;
                        jso.Emsg = strerror;
                    } else {
                        // Inserts one tsysAssetTypeExclude row per submitted type per selected
                        // server; e.g. types 1 and 5 with two selected servers give four rows.
                        for(int i = 0; i < assettypes.Length; i++) {
                            DataTable dtAssetType = DB.ExecuteDataset("select AssetType, AssetTypename, AssetTypeIcon16 from tsysAssetTypes where AssetType = @assettype", DB.NewDBParameter("@assettype", assettypes[i]));
                            foreach(DataRow sRow in dtServers.Rows) {
                                if(isGlobal || ctx.Request["server" + sRow["ServerName"]] == "on") {
                                    DB.ExecuteNonQuery("insert into tsysAssetTypeExclude(AssetType, ServerName, Comment) VALUES(@assettype,@ServerName, @Comment)",
                                                        DB.NewDBParameter("@assettype", assettypes[i]),
                                                        DB.NewDBParameter("@ServerName", sRow["ServerName"]),
                                                        DB.NewDBParameter("@Comment", comment));
                                }
                            }
                        }
                        LS.Controllers.UpdateController.Update(UpdateItem.AssetTypeExclusions);
                        LoggingController.InsertLogItem(LogAction.Added, "Added Exclusion of type 'Assettype exclusion'. (Scanning exclusions)", User.Current());
                    }
                } else if(ctx.Request["exclusions"] == "4") {
                    // The checksum covers the raw IPaddress field as posted, before splitting or
                    // zero stripping.
                    if(General.ValidChecksum(ctx.Request["chksm"], ctx.Request["IPaddress"])) {
                        // Add IP range
                        string ipRange = "";
                        // A '-' marks a "start-end" range; without one the field is a single
                        // address. Only the first two pieces of the split are read.
                        string[] ipS = ctx.Request["IPaddress"].Split('-');
                        if(ipS.Length > 1) {
                            string startIPAddress = System.Text.RegularExpressions.Regex.Replace(ipS[0], @"0*([0-9]+)", "${1}");
                            string endIPAddress = System.Text.RegularExpressions.Regex.Replace(ipS[1], @"0*([0-9]+)", "${1}");
                            // Both ends must have exactly four dot-separated parts; anything else,
                            // such as "10.0.0" or IPv6 text, is rejected with the same message.
                            if(ipS[0].Split('.').Length == 4 && ipS[1].Split('.').Length == 4) {
                                string[] startIP = ipS[0].Split('.');
                                // Each start octet must parse as an int, be at most four
                                // characters and not exceed 255; the length limit still allows
                                // zero-padded forms such as "0010".
                                for(var sip = 0; sip < 4; sip++) {
                                    {
                                        int x;
                                        if(!int.TryParse(startIP[sip], out x)) {
                                            throw new CustomException("Please enter a valid IPv4 range.", "");
                                        }
                                    }
                                    if(startIP[sip].Length > 4) {
                                        throw new CustomException("Please enter a valid IPv4 range.", "");
                                    }
                                    if(int.Parse(startIP[sip]) > 255) {
                                        throw new CustomException("Please enter a valid IPv4 range.", "");
                                    }
                                }
                                string[] endIP = ipS[1].Split('.');
                                // The end address gets the same three octet rules as the start.
                                for(var eip = 0; eip < 4; eip++) {
                                    {
                                        int x;
                                        if(!int.TryParse(endIP[eip], out x)) {
                                            throw new CustomException("Please enter a valid IPv4 range.", "");
                                        }
                                    }
                                    if(endIP[eip].Length > 4) {
                                        throw new CustomException("Please enter a valid IPv4 range.", "");
                                    }
                                    if(int.Parse(endIP[eip]) > 255) {
                                        throw new CustomException("Please enter a valid IPv4 range.", "");
                                    }
                                }
                            } else {
                                throw new CustomException("Please enter a valid IPv4 range.", "");
                            }
                            if(int.Parse(ipS[0].Split('.')[0]) > int.Parse(ipS[1].Split('.')[0])) {
                                throw new CustomException("The end IP should be bigger than the start IP of the range", "");
                            }
                            if(int.Parse(ipS[0].Split('.')[0]) == int.Parse(ipS[1].Split('.')[0])
                                    && int.Parse(ipS[0].Split('.')[1]) > int.Parse(ipS[1].Split('.')[1])) {
                                throw new CustomException("The end IP should be bigger than the start IP of the range", "");
                            }

                            if(
                                int.Parse(ipS[0].Split('.')[0]) == int.Parse(ipS[1].Split('.')[0])
                                && int.Parse(ipS[0].Split('.')[1]) == int.Parse(ipS[1].Split('.')[1])
                                && int.Parse(ipS[0].Split('.')[2]) > int.Parse(ipS[1].Split('.')[2])
                            ) { throw new CustomException("The end IP should be bigger than the start IP of the range", ""); }

                            if(int.Parse(ipS[0].Split('.')[0]) == int.Parse(ipS[1].Split('.')[0])
                                && int.Parse(ipS[0].Split('.')[1]) == int.Parse(ipS[1].Split('.')[1])
                                && int.Parse(ipS[0].Split('.')[2]) == int.Parse(ipS[1].Split('.')[2])
                                && int.Parse(ipS[0].Split('.')[3]) > int.Parse(ipS[1].Split('.')[3])
                                ) { throw new CustomException("The end IP should be bigger than the start IP of the range", ""); }

                            ipRange = (startIPAddress + "-" + endIPAddress).Trim();
                        } else// Add IP Address
                          {
                            // A single address gets the same zero stripping and the same
                            // four-part, octet-range validation as each end of a range.
                            string ipAddress = System.Text.RegularExpressions.Regex.Replace(ipS[0], @"0*([0-9]+)", "${1}");

                            if(ipS[0].Split('.').Length == 4) {
                                string[] ip = ipS[0].Split('.');
                                for(var i = 0; i < 4; i++) {
                                    {
                                        int x;
                                        if(!int.TryParse(ip[i], out x)) {
                                            throw new CustomException("Please enter a valid IPv4 range.", "");
                                        }
                                    }
                                    if(ip[i].Length > 4) {
                                        throw new CustomException("Please enter a valid IPv4 range.", "");
                                    }
                                    if(int.Parse(ip[i]) > 255) {
                                        throw new CustomException("Please enter a valid IPv4 range.", "");
                                    }
                                }
                            } else {
                                throw new CustomException("Please enter a valid IPv4 range.", "");
                            }
                            ipRange = ipAddress.Trim();
                        }

                        // Check to see if one or more of the IP ranges or addresses are already excluded for all scanservers (or the selected ones)
                        foreach(DataRow sRow in dtServers.Rows) {
                            if(isGlobal || ctx.Request["server" + sRow["ServerName"]] == "on") {
                                if(DB.ExecuteDataset("SELECT Servername FROM tsysIPExclude WHERE Servername = @servername AND IPaddress = @ipaddress",
                                        DB.NewDBParameter("@servername", sRow["ServerName"]),
                                        DB.NewDBParameter("@ipaddress", ipRange)).Rows.Count > 0) {
                                    scanningServersUsed.Add(sRow["ServerName"].ToString());
                                }
                            }
                        }
                        // Rows are inserted only when no selected server already holds this value,
                        // so the request again succeeds for all chosen servers or for none.
                        if(scanningServersUsed.Count == 0) {
                            foreach(DataRow sRow in dtServers.Rows) {
                                if(isGlobal || ctx.Request["server" + sRow["ServerName"]] == "on") {
                                    DB.ExecuteNonQuery("INSERT INTO tsysIPExclude(Servername, IPaddress, Comment) VALUES(@Servername,@IPaddress,@Comment)",
                                                        DB.NewDBParameter("@Servername", sRow["ServerName"]),
                                                        DB.NewDBParameter("@IPaddress", ipRange),
                                                        DB.NewDBParameter("@Comment", comment));
                                }
                            }
                            LS.Controllers.UpdateController.Update(UpdateItem.IpExcluxions);
                            LoggingController.InsertLogItem(LogAction.Added, "Added Exclusion of type 'IP Address exclusion'. (Scanning exclusions)", User.Current());
                        } else {
                            if(dtServers.Rows.Count > 1) {
                                // The wording picks "IP range" or "IP address" by whether the
                                // stored value contains '-'; the server list appears only when
                                // more than one server exists.
                                strerror = "This " + (ipRange.Contains('-') ? "IP range" : "IP address") + " is already exluded for the following scanservers:<ul style=\"margin: 5px 0px 0px 0px;\"><li>";
                                strerror += string.Join("</li><li>", scanningServersUsed) + "</li></ul>";
                            } else {
                                strerror = "This " + (ipRange.Contains('-') ? "IP range" : "IP address") + " is already exluded.";
                            }
                            jso.Error = true;
                            jso.Emsg = strerror;
                        }
                    }
                } else if(ctx.Request["exclusions"] == "5") {
                    // Event exclusions are stored in tsyseventignore without a server name, so
                    // they apply across servers and the server loops are not used.
                    int recordsAffected = 0;
                    int eventId;
                    // An empty EventID and a non-numeric one get different messages; eventId then
                    // holds the parsed number used by both the lookup and the insert.
                    if(string.IsNullOrEmpty(ctx.Request["EventID"].ToString())) {
                        throw new CustomException("The event ID was not in a correct format", "");
                    }

                    if(!int.TryParse(ctx.Request["EventID"], out eventId)) {
                        throw new CustomException("The event ID must be a numeric value.", "");
                    }
                    string sourceName = ctx.Request["Sourcename"];
                    if(string.IsNullOrEmpty(sourceName)) {
                        throw new CustomException("The event name was empty", "");
                    }

                    // Duplicates are keyed on source name plus event code; the plain Exception
                    // thrown here is reported through General.CatchException.
                    if(DB.ExecuteDataset("SELECT Sourcename FROM tsyseventignore WHERE Sourcename = @source AND Eventcode = @code",
                            DB.NewDBParameter("@source", sourceName),
                            DB.NewDBParameter("@code", eventId)).Rows.Count > 0) {
                        throw new Exception("This event is already excluded.");
                    }

                    // The insert runs only after the event ID and source name checks above have
                    // passed and no duplicate was found.
                    DB.ExecuteInsert("INSERT INTO tsyseventignore(Sourcename, Eventcode, Comment) VALUES(@source,@code, @Comment)",
                                        out recordsAffected,
                                        DB.NewDBParameter("@source", sourceName),
                                        DB.NewDBParameter("@code", eventId),
                                        DB.NewDBParameter("@Comment", comment));
                    LS.Controllers.UpdateController.Update(UpdateItem.EventsIgnore);
                    LoggingController.InsertLogItem(LogAction.Added, "Added Exclusion of type 'Eventsource - Event ID exclusion'. (Scanning exclusions)", User.Current());
                }
            } catch(System.Data.SqlClient.SqlException ex) {
                // SQL Server errors 2601 and 2627 are unique index and unique constraint
                // violations; both produce the fixed duplicate-address message whatever the
                // exclusion type, while other SQL errors show the error code and message.
                jso.Error = true;

                if(ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627) {
                    jso.Emsg = "This IP address already exists! \n Please enter a unique IP address.";
                } else
                    jso.Emsg = ex.ErrorCode + ": " + ex.Message;
            } catch(System.Data.SqlServerCe.SqlCeException ex) {
                // For SQL Server Compact, native error 25016 is handled the same way as the two
                // SQL Server codes above.
                jso.Error = true;

                if(ex.Errors[0].NativeError == 25016) {
                    jso.Emsg = "This IP address already exists! \n Please enter a unique IP address.";
                } else
                    jso.Emsg = ex.ErrorCode + ": " + ex.Message;
            } catch(Exception ex) {
                // All other exceptions, including the CustomException validation messages and the
                // plain Exceptions thrown above, go to General.CatchException together with the
                // request's originalvalue field.
                General.CatchException(ref jso, ex, ctx.Request["originalvalue"]);
            }
            page.Response.Write(jso.GetJson());
        }
        /// <summary>
        /// Describes which scanning servers hold an exclusion: the type code "1" to "4", the same
        /// codes as EditExclusions, picks the table and key column, then the rows matching the
        /// excluded value are counted against all servers.
        /// </summary>
        private static string CheckUsedScanningServers(string excluded, string scanninserver, string exclusiontype) {
            string used_scanningservers = "";
            string tablename = "";
            string identifier = "";

            switch(exclusiontype) {
                case "1":
                    tablename = "TsysDonotscan";
                    identifier = "AssetName";
                    break;
                case "2":
                    tablename = "tsysDomainExclude";
                    identifier = "DomainName";
                    break;
                case "3":
                    tablename = "tsysAssetTypeExclude";
                    identifier = "AssetType";
                    break;
                case "4":
                    tablename = "tsysIPExclude";
                    identifier = "IPaddress";
                    break;
            }

            DataTable scanservers, servers_to_check;

            scanservers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            // The table and column names come only from the switch above; the excluded value is
            // passed as a parameter.
            servers_to_check = DB.ExecuteDataset("SELECT * FROM " + tablename + " WHERE " + identifier + " = @excluded", DB.NewDBParameter("@excluded", excluded));

            // The match is made by counting rows: as many rows as servers gives "All
            // Scanningservers", and no rows returns the scanninserver argument unchanged.
            if(scanservers.Rows.Count == servers_to_check.Rows.Count) {
                used_scanningservers = "All Scanningservers";
            } else if(servers_to_check.Rows.Count == 0) {
                used_scanningservers = scanninserver;
            } else {
                // With rows A and B, the first pass builds ", A", which is trimmed to "A", and the
                // second builds "A, B"; a single row yields its name alone.
                foreach(DataRow row in servers_to_check.Rows) {
                    if(servers_to_check.Rows.Count == 1) {
                        used_scanningservers = row["Servername"].ToString();
                    } else {
                        used_scanningservers += ", " + row["Servername"];
                    }
                    used_scanningservers = used_scanningservers.Trim(new char[] { ' ', ',' });

                }
            }
            used_scanningservers = used_scanningservers.TrimEnd(',');
            return used_scanningservers;
        }

        /// <summary>
        /// Delete the exlcusions
        /// </summary>
        private static void DelExclusions() {
            // Removes one exclusion chosen by the type field, using the same codes as
            // EditExclusions; target holds the value to remove and Servername the URL-encoded
            // scanning server.
            HttpContext ctx = HttpContext.Current;
            WS.Exclude.JsReturnObject jso = new WS.Exclude.JsReturnObject();
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            try {
                var scanningServerName = HttpUtility.UrlDecode(ctx.Request["Servername"]);
                var targetValue = ctx.Request["target"];
                // With excludeOption "all" the server filter is left out of the SQL, removing the
                // exclusion from every scanning server; the server parameter is still passed but
                // not referenced.
                var excludeAll = (ctx.Request["excludeOption"] ?? "") == "all";

                if(ctx.Request["type"] == "1") {
                    //Windows Asset
                    DB.ExecuteNonQuery("DELETE FROM TsysDonotscan WHERE AssetName=@AssetName" + (excludeAll ? "" : " AND Servername=@Servername"),
                                      DB.NewDBParameter("@AssetName", targetValue),
                                      DB.NewDBParameter("@Servername", scanningServerName));

                    // The update notice and log entry run only after the delete returns; an
                    // exception skips both and sends back only its message.
                    LS.Controllers.UpdateController.Update(UpdateItem.DoNotScan);
                    LoggingController.InsertLogItem(LogAction.Deleted, "Deleted exclusion of type 'Windows computer'. (Scanning exclusions)", User.Current());
                } else if(ctx.Request["type"] == "2") {
                    //Domain
                    DB.ExecuteNonQuery("DELETE FROM tsysDomainExclude WHERE DomainName = @DomainName" + (excludeAll ? "" : " AND ServerName = @ServerName"),
                                       DB.NewDBParameter("@DomainName", targetValue),
                                       DB.NewDBParameter("@ServerName", scanningServerName));

                    LS.Controllers.UpdateController.Update(UpdateItem.DomainExclusions);
                    LoggingController.InsertLogItem(LogAction.Deleted, "Deleted exclusion of type 'Domain'. (Scanning exclusions)", User.Current());
                } else if(ctx.Request["type"] == "3") {
                    //assetype
                    string assetType = DB.ExecuteScalar("select AssetType from tsysAssetTypes where AssetTypename = @assettypename",
                                                        DB.NewDBParameter("@assettypename", targetValue)).ToString();
                    // For asset types the target is the display name, so it is first resolved to
                    // its AssetType id through tsysAssetTypes before the delete.
                    DB.ExecuteNonQuery("delete from tsysAssetTypeExclude where AssetType = @assettype" + (excludeAll ? "" : " AND ServerName = @ServerName"),
                                        DB.NewDBParameter("@assettype", assetType),
                                        DB.NewDBParameter("@ServerName", scanningServerName));

                    LS.Controllers.UpdateController.Update(UpdateItem.AssetTypeExclusions);
                    LoggingController.InsertLogItem(LogAction.Deleted, "Deleted exclusion of type 'Assettype'. (Scanning exclusions)", User.Current());
                } else if(ctx.Request["type"] == "4") {
                    //ipaddress
                    DB.ExecuteNonQuery("DELETE FROM tsysIPExclude WHERE IPaddress=@IPaddress" + (excludeAll ? "" : " AND ServerName=@ServerName"),
                                      DB.NewDBParameter("@IPaddress", targetValue),
                                      DB.NewDBParameter("@ServerName", scanningServerName));

                    LS.Controllers.UpdateController.Update(UpdateItem.IpExcluxions);
                    LoggingController.InsertLogItem(LogAction.Deleted, "Deleted exclusion of type 'IP Address'. (Scanning exclusions)", User.Current());
                } else if(ctx.Request["type"] == "5") {
                    //event
                    string value = ctx.Request["eventid"];
                    // Event exclusions are removed by their IgnoreID row key from the eventid
                    // field, not by source and code, and have no per-server option.
                    DB.ExecuteNonQuery("DELETE FROM tsyseventignore WHERE IgnoreID=@IgnoreID",
                                       DB.NewDBParameter("@IgnoreID", value));

                    LS.Controllers.UpdateController.Update(UpdateItem.EventsIgnore);
                    LoggingController.InsertLogItem(LogAction.Deleted, "Deleted exclusion of type 'Eventsource - Eventid'. (Scanning exclusions)", User.Current());
                }
            } catch(Exception ex) {
                // Only the exception message is returned here, whereas EditExclusions passes
                // exceptions to General.CatchException.
                jso.Error = true; jso.Emsg = ex.Message;
            }
            page.Response.Write(jso.GetJson());
        }

        internal static void AddScanningTargets() {
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext ctx = HttpContext.Current;
            WS.Exclude.JsReturnObject jso = new WS.Exclude.JsReturnObject();

            try {
                // ScanningTarget is an integer cast to ScanningTargetType; a non-numeric value
                // throws and is reported by the catch, and a number without a case leaves the
                // default result.
                switch((ScanningTargetType)int.Parse(ctx.Request["ScanningTarget"])) {
                    case ScanningTargetType.ADDomain:
                        // Each helper returns the result object that replaces the local jso, so
                        // any error it reports reaches the response.
                        jso = ActiveScanningConfig();
                        break;
                    case ScanningTargetType.Workgroup:
                        jso = AddWorkgroup();
                        break;
                    case ScanningTargetType.IPRange:
                        jso = AddIPrange();
                        break;
                    case ScanningTargetType.AssetGroup:
                        // Asset group, asset type and report share AddAssetGroup, told apart by 1,
                        // 2 and 3; the two schedule targets and the two eventlog targets share
                        // AddSchedule and AddEventlogscan in the same way.
                        jso = AddAssetGroup(1);
                        break;
                    case ScanningTargetType.AssetType:
                        jso = AddAssetGroup(2);
                        break;
                    case ScanningTargetType.Report:
                        jso = AddAssetGroup(3);
                        break;
                    case ScanningTargetType.WindowsComputer:
                        jso = AddSchedule(1);
                        break;
                    case ScanningTargetType.ADComputerPath:
                        jso = AddSchedule(2);
                        break;
                    case ScanningTargetType.ADUserOrGroupPath:
                        jso = SaveFormAddUser();
                        break;
                    case ScanningTargetType.WindowsComputerEventlog:
                        jso = AddEventlogscan(1);
                        break;
                    case ScanningTargetType.ADPathEventlog:
                        jso = AddEventlogscan(2);
                        break;
                    case ScanningTargetType.AwsRegion:
                        jso = AddAwsRegion();
                        break;
                    case ScanningTargetType.Office365:
                        jso = AddOffice365Target();
                        break;
                    case ScanningTargetType.Azure:
                        jso = AddAzureTarget();
                        break;
                    case ScanningTargetType.Intune:
                        jso = AddIntuneTarget();
                        break;
                    default:
                        break;
                }
            } catch(Exception ex) {
                General.CatchException(ref jso, ex, ctx.Request["originalvalue"]);
            }
            page.Response.Write(jso.GetJson());
        }

        private static void DelScanTargets() {
            HttpContext ctx = HttpContext.Current;
            // TargetName carries the target type's display name, matched after trimming; it is a
            // different key from the numeric ScanningTarget used when adding.
            var targetName = ctx.Request["TargetName"].Trim();

            switch(targetName) {
                case "Active Directory Domain":
                    DeleteDomain(ctx);
                    break;
                case "Workgroup":
                    DelWorkgroup(ctx);
                    break;
                case "IP Range":
                    DelIprange(ctx);
                    break;
                // The four asset group, type and report names all go to DelAssetGroup, and the
                // paired names below share one helper each; every helper receives the context and
                // reads its own fields.
                case "Asset Group":
                case "Asset Type":
                case "Asset Report":
                case "Report":
                    DelAssetGroup(ctx);
                    break;
                case "Windows Computer":
                case "Active Directory Computer Path":
                    DelScheduledscan(ctx);
                    break;
                case "Active Directory User Path":
                    DelUserscan(ctx);
                    break;
                case "Windows Computer (Eventlog only)":
                case "Active Directory Path (Eventlog only)":
                    DelEventlogscan(ctx);
                    break;
                case "AWS Region":
                    DelAwsScanningRegion(ctx);
                    break;
                case "Office 365":
                    DelOffice365ScanningTarget(ctx);
                    break;
                case "Azure":
                    DelAzureScanningTarget(ctx);
                    break;
                case "Intune":
                    DeleteIntuneScanningTarget(ctx);
                    break;
                default:
                    break;
            }

            // The log entry is written for any name, including one with no matching case; there is
            // no catch here, so an exception from a helper skips it and propagates to the caller.
            LoggingController.InsertLogItem(LogAction.Deleted, "Deleted scanning target of type '" + targetName + "'. (Scanning targets)", User.Current());
        }
    }
}
