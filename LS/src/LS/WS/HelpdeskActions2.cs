using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LS.WS
{
    /// <summary>
    /// The helpdesk's ticket-filter tabs of the session's user (User.Current().Tabs): rows of htblcustomticketfilters'
    /// schema plus page/filters/sortorder, as CreateSessionTicketFilter builds them from a request and the ticket grid
    /// (AllTickets) and GetCustomFilterInternal read them. Nothing reads the tabs back from a table: they live with the
    /// signed-in user.
    /// </summary>
    public static partial class HelpdeskActions2
    {
        /// <summary>
        /// A tab row from its values; the flag columns the tickets' WHERE builder reads as "1" take 0/1. Null filters
        /// give an empty filter item table (type, itemid). Dates stay empty, the tab's page is 1.
        /// </summary>
        public static DataRow AddSessionFilter(int filterid, int sort, int top, bool spam, int flagged, int assigned, int unassigned,
            int related, int subscribed, int agentinit, string title, string agents, string clients, string search, bool slaovertime,
            DataTable filters)
        {
            DataTable rt = DB.ExecuteDataset(@"SELECT * FROM htblcustomticketfilters WHERE filterid = 0");
            rt.Columns.Add("page");
            rt.Columns.Add("filters", typeof(DataTable));
            rt.Columns.Add("sortorder", typeof(int));
            DataRow r = rt.NewRow();
            r["filterid"] = filterid;
            r["title"] = title;
            r["agents"] = agents;
            r["clients"] = clients;
            r["flagged"] = flagged.ToString();
            r["datefrom"] = "";
            r["dateto"] = "";
            r["spam"] = spam;
            r["slaovertime"] = slaovertime;
            r["assigned"] = assigned == 1;
            r["unassigned"] = unassigned == 1;
            r["related"] = related == 1;
            r["subscribed"] = subscribed == 1;
            r["unanswered"] = false;
            r["agentinit"] = agentinit == 1;
            r["top"] = top.ToString();
            r["page"] = "1";
            r["order"] = "0";
            r["sort"] = sort;
            r["search"] = search;
            r["sortorder"] = 0;
            if (filters == null)
            {
                filters = new DataTable();
                filters.Columns.Add("type");
                filters.Columns.Add("itemid");
            }
            r["filters"] = filters;
            return r;
        }

        /// <summary>
        /// Stores the tabs as the current user's (null: the tabs the user holds), numbering their sortorder in their
        /// present order. The caller holds the user's TabsLock.
        /// </summary>
        public static void SaveFilterTabs(Dictionary<int, DataRow> tabs)
        {
            WebUser user = User.Current();
            tabs = tabs ?? user.Tabs;
            int sortorder = 0;
            foreach (DataRow tab in InOrder(tabs).Select(t => t.Value).ToList())
            {
                tab["sortorder"] = sortorder++;
            }
            user.Tabs = tabs;
        }

        /// <summary>The tabs by their sortorder (none: 0), then by id.</summary>
        private static IEnumerable<KeyValuePair<int, DataRow>> InOrder(Dictionary<int, DataRow> tabs)
        {
            return tabs.OrderBy(t => t.Value["sortorder"] == DBNull.Value ? 0 : (int)t.Value["sortorder"]).ThenBy(t => t.Key);
        }
    }
}
