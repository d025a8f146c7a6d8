using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using LS.Controllers;
using LS.Enums;
using LS.WS.Exclude;

namespace LS.WS
{
    public partial class HelpdeskActions
    {
        #region Ticket grid
        /// <summary>
        /// The ticket grid of a tab (the request's fid when filterid is 0): one page of the tickets that the tab's
        /// conditions select (the count form AllTickets(WebUser, int) builds them), each row as BuildGridRow renders it
        /// with the tab's shown fields, in the tab's sort order. lastupdated keeps only the tickets changed after the
        /// request's lastupdate (the rows' data-lastupdate); highlight marks the tab's search words in the subject.
        /// Answers AddedRows { ticketid, row } with Emsg "count,unanswered" and the page and page count.
        /// </summary>
        internal static void AllTickets(bool lastupdated, bool issearch, int filterid, bool highlight)
        {
            HttpContext context = HttpContext.Current;
            WebUser user = User.Current();
            int fid = filterid;
            if (fid == 0)
            {
                int.TryParse(context.Request["fid"], out fid);
            }
            DateTime since = new DateTime(1900, 1, 1);
            bool sinceGiven = lastupdated && DateTime.TryParse(context.Request["lastupdate"], out since);
            List<string[]> rows = new List<string[]>();
            int page = 1, pages = 1;
            JsReturnObject result = AllTickets(user, fid, (tab, fromWhere, prms) =>
            {
                int top;
                if (!int.TryParse(tab["top"].ToString(), out top) || top < 1)
                {
                    top = 100;
                }
                int.TryParse(tab["page"].ToString(), out page);
                List<string> fieldsShown = ((DataTable)tab["filters"]).Rows.Cast<DataRow>()
                    .Where(f => f["type"].ToString() == ((int)FilterType.ShownCustomField).ToString()).Select(f => f["itemid"].ToString()).ToList();
                ReviewShownFields(ref fieldsShown);
                string sql = @"SELECT htblticket.ticketid, htblticket.subject, '' AS subject2, '' AS description, htblticket.updated, htblticket.[date] AS dateadded,
                    GETDATE() AS datetimenow, htblticket.agentid, htblticket.fromuserid, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority,
                    htblticket.sourceid, htblticket.ispersonal, htblticket.flagged, htblticket.slaname, htblticketteam.teamid, htblhistory.userid AS userid_hist,
                    (SELECT htblusers_a.name FROM htblagents AS htblagents_a JOIN htblusers AS htblusers_a ON htblusers_a.userid = htblagents_a.userid WHERE htblagents_a.agentid = htblticket.agentid) AS agentname,
                    (SELECT htblusers_c.name FROM htblusers AS htblusers_c WHERE htblusers_c.userid = htblticket.fromuserid) AS clientname,
                    (SELECT htblsource_s.icon FROM htblsource AS htblsource_s WHERE htblsource_s.sourceid = htblticket.sourceid) AS srcicon,
                    CASE WHEN htblticket.resolvecalc = 0 THEN htblticket.slainitial - GETDATE() ELSE htblticket.slaresolved - GETDATE() END AS slatime, htblticket.resolvecalc AS slatype,
                    CASE WHEN htblticket.flaggeddate = '1900-01-01 00:00:00.000' THEN 0 ELSE DATEDIFF(day,GETDATE(),htblticket.flaggeddate) END AS fld,
                    CASE WHEN htblticket.flaggeddate = '1900-01-01 00:00:00.000' THEN 'blue' WHEN DATEDIFF(day,GETDATE(),htblticket.flaggeddate) < 3 THEN 'red' WHEN DATEDIFF(day,GETDATE(),htblticket.flaggeddate) < 8 THEN 'orange' WHEN DATEDIFF(day,GETDATE(),htblticket.flaggeddate) < 31 THEN 'yellow' ELSE 'purple' END AS flagcolor,
                    0 AS blue" + fromWhere + (sinceGiven ? " AND htblticket.updated > @gridsince" : "") + " ORDER BY " + GridSortColumn(tab["sort"].ToString()) + (tab["order"].ToString() == "1" ? " ASC" : " DESC") + ", htblticket.ticketid DESC";
                DataTable tickets = DB.ExecuteDataset(sql, true, prms.Concat(new[] { DB.NewDBParameter("@gridsince", since) }).ToArray());
                pages = Math.Max(1, (tickets.Rows.Count + top - 1) / top);
                page = Math.Min(Math.Max(page, 1), pages);
                var customfields = HDCustomFieldController.GetClonedCachedCustomFields();
                string[] words = (tab["search"].ToString()).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (DataRow r in tickets.Rows.Cast<DataRow>().Skip((page - 1) * top).Take(top))
                {
                    // A ticket the agent has an unseen notification of is shown as updated.
                    r["blue"] = user.IsAgent() && user.Cache.GetNotificationByTicketid((int)r["ticketid"]) != null ? 1 : 0;
                    if (highlight && words.Length > 0)
                    {
                        string subject = HttpUtility.HtmlEncode(r["subject"].ToString());
                        foreach (string w in words)
                        {
                            subject = subject.Replace(HttpUtility.HtmlEncode(w), "<span class=\"highlight\">" + HttpUtility.HtmlEncode(w) + "</span>");
                        }
                        r["subject2"] = subject;
                    }
                    rows.Add(new[] { r["ticketid"].ToString(), BuildGridRow(r, fieldsShown, customfields, issearch) });
                }
            });
            foreach (string[] row in rows)
            {
                result.AddedRows.Add(row);
            }
            result.ReturnValues["page"] = page;
            result.ReturnValues["pages"] = pages;
            ((Page)context.Handler).Response.Write(result.GetJson());
        }

        /// <summary>The column a tab's sort (a FilterType) orders the grid by; the last change when it names none.</summary>
        private static string GridSortColumn(string sort)
        {
            int s;
            int.TryParse(sort, out s);
            switch ((FilterType)s)
            {
                case FilterType.State: return "htblticket.ticketstateid";
                case FilterType.Type: return "htblticket.tickettypeid";
                case FilterType.Priority: return "htblticket.priority";
                case FilterType.Team: return "htblticketteam.teamid";
                case FilterType.Source: return "htblticket.sourceid";
                case FilterType.DateCreated: return "htblticket.[date]";
                case FilterType.Subject: return "htblticket.subject";
                case FilterType.FollowUp: return "htblticket.flaggeddate";
                default: return "htblticket.updated";
            }
        }
        #endregion
    }
}
