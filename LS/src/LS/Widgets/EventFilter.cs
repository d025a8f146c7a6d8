/*
 * Shows an event-log widget that lists recent log entries filtered by user-defined rules. Load
 * fetches the lookup tables for domain roles, log files and sources. It then either captures the
 * posted settings and numbered filter rows into ctrl.State and saves it, or restores saved state.
 * ShowWidget copies that state into the textboxes and output strings and builds one parameterised
 * query. Each filter row picks an operator and a column: rows on the same column are ORed inside
 * one bracketed clause, and different columns are ANDed together. Filter values reach SQL only as
 * @filterN parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;

namespace LS.Widgets
{
    public static class Eventfilter
    {
        //Load method accessible from Controller
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref DataTable domainroles, ref XElement filters, ref string height, ref DataTable ntlogfiles, ref DataTable result, ref DataTable sources, ref string title, ref TextBox txtdays, ref TextBox txttitle, ref TextBox txttop, ref TextBox txtheight, ref TextBox nrFilters)
        {
            HttpContext context = System.Web.HttpContext.Current;
            BaseControl ctrl = (BaseControl)HttpContext.Current.CurrentHandler;
            WidgetForm.Action = ctrl.FormAction;
            // These three lookup tables are loaded before the state branch, so they are filled on
            // both the save path and the load path.
            domainroles = DB.ExecuteDataset("SELECT * FROM tblDomainroles order by domainrolename", true);
            ntlogfiles = DB.ExecuteDataset("SELECT * FROM tblNtlogFile order by logfile", true);
            sources = DB.ExecuteDataset("SELECT * FROM tblNtlogSource order by sourcename", true);
            #region Save state
            if (ctrl.IsSaveState())
            {
                //Create state
                ctrl.State = new XElement("state", "");
                ctrl.State.Add(new XElement("days", txtdays.Text));
                ctrl.State.Add(new XElement("title", txttitle.Text));
                ctrl.State.Add(new XElement("top", txttop.Text));
                int res = 0;
                // Only a height that parses as an integer is stored as typed; anything else,
                // including empty text, is stored as "auto".
                if (int.TryParse(txtheight.Text, out res))
                {
                    ctrl.State.Add(new XElement("height", txtheight.Text));
                }
                else
                {
                    ctrl.State.Add(new XElement("height", "auto"));
                }
                //xml object filters
                int nr = 0;
                // A missing or non-numeric nrFilters leaves nr at 0, so no filter rows are read
                // and the stored filters element is empty.
                int.TryParse(context.Request["nrFilters"], out nr);
                    
                filters = new XElement("filters");
                // Posted rows are numbered from 1 to nr as filterN, operN and selecN; for example,
                // nr = 3 checks oper1, oper2 and oper3.
                for (int i = 1; i < nr + 1; i++)
                {
                    // A row with no operN field is skipped, so gaps in the numbering are
                    // tolerated. The remaining rows are stored in order and are not renumbered.
                    if (context.Request["oper" + i.ToString()] != null)
                    {
                        XElement filt = new XElement("filt");
                        filt.Add(new XElement("filter", context.Request["filter" + i.ToString()]));
                        filt.Add(new XElement("operator", context.Request["oper" + i.ToString()]));
                        filt.Add(new XElement("selector", context.Request["selec" + i.ToString()]));
                        filters.Add(filt);
                    }
                }
                // new XElement(filters) adds a copy to the state. ShowWidget later reassigns the
                // ref filters to the element held in state.
                ctrl.State.Add(new XElement(filters));
                ctrl.SaveState();
                ShowWidget(ref domainroles, ref filters, ref height, ref ntlogfiles, ref result, ref sources, ref title, ref txtdays, ref txttitle, ref txttop, ref txtheight, ref nrFilters);
            }
            else
            {
                //Load State
                ctrl.LoadState();
                ShowWidget(ref domainroles, ref filters, ref height, ref ntlogfiles, ref result, ref sources, ref title, ref txtdays, ref txttitle, ref txttop, ref txtheight, ref nrFilters);
            }
            #endregion
        }

        //Load values when ready
        internal static void ShowWidget(ref DataTable domainroles, ref XElement filters, ref string height, ref DataTable ntlogfiles, ref DataTable result, ref DataTable sources, ref string title, ref TextBox txtdays, ref TextBox txttitle, ref TextBox txttop, ref TextBox txtheight, ref TextBox nrFilters)
        {
            BaseControl ctrl = (BaseControl)HttpContext.Current.CurrentHandler;
            //Variables
            Dictionary<int, string> sqlsegment;
            string sqlQuery;
            string joinsQry;
            string op, filter;
            List<IDbDataParameter> sqlParams;
            int i;

            //INITIALIZE COOKIE VALUES
            if (ctrl.State == null)
            {
                // These defaults apply when no state exists: no filters, 7 days, title "Event
                // filter", height 350 and 50 rows.
                ctrl.State = new XElement("state", "");
                ctrl.State.Add(new XElement("filters", ""));
                ctrl.State.Add(new XElement("days", "7"));
                ctrl.State.Add(new XElement("title", "Event filter"));
                ctrl.State.Add(new XElement("height", "350"));
                ctrl.State.Add(new XElement("top", "50"));
            }
            filters = ctrl.State.Element("filters");
            // nrFilters receives the number of stored filter rows.
            nrFilters.Text = filters.Elements().Count().ToString();
            txtdays.Text = ctrl.State.Element("days").Value;
            txttitle.Text = ctrl.State.Element("title").Value;
            txtheight.Text = ctrl.State.Element("height").Value;
            txttop.Text = ctrl.State.Element("top").Value;

            result = new DataTable();
            title = ctrl.State.Element("title").Value;
            height = ctrl.State.Element("height").Value;

            //Build query
            int topValue;
            // A top value that is missing or not numeric falls back to 50. Because topValue is an
            // int, the TOP clause only ever receives a number.
            try { topValue = int.Parse(ctrl.State.Element("top").Value); }
            catch { topValue = 50; }
            
            sqlQuery = "SELECT TOP " + topValue + " tblNtlog.TimeGenerated, tblNtlogMessage.Message, tblntlog.eventcode, tblNtlogSource.Sourcename, tblNtlogSource.SourcenameID, tblNtlog.Eventtype,  tblAssets.AssetName, tblAssets.AssetID FROM  tblNtlog INNER JOIN tblNtlogMessage ON tblNtlog.MessageID = tblNtlogMessage.MessageID INNER JOIN tblNtlogSource ON tblNtlog.SourcenameID = tblNtlogSource.SourcenameID INNER JOIN tblAssets ON tblNtlog.AssetID = tblAssets.AssetID INNER JOIN tblComputersystem ON tblAssets.AssetID = tblComputersystem.AssetID ";
            joinsQry = "";
            sqlsegment = new Dictionary<int, string>();
            // In SQL Server, getdate()-@days subtracts whole days, so days = 7 keeps entries from
            // the last 7 × 24 hours. Segments 1 to 9 match the nine selector codes and stay empty
            // unless a filter row uses them.
            sqlsegment[0] = "WHERE TimeGenerated >= getdate()-@days ";
            sqlsegment[1] = "";
            sqlsegment[2] = "";
            sqlsegment[3] = "";
            sqlsegment[4] = "";
            sqlsegment[5] = "";
            sqlsegment[6] = "";
            sqlsegment[7] = "";
            sqlsegment[8] = "";
            sqlsegment[9] = "";

            sqlParams = new List<IDbDataParameter>();
            //Add sql filter                 
            i = 0;
            // i counts every stored row, so the parameter names @filter1, @filter2 and so on
            // follow stored row positions, not the originally posted numbers.
            foreach (XElement f in filters.Elements())
            {
                i++;
                op = "";

                // An operator code outside "1" to "4" throws. The exception is not caught here, so
                // the whole query build stops.
                filter = f.Element("operator").Value.ToString();
                switch (filter)
                {
                    case "1":
                        op = "=";
                        break;
                    case "2":
                        op = "!=";
                        break;
                    case "3":
                        op = "Like";
                        break;
                    case "4":
                        op = "Not Like";
                        break;
                    default:
                        throw new Exception("Operator does not exist");
                }

                filter = f.Element("selector").Value.ToString();
                switch (filter)
                {
                    case "1":
                        // The first filter on a column opens its clause, for example " AND
                        // (tblAssets.AssetName = @filter1", and the line after the if/else closes
                        // it with ") ". A later filter on the same column strips that trailing ")
                        // " with Remove(Length-2, 2), appends its OR term and closes again. The
                        // result is " AND (tblAssets.AssetName = @filter1 OR tblAssets.AssetName
                        // Like @filter3) ".
                        if (sqlsegment[1] == "")
                            sqlsegment[1] = " AND (tblAssets.AssetName " + op + " @filter" + i.ToString();
                        else
                            sqlsegment[1] = sqlsegment[1].Remove(sqlsegment[1].Length - 2, 2) + " OR tblAssets.AssetName " + op + " @filter" + i.ToString();
                        sqlsegment[1] += ") ";
                        break;
                    case "2":
                        if (sqlsegment[2] == "")
                            sqlsegment[2] = " AND (tblNtlog.Eventcode " + op + " @filter" + i.ToString();
                        else
                            sqlsegment[2] = sqlsegment[2].Remove(sqlsegment[2].Length - 2, 2) + " OR tblNtlog.Eventcode " + op + " @filter" + i.ToString();
                        sqlsegment[2] += ") ";
                        break;
                    case "3":
                        if (sqlsegment[3] == "")
                            sqlsegment[3] = " AND (tblNtlog.Eventtype " + op + " @filter" + i.ToString();
                        else
                            sqlsegment[3] = sqlsegment[3].Remove(sqlsegment[3].Length - 2, 2) + " OR tblNtlog.Eventtype " + op + " @filter" + i.ToString();
                        sqlsegment[3] += ") ";
                        break;
                    case "4":
                        // Log-file filters need an extra join. The Contains check adds that join
                        // only once, even when several rows use this selector; selector 6 does the
                        // same for the user table.
                        if (!joinsQry.Contains("Inner Join tblNtlogFile"))
                            joinsQry += " Inner Join tblNtlogFile On tblNtlogFile.LogfileID = tblNtlog.LogfileID ";
                        if (sqlsegment[4] == "")
                            sqlsegment[4] = " AND (tblNtlogFile.LogfileID " + op + " @filter" + i.ToString();
                        else
                            sqlsegment[4] = sqlsegment[4].Remove(sqlsegment[4].Length - 2, 2) + " OR tblNtlogFile.LogfileID " + op + " @filter" + i.ToString();
                        sqlsegment[4] += ") ";
                        break;
                    case "5":
                        if (sqlsegment[5] == "")
                            sqlsegment[5] = " AND (tblNtlogSource.SourcenameID " + op + " @filter" + i.ToString();
                        else
                            sqlsegment[5] = sqlsegment[5].Remove(sqlsegment[5].Length - 2, 2) + " OR tblNtlogSource.SourcenameID " + op + " @filter" + i.ToString();
                        sqlsegment[5] += ") ";
                        break;
                    case "6":
                        if (!joinsQry.Contains("Inner Join tblNtlogUser"))
                            joinsQry += " Inner Join tblNtlogUser On tblNtlogUser.LoguserID = tblNtlog.LoguserID ";
                        if (sqlsegment[6] == "")
                            sqlsegment[6] = " AND (tblNtlogUser.Loguser " + op + " @filter" + i.ToString();
                        else
                            sqlsegment[6] = sqlsegment[6].Remove(sqlsegment[6].Length - 2, 2) + " OR tblNtlogUser.Loguser " + op + " @filter" + i.ToString();
                        sqlsegment[6] += ") ";
                        break;
                    case "7":
                        if (sqlsegment[7] == "")
                            sqlsegment[7] = " AND (tblAssets.Domain " + op + " @filter" + i.ToString();
                        else
                            sqlsegment[7] = sqlsegment[7].Remove(sqlsegment[7].Length - 2, 2) + " OR tblAssets.Domain " + op + " @filter" + i.ToString();
                        sqlsegment[7] += ") ";
                        break;
                    case "8":
                        if (sqlsegment[8] == "")
                            sqlsegment[8] = " AND (tblNtlogMessage.Message " + op + " @filter" + i.ToString();
                        else
                            sqlsegment[8] = sqlsegment[8].Remove(sqlsegment[8].Length - 2, 2) + " OR tblNtlogMessage.Message " + op + " @filter" + i.ToString();
                        sqlsegment[8] += ") ";
                        break;
                    case "9":
                        if (sqlsegment[9] == "")
                            sqlsegment[9] = " AND (tblComputersystem.Domainrole " + op + " @filter" + i.ToString();
                        else
                            sqlsegment[9] = sqlsegment[9].Remove(sqlsegment[9].Length - 2, 2) + " OR tblComputersystem.Domainrole " + op + " @filter" + i.ToString();
                        sqlsegment[9] += ") ";
                        break;
                    default:
                        // A selector code outside "1" to "9" throws, just as an unknown operator
                        // does.
                        throw new Exception("Source does not exist");

                }
                // Every row adds its own parameter with the value as stored. Like and Not Like
                // receive no added wildcards, so any pattern characters must already be in the
                // filter text.
                sqlParams.Add(DB.NewDBParameter("@filter" + i.ToString(),f.Element("filter").Value.ToString())); //adding element
                    

            }
            // The extra joins land after the fixed joins and before segment 0's WHERE.
            sqlQuery += joinsQry;
            // Aggregate appends all ten segment strings to the query in the dictionary's order;
            // empty segments add nothing.
            sqlQuery = sqlsegment.Values.Aggregate(sqlQuery, (string current, string s) => current + s);
            sqlQuery += " ORDER BY tblNtlog.TimeGenerated DESC";

            // A days value that is missing or not numeric falls back to 7.
            try { sqlParams.Add(DB.NewDBParameter("@days", int.Parse(ctrl.State.Element("days").Value))); }
            catch { sqlParams.Add(DB.NewDBParameter("@days", 7)); }
            // @days and every @filterN parameter are passed together, replacing the empty result
            // table set earlier.
            result = DB.ExecuteDataset(sqlQuery, true, sqlParams.ToArray());

        }
    }
}
