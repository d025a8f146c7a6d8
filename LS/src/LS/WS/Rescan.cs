/*
 * Handles a rescan request and always replies with a JSON object built in a JsReturnObject. When
 * "scantarget" and "type" are both present, a single scan target is queued through the repository.
 * Otherwise the report, database object or dynamic group named by "det" is run, its rows are
 * narrowed by query-string values matched against column names, and each distinct asset is queued
 * with a queue type taken from "full" and "wol". For Intune device types, CheckIntuneDevices keeps
 * only one asset per container. Load resets the shared static counter before that check, because
 * the check adds to the same counter.
 */
using LS.Exceptions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Linq;
using LS.Enums;
using LS.Controllers.Intune;

namespace LS.WS
{
    // Adds assets or scan targets to the scan queue and returns the result as JSON.
    public static class Rescan
    {
        /// <summary>
        /// Count sent back in the first cell of the bulk result row. It is reset in Load, raised
        /// once per asset handled in the loop, and raised again by CheckIntuneDevices for every row
        /// it drops.
        /// </summary>
        private static int NumberOfAssetsAddedToTheQueue = 0;
        //-------------------------------------------------------------------
        // This function handles incomming rescan requests and writes the
        // result as JSON.
        //-------------------------------------------------------------------
        public static void Load(object sender, EventArgs e, LS.Controllers.AssetController assetController, LS.DAL.ScanningTargetRepository targetRepository)
        {
            HttpContext Context = HttpContext.Current;

            // Reporting page shouldn't be accessible specific roles
            if ((!User.Current().IsInRole(LS.Enums.Permission.WakeOnLan)) && (!User.Current().IsInRole(LS.Enums.Permission.Rescan)))
                System.Web.HttpContext.Current.Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1");

            // Collects the result rows and the error text; it is written out at the end even when
            // neither branch adds anything, for example when "det" is empty.
            LS.WS.Exclude.JsReturnObject jrObj = new Exclude.JsReturnObject();
            // Request[...] searches the query string, form, cookies and server variables in turn,
            // so these values may come from any of them.
            string scantarget = Context.Request["scantarget"];
            string scanServer = Context.Request["scanserver"];
            string type = Context.Request["type"];

            //If scantarget and type are not empty, we are rescanning a scan target.
            if (!string.IsNullOrEmpty(scantarget) && !string.IsNullOrEmpty(type))
            {
                try
                {
                    // An unavailable server only sets the message; the queue insert below still
                    // runs, and Error stays false unless an exception follows.
                    if (General.ServiceDown(scanServer))
                    {
                        jrObj.Emsg = "Scanserver is unavailable...";
                    }
                    // A non-numeric "type" makes int.Parse throw a FormatException, which the
                    // catch below turns into an error reply.
                    int queueId = targetRepository.AddToScanQueueViaScanTarget(scantarget, int.Parse(type), scanServer);
                    // The row holds the new queue id followed by the HTML-encoded target, type and
                    // server, in that order.
                    jrObj.AddedRows.Add(new string[] { queueId.ToString(), HttpUtility.HtmlEncode(scantarget), HttpUtility.HtmlEncode(type), HttpUtility.HtmlEncode(scanServer) });
                }
                catch (Exception ex)
                {
                    // GetType is compared exactly, so only CustomException itself skips the log
                    // file; any subclass of it is still logged.
                    if (ex.GetType() != typeof(CustomException))
                        ErrorLogging.LogToFile(ex, "");

                    // The exception text is encoded for a JavaScript string, then replaced below
                    // when it names the scan-queue-to-server foreign key.
                    jrObj.Emsg = HttpUtility.JavaScriptStringEncode(ex.Message);
                    // A message naming this constraint is turned into a readable "doesn't exist"
                    // text for the given scan server.
                    if (ex.Message.IndexOf("FK_tsysscanqueue_tsysASServers", StringComparison.OrdinalIgnoreCase) != -1)
                        jrObj.Emsg = "Scanserver '" + HttpUtility.HtmlEncode(scanServer) + "' doesn't exist.";
                    jrObj.Error = true;
                }
            }
            else
            {
                // "det" names a report, a row in tsysDBobjects, or the literal "dynamicGroup"
                // (compared without regard to case).
                string det = Context.Request["det"];
                if (!string.IsNullOrEmpty(det))
                {
                    // Reparse the request
                    string full = Context.Request["full"];
                    string s = Context.Request["wol"];
                    // Queue type 2 when full=1, otherwise 1; wol=1 overrides both, so full=1
                    // together with wol=1 gives 5.
                    int queueType = full == "1" ? 2 : 1;
                    if (s != null && s == "1")
                    {
                        queueType = 5;
                    }

                    string sql, param;
                    DataTable tbl;
                    if (!string.Equals(det, "dynamicGroup", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Get the SQL statement of the report.
                        if (General.IsReport(det))
                        {
                            // Reports keep their SQL in their own store; other names are looked up
                            // as stored queries on the next branch.
                            sql = DB.GetReportSQL(det, out param);
                        }
                        else
                        {
                            // Takes the Query text of the first tsysDBobjects row whose DBobjName
                            // equals "det".
                            sql = DB.ExecuteDataset("SELECT Query FROM tsysDBobjects WHERE DBobjName=@DBobjName", DB.NewDBParameter("@DBobjName", det)).Rows[0]["Query"].ToString();
                        }

                        // Build the parameters from the query string
                        List<IDbDataParameter> pars = HttpContext.Current.Request.QueryString.Cast<string>().Where(parname => Strings.Left(parname, 1) == "@").Select(parname =>
                                DB.NewDBParameter(parname, HttpContext.Current.Request.Params[parname])).ToList();

                        // Runs the SQL with one parameter for each query-string key that starts
                        // with "@"; for example, ?@assetgroupid=3 becomes @assetgroupid = "3".
                        tbl = DB.ExecuteDataset(sql, pars.ToArray());
                    }
                    else
                    {
                        // A dynamic group builds its table from the "@assetgroupid" request value
                        // rather than from stored SQL.
                        tbl = DynamicGroup.Querybuilder(Context.Request["@assetgroupid"]);
                    }

                    // Rescan all the assets
                    try
                    {
                        // A ComputerUnique column is renamed so it goes through the same
                        // Assetunique handling below. Any failure of the rename, such as a name
                        // clash, is ignored.
                        if (tbl.DefaultView.Table.Columns["ComputerUnique"] != null)
                        {
                            try
                            {
                                // Renaming the column through DefaultView.Table changes the same
                                // table that tbl refers to.
                                tbl.DefaultView.Table.Columns["ComputerUnique"].ColumnName = "Assetunique";
                            }
                            catch { }
                        }

                        // Each unique value is replaced by the result of General.GetAssetID, and
                        // the column is then renamed Assetname.
                        if (tbl.Columns.Contains("Assetunique"))
                        {
                            foreach (DataRow accr in tbl.Rows)
                            {
                                accr["Assetunique"] = General.GetAssetID(accr["Assetunique"].ToString());
                            }
                            tbl.Columns["Assetunique"].ColumnName = "Assetname";
                        }

                        // Construct the filter for the query
                        // First we create a list where we use as a container to add a part of a statement to.
                        // If we continue to parse the request. We have several options.
                        // in some cases we will add 1 part,and in some cases 3.

                        List<string> whereString = new List<string>();
                        // Each column becomes a filter clause only when the query string has a key
                        // equal to its lower-cased name. All clauses are LIKE tests on the column
                        // converted to a string.
                        foreach (DataColumn col in tbl.Columns)
                        {
                            if (HttpContext.Current.Request.QueryString[col.ColumnName.ToLower()] != null)
                            {
                                // Single quotes are doubled so the value stays inside the quoted
                                // literal of the DataTable filter expression.
                                string tmpStr = HttpContext.Current.Request.QueryString[col.ColumnName.ToLower()].Replace("'", "''");
                                // For date columns, the typed value is split into parts, leading
                                // zeros are stripped, and the parts are reordered month-first
                                // according to the user's date format.
                                if (col.DataType == Type.GetType("System.DateTime"))
                                {
                                    string[] vals = tmpStr.Split('/');

                                    // Users with the ISO format type dashes, so their value is
                                    // split on '-' instead of '/'.
                                    if (User.Current().DateFormat == "yyyy'-'MM'-'dd")
                                    {
                                        vals = tmpStr.Split('-');
                                    }

                                    //We remove the leading zero to have a good filter result.
                                    if (vals[0].StartsWith("0"))
                                        vals[0] = vals[0].Remove(0, 1);
                                    // Set only in the day-first, two-part case, which adds a
                                    // second, alternative pattern.
                                    bool partialMatch = false;
                                    if (vals.Length > 1)
                                    {
                                        //Also remove leading zero on the 2nd date part
                                        if (vals[1].StartsWith("0"))
                                            vals[1] = vals[1].Remove(0, 1);
                                        // Each case either adds its own clause and continues with
                                        // the next column, or breaks to the generic contains
                                        // clause further down.
                                        switch (User.Current().DateFormat)
                                        {
                                            case "dd'/'MM'/'yyyy":
                                                // Day-first example: "05/03/2024" gives
                                                // ["5","3","2024"], which is reordered to
                                                // '3/5/2024%'.
                                                if (vals.Length == 3)
                                                {
                                                    // This will fix the filter when the user inputs a complete date.
                                                    tmpStr = vals[1] + "/" + vals[0] + "/" + vals[2];
                                                }
                                                else if (vals[1].Length != 0)
                                                {
                                                    // "05/03" gives '3/5%', plus the alternative: starts
                                                    // with '5/' and contains '/3'.
                                                    tmpStr = vals[1] + "/" + vals[0];
                                                    partialMatch = true;
                                                }
                                                else
                                                {
                                                    // "05/" leaves an empty second part, so tmpStr
                                                    // becomes "/5" and the generic clause '%/5%' is
                                                    // used.
                                                    tmpStr = "/" + vals[0];
                                                    break;
                                                }
                                                // Wraps the prefix match, and the optional
                                                // alternative, in one parenthesised clause so that
                                                // joining clauses with AND keeps the OR local.
                                                whereString.Add("(Convert([" + col.ColumnName + "], System.String) LIKE '" + tmpStr + "%'" + (partialMatch ? " OR (Convert([" + col.ColumnName + "], System.String) LIKE '" + vals[0] + "/%' AND Convert([" + col.ColumnName + "], System.String) LIKE '%/" + vals[1] + "%')" : "") + ")");
                                                continue;
                                            // ISO example: "2024-03-05" gives ["2024","3","5"] and
                                            // the pattern '3/5/2024%'. "2024-03-15" takes the
                                            // two-digit branch and gives '3/15/2024%'.
                                            case "yyyy'-'MM'-'dd":
                                                if (vals.Length == 3)
                                                {
                                                    if (vals[2].StartsWith("0"))
                                                        vals[2] = vals[2].Remove(0, 1);
                                                    if (vals[1].StartsWith("0"))
                                                        vals[1] = vals[1].Remove(0, 1);

                                                    //This is very important the wildcards placement can determine if the query is incorrect.
                                                    if (vals[2].Length != 0)
                                                    {
                                                        if (vals[2].Length == 2)
                                                        {
                                                            tmpStr = vals[1] + "/" + vals[2] + "/" + vals[0];
                                                            whereString.Add("Convert([" + col.ColumnName + "], System.String) LIKE '" + tmpStr + "%'");
                                                        }
                                                        else
                                                        {
                                                            whereString.Add("Convert([" + col.ColumnName + "], System.String) LIKE '" + vals[1] + "/" + vals[2] + "/" + vals[0] + "%'");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // "2024-03-" has an empty day part, so the clause
                                                        // matches text containing '3/' and also containing
                                                        // '/2024'.
                                                        whereString.Add("Convert([" + col.ColumnName + "], System.String) LIKE '%" + vals[1] + "/%' AND Convert([" + col.ColumnName + "], System.String) LIKE '%/" + vals[0] + "%'");
                                                    }
                                                    continue;
                                                }
                                                else if (vals.Length == 2)
                                                {
                                                    if (vals[1].StartsWith("0"))
                                                        vals[1] = vals[1].Remove(0, 1);
                                                    // "2024-" leaves only the year, which falls through
                                                    // to the generic '%2024%' clause.
                                                    if (vals[1].Length == 0)
                                                    {
                                                        tmpStr = vals[0];
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        // "2024-03" matches either text starting with '3'
                                                        // and containing '/2024', or text starting with
                                                        // '2024/3'.
                                                        whereString.Add("((Convert([" + col.ColumnName + "], System.String) LIKE '" + vals[1] + "%' AND Convert([" + col.ColumnName + "], System.String) LIKE '%/" + vals[0] + "%') OR (Convert([" + col.ColumnName + "], System.String) LIKE '" + vals[0] + "/" + vals[1] + "%'))");
                                                    }
                                                    continue;
                                                }
                                                else
                                                {
                                                    // Reached only with more than three dash-separated
                                                    // parts; only the first part is used, as a prefix.
                                                    tmpStr = vals[0];
                                                    whereString.Add("Convert([" + col.ColumnName + "], System.String) LIKE '" + tmpStr + "%'");
                                                    continue;
                                                }

                                            default:
                                                // For any other date format the parts keep their
                                                // typed order: two parts become "a/b", and three or
                                                // more become "a/b/c", with any further parts
                                                // dropped.
                                                if (vals.Length == 2)
                                                {
                                                    if (vals[1].StartsWith("0"))
                                                        vals[1] = vals[1].Remove(0, 1);
                                                    tmpStr = vals[0] + "/" + vals[1];
                                                }
                                                else
                                                    tmpStr = vals[0] + "/" + vals[1] + "/" + vals[2];
                                                break;
                                        }
                                    }
                                    else
                                    { tmpStr = vals[0]; }
                                    // Generic clause: the value may appear anywhere in the
                                    // converted text.
                                    whereString.Add("Convert([" + col.ColumnName + "], System.String) LIKE '%" + tmpStr + "%'");
                                }
                                else
                                    whereString.Add("Convert([" + col.ColumnName + "], System.String) LIKE '%" + tmpStr + "%'");
                            }
                        }
                        // With no matching columns the filter is empty, and Select with an empty
                        // filter returns every row.
                        string filterstr = String.Join(" AND ", whereString.ToArray());


                        // Filter the dataset
                        DataRow[] filteredTbl = tbl.Select(filterstr);

                        //CopytoDataTable will throw an InvalidOperationException when the dataRow Array is empty.
                        if (filteredTbl.Length != 0)
                        {
                            // CopyToDataTable throws on an empty array, which is why the empty
                            // case is handled in the else branch below.
                            tbl = filteredTbl.CopyToDataTable();

                            // A computername column stands in for assetid only when no assetid
                            // column exists.
                            if (tbl.DefaultView.Table.Columns["computername"] != null && tbl.DefaultView.Table.Columns["assetid"] == null)
                            {
                                tbl.DefaultView.Table.Columns["computername"].ColumnName = "assetid";
                            }
                        }
                        else
                        {
                            // The empty table has no columns, so the loop below never runs and the
                            // reply reports 0 assets.
                            tbl = new DataTable();
                        }

                        // Rescan the filtered assets
                        List<string> largerscanIds = new List<string>();
                        Dictionary<string, string> errors = new Dictionary<string, string>();
                        // This reset must come before CheckIntuneDevices, which adds to the count.
                        // That check only runs when there are at least two rows.
                        NumberOfAssetsAddedToTheQueue = 0;

                        //Check if we are dealing with intune devices
                        if (tbl != null && tbl.Rows.Count > 1)
                            tbl = CheckIntuneDevices(Context.Request["@devicetype"], tbl);


                        // Every remaining row needs an assetid column; without one, the row access
                        // throws and the outer catch reports the error.
                        foreach (DataRow row in tbl.Rows)
                        {
                            string assetId = row["assetid"].ToString();
                            // largerscanIds serves as a seen-list, so repeated asset ids in the
                            // result are queued only once.
                            if (largerscanIds.Contains(assetId))
                                continue;

                            // This lookup sits outside the inner try, so a failure here ends the
                            // whole loop through the outer catch.
                            string assetScanServer = assetController.GetScanServer(int.Parse(assetId));
                            try
                            {
                                // When no scan server is found the insert is skipped, but the
                                // asset is still recorded as seen and counted.
                                if (!string.IsNullOrEmpty(assetScanServer))
                                {
                                    targetRepository.AddToScanQueue(int.Parse(assetId), queueType, assetScanServer);
                                }
                                largerscanIds.Add(assetId);
                                NumberOfAssetsAddedToTheQueue++;
                            }
                            catch (Exception ex)
                            {
                                // A failed asset is still marked as seen, so its duplicate rows
                                // are not tried again.
                                largerscanIds.Add(assetId);
                                // Errors are keyed by asset name; the message values are stored
                                // already HTML-encoded.
                                var name = assetController.GetAssetName(int.Parse(assetId));

                                if (ex.Message.IndexOf("FK_tsysscanqueue_tsysASServers", StringComparison.OrdinalIgnoreCase) != -1)
                                    errors.Add(name, "Scanserver '" + HttpUtility.HtmlEncode(assetScanServer) + "' doesn't exist.");
                                else
                                    errors.Add(name, HttpUtility.HtmlEncode(ex.Message));
                            }
                        }

                        string errorList = "";
                        foreach (KeyValuePair<string, string> error in errors)
                        {
                            // Only the key is encoded here, because each value was encoded when it
                            // was stored.
                            errorList += "<li>" + HttpUtility.HtmlEncode(error.Key) + ": " + error.Value + "</li>";
                        }
                        // Cells are the count, a fixed label, and an HTML list of per-asset
                        // errors, or an empty string when there were none.
                        jrObj.AddedRows.Add(new string[] { NumberOfAssetsAddedToTheQueue.ToString(), "Asset(s) Added", errorList == "" ? "" : "<ul>" + errorList + "</ul>" });
                    }
                    catch (Exception ex)
                    {
                        // Same logging rule as in the scan-target branch; the raw exception
                        // message is returned as the error text.
                        if (ex.GetType() != typeof(CustomException))
                            ErrorLogging.LogToFile(ex, "");
                        jrObj.Error = true;
                        jrObj.Emsg = ex.Message;
                    }
                }
            }

            //echo list as Javascript (json)
            Context.Response.Write(jrObj.GetJson());

        }

        /// <summary>
        /// Finds all the occurences of a string value
        /// </summary>
        /// <param name="str"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static List<int> AllIndexesOf(this string str, string value)
        {
            // An empty search string would match at every position without ever advancing, so it
            // is rejected up front.
            if (string.IsNullOrEmpty(value))
                throw new ArgumentException("the string to find may not be empty", "value");
            List<int> indexes = new List<int>();
            // Extension method returning the start positions of matches. The search resumes after
            // each match, so matches never overlap: "aaaa" searched for "aa" gives [0, 2].
            for (int index = 0; ; index += value.Length)
            {
                // Uses a case-insensitive invariant-culture comparison, so "AbAB" searched for
                // "ab" also gives [0, 2]. A start index equal to the string length returns -1 and
                // ends the loop.
                index = str.IndexOf(value, index, StringComparison.InvariantCultureIgnoreCase);
                if (index == -1)
                    return indexes;
                indexes.Add(index);
            }
        }


        /**
         * This function will go check if we have some intune device in our results.
         * If we have some one of those devices we go check if we only have to run 
         * once for that device.
         */
        private static DataTable CheckIntuneDevices(string deviceType, DataTable result)
        {
            // The asset types treated as Intune devices; any other device type leaves the table
            // unchanged.
            List<AssetType> intuneAssettypes = new List<AssetType>();
            intuneAssettypes.Add(AssetType.CellPhone);
            intuneAssettypes.Add(AssetType.WindowsPhone);
            intuneAssettypes.Add(AssetType.Android);
            intuneAssettypes.Add(AssetType.IOS);
            intuneAssettypes.Add(AssetType.iPhone);
            intuneAssettypes.Add(AssetType.iPad);
            intuneAssettypes.Add(AssetType.iPod);


            // A blank device type maps to 0, which is not in the list. A non-numeric value makes
            // int.Parse throw, and the exception reaches the catch in Load.
            AssetType assetType = (AssetType)(!string.IsNullOrWhiteSpace(deviceType) ? int.Parse(deviceType) : 0);
            if (!intuneAssettypes.Contains(assetType))
            {
                return result;
            }

            // Reads each row's assetId, a column lookup that DataTable resolves without regard to
            // case, and collects the rows to drop.
            List<DataRow> rowsToRemove = RescanIntuneContainersOnlyOnce(result.AsEnumerable().Select(x => int.Parse(x["assetId"].ToString())).ToList(), result);

            // The dropped rows are counted as added, since their container is still scanned
            // through the asset that is kept.
            NumberOfAssetsAddedToTheQueue += rowsToRemove.Count;

            // Remove if we only need 1 one of them in the container.
            foreach (DataRow rowToRemove in rowsToRemove)
            {
                // Rows are removed after the list is built, so the table is not changed while it
                // is being enumerated.
                result.Rows.Remove(rowToRemove);
            }

            return result;
        }

        /**
         * This method will search if one or more of the assets in our assetIds list are already
         * checked from a neighbour in the intune container.
         * NOTE: We check this because you only have to scan 1 time on a container. This will result in a update
         * of all the devices in the container.
         */
        private static List<DataRow> RescanIntuneContainersOnlyOnce(List<int> assetIds, DataTable result)
        {
            // Containers already claimed by an earlier asset.
            List<int> containerIds = new List<int>();

            // Maps each asset id to its Intune container id.
            Dictionary<int, int> assetIdContaienrIds = new IntuneConfigController().GetContainerIdsFromAssetIds(assetIds);
            List<int> assetIdsToRemove = new List<int>();

            int containerId;
            int assetId;
            // The first asset seen for a container is kept, and later ones are marked for removal.
            // For example, 10→A, 11→A, 12→B marks only 11. Which asset counts as first follows the
            // order in which the dictionary is enumerated.
            foreach (KeyValuePair<int, int> assetIdContainerId in assetIdContaienrIds)
            {
                assetId = assetIdContainerId.Key;
                containerId = assetIdContainerId.Value;
                if (containerIds.Contains(containerId))
                    assetIdsToRemove.Add(assetId);
                else
                    containerIds.Add(containerId);
            }

            // Returns every row whose id was marked, including any duplicate rows for the same id.
            return result.AsEnumerable().Where(x => assetIdsToRemove.Contains(int.Parse(x["AssetId"].ToString()))).ToList();
        }

    }
}
