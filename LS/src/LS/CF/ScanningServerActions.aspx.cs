/*
 * Handles the server-side actions behind the scanning-targets pages for one scanning server, and
 * each action reads its inputs from the current HttpContext request. An uploaded .txt or .csv list
 * of server names is parsed into rows and passed to the parent window as JSON. Adding, editing,
 * deleting and bulk-toggling scanning targets write tsysAssetGroupScan, where a target is an asset
 * group, an asset type or a report, chosen by the integer type 1, 2 or 3. Asset type exclusions
 * are rows of tsysAssetTypeExclude keyed by server name. After each database write the matching
 * UpdateController.Update item is called, and add, edit and exclusion results return rows of
 * prebuilt HTML cells in a WS.Exclude.JsReturnObject.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.IO;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS.Exceptions;
using LS.Models;
using LS.Controllers;
using LS.Models.AWS;
using LS.Controllers.Aws;
using LS.Enums;
using LS.Controllers.Office365;
using LS.Controllers.Intune;
using LS.DAL;

namespace LS.CF
{
    public static partial class ScanningServerActions
    {
        /// <summary>
        /// Handles a posted server-name list file. On success it writes a script to the response
        /// instead of a normal page. On any failure it redirects back to the addscanningtext action
        /// and passes the message in the error query parameter.
        /// </summary>
        private static void GetText()
        {
            // The handler is cast to Page so the FileText upload control can be found on it. The
            // method needs a real page request and fails if the current handler is not a Page.
            var page = (Page) HttpContext.Current.Handler;
            var ctx = HttpContext.Current;
            Stream strm;
            var file = (FileUpload) (page.FindControl("FileText"));
            // Collects the user-facing error text. It is used both as the exception message and in
            // the redirect URL.
            var z = "";
            // Accumulates one string array per parsed line. Its JSON is handed to the parent
            // window when parsing succeeds.
            var o = new WS.Exclude.JsReturnObject();
            // Clear any error page which had error
            ctx.Response.Clear();

            // A missing file and an empty file (ContentLength 0) both take the size-error branch.
            // A file with content goes on to the extension check.
            if (file.PostedFile != null && file.PostedFile.ContentLength > 0)
            {
                // Lowercasing lets ".CSV" or ".Txt" pass the check below. A name with no extension
                // gives an empty string and is rejected.
                var fileExtension = Path.GetExtension(file.FileName).ToLower();

                try
                {
                    // Check whether file is .txt or .csv
                    if (fileExtension != ".txt" && fileExtension != ".csv")
                    {
                        z += "Only file extensions .csv and .txt are allowed.";
                        // Thrown inside the try so that the catch below turns it into the same
                        // redirect that parse errors produce.
                        throw new CustomException(z, "");
                    }

                    // User File for reading line by line
                    strm = file.PostedFile.InputStream;

                    // Disposes the uploaded input stream when either branch finishes, including
                    // when parsing throws.
                    using (strm)
                    {
                        if (fileExtension == ".txt")
                        {
                            // Read file line by line and import to servernames
                            using (var rdr = new StreamReader(strm))
                            {
                                // Each line becomes one row. ReadLine strips the line terminator,
                                // so in practice the split happens on commas and semicolons.
                                string line;
                                while ((line = rdr.ReadLine()) != null)
                                {
                                    // StringSplitOptions.None keeps empty entries. For example,
                                    // "srv1,,srv2;" gives {"srv1", "", "srv2", ""}, and a blank
                                    // line gives a single empty string.
                                    string[] servernames = line.Split(new[] { "\r\n", "\n", ",", ";" }, StringSplitOptions.None);
                                    // Rows are added in file order, so the parent receives them in
                                    // the same order as the lines.
                                    o.AddedRows.Add(servernames);
                                }
                            }
                        }
                        else
                        {
                            // Read file line by line and import to servernames
                            List<string[]> csvRows = General.ParseCSV(strm);
                            // CSV parsing is delegated to General.ParseCSV. Each parsed row is
                            // copied with ToArray before it is added.
                            if (csvRows.Count > 0)
                                foreach (string[] csvRow in csvRows)
                                    o.AddedRows.Add(csvRow.ToArray());
                        }
                    }

                    // Runs closeIframe in the parent window with the JSON rows. The parent page
                    // must define that function to receive the result.
                    ctx.Response.Write("<script>window.parent.closeIframe(" + o.GetJson() + ");</script>");
                }
                catch (Exception ex)
                {
                    // The message is HTML-encoded before it is written. Redirect then sends the
                    // user back with the message URL-encoded in the query string.
                    ctx.Response.Write(HttpUtility.HtmlEncode(ex.Message));
                    ctx.Response.Redirect("ScanningServerActions.aspx?action=addscanningtext&error=" + HttpUtility.UrlEncode(ex.Message));
                }
            }
            else
            {
                // The message includes the application-wide MaxFileSize setting. It is shown
                // whenever no file arrived or the file was empty.
                z += "Filesize has to be between 0MB and " + ctx.Application["MaxFileSize"] + "MB.";
                ctx.Response.Write(z);
                // Response.Redirect(string) ends the response, so nothing after this runs for the
                // request.
                ctx.Response.Redirect("ScanningServerActions.aspx?action=addscanningtext&error=" + z);
            }
        }

        /// <summary>
        /// Creates one scanning target for the server in the servername field. The type argument
        /// selects 1 for an asset group, 2 for an asset type or 3 for a report. The method returns
        /// a table row of HTML cells for the new target, and failures go to General.CatchException
        /// instead of propagating.
        /// </summary>
        private static WS.Exclude.JsReturnObject AddAssetGroup(int type)
        {
            var ctx = HttpContext.Current;
            var o = new WS.Exclude.JsReturnObject();
            try
            {
                var servername = ctx.Request["servername"];
                // Checkbox fields arrive as "on" only when checked, and an absent field is null.
                // Both map to 1 or 0 before they are stored as flags.
                var enabled = ctx.Request["enabledcheck"] == "on" ? 1 : 0;
                var dns = ctx.Request["DNSCheck"] == "on" ? 1 : 0;
                var mon = ctx.Request["chMon"] == "on" ? 1 : 0;
                var tue = ctx.Request["chTue"] == "on" ? 1 : 0;
                var wed = ctx.Request["chWed"] == "on" ? 1 : 0;
                var thu = ctx.Request["chThu"] == "on" ? 1 : 0;
                var fri = ctx.Request["chFri"] == "on" ? 1 : 0;
                var sat = ctx.Request["chSat"] == "on" ? 1 : 0;
                var sun = ctx.Request["chSun"] == "on" ? 1 : 0;
                // The null-coalesce gives the same result as the plain comparisons above, because
                // null never equals "on".
                var recurring = (ctx.Request["chRecurring"] ?? "") == "on" ? 1 : 0;
                // Day times are stored exactly as posted, with no parsing or validation here.
                var day1time = ctx.Request["txtMon"];
                var day2time = ctx.Request["txtTue"];
                var day3time = ctx.Request["txtWed"];
                var day4time = ctx.Request["txtThu"];
                var day5time = ctx.Request["txtFri"];
                var day6time = ctx.Request["txtSat"];
                var day7time = ctx.Request["txtSun"];
                // This text is stored in the Waittime column, not a column named after recurrence.
                var recurr = ctx.Request["txtRecurr"] ?? "";
                // Minutes is 1 only when the minhourip field is exactly "Minutes". Any other
                // value, or a missing field, gives 0.
                var minutes = (ctx.Request["minhourip"] ?? "") == "Minutes" ? 1 : 0;
                var assetCollectionTypename = "";
                var assetCollectionId = "";

                var desc = ctx.Request["Description"];
                // The limit applies before any database work. A null or whitespace-only
                // description skips the check and is stored as posted.
                if (!string.IsNullOrWhiteSpace(desc) && desc.Length > 1000)
                {
                    throw new CustomException("The allowed max. charachters of the description field is 1000.", "");
                }

                var insertquery = "";
                var assetCollectionType = "";
                var tagImage = "";
                // Each case does four things: it rejects a duplicate target for this server, picks
                // the tsysAssetGroupScan column that stores the chosen id, looks up a display name
                // and icon, and writes a log entry. The log entry is written before the insert, so
                // it is kept even if the insert later throws.
                switch (type)
                {
                    // Asset group target. The id comes from the assetGroupSelect field.
                    case 1:
                        assetCollectionId = ctx.Request["assetGroupSelect"];

                        // checken ob der selbe, noch nicht benutz wurde!
                        if (DB.ExecuteDataset("SELECT Day1 FROM tsysAssetGroupScan WHERE Servername=@servername AND AssetGroupID=@assetGroupId",
                                              DB.NewDBParameter("@servername", servername),
                                               DB.NewDBParameter("@assetGroupId", assetCollectionId)).Rows.Count > 0)
                                                 throw new CustomException("This Asset group is already used!", "");

                        // insertquery holds a column name that is concatenated into the INSERT
                        // column list. Only the fixed names set in these cases are used there.
                        insertquery = "AssetGroupID";

                        // Rows[0] throws if the group id does not exist. The exception is caught
                        // below and reported through CatchException.
                        assetCollectionTypename = DB.ExecuteDataset("SELECT AssetGroup, Dynamic FROM tblAssetGroups WHERE AssetGroupID=@assetGroupId",
                                              DB.NewDBParameter("@assetGroupId", assetCollectionId)).Rows[0]["AssetGroup"].ToString();

                        assetCollectionType = "Asset Group";
                        // Every asset group row uses this fixed icon, while asset types use their
                        // own icon from the database.
                        tagImage = "tag_green.png";
                        LoggingController.InsertLogItem(LogAction.Added, "Added Scanning target of type 'Asset group' for asset group '" + assetCollectionTypename + "'. (Scanning targets)", User.Current());

                        break;
                    // Asset type target. The id comes from the assetType field and is checked
                    // against the AssetType column.
                    case 2:
                        assetCollectionId = ctx.Request["assetType"];

                        if (DB.ExecuteDataset("SELECT Day1 FROM tsysAssetGroupScan WHERE Servername=@servername AND AssetType=@assettype",
                                              DB.NewDBParameter("@servername", servername),
                                               DB.NewDBParameter("@assettype", assetCollectionId)).Rows.Count > 0)
                            throw new CustomException("This Asset type is already used!", "");

                        insertquery = "AssetType";

                        // The name and the 16px icon come from the same tsysAssetTypes row through
                        // two separate queries, each reading column 0.
                        assetCollectionTypename = DB.ExecuteDataset("SELECT AssetTypename,AssetTypeIcon16 FROM tsysAssetTypes WHERE AssetType=@assetType",
                                              DB.NewDBParameter("@assetType", assetCollectionId)).Rows[0][0].ToString();

                        tagImage = DB.ExecuteDataset("SELECT AssetTypeIcon16 FROM tsysAssetTypes WHERE AssetType=@assetType",
                            DB.NewDBParameter("@assetType", assetCollectionId)).Rows[0][0].ToString();

                        assetCollectionType = "Asset Type";
                        LoggingController.InsertLogItem(LogAction.Added, "Added Scanning target of type 'Asset type' for asset type '" + assetCollectionTypename + "'. (Scanning targets)", User.Current());
                        break;
                    // Report target. The stored value is the report's Reportquery string, not a
                    // numeric id.
                    case 3:
                        assetCollectionId = ctx.Request["report"];

                        if (DB.ExecuteDataset("SELECT Day1 FROM tsysAssetGroupScan WHERE Servername=@servername AND Report=@report",
                                              DB.NewDBParameter("@servername", servername),
                                               DB.NewDBParameter("@report", assetCollectionId)).Rows.Count > 0)
                            throw new CustomException("This report is already used!", "");

                        insertquery = "Report";

                        // Looks up the report by its query name to get the title used in the log
                        // entry and the row. A missing report throws at Rows[0].
                        assetCollectionTypename = DB.ExecuteDataset("SELECT r.Reporttitle AS ReportName FROM tsysreports AS r WHERE Reportquery = @report",
                                              DB.NewDBParameter("@report", assetCollectionId)).Rows[0][0].ToString();


                        assetCollectionType = "Report";
                        tagImage = "report.png";
                        LoggingController.InsertLogItem(LogAction.Added, "Added Scanning target of type 'Report' for report '" + assetCollectionTypename + "'. (Scanning targets)", User.Current());
                        break;
                }

                // Receives the value that ExecuteInsert returns through its out parameter. It is
                // then used as the AssetGroupScanID/UniqueInfo in the links below, the same id
                // that DelAssetGroup and the schedule pages expect. The INSERT stores type in the
                // Type column, so the row keeps which kind of target it is.
                int uniqueinfo;
                // Insert new Asset Group into tsysAssetGroupScan
                DB.ExecuteInsert(@"INSERT INTO tsysAssetGroupScan (Servername," + insertquery + @",Enabled,Day1,Day2,Day3,Day4,Day5,Day6,Day7,Day1time,
                        Day2time,Day3time,Day4time,Day5time,Day6time,Day7time,DNS,Type,Minutes,Recurring,Waittime,Description) 
                        VALUES(@servername,@assetCollectionId,@enabled,@day1,@day2,@day3,@day4,@day5,@day6,@day7,@day1time,@day2time,@day3time,@day4time,@day5time,@day6time,@day7time,@dns,@type,@minutes,@recurring,@waittime,@Description)",
                        out uniqueinfo,
                        DB.NewDBParameter("@servername", servername),
                        DB.NewDBParameter("@assetCollectionId", assetCollectionId),
                        DB.NewDBParameter("@enabled", enabled),
                        DB.NewDBParameter("@day1", mon),
                        DB.NewDBParameter("@day2", tue),
                        DB.NewDBParameter("@day3", wed),
                        DB.NewDBParameter("@day4", thu),
                        DB.NewDBParameter("@day5", fri),
                        DB.NewDBParameter("@day6", sat),
                        DB.NewDBParameter("@day7", sun),
                        DB.NewDBParameter("@day1time", day1time),
                        DB.NewDBParameter("@day2time", day2time),
                        DB.NewDBParameter("@day3time", day3time),
                        DB.NewDBParameter("@day4time", day4time),
                        DB.NewDBParameter("@day5time", day5time),
                        DB.NewDBParameter("@day6time", day6time),
                        DB.NewDBParameter("@day7time", day7time),
                        DB.NewDBParameter("@dns", dns),
                        DB.NewDBParameter("@type", type),
                        DB.NewDBParameter("@minutes", minutes),
                        DB.NewDBParameter("@recurring", recurring),
                        DB.NewDBParameter("@waittime", recurr),
                        DB.NewDBParameter("@Description", desc));

                // Update Templastresh
                UpdateController.Update(UpdateItem.AssetGroupScan);

                // Write the new line to html file
                var req_type = type + 3;
                // The cells follow a fixed column order. The order is: scan-now link, encoded
                // server name, id, enabled checkbox, icon, kind label, target name, description,
                // schedule link, options link, an empty cell, edit link, delete link and a final
                // empty cell. The action links use req_type = type + 3, so type 1 gives 4 and type
                // 3 gives 6. When the target is disabled (enabled == 0), the scan-now link gets
                // disabled='disabled'. The checkbox class depends on type, for example type 2
                // gives assettypescanningenabled.
                string[] line = {
                                    "<a href='ScanningServerActions.aspx?action=scantargetnow&amp;type=" +
                                        req_type + "&amp;UniqueInfo=" + uniqueinfo + "&amp;Servername=" + HttpUtility.UrlEncode(servername) + "' " + ((enabled == 0) ? "disabled='disabled'" : "") + " class='btn scannow scanbtn'><img alt='' src='" + General.PathPrefix() + "images/scannow.png' align='absbottom' width='10' height='10' style='padding-top: 2px;'>&nbsp;Scan now</a>",
                    HttpUtility.HtmlEncode(servername), uniqueinfo.ToString(),
                    "<input type='checkbox' class='checkenabled " + 
                    ((type == 2) ? "assettypescanningenabled" : ((type == 1) ? "assetgroupscanningenabled" : "assetreportscanningenabled")) + 
                    "' name='chkEnabled' " +
                    ConvertChecked(enabled) + " title='Enabled'/>",
                    "<img src='"+ General.PathPrefix() + "images/"+ tagImage + "' width='16' height='16'>",
                    HttpUtility.HtmlEncode(assetCollectionType),
                    HttpUtility.HtmlEncode(assetCollectionTypename),
                    HttpUtility.HtmlEncode(desc),
                    "<span class='lock'><a href='ShowSchedule.aspx?type=AssetGroup&amp;at=1&amp;AssetGroupScanID=" +
                        uniqueinfo + "' class='ShowAssetGroupSchedule showdetails'><img width='9' height='9' src='" + General.PathPrefix() + "images/expand.gif' style='padding-top:1px'/>&nbsp;Show schedule</a></span>",
                                    "<span class='lock'><a href='ShowOptions.aspx?type=AssetGroup&amp;at=1&amp;AssetGroupScanID=" +
                                        uniqueinfo + "' class='ShowAssetGroupOptions showdetails'><img width='9' height='9' src='" + General.PathPrefix() + "images/expand.gif' style='padding-top:1px'/>&nbsp;Show options</a></span>",
                                    "",

                                        "<a href='ScanningServerActions.aspx?action=actEditScanTarget&amp;type="+ req_type +"&UniqueInfo="
                                            + uniqueinfo + "&amp;Servername=" + HttpUtility.UrlEncode(servername) + "' class='actEditScanTarget' class='table-action-editlink AddForm'><img src='../../images/edit.png'/></a>",
                                    "<a class='actDelScanTarget' href='#' rel='actDelScanTarget'><img src='" + General.PathPrefix() + "images/delete16.png'></a>",
                                    ""
                                };
                // The row is added only after the insert and update have succeeded. On any
                // exception o goes back without it.
                o.AddedRows.Add(line);
            }
            catch (Exception ex)
            {
                // Passes every exception from above to General.CatchException along with the
                // request's originalvalue field. These include the duplicate and length
                // CustomExceptions and missing-row lookups. The method then still returns o.
                General.CatchException(ref o, ex, ctx.Request["originalvalue"]);
            }
            return o;
        }

        /// <summary>
        /// Deletes one scanning target. Only the id and server name come from the passed context,
        /// while the response is written through the current Page.
        /// </summary>
        private static void DelAssetGroup(HttpContext context)
        {
            var page = (Page) HttpContext.Current.Handler;
            var ctx = context;
            try
            {
                // A missing or non-numeric UniqueInfo makes int.Parse throw, and that ends up in
                // the 500 branch.
                var uniqueinfo = int.Parse(ctx.Request["UniqueInfo"]);
                // Both the id and the server name must match. An id that belongs to another server
                // deletes nothing and raises no error.
                DB.ExecuteNonQuery("DELETE FROM tsysAssetGroupScan WHERE AssetGroupScanID=@AssetGroupScanID AND Servername=@Servername",
                    DB.NewDBParameter("@AssetGroupScanID", uniqueinfo),
                    DB.NewDBParameter("@Servername", ctx.Request["Servername"]));

                // updateTemplastresh
                UpdateController.Update(UpdateItem.AssetGroupScan);
            }
            catch (Exception)
            {
                // Status 500 with a fixed message tells the caller the delete failed. The
                // exception detail is not sent.
                page.Response.StatusCode = 500;
                page.Response.Write(@"Error during deleting from table tsysAssetGroupScan");
            }
        }

        /// <summary>
        /// Updates an existing scanning target identified by the UniqueInformation field and
        /// returns a short row for the edited target. Type 1 edits the asset group column, type 2
        /// the asset type column, and any other value is treated as a report.
        /// </summary>
        private static WS.Exclude.JsReturnObject EditAssetGroups(int type)
        {
            var ctx = HttpContext.Current;
            var o = new WS.Exclude.JsReturnObject();
            try
            {
                // The edit form sends the id as UniqueInformation, while the add row's links use
                // UniqueInfo. int.Parse throws on a missing value, and that goes to
                // CatchException.
                var uniqueinfo = int.Parse(ctx.Request["UniqueInformation"]);
                var assetGroupSelect = 0;
                var assetType = 0;
                var report = "";
                if (type == 1)
                {
                    // The id fields are parsed as ints for groups and types, so a missing or
                    // non-numeric selection fails before any update runs.
                    assetGroupSelect = int.Parse(ctx.Request["assetGroupSelect"]);
                }
                else if (type == 2)
                {
                    assetType = int.Parse(ctx.Request["assetType"]);
                }
                else
                {
                    report = ctx.Request["report"];
                }
                // Applies the same 1000-character description rule as AddAssetGroup.
                var desc = ctx.Request["Description"];
                if (!string.IsNullOrWhiteSpace(desc) && desc.Length > 1000)
                {
                    throw new CustomException("The allowed max. charachters of the description field is 1000.", "");
                }

                // The schedule values come from GetscanScheduleFromRequest rather than the
                // per-field reads used in AddAssetGroup. The Day, time, Recurring, Minutes and
                // Waittime columns all take their values from that object.
                var scheduler = GetscanScheduleFromRequest(ctx);

                // The edit form uses the field names Enabled and chDNSg, which differ from the add
                // form's enabledcheck and DNSCheck.
                var enabled = ctx.Request["Enabled"] == "on" ? 1 : 0;
                var checkdns = ctx.Request["chDNSg"] == "on" ? 1 : 0;

                // Update new Asset Group into tsysAssetGroupScan
                if (type == 1)
                {
                    // Each branch's UPDATE sets only its own target column plus the shared
                    // schedule columns. The other two target columns and Type keep their stored
                    // values.
                    DB.ExecuteNonQuery(@"UPDATE tsysAssetGroupScan SET Enabled = @enabled, AssetGroupID = @assetGroupId, Description = @description, DNS = @dns, Day1 = @day1, Day2 = @day2, 
                                        Day3 = @day3, Day4 = @day4, Day5 = @day5, Day6 = @day6, Day7 = @day7, Day1time = @day1time, Day2time = @day2time, Day3time = @day3time, 
                                        Day4time = @day4time, Day5time = @day5time, Day6time = @day6time, Day7time =@day7time, Recurring = @recurring, Minutes = @minutes, 
                                        Waittime = @waittime WHERE AssetGroupScanID = @assetGroupScanId",
                                        DB.NewDBParameter("@enabled", enabled),
                                        DB.NewDBParameter("@assetGroupScanId", uniqueinfo),
                                        DB.NewDBParameter("@assetGroupId", assetGroupSelect),
                                        DB.NewDBParameter("@description", desc),
                                        DB.NewDBParameter("@dns", checkdns),
                                        DB.NewDBParameter("@day1", scheduler.Day1),
                                        DB.NewDBParameter("@day2", scheduler.Day2),
                                        DB.NewDBParameter("@day3", scheduler.Day3),
                                        DB.NewDBParameter("@day4", scheduler.Day4),
                                        DB.NewDBParameter("@day5", scheduler.Day5),
                                        DB.NewDBParameter("@day6", scheduler.Day6),
                                        DB.NewDBParameter("@day7", scheduler.Day7),
                                        DB.NewDBParameter("@day1time", scheduler.Day1Time),
                                        DB.NewDBParameter("@day2time", scheduler.Day2Time),
                                        DB.NewDBParameter("@day3time", scheduler.Day3Time),
                                        DB.NewDBParameter("@day4time", scheduler.Day4Time),
                                        DB.NewDBParameter("@day5time", scheduler.Day5Time),
                                        DB.NewDBParameter("@day6time", scheduler.Day6Time),
                                        DB.NewDBParameter("@day7time", scheduler.Day7Time),
                                        DB.NewDBParameter("@recurring", scheduler.Recurring),
                                        DB.NewDBParameter("@minutes", scheduler.Minutes),
                                        DB.NewDBParameter("@waittime", scheduler.Waittime));
                    // Reads the group again after the update to build the link. Rows[0] throws if
                    // the group no longer exists, and by then the update has already been written.
                    var assetgoup = DB.ExecuteDataset(@"Select * FROM tblAssetGroups WHERE AssetGroupID=@assetGroupId",
                                        DB.NewDBParameter("@assetGroupId", assetGroupSelect)).Rows[0];

                    var href = "";


                    // The Dynamic column is cast straight to bool. A dynamic group links to the
                    // dynamicGroup report, and a static group links to the web50getassetgroups
                    // report titled "Assets in" plus the group name.
                    if ((bool)assetgoup["Dynamic"])
                    {
                        href = General.PathPrefix()+ "Report/report.aspx?det=dynamicGroup&@assetgroupid=" + assetgoup["AssetGroupID"] + "&title=" + HttpUtility.UrlEncode(assetgoup["AssetGroup"].ToString());
                    }
                    else
                    {
                        href = General.PathPrefix() + "Report/report.aspx?det=web50getassetgroups&@assetgroupid=" + assetgoup["AssetGroupID"] + "&title=Assets+in+" + HttpUtility.UrlEncode(assetgoup["AssetGroup"].ToString()) ;
                    }


                    // The edit row has five cells: the link, the description, the id, an empty
                    // cell and enabled as "0" or "1". This is a different shape from the row that
                    // AddAssetGroup returns.
                    o.AddedRows.Add(new[] { "<a class='groupLink' id='groupLink" + assetGroupSelect + "' href='" + HttpUtility.HtmlEncode(href) + "'>" + HttpUtility.HtmlEncode(assetgoup["AssetGroup"]) + "</a>", HttpUtility.HtmlEncode(desc), uniqueinfo.ToString(), "", enabled.ToString() });
                }
                else if (type == 2)
                {
                    DB.ExecuteNonQuery(@"UPDATE tsysAssetGroupScan SET Enabled = @enabled, AssetType = @assetType, Description = @description, DNS = @dns, Day1 = @day1, Day2 = @day2, 
                                        Day3 = @day3, Day4 = @day4, Day5 = @day5, Day6 = @day6, Day7 = @day7, Day1time = @day1time, Day2time = @day2time, Day3time = @day3time, 
                                        Day4time = @day4time, Day5time = @day5time, Day6time = @day6time, Day7time =@day7time, Recurring = @recurring, Minutes = @minutes, 
                                        Waittime = @waittime WHERE AssetGroupScanID = @assetGroupScanId",
                                        DB.NewDBParameter("@enabled", enabled),
                                        DB.NewDBParameter("@assetGroupScanId", uniqueinfo),
                                        DB.NewDBParameter("@assetType", assetType),
                                        DB.NewDBParameter("@description", desc),
                                        DB.NewDBParameter("@dns", checkdns),
                                        DB.NewDBParameter("@day1", scheduler.Day1),
                                        DB.NewDBParameter("@day2", scheduler.Day2),
                                        DB.NewDBParameter("@day3", scheduler.Day3),
                                        DB.NewDBParameter("@day4", scheduler.Day4),
                                        DB.NewDBParameter("@day5", scheduler.Day5),
                                        DB.NewDBParameter("@day6", scheduler.Day6),
                                        DB.NewDBParameter("@day7", scheduler.Day7),
                                        DB.NewDBParameter("@day1time", scheduler.Day1Time),
                                        DB.NewDBParameter("@day2time", scheduler.Day2Time),
                                        DB.NewDBParameter("@day3time", scheduler.Day3Time),
                                        DB.NewDBParameter("@day4time", scheduler.Day4Time),
                                        DB.NewDBParameter("@day5time", scheduler.Day5Time),
                                        DB.NewDBParameter("@day6time", scheduler.Day6Time),
                                        DB.NewDBParameter("@day7time", scheduler.Day7Time),
                                        DB.NewDBParameter("@recurring", scheduler.Recurring),
                                        DB.NewDBParameter("@minutes", scheduler.Minutes),
                                        DB.NewDBParameter("@waittime", scheduler.Waittime));
                    // Fetches the asset type's name and id for the link text and the devicetype
                    // parameter.
                    var assettype = DB.ExecuteDataset(@"Select * FROM tsysAssetTypes WHERE AssetType=@assettype",
                                        DB.NewDBParameter("@assettype", assetType)).Rows[0];
                    // This href is root-relative ("/Report/...") and does not use
                    // General.PathPrefix like the asset group link. Values are URL-encoded and
                    // then HTML-encoded for the attribute.
                    o.AddedRows.Add(new[] { "<a class='typeLink' id='typeLink" + HttpUtility.HtmlEncode(assettype["AssetType"]) + "' href='/Report/report.aspx?det=Web50getdevicebytype&title=All+" + HttpUtility.HtmlEncode(HttpUtility.UrlEncode(assettype["AssetTypename"].ToString())) + "assets&@devicetype=" + HttpUtility.HtmlEncode(assettype["AssetType"]) + "'>" + HttpUtility.HtmlEncode(assettype["AssetTypename"]) + "</a>", HttpUtility.HtmlEncode(desc), uniqueinfo.ToString(), "", enabled.ToString() });
                }
                else
                {
                    DB.ExecuteNonQuery(@"UPDATE tsysAssetGroupScan SET Enabled = @enabled, Report = @report, Description = @description, DNS = @dns, Day1 = @day1, Day2 = @day2, 
                                        Day3 = @day3, Day4 = @day4, Day5 = @day5, Day6 = @day6, Day7 = @day7, Day1time = @day1time, Day2time = @day2time, Day3time = @day3time, 
                                        Day4time = @day4time, Day5time = @day5time, Day6time = @day6time, Day7time =@day7time, Recurring = @recurring, Minutes = @minutes, 
                                        Waittime = @waittime WHERE AssetGroupScanID = @assetGroupScanId",
                                        DB.NewDBParameter("@enabled", enabled),
                                        DB.NewDBParameter("@assetGroupScanId", uniqueinfo),
                                        DB.NewDBParameter("@report", report),
                                        DB.NewDBParameter("@description", desc),
                                        DB.NewDBParameter("@dns", checkdns),
                                        DB.NewDBParameter("@day1", scheduler.Day1),
                                        DB.NewDBParameter("@day2", scheduler.Day2),
                                        DB.NewDBParameter("@day3", scheduler.Day3),
                                        DB.NewDBParameter("@day4", scheduler.Day4),
                                        DB.NewDBParameter("@day5", scheduler.Day5),
                                        DB.NewDBParameter("@day6", scheduler.Day6),
                                        DB.NewDBParameter("@day7", scheduler.Day7),
                                        DB.NewDBParameter("@day1time", scheduler.Day1Time),
                                        DB.NewDBParameter("@day2time", scheduler.Day2Time),
                                        DB.NewDBParameter("@day3time", scheduler.Day3Time),
                                        DB.NewDBParameter("@day4time", scheduler.Day4Time),
                                        DB.NewDBParameter("@day5time", scheduler.Day5Time),
                                        DB.NewDBParameter("@day6time", scheduler.Day6Time),
                                        DB.NewDBParameter("@day7time", scheduler.Day7Time),
                                        DB.NewDBParameter("@recurring", scheduler.Recurring),
                                        DB.NewDBParameter("@minutes", scheduler.Minutes),
                                        DB.NewDBParameter("@waittime", scheduler.Waittime));
                    // Looks up the report by its query name. The query name becomes both the det
                    // parameter and part of the element id.
                    var report2 = DB.ExecuteDataset(@"Select * FROM tsysreports WHERE reportquery=@reportquery",
                                        DB.NewDBParameter("@reportquery", report)).Rows[0];
                    // Spaces in the title are replaced with '+' to form the title query value, for
                    // example "Disk usage" becomes "Disk+usage", and the result is then
                    // HTML-encoded.
                    o.AddedRows.Add(new[] { "<a class='reportLink' id='reportLink" + HttpUtility.HtmlEncode(report2["Reportquery"]) + "' href='/Report/report.aspx?det=" + HttpUtility.HtmlEncode(report2["Reportquery"]) + "&title=" + HttpUtility.HtmlEncode(report2["ReportTitle"].ToString().Replace(' ', '+')) + "'>" + HttpUtility.HtmlEncode(report2["ReportTitle"]) + "</a>",
                        HttpUtility.HtmlEncode(desc), uniqueinfo.ToString(), "", enabled.ToString() });
                }

                // Runs only when one of the updates above succeeded. This is the same update item
                // that add, delete and toggle call after changing tsysAssetGroupScan.
                UpdateController.Update(UpdateItem.AssetGroupScan);
            }
            catch (Exception ex)
            {
                General.CatchException(ref o, ex, ctx.Request["originalvalue"]);
            }

            return o;
        }

        /// <summary>
        /// Asset Group/Asset Collection Now function
        /// </summary>
        private static void ScanAllAssetGroups()
        {
            // Has no try/catch, so a database failure propagates to the caller.
            var page = (Page) HttpContext.Current.Handler;
            var servername = HttpContext.Current.Request["servername"];
            // Sets a flag on the server row instead of scanning here. Unknown server names update
            // no rows.
            DB.ExecuteNonQuery("UPDATE tsysASServers SET AssetGroupsScannow=1 WHERE Servername=@Servername",
                               DB.NewDBParameter("@Servername", servername));

            // Uses the AsServers update item because this change is to tsysASServers, not to the
            // target table.
            UpdateController.Update(UpdateItem.AsServers);

            // Clears the buffered output so that the confirmation text is the whole response body.
            page.Response.Clear();
            page.Response.Write("Asset collections will be scanned.");
        }

        /// <summary>
        /// Adds asset type exclusions from the comma-separated excludedTypes field, either for one
        /// server or for every server in tsysASServers. It writes the JSON rows for the added types
        /// straight to the response.
        /// </summary>
        private static void AddTypeExclusion()
        {
            var page = (Page) HttpContext.Current.Handler;
            var ctx = HttpContext.Current;
            var o = new WS.Exclude.JsReturnObject();
            // A missing excludedTypes field makes Split throw, and this method does not catch
            // that.
            var assettypes = ctx.Request["excludedTypes"].Split(',');
            var servername = ctx.Request["Servername"];
            string typeimgpath;
            // Global mode applies only when isGlobal is exactly "true", and then the Servername
            // field is ignored.
            var isGlobal = ctx.Request["isGlobal"] == "true";
            for (var i = 0; i < assettypes.Length; i++)
            {
                // Skips empty entries from stray commas. For example, "3,,5," processes only "3"
                // and "5".
                if (assettypes[i].Equals(""))
                    continue;

                if (isGlobal)
                {
                    // Re-reads the server list for every type, so each type is inserted once per
                    // server. No existing exclusion is checked before inserting.
                    var dtserver = DB.ExecuteDataset("SELECT ServerName FROM tsysASServers");
                    foreach (DataRow dr in dtserver.Rows)
                    {
                        DB.ExecuteNonQuery("insert into tsysAssetTypeExclude(AssetType, ServerName) VALUES(@assettype,@ServerName)",
                                          DB.NewDBParameter("@assettype", assettypes[i]),
                                          DB.NewDBParameter("@ServerName", dr["ServerName"]));
                    }
                }
                else
                {
                    DB.ExecuteNonQuery("insert into tsysAssetTypeExclude(AssetType, ServerName) VALUES(@assettype,@ServerName)",
                                          DB.NewDBParameter("@assettype", assettypes[i]),
                                          DB.NewDBParameter("@ServerName", servername));
                }
                // Called once per type inside the loop, after that type's inserts.
                UpdateController.Update(UpdateItem.AssetTypeExclusions);

                // Returns one display row per matching asset type, so an id with no tsysAssetTypes
                // row produces no row in the response even though its exclusion was inserted.
                foreach (DataRow dr in DB.ExecuteDataset("select AssetTypename, AssetTypeIcon16 from tsysAssetTypes where AssetType = @assettype",
                                                   DB.NewDBParameter("@assettype", assettypes[i])).Rows)
                {
                    // The icon file name is URL-encoded into a root-relative path, and the type
                    // name is HTML-encoded for the cell.
                    typeimgpath = "/images/" + HttpUtility.UrlEncode(dr["AssetTypeIcon16"].ToString());
                    o.AddedRows.Add(new[]{"<img src='" + typeimgpath + "' width='16' height='16' >",
                                            HttpUtility.HtmlEncode(dr["AssetTypename"].ToString())
                    });
                }
            }
            page.Response.Write(o.GetJson());
        }

        /// <summary>
        /// Removes one server's exclusion. The caller sends the asset type name, not its id, so the
        /// id is looked up first.
        /// </summary>
        private static void DelExcludedType()
        {
            var ctx = HttpContext.Current;
            var type = ctx.Request["Type"];
            var servername = ctx.Request["ServerName"];

            var atypeId = DB.ExecuteScalar("select AssetType from tsysAssetTypes where AssetTypename = @assettypename",
                               DB.NewDBParameter("@assettypename", type)).ToString();

            // Deletes only for the given server, so an exclusion added in global mode is removed
            // from this server alone.
            DB.ExecuteNonQuery("delete from tsysAssetTypeExclude where AssetType = @assettype AND ServerName = @ServerName",
                        DB.NewDBParameter("@assettype", atypeId),
                        DB.NewDBParameter("@ServerName", servername));
            UpdateController.Update(UpdateItem.AssetTypeExclusions);
        }

        /// <summary>
        /// Replaces the caller's table with the asset types still available to exclude for the
        /// server, ordered by name.
        /// </summary>
        private static void LoadTypeExclusion(ref DataTable assettypes)
        {
            var servername = HttpContext.Current.Request["Servername"];
            // These type ids are always left out of the list. They are joined into the SQL as
            // integers, giving "73,74,200,68,91,78,76".
            var blackList = new[] { 73, 74, 200, 68, 91, 78,76 };
            assettypes = DB.ExecuteDataset(@"SELECT a.AssetType, AssetTypename, AssetTypeIcon16 FROM tsysAssetTypes a where a.AssetType not in (select b.AssetType from tsysAssetTypeExclude b WHERE b.servername = @servername) 
                and a.AssetType NOT IN(" + String.Join(",", blackList) + @") order by AssetTypename",
                               DB.NewDBParameter("@servername", servername));
        }

        /// <summary>
        /// Fills all the data the add-target form needs for one server through ref parameters. It
        /// loads the groups, types and reports not yet used as targets, the AWS regions, whether
        /// Office 365 and Intune targets exist, whether the all-regions entry is set, and the
        /// server record.
        /// </summary>
        private static void LoadAddGroup(ref DataTable assetTypes, ref DataTable assetGroups, ref DataTable reports, ref List<AwsRegion> awsRegions, ref bool serverHasO365Target, ref bool serverHasIntuneTarget, ref bool serverHasAllAwsRegions, ref ScanServer scanServer)
        {
            var servername = HttpContext.Current.Request["Servername"];

            // The IS NOT NULL filter is needed because SQL NOT IN against a subquery that contains
            // NULL matches no rows. Without it, rows from other target kinds (which have a NULL
            // AssetGroupID) would empty this list.
            assetGroups = DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups WHERE AssetGroupID NOT IN (SELECT AssetGroupID FROM tsysAssetGroupScan WHERE servername = @servername AND AssetGroupID IS NOT NULL) ORDER BY AssetGroup",
                                            DB.NewDBParameter("@servername", servername));

            // Aliases AssetTypeIcon16 as Icon for the caller. The same NULL rule applies to
            // AssetType.
            assetTypes = DB.ExecuteDataset("SELECT AssetType, AssetTypename, AssetTypeIcon16 AS Icon FROM tsysAssetTypes WHERE AssetType NOT IN (SELECT AssetType FROM tsysAssetGroupScan WHERE servername = @servername AND AssetType IS NOT NULL) ORDER BY AssetTypename",
                                            DB.NewDBParameter("@servername", servername));

            // Databasecheck to load the reports
            if ((bool)HttpContext.Current.Application["IsSqlServer"])
            {
                // On SQL Server, only reports whose view has a column whose name contains AssetID
                // are offered. The COLLATE clauses let the name comparison work when the catalog
                // and table collations differ.
                reports = DB.ExecuteDataset(@"SELECT r.Reporttitle AS ReportName, r.Reportquery FROM tsysreports r 
                                                JOIN sysobjects v ON v.name COLLATE DATABASE_DEFAULT = r.Reportquery COLLATE DATABASE_DEFAULT
                                                JOIN syscolumns c ON c.id = v.id 
                                                WHERE c.name LIKE '%AssetID%' AND v.type='v' 
                                                AND r.Reportquery NOT IN (SELECT report FROM tsysAssetGroupScan WHERE servername = @servername AND report IS NOT NULL)
                                                ORDER BY r.Reporttitle", DB.NewDBParameter("@servername", servername));
            }
            else
            {
                // On the other database, the stored object query text is searched for AssetID
                // instead, so a match anywhere in the text qualifies.
                reports = DB.ExecuteDataset(@"SELECT r.Reporttitle AS ReportName, r.Reportquery FROM tsysreports AS r 
                                            INNER JOIN tsysDBobjects AS o ON r.Reportquery = o.DBobjName 
                                            WHERE o.Query LIKE '%AssetID%'
                                            AND r.Reportquery NOT IN (SELECT report FROM tsysAssetGroupScan WHERE servername = @servername AND report IS NOT NULL)
                                            ORDER BY r.Reporttitle", DB.NewDBParameter("@servername", servername));
            }

            awsRegions = AwsConfigController.GetAllRegions(servername);

            serverHasO365Target = Office365ScanningTargetController.GetAllScanningTargets(servername).Count > 0;

            serverHasIntuneTarget = IntuneConfigController.GetAllScanningTargets(servername).Count > 0;

            // True when any of the server's scanning regions has RegionId 0.
            serverHasAllAwsRegions = AwsConfigController.GetAllScanningRegions(servername).FirstOrDefault(x => x.RegionId == 0) != null;

            scanServer = new ScanServerController(new ScanServerRepository()).GetScanServer(servername);
        }

        /// <summary>
        /// Enables or disables every scanning target of one server in a single UPDATE.
        /// </summary>
        private static void ToggleAllAssetGroups()
        {
            var ctx = HttpContext.Current;

            var servername = ctx.Request["servername"];
            // Enabled becomes true when no disable field is sent. Any value, even "false" or an
            // empty string, makes it false, so "?disable=0" still disables all targets.
            var disable = ctx.Request["disable"] == null;


            // Affects all target kinds for the server at once, whatever their type.
            DB.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET Enabled=@Enabled WHERE Servername=@servername", DB.NewDBParameter("@Enabled", disable), DB.NewDBParameter("@servername", servername));
            UpdateController.Update(UpdateItem.AssetGroupScan);
        }
    }
}
