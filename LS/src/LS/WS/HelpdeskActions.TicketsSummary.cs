/*
 * Builds one page of a ticket summary report for the current web session and returns it as rows of
 * strings. Ticketssummary reads its settings from the first row of the DataTable stored in
 * Session["ticketssummary"]: page size and number, time window, saved filter set, client-name
 * text, and sort code and direction. It turns the time settings into a start and end, and turns
 * the summary's filter rows into a SQL WHERE clause whose values are bound through
 * AddFilterParameter. The joined query can yield several rows per ticket. Each ticket is kept once
 * and gets its first agent note, SLA response and resolution times, colour codes, worked time,
 * note counts, cached display names and custom-field columns, and the result is then sorted and
 * cut to the requested page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LS.WS
{
    public partial class HelpdeskActions
    {
        /// <summary>
        /// Requires Session["ticketssummary"] to hold a DataTable whose first row has every column
        /// read below; a missing entry or row makes the casts throw before any query runs. Returns
        /// a JsReturnObject whose AddedRows holds the requested page and whose Emsg holds either
        /// the kept ticket count or "too many".
        /// </summary>
        public static Exclude.JsReturnObject Ticketssummary()
        {
            System.Web.HttpContext context = System.Web.HttpContext.Current;
            // The page size and the page number; the page is 1-based, so page 1 covers rows 0 to
            // pagesize - 1 in the paging loop at the end.
            int pagesize = (int)((DataTable)context.Session["ticketssummary"]).Rows[0]["amount"];
            int page = (int)((DataTable)context.Session["ticketssummary"]).Rows[0]["page"];
            Exclude.JsReturnObject ajd = new Exclude.JsReturnObject();
            DataTable dt;
            // Stays empty unless the result is small enough to process, in which case it is
            // replaced by a schema clone of dt that collects one row per kept ticket.
            DataTable ndt = new DataTable();
            // t1 and t2 become the @d1 and @d2 bounds of an inclusive BETWEEN on htblticket.date.
            DateTime t1 = new DateTime();
            DateTime t2 = new DateTime();

            #region time
                    // With customtime off, standardtime picks a preset window relative to the web
                    // server's clock. Ends that run to midnight are set one tick before the next
                    // day so the inclusive BETWEEN does not take in the following midnight.
                    if (!(bool)((DataTable)context.Session["ticketssummary"]).Rows[0]["customtime"])
                    {
                        DateTime today = DateTime.Today;
                        DateTime now = DateTime.Now;
                        switch ((int)((DataTable)context.Session["ticketssummary"]).Rows[0]["standardtime"])
                        {
                            // Case 1 covers the current hour and the 23 before it by stripping
                            // minutes and seconds: at 14:25:37, t1 is yesterday 15:00:00 and t2 is
                            // today 14:59:59, with the milliseconds of now left in both.
                            case 1:
                                t1 = now.AddHours(-23);
                                t1 = t1.AddMinutes(now.Minute * -1);
                                t1 = t1.AddSeconds(now.Second * -1);
                                t2 = now.AddMinutes(now.Minute * -1);
                                t2 = t2.AddSeconds(now.Second * -1);
                                t2 = t2.AddHours(1);
                                t2 = t2.AddSeconds(-1);
                                break;
                            // Case 3 is all of yesterday.
                            case 3:
                                t1 = today.AddDays(-1);
                                t2 = today.AddTicks(-1);
                                break;
                            case 4:
                                // Maps DayOfWeek, where Sunday is 0, to a count of days since
                                // Monday: Wednesday (3) gives (3 + 6) % 7 = 2 and Sunday (0) gives
                                // 6, so t1 lands on Monday of the current week at midnight.
                                int dayofweek = (Convert.ToInt32(today.DayOfWeek) + 6) % 7; //-1 om te beginnen met maandag
                                t1 = today.AddDays(0 - dayofweek);
                                t2 = today.AddDays(6 - dayofweek);
                                break;
                            // Case 5 is the last seven days including today: on the 10th, from the
                            // 4th at 00:00 through the end of the 10th.
                            case 5:
                                t1 = today.AddDays(-6);
                                t2 = today.AddDays(1);
                                t2 = t2.AddTicks(-1);
                                break;
                            // Case 6 is the current calendar month: on 15 April, daynumber is 14,
                            // t1 is 1 April, and t2 moves 30 - 1 - 14 = 15 days ahead to 30 April
                            // and then to one tick before 1 May.
                            case 6:
                                int daynumber = today.Day - 1;
                                t1 = today.AddDays(0 - daynumber);
                                t2 = today.AddDays((DateTime.DaysInMonth(today.Year, today.Month) - 1) - daynumber);
                                t2 = t2.AddDays(1);
                                t2 = t2.AddTicks(-1);
                                break;
                            // Case 7 is the last 30 days including today.
                            case 7:
                                t1 = today.AddDays(-29);
                                t2 = today.AddDays(1);
                                t2 = t2.AddTicks(-1);
                                break;
                            // Case 8 is the current calendar year, ending one tick before 1
                            // January of the next.
                            case 8:
                                t1 = new DateTime(today.Year, 1, 1);
                                t2 = new DateTime(today.Year, 12, 31);
                                t2 = t2.AddDays(1);
                                t2 = t2.AddTicks(-1);
                                break;
                            // Case 9 spans twelve calendar months ending with the current one. On
                            // 15 May, t2 first becomes 15 June of last year and t1 steps back 14
                            // days from it to 1 June; t2 is then reset to the end of 31 May this
                            // year.
                            case 9:
                                t2 = today.AddMonths(-11);
                                t1 = t2.AddDays(-1 * (today.Day - 1));
                                t2 = today.AddDays(DateTime.DaysInMonth(today.Year, today.Month) - today.Day);
                                t2 = t2.AddDays(1);
                                t2 = t2.AddTicks(-1);
                                break;
                            // Case 10 is the whole previous calendar year.
                            case 10:
                                t1 = new DateTime(today.Year - 1, 1, 1);
                                t2 = new DateTime(today.Year - 1, 12, 31);
                                t2 = t2.AddDays(1);
                                t2 = t2.AddTicks(-1);
                                break;
                            // Case 11 covers five calendar years, from 1 January four years back
                            // to the end of the current year.
                            case 11:
                                t1 = new DateTime(today.Year - 4, 1, 1);
                                t2 = new DateTime(today.Year, 12, 31);
                                t2 = t2.AddDays(1);
                                t2 = t2.AddTicks(-1);
                                break;
                            // Any other code, 2 included, selects today only.
                            default:
                                t1 = today;
                                t2 = today.AddDays(1);
                                t2 = t2.AddTicks(-1);
                                break;
                        }

                    }
                    else
                    {
                        // With customtime on, the stored dates are widened to whole days. time1
                        // starts at its midnight, and time2 (or the current day when endtoday is
                        // set) runs to 23:59:59.
                        t1 = (DateTime)((DataTable)context.Session["ticketssummary"]).Rows[0]["time1"];
                        t2 = (bool)((DataTable)context.Session["ticketssummary"]).Rows[0]["endtoday"] ? DateTime.Now : (DateTime)((DataTable)context.Session["ticketssummary"]).Rows[0]["time2"];
                        t1 = new DateTime(t1.Year, t1.Month, t1.Day, 0, 0, 0);
                        t2 = new DateTime(t2.Year, t2.Month, t2.Day, 23, 59, 59);
                    }

            #endregion

            #region filters

            // Loads the filter definitions linked to the saved summary in their filterorder, which
            // is the order the WHERE clause is assembled in.
            int summaryid = (int)((DataTable)context.Session["ticketssummary"]).Rows[0]["summaryid"];
            DataTable filterquery = DB.ExecuteDataset("SELECT tablefilter,field,filtervalue,operator,comparator, grouped FROM htblticketsfilter as filters Inner Join htblticketssummaryfilter as summary " +
                                                      "  on filters.filterid = summary.filterid WHERE summaryid=@p1 ORDER BY summary.filterorder asc", DB.NewDBParameter("@p1", summaryid));
            // The date window is always applied; any filter rows are appended after it inside an
            // AND( ... ) wrapper.
            string filters = " WHERE htblticket.date BETWEEN @d1 AND @d2 ";
            // filterrow counts processed filters so the first one gets no leading connector.
            // groupped holds the previous row's grouped value, starting at "0", and isintable
            // records whether the previous row was a custom-field filter.
            int filterrow = 0;
            List<IDbDataParameter> filterparams = new List<IDbDataParameter>();
            // In the select list, res is 1 when resolvecalc is 1, and closeddate is filled only on
            // history rows of type 1 or 30 that set state 1. datenow is the database clock, so the
            // elapsed times below are measured against the database server's time rather than the
            // web server's.
            string query2 = "SELECT htblticket.ticketid, htblticket.subject, htblticket.date, htblticket.ticketstateid, htblticket.slaname, htblticket.slainitial, htblticket.slaresolved, " +
                            "CASE WHEN htblticket.resolvecalc = 1 THEN 1 ELSE 0 END AS res, " +
                            "CASE WHEN (htblhistory.typeid = 1 OR htblhistory.typeid = 30) AND htblhistory.ticketstateid = 1 THEN htblhistory.date ELSE NULL END AS closeddate, htblticket.tickettypeid, htblticket.ticketstateid, htblusers.img, GETDATE() AS datenow, htblticket.fromuserid, htblticket.agentid, htblagents.userid AS agentuserid ";
            string groupped = "0";
            bool isintable = false;
            if (filterquery.Rows.Count > 0)
            {
                // Whenever a row's grouped value differs from the previous one, the open group is
                // closed with ")" before the connector and a new group is opened. Consecutive rows
                // with the same grouped value share one group.
                filters += "AND(";
                foreach (DataRow dr in filterquery.Rows)
                {
                    // When the previous filter was a custom-field one, this ")" closes its
                    // ticketid in( subquery; otherwise it closes the plain parenthesis the
                    // previous group opened. No group is open yet on the first row, hence the
                    // filterrow check.
                    if(groupped != dr["grouped"].ToString() && isintable == true)
                    {
                        filters += ") ";
                    }
                    else if (groupped != dr["grouped"].ToString() && filterrow > 0)
                    {
                        filters += ") ";
                    }
                    // operator 1 joins with AND and any other value with OR. The connector
                    // precedes every filter but the first and sits between groups when the group
                    // changes.
                    string addition = dr["operator"].ToString() == "1" ? " AND " : " OR ";
                    if (filterrow > 0) filters += addition + " ";

                    // Custom-field filters match on a fieldid and its data. Consecutive rows of
                    // one group share a single subquery over htblticketcustomfield, with each
                    // condition in its own parentheses.
                    if (dr["tablefilter"].ToString() == "htblticketcustomfield")
                    {
                        if (groupped != dr["grouped"].ToString())
                        {
                            filters += " htblticket.ticketid in( Select htblticket.ticketid from htblticket " +
                                       " LEFT OUTER JOIN htblticketcustomfield on htblticketcustomfield.ticketid = htblticket.ticketid" +
                                       " WHERE ";
                        }
                        filters += " ( ";
                        // Comparator 6 means the field has any non-empty value, so filtervalue is
                        // not used.
                        if (dr["comparator"].ToString() == "6")
                        {
                            filters += dr["tablefilter"] + ".fieldid  = " + dr["field"] + " AND " + dr["tablefilter"] + ".data <> ''";
                        }
                        else
                        {
                            // dr["field"] is written into the SQL text as the fieldid, so it must
                            // be a plain number; only filtervalue is sent as a parameter.
                            filters += dr["tablefilter"] + ".fieldid  = " + dr["field"] + " AND " + dr["tablefilter"] + ".data ";
                            // Comparator codes: 1 equals, 2 not equals, 3 contains (the bound
                            // value is wrapped in % wildcards in SQL), and 4 and 5 bind the value
                            // as a number when it parses. int.Parse throws if the comparator is
                            // not an integer.
                            switch (int.Parse(dr["comparator"].ToString()))
                            {
                                case 1:
                                    filters += " = " + AddFilterParameter(filterparams, dr["filtervalue"], false);
                                    break;
                                case 2:
                                    filters += " <> " + AddFilterParameter(filterparams, dr["filtervalue"], false);
                                    break;
                                case 3:
                                    filters += " like '%' + " + AddFilterParameter(filterparams, dr["filtervalue"], false) + " + '%'";
                                    break;
                                case 4:
                                    filters += " < " + AddFilterParameter(filterparams, dr["filtervalue"], true);
                                    break;
                                case 5:
                                    filters += " < " + AddFilterParameter(filterparams, dr["filtervalue"], true);
                                    break;
                            }
                        }

                        filters += " ) ";
                        // Marks this row as a custom-field filter so that a following group change
                        // closes the subquery.
                        isintable = true;
                    }
                    else
                    {
                        // Other filters open a plain parenthesis on a group change.
                        if (groupped != dr["grouped"].ToString())
                        {
                            filters += " ( ";
                        }
                        // Comparator 6 on the other tables means "is set". That is an assigned
                        // agent, a user relation of type 1, a linked asset, or otherwise a
                        // non-null value above 0 in table.field.
                        if (dr["comparator"].ToString() == "6")
                        {
                            if(dr["field"].ToString() == "agentid"){
                                filters += " htblticket.agentid > 0 ";
                            }
                            else if(dr["tablefilter"].ToString() == "htblticketuserrelation"){
                                filters += " htblticketuserrelation.userid > 0 AND htblticketuserrelation.type = 1 ";
                            }
                            else if (dr["tablefilter"].ToString() == "htblticketasset")
                            {
                                filters += " htblticketasset.assetid > 0 ";
                            }
                            else filters += dr["tablefilter"] + "." + dr["field"] + " IS NOT NULL AND " + dr["tablefilter"] + "." + dr["field"] + " > 0";
                        }
                        else if (dr["field"].ToString() == "agentid")
                        {
                            // An agentid filter compares the assigned agent's user name, not the
                            // id, through a subquery over htblagents and htblusers, using the same
                            // comparator switch.
                            filters += "htblticket.ticketid in (SELECT ticketid from htblticket" +
                                       " LEFT OUTER JOIN htblagents ON htblagents.agentid = htblticket.agentid" +
                                       " LEFT OUTER JOIN htblusers ON htblusers.userid = htblagents.userid" +
                                       " WHERE name ";
                            switch (int.Parse(dr["comparator"].ToString()))
                            {
                                case 1:
                                    filters += " = " + AddFilterParameter(filterparams, dr["filtervalue"], false);
                                    break;
                                case 2:
                                    filters += " <> " + AddFilterParameter(filterparams, dr["filtervalue"], false);
                                    break;
                                case 3:
                                    filters += " like '%' + " + AddFilterParameter(filterparams, dr["filtervalue"], false) + " + '%'";
                                    break;
                                case 4:
                                    filters += " < " + AddFilterParameter(filterparams, dr["filtervalue"], true);
                                    break;
                                case 5:
                                    filters += " < " + AddFilterParameter(filterparams, dr["filtervalue"], true);
                                    break;
                            }
                            filters += ")";
                        }
                        else if (dr["tablefilter"].ToString() == "htblticketsubscribers")
                        {
                            // Subscriber filters match tickets where any subscribed agent's user
                            // name passes the comparison.
                            filters += "(htblticket.ticketid in (SELECT ticketid from htblticketsubscribers" +
                                       " LEFT OUTER JOIN htblagents on htblagents.agentid = htblticketsubscribers.agentid" +
                                       " LEFT OUTER JOIN htblusers on htblusers.userid = htblagents.userid" +
                                       " WHERE name ";
                            switch (int.Parse(dr["comparator"].ToString()))
                            {
                                case 1:
                                    filters += " = " + AddFilterParameter(filterparams, dr["filtervalue"], false);
                                    break;
                                case 2:
                                    filters += " <> " + AddFilterParameter(filterparams, dr["filtervalue"], false);
                                    break;
                                case 3:
                                    filters += " like '%' + " + AddFilterParameter(filterparams, dr["filtervalue"], false) + " + '%'";
                                    break;
                                case 4:
                                    filters += " < " + AddFilterParameter(filterparams, dr["filtervalue"], true);
                                    break;
                                case 5:
                                    filters += " < " + AddFilterParameter(filterparams, dr["filtervalue"], true);
                                    break;
                            }
                            filters += " ) )";
                        }
                        else if (dr["tablefilter"].ToString() == "htblticketasset")
                        {
                            // Asset filters compare the linked asset's AssetUnique value in
                            // tblAssets.
                            filters += " htblticket.ticketid in (SELECT ticketid from htblticketasset" +
                                       " INNER JOIN tblAssets on tblAssets.AssetID = htblticketasset.assetid" +
                                       " WHERE AssetUnique ";
                            switch (int.Parse(dr["comparator"].ToString()))
                            {
                                case 1:
                                    filters += " = " + AddFilterParameter(filterparams, dr["filtervalue"], false);
                                    break;
                                case 2:
                                    filters += " <> " + AddFilterParameter(filterparams, dr["filtervalue"], false);
                                    break;
                                case 3:
                                    filters += " like '%' + " + AddFilterParameter(filterparams, dr["filtervalue"], false) + " + '%'";
                                    break;
                                case 4:
                                    filters += " < " + AddFilterParameter(filterparams, dr["filtervalue"], true);
                                    break;
                                case 5:
                                    filters += " < " + AddFilterParameter(filterparams, dr["filtervalue"], true);
                                    break;
                            }
                            filters += " ) ";
                        
                        }
                        else
                        {
                            // Any other filter compares table.field directly; both names come from
                            // the filter row and must name a column reachable through the joins of
                            // the main query.
                            filters += dr["tablefilter"] + "." + dr["field"];
                            switch (int.Parse(dr["comparator"].ToString()))
                            {
                                case 1:
                                    filters += " = " + AddFilterParameter(filterparams, dr["filtervalue"], false);
                                    break;
                                case 2:
                                    filters += " <> " + AddFilterParameter(filterparams, dr["filtervalue"], false);
                                    break;
                                case 3:
                                    filters += " like '%' + " + AddFilterParameter(filterparams, dr["filtervalue"], false) + " + '%'";
                                    break;
                                case 4:
                                    filters += " < " + AddFilterParameter(filterparams, dr["filtervalue"], true);
                                    break;
                                case 5:
                                    filters += " < " + AddFilterParameter(filterparams, dr["filtervalue"], true);
                                    break;
                            }
                        }
                        // Clearing isintable makes the next group change close a plain
                        // parenthesis.
                        isintable = false;
                    }



                    // The remembered grouped value drives the open and close decisions for the
                    // next row.
                    groupped = dr["grouped"].ToString();
                    filterrow++;
                }
            }

            #endregion

            // The outer joins bring in every table a filter can reference. A ticket with several
            // history entries, custom fields, assets, subscribers or user relations therefore
            // comes back on several rows, and the loop below keeps one row per ticket.
            string query3 = query2 + " FROM htblticket " +
                            " LEFT OUTER JOIN htblticketteam on htblticketteam.ticketid = htblticket.ticketid " +
                            " LEFT OUTER JOIN htblticketcustomfield on htblticket.ticketid = htblticketcustomfield.ticketid " +
                            " LEFT OUTER JOIN htblticketasset on htblticket.ticketid = htblticketasset.ticketid " +
                            " LEFT OUTER JOIN htblagents ON htblticket.agentid = htblagents.agentid" +
                            " LEFT OUTER JOIN htblusers ON htblagents.userid = htblusers.userid " +
                            " LEFT OUTER JOIN htblhistory ON htblticket.ticketid = htblhistory.ticketid"+
							" LEFT OUTER JOIN htblticketsubscribers ON htblticket.ticketid = htblticketsubscribers.ticketid" +
                            " LEFT OUTER JOIN htblticketuserrelation ON htblticketuserrelation.ticketid = htblticket.ticketid" +
                            filters;
            if (filterquery.Rows.Count > 0)
            {
                // Added only when filters exist, matching the AND( appended before the first
                // filter; it also closes the last group.
                query3 += " ))";
            }

            // The date bounds are added after the filter values. Their names start with @d, so
            // they cannot clash with the @f names handed out by AddFilterParameter.
            filterparams.Add(DB.NewDBParameter("@d1", t1));
            filterparams.Add(DB.NewDBParameter("@d2", t2));
            dt = DB.ExecuteDataset(query3, true, filterparams.ToArray());

            #region not failing query
            // The limit counts joined rows, not tickets: 3000 tickets with four joined rows each
            // give 12000 rows and are refused. Beyond 10000 rows nothing is computed, and Emsg
            // reports "too many" instead of a count.
            if (dt.Rows.Count < 10001)
            {
             
                    // firstnote is typed DateTime and the three minute columns int so they sort by
                    // value; the other added columns hold text.
                    dt.Columns.Add("firstnote", typeof(DateTime));
                    dt.Columns.Add("time1");
                    dt.Columns.Add("time2");
                    dt.Columns.Add("color1");
                    dt.Columns.Add("color2");
                    dt.Columns.Add("color3");
                    dt.Columns.Add("worked");
                    dt.Columns.Add("clientnotes");
                    dt.Columns.Add("agentnotes");
                    dt.Columns.Add("customs");
                    dt.Columns.Add("workedminutes", typeof(int));
                    dt.Columns.Add("time1full", typeof(int));
                    dt.Columns.Add("time2full", typeof(int));


                    // Clone copies the schema, including the computed columns, but no rows.
                    ndt = dt.Clone();
                    // tids lists tickets already processed so each ticketid enters ndt, tic1sla
                    // and tic2sla once; Dictionary.Add would throw on a repeat.
                    List<int> tids = new List<int>();

                    #region get SLA responses
                    // Per-ticket formatted response and resolution times, copied into ndt after
                    // the loop.
                    Dictionary<int, string> tic1sla = new Dictionary<int, string>();
                    Dictionary<int, string> tic2sla = new Dictionary<int, string>();
                   
                
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (!tids.Contains(int.Parse(dt.Rows[i]["ticketid"].ToString())))
                        {
                                // s3 is a client-name filter: empty keeps every ticket, otherwise
                                // the cached name of the ticket's client must contain it, ignoring
                                // case. A rejected ticket is not added to tids, so each of its
                                // rows is tested again.
                                if (((DataTable)context.Session["ticketssummary"]).Rows[0]["s3"].ToString() == "" || LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Client, LS.Enums.TranslationAttribute.Name, dt.Rows[i]["fromuserid"].ToString()).ToLower().Contains(((DataTable)context.Session["ticketssummary"]).Rows[0]["s3"].ToString().ToLower()))
                                {
                                    int ticketid = int.Parse(dt.Rows[i]["ticketid"].ToString());
                                    // Skips ahead over adjacent rows of the same ticket until it
                                    // reaches a row carrying a closeddate or the last adjacent
                                    // row, and the values below come from that row. Rows of the
                                    // ticket that are not adjacent are dropped later by the tids
                                    // check.
                                    for (; (i + 1 < dt.Rows.Count && dt.Rows[i]["closeddate"].ToString() == "" && dt.Rows[i]["ticketid"].ToString() == dt.Rows[i + 1]["ticketid"].ToString()); i++)
                                    {
                                    }
                                    tids.Add(ticketid);


                                    // The first note of type 1 written by any agent user counts as
                                    // the first response; firstnote is DBNull when none exists.
                                    DataTable dtf = DB.ExecuteDataset("SELECT TOP 1 date FROM htblnotes WHERE notetype = 1 AND userid IN (SELECT userid FROM htblagents) AND ticketid = @p1 " +
                                                                      "ORDER BY date ASC", true, DB.NewDBParameter("@p1", dt.Rows[i]["ticketid"]));
                                    if (dtf.Rows.Count > 0)
                                    {
                                        dt.Rows[i]["firstnote"] = dtf.Rows[0][0];
                                    }
                                    else
                                        dt.Rows[i]["firstnote"] = DBNull.Value;

                                    // color3 is the row background: white unless a response or
                                    // resolution time below turns out negative.
                                    dt.Rows[i]["color3"] = "ffffff";
                                    int tijd1 = 0;
                                    // tijd1 is in whole minutes. With an initial-response
                                    // deadline, it is the time left before that deadline at the
                                    // first note, else at closing, else now, so a negative value
                                    // means the deadline was missed. Without one, it is the
                                    // elapsed time from creation to the same end point.
                                    if (dt.Rows[i]["slainitial"].ToString() != "")
                                    {
                                        if (dt.Rows[i]["firstnote"].ToString() != "")
                                        {
                                            TimeSpan tmpnew = (DateTime)dt.Rows[i]["slainitial"] - (DateTime)dt.Rows[i]["firstnote"];
                                            tijd1 = (int)tmpnew.TotalMinutes;
                                        }
                                        else if (dt.Rows[i]["closeddate"].ToString() != "")
                                        {
                                            TimeSpan tmpnew = (DateTime)dt.Rows[i]["slainitial"] - (DateTime)dt.Rows[i]["closeddate"];
                                            tijd1 = (int)tmpnew.TotalMinutes;
                                        }
                                        else
                                        {
                                            TimeSpan tmpnew = (DateTime)dt.Rows[i]["slainitial"] - (DateTime)dt.Rows[i]["datenow"];
                                            tijd1 = (int)tmpnew.TotalMinutes;
                                        }
                                    }
                                    else if (dt.Rows[i]["firstnote"].ToString() != "")
                                    {
                                        TimeSpan tmpnew = (DateTime)dt.Rows[i]["firstnote"] - (DateTime)dt.Rows[i]["date"];
                                        tijd1 = (int)tmpnew.TotalMinutes;
                                    }
                                    else if (dt.Rows[i]["closeddate"].ToString() != "")
                                    {
                                        TimeSpan tmpnew = (DateTime)dt.Rows[i]["closeddate"] - (DateTime)dt.Rows[i]["date"];
                                        tijd1 = (int)tmpnew.TotalMinutes;
                                    }
                                    else
                                    {
                                        TimeSpan tmpnew = (DateTime)dt.Rows[i]["datenow"] - (DateTime)dt.Rows[i]["date"];
                                        tijd1 = (int)tmpnew.TotalMinutes;
                                    }
                                    // Splits the minutes into a label: 1565 gives 1 day, 26 - 24 =
                                    // 2 hours and 1565 - 1440 - 120 = 5 minutes, "1d 2h 5m ".
                                    // Integer division truncates toward zero, so -90 gives "-1h
                                    // -30m ", and 0 gives an empty string.
                                    int days = tijd1 / 60 / 24;
                                    int hours = (tijd1) / 60 - (days * 24);
                                    int minutes = tijd1 - (days * 24 * 60) - (hours * 60);
                                    dt.Rows[i]["time1"] = (days != 0 ? days + "d " : "") + (hours != 0 ? hours + "h " : "") + (minutes != 0 ? minutes + "m " : "");
                                    tic1sla.Add(ticketid, (days != 0 ? days + "d " : "") + (hours != 0 ? hours + "h " : "") + (minutes != 0 ? minutes + "m " : ""));
                                    if(tijd1 < 0)
                                    {
                                        dt.Rows[i]["color3"] = "#ffeded";
                                    }
                                    // The raw minute count is kept for sorting, since the label
                                    // would sort as text.
                                    dt.Rows[i]["time1full"] = tijd1;

                                    #region response color
                                    // color1 rates the first response when the ticket has an SLA:
                                    // red if no agent note exists or it came after slainitial,
                                    // green otherwise, and black without an SLA. slainitial must
                                    // hold a date whenever slaname is set, or the cast throws.
                                    if (dt.Rows[i]["slaname"].ToString() != "")
                                    {
                                        if ((dt.Rows[i]["firstnote"].ToString() == "" || (DateTime)dt.Rows[i]["firstnote"] > (DateTime)dt.Rows[i]["slainitial"]))
                                        {

                                            dt.Rows[i]["color1"] = "#ff0000";
                                        }
                                        else
                                        {
                                            dt.Rows[i]["color1"] = "#009900";
                                        }
                                    }
                                    else
                                    {
                                        dt.Rows[i]["color1"] = "#000000";
                                    }
                                    #endregion

                                    // tijd2 follows the same sign rule for resolution. When
                                    // slaresolved lies after slainitial, it is the time left
                                    // before slaresolved at closing or now. When slaresolved is
                                    // set but not later, or is absent, it is the elapsed time from
                                    // creation to closing or now.
                                    int tijd2 = 0;



                                    if (dt.Rows[i]["slaresolved"].ToString() != "")
                                    {
                                        TimeSpan tempsla = (DateTime)dt.Rows[i]["slaresolved"] - (DateTime)dt.Rows[i]["slainitial"];
                                        if (tempsla.TotalSeconds > 0)
                                        {
                                            if (dt.Rows[i]["closeddate"].ToString() != "")
                                            {
                                                TimeSpan tmpnew = (DateTime)dt.Rows[i]["slaresolved"] - (DateTime)dt.Rows[i]["closeddate"];
                                                tijd2 = (int)tmpnew.TotalMinutes;
                                            }
                                            else
                                            {
                                                TimeSpan tmpnew = (DateTime)dt.Rows[i]["slaresolved"] - (DateTime)dt.Rows[i]["datenow"];
                                                tijd2 = (int)tmpnew.TotalMinutes;
                                            }
                                        }
                                        else if (dt.Rows[i]["closeddate"].ToString() != "")
                                        {
                                            TimeSpan tmpnew = (DateTime)dt.Rows[i]["closeddate"] - (DateTime)dt.Rows[i]["date"];
                                            tijd2 = (int)tmpnew.TotalMinutes;
                                        }
                                        else
                                        {
                                            TimeSpan tmpnew = (DateTime)dt.Rows[i]["datenow"] - (DateTime)dt.Rows[i]["date"];
                                            tijd2 = (int)tmpnew.TotalMinutes;
                                        }
                                    }
                                    else if (dt.Rows[i]["closeddate"].ToString() != "")
                                    {
                                        TimeSpan tmpnew = (DateTime)dt.Rows[i]["closeddate"] - (DateTime)dt.Rows[i]["date"];
                                        tijd2 = (int)tmpnew.TotalMinutes;
                                    }
                                    else
                                    {
                                        TimeSpan tmpnew = (DateTime)dt.Rows[i]["datenow"] - (DateTime)dt.Rows[i]["date"];
                                        tijd2 = (int)tmpnew.TotalMinutes;
                                    }
                                    int days2 = tijd2 / 60 / 24;
                                    int hours2 = (tijd2) / 60 - (days2 * 24);
                                    int minutes2 = tijd2 - (days2 * 24 * 60) - (hours2 * 60);
                                    // Same day, hour and minute label as time1.
                                    dt.Rows[i]["time2"] = (days2 != 0 ? days2 + "d " : "") + (hours2 != 0 ? hours2 + "h " : "") + (minutes2 != 0 ? minutes2 + "m " : "");
                                    tic2sla.Add(ticketid, (days2 != 0 ? days2 + "d " : "") + (hours2 != 0 ? hours2 + "h " : "") + (minutes2 != 0 ? minutes2 + "m " : ""));
                                    dt.Rows[i]["time2full"] = tijd2;

                                    if (tijd2 < 0)
                                    {
                                        dt.Rows[i]["color3"] = "#ffeded";
                                    }
                                    #region color2
                                    // color2 rates resolution for tickets with an SLA, measured at
                                    // the close date or, while the ticket is open, at the database
                                    // time.
                                    if (dt.Rows[i]["slaname"].ToString() != "")
                                    {
                                        DateTime endTime = dt.Rows[i]["closeddate"].ToString() == "" ? (DateTime)dt.Rows[i]["datenow"] : (DateTime)dt.Rows[i]["closeddate"];
                                        DateTime deadline;
                                        // When res is 1, the deadline is slaresolved itself.
                                        // Otherwise slainitial is read as a duration counted from
                                        // 1900-01-01 and added to slaresolved, so a slainitial of
                                        // 1900-01-01 04:00 moves the deadline four hours later.
                                        if (dt.Rows[i]["res"].ToString() == "1")
                                        {
                                            deadline = (DateTime)dt.Rows[i]["slaresolved"];
                                        }
                                        else
                                        {
                                            deadline = ((DateTime)dt.Rows[i]["slaresolved"]).Add((DateTime)dt.Rows[i]["slainitial"] - new DateTime(1900, 1, 1, 0, 0, 0));
                                        }

                                        // Finishing after the deadline is red; on or before it is
                                        // green.
                                        if (endTime > deadline)
                                        {

                                            dt.Rows[i]["color2"] = "#ff0000";
                                        }
                                        else
                                        {

                                            dt.Rows[i]["color2"] = "#009900";
                                        }
                                    }
                                    else
                                    {

                                        dt.Rows[i]["color2"] = "#000000";
                                    }
                                    #endregion
                                    // Worked time comes from the ticket's state changes (history
                                    // types 1, 13, 30 and 31) in date order. Each state's
                                    // trackaswork flag decides whether the time until the next
                                    // change counts.
                                    DataTable dtt = DB.ExecuteDataset("SELECT htblhistory.date, htblhistory.ticketstateid, htblticketstates.trackaswork, GETDATE() AS datenow FROM htblhistory INNER JOIN htblticketstates " +
                                                                      "ON htblticketstates.ticketstateid = htblhistory.ticketstateid WHERE (htblhistory.ticketid = @p1) AND (htblhistory.typeid = 1 OR htblhistory.typeid = 13 OR htblhistory.typeid = 30 OR htblhistory.typeid = 31) ORDER BY htblhistory.date ASC", true, DB.NewDBParameter("@p1", dt.Rows[i]["ticketid"]));
                                    // A ticket without such history shows no worked time and 0
                                    // minutes.
                                    if (dtt.Rows.Count == 0)
                                    {
                                        dt.Rows[i]["worked"] = "";
                                        dt.Rows[i]["workedminutes"] = 0;

                                    }
                                    else
                                    {
                                        DateTime tdate = (DateTime)dtt.Rows[0]["date"];
                                        TimeSpan ts = new TimeSpan(0);

                                        // Each interval belongs to the state of its earlier row.
                                        // States A (tracked) at 09:00, B (untracked) at 10:30 and
                                        // A at 12:00 give 90 minutes; if now is 12:45, the open
                                        // interval after the last change adds 45, for 135 in
                                        // total. bool.Parse throws if trackaswork is DBNull.
                                        for (int u = 1; u < dtt.Rows.Count; u++)
                                        {
                                            if (bool.Parse(dtt.Rows[u - 1]["trackaswork"].ToString()))
                                            {

                                                ts = ts.Add((DateTime)dtt.Rows[u]["date"] - tdate);
                                            }
                                            tdate = (DateTime)dtt.Rows[u]["date"];
                                        }
                                        if (bool.Parse(dtt.Rows[dtt.Rows.Count - 1]["trackaswork"].ToString()))
                                        {
                                            ts = ts.Add((DateTime)dtt.Rows[0]["datenow"] - tdate);
                                        }
                                        // Formatted like time1; workedminutes keeps the truncated
                                        // total for sorting.
                                        int days3 = (int)(ts.TotalMinutes / 60 / 24);
                                        int hours3 = (int)(ts.TotalMinutes / 60 - (days3 * 24));
                                        int minutes3 = (int)(ts.TotalMinutes - (days3 * 24 * 60) - (hours3 * 60));
                                        dt.Rows[i]["worked"] = (days3 != 0 ? days3 + "d " : "") + (hours3 != 0 ? hours3 + "h " : "") + (minutes3 != 0 ? minutes3 + "m " : "");
                                        dt.Rows[i]["workedminutes"] = (int)ts.TotalMinutes;
                                    }

                                    // Counts notes of type 1 written by the ticket's client and,
                                    // on the next line, by its assigned agent's user.
                                    dt.Rows[i]["clientnotes"] = DB.ExecuteScalar("SELECT COUNT(noteid) FROM htblnotes WHERE ticketid = @p1 AND userid = @p2 AND notetype = 1", true, DB.NewDBParameter("@p1", dt.Rows[i]["ticketid"]), DB.NewDBParameter("@p2", dt.Rows[i]["fromuserid"]));
                                    dt.Rows[i]["agentnotes"] = DB.ExecuteScalar("SELECT COUNT(noteid) FROM htblnotes WHERE ticketid = @p1 AND userid = @p2 AND notetype = 1", true, DB.NewDBParameter("@p1", dt.Rows[i]["ticketid"]), DB.NewDBParameter("@p2", dt.Rows[i]["agentuserid"]));
                                    KeyValuePair<int, List<LS.Models.TicketCustomField>> customs = GetTicketCustomFields(int.Parse(dt.Rows[i]["ticketid"].ToString()));
                                    string cstring = "";
                                    foreach (var custom in customs.Value)
                                    {
                                        int cfi = custom.FieldId;
                                        if (cfi.ToString() != "0")
                                        {
                                            if (cstring != "" ) cstring += "||||";
                                            if (custom.Name.ToString() != "" && custom.Value.ToString() != "" && custom.Color.ToString() != "" )
                                                cstring += custom.Name + "|||" + custom.Value + "|||" + custom.Color + "|||" + custom.Color2;
                                        }
                                    }
                                    dt.Rows[i]["customs"] = "";
                                    // Only the chosen row per ticket is copied into ndt, along
                                    // with all its computed columns.
                                    ndt.ImportRow(dt.Rows[i]); 
                                }
                            }
                       
                    }
                    #endregion
                    #region adding other columns

                    // adding additional columns
                    ndt.Columns.Add("statecolor");
                    // Display columns are filled from the cache after the loop, so only kept
                    // tickets are looked up.
                    ndt.Columns.Add("statename");
                    ndt.Columns.Add("userdomain");
                    ndt.Columns.Add("username");
                    ndt.Columns.Add("name");
                    ndt.Columns.Add("agentuserdomain");
                    ndt.Columns.Add("agentusername");
                    ndt.Columns.Add("agentname");
                    ndt.Columns.Add("typeicon");
                    ndt.Columns.Add("typename");
                    ndt.Columns.Add("slainitialresponse");
                    ndt.Columns.Add("slaresolvedresponse");
                    // Each custom field marked showinsummary becomes a column named after the
                    // field. Columns.Add throws if such a name is already used by another column.
                    DataTable headernames = DB.ExecuteDataset("select fieldid, name from htblcustomfields where showinsummary = 1", true);
                    foreach (DataRow dr in headernames.Rows)
                    {
                        ndt.Columns.Add(dr["name"].ToString());
                    }
                    foreach (DataRow dr in ndt.Rows)
                    {

                        // The state colour comes from GetStateStyle. Name, user domain and user
                        // name come from the client cache, for both the ticket's client
                        // (fromuserid) and the agent's user (agentuserid), and type icon and name
                        // come from the ticket-type cache.
                        dr["statecolor"] = GetStateStyle(dr["ticketstateid"].ToString());
                        dr["statename"] = LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketState, LS.Enums.TranslationAttribute.Name, dr["ticketstateid"].ToString());
                        dr["userdomain"] = LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Client, LS.Enums.TranslationAttribute.UserDomain, dr["fromuserid"].ToString());
                        dr["username"] = LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Client, LS.Enums.TranslationAttribute.UserName, dr["fromuserid"].ToString());
                        dr["name"] = LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Client, LS.Enums.TranslationAttribute.Name, dr["fromuserid"].ToString());
                        dr["agentuserdomain"] = LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Client, LS.Enums.TranslationAttribute.UserDomain, dr["agentuserid"].ToString());
                        dr["agentusername"] = LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Client, LS.Enums.TranslationAttribute.UserName, dr["agentuserid"].ToString());
                        dr["agentname"] = LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Client, LS.Enums.TranslationAttribute.Name, dr["agentuserid"].ToString());
                        dr["typeicon"] = LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketType, LS.Enums.TranslationAttribute.Icon, dr["tickettypeid"].ToString());
                        dr["typename"] = LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketType, LS.Enums.TranslationAttribute.Name, dr["tickettypeid"].ToString());
                        // Every ticket in ndt has an entry in both dictionaries, since both were
                        // filled in the same pass that imported it.
                        dr["slainitialresponse"] = tic1sla[int.Parse(dr["ticketid"].ToString())];
                        dr["slaresolvedresponse"] = tic2sla[int.Parse(dr["ticketid"].ToString())];
                        // Fills the summary custom-field columns with this ticket's stored data;
                        // fields the ticket has no data for stay empty.
                        DataTable customvalues= DB.ExecuteDataset("SELECT htblcustomfields.fieldid, htblcustomfields.name as customname, htblticketcustomfield.ticketid, htblticketcustomfield.data\n                                                                FROM htblcustomfields LEFT OUTER JOIN\n                                                                htblcustomfieldvalues ON htblcustomfields.fieldid = htblcustomfieldvalues.fieldid RIGHT OUTER JOIN\n                                                                htblticketcustomfield ON htblcustomfields.fieldid = htblticketcustomfield.fieldid\n                                                                WHERE (htblcustomfields.showinsummary = 1) AND (htblticketcustomfield.ticketid = @p1)\n                                                                ORDER BY fieldid", true, DB.NewDBParameter("@p1", dr["ticketid"]));
                        foreach(DataRow field in customvalues.Rows){
                            dr[field["customname"].ToString()] = field["data"];
                        }
                    }
                    #endregion

                    #region sorting

                    // order "0" sorts ascending; any other value sorts descending.
                    string order = ((DataTable)context.Session["ticketssummary"]).Rows[0]["order"].ToString() == "0" ? "ASC": "DESC";
                    string sortcolumn = "ticketid";
                    string second = "";
                    string sort = "";
                   sort = ((DataTable)context.Session["ticketssummary"]).Rows[0]["sort"].ToString();
                    // The sort code picks the column. Codes 2 and 3 add the first-note or close
                    // date as a tiebreaker in the same direction, and 1 or any unknown code sorts
                    // by ticketid.
                    switch(sort)
                    {
                        case "2":
                            sortcolumn = "time1full";
                            second = "firstnote " + order;
                            break;
                        case "3":
                            sortcolumn = "time2full";
                            second = "closeddate " + order;
                            break;
                        case "4":
                            sortcolumn = "workedminutes";
                            break;
                        case "5":
                            sortcolumn = "statename";
                            break;
                        case "6":
                            sortcolumn = "name";
                            break;    
                        case "7":
                            sortcolumn = "clientnotes";
                            break;    
                        case "8":
                            sortcolumn = "agentname";
                            break;    
                        case "9":
                            sortcolumn = "agentnotes";
                            break;    
                        case "10":
                            sortcolumn = "typename";
                            break;    
                        case "11":
                            sortcolumn = "customs";
                            break;            
                        default:
                            break;
                    }
                    // For sort 2 descending this produces "time1full DESC, firstnote DESC".
                    ndt.DefaultView.Sort = sortcolumn + " " + order + (second == "" ? "" : ", " + second);
                    #endregion

                    // ToTable materialises the view in sorted order, so the row indices used for
                    // paging follow the sort.
                    ndt = ndt.DefaultView.ToTable();

                    #region sending to client
                    // rows is the end index of the page, capped at the total. With 45 tickets,
                    // pagesize 20 and page 3, rows is 45 and indices 40 to 44 are sent; a page
                    // past the end sends nothing.
                    int rows = ndt.Rows.Count > page * pagesize ? pagesize * page : ndt.Rows.Count;

                    for (int i = ((page - 1) * pagesize); i < rows; i++)
                    {
                        List<string> trow = new List<string>();
                        foreach (DataColumn dc in ndt.Columns)
                        {
                            // Each row goes out as strings in column order. Dates use the current
                            // user's DateTimeFormat, and DBNull becomes an empty string.
                            if (dc.DataType == typeof(DateTime) && ndt.Rows[i][dc.ColumnName].ToString() != "")
                            {
                                trow.Add(((DateTime)ndt.Rows[i][dc.ColumnName]).ToString(User.Current().DateTimeFormat));
                            }
                            else trow.Add(ndt.Rows[i][dc.ColumnName].ToString());
                        }
                        ajd.AddedRows.Add(trow.ToArray());
                    }
                    // Emsg carries the ticket count after deduplication and the client-name
                    // filter, so the caller can work out the number of pages.
                    ajd.Emsg = ndt.Rows.Count.ToString();
                
                
                #endregion
            }
            else
            {
                ajd.Emsg ="too many";
            }
            #endregion
            return ajd;
        }

        private static string AddFilterParameter(List<IDbDataParameter> filterparams, object value, bool numeric)
        {
            string name = "@f" + filterparams.Count;
            object parametervalue = value;
            decimal number;
            if (numeric && decimal.TryParse(Convert.ToString(value), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out number))
            {
                parametervalue = number;
            }
            filterparams.Add(DB.NewDBParameter(name, parametervalue));
            return name;
        }
    }
}
