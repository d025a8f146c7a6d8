/*
 * Turns recent ticket history rows into Notification objects for the agent behind a WebUser. One
 * query picks, for each ticket the agent is involved with, the latest qualifying history row that
 * the user has not already marked as checked, and three empty columns are added to its result.
 * CreateNotification fills those columns from CacheController lookups chosen by history type and
 * builds each Notification. GetNotifications collects the results keyed by history id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.Models;

// LS.Enums.Notification holds the installation notices' headings; the helpdesk notification is this one.
using Notification = LS.Models.Notification;
namespace LS.Controllers
{
    internal class NotificationController
    {
        public NotificationController()
        {
        }

        /// <summary>
        /// The inner query groups qualifying rows by ticket and keeps each ticket's highest histid.
        /// A row qualifies when it is under 14 days old, later than lastUpdate, has one of the
        /// listed type ids, and its ticket is assigned to or subscribed by the agent, or was opened
        /// by the user. On tickets the user opened, notes of type 2 count only if the ticket type
        /// belongs to one of the agent's teams. Tickets whose highest histid is in
        /// htblnotificationschecked for the user are dropped.
        /// </summary>
        private static DataTable LoadNewAgentNotifications(WebUser user, DateTime lastUpdate)
        {
            // This fragment is spliced into both the type filter and the ticket filter, so type 34
            // rows naming the current agent in agentid2 qualify even when the agent has no other
            // tie to the ticket.
            string attachedToTicket = "(htblhistory.typeid = 34 AND htblhistory.agentid2 = @CurrentAgentID)";

            //Get all ticket histories since the last update
            DataTable data = DB.ExecuteDataset(@"SELECT TOP 1000 htblhistory.histid, htblhistory.action, htblhistory.userid, htblhistory.ticketid, htblhistory.date, htblhistory.typeid, htblhistory.status, htblhistory.reason, 
                            htblhistory.ticketstateid, htblhistory.tickettypeid, htblhistory.priority, htblhistory.teamid, htblhistory.agentid, htblhistory.assetid, htblhistory.scheduleid,
                            htblhistory.noteid, htblhistory.fieldid, htblhistory.ruleid, htblhistory.userid2, htblhistory.userid3, htblhistory.agentid2, htblhistory.type, htblticket.subject,
                            CASE WHEN htblagents.notificationschecked > htblhistory.date THEN 0 ELSE 1 END AS isnew, htblspecialrules.name AS rulename
                            FROM htblhistory 
                            JOIN htblticket AS a ON htblhistory.ticketid = a.ticketid 
                            JOIN 
                                (
                                 SELECT MAX(htblhistory.histid) AS Maxhist FROM htblticket 
                                 JOIN htblhistory ON htblticket.ticketid = htblhistory.ticketid
								 LEFT JOIN htblnotes ON htblnotes.noteid = htblhistory.noteid
                                 WHERE (htblhistory.typeid in (" + "1,2,3,5,9,11,12,13,20,21,22,30,31,32,33,39,46,50" + ") OR " + attachedToTicket + @")
                                 AND (htblhistory.date > GETDATE() - 14) 
                                 AND htblhistory.date > @LastExecution 
                                 AND ((
                                        htblticket.agentid = @CurrentAgentID or htblticket.ticketid in (select ticketid from htblticketsubscribers where agentid=@CurrentAgentID)
		                                OR  (
                                             htblticket.fromuserid = @CurrentUserID 
			                                 AND (
				                                htblnotes.notetype <> 2 
				                                OR htblnotes.notetype IS NULL 
				                                OR htblticket.tickettypeid in (select distinct htbltickettypeteams.tickettypeid from htblagentteam JOIN htbltickettypeteams ON htbltickettypeteams.teamid = htblagentteam.teamid WHERE htblagentteam.agentid = @CurrentAgentID)
				                                 )
		                                    ) 
	                                 ) OR " + attachedToTicket + @")
                                 GROUP BY htblticket.ticketid
                                 HAVING NOT (MAX(htblhistory.histid) IN (SELECT histid FROM htblnotificationschecked WHERE (userid = @CurrentUserID)))
                                ) AS MaxHistory
							ON htblhistory.histid = MaxHistory.Maxhist 
                            LEFT JOIN htblagents ON htblagents.agentid = @CurrentAgentID
                            JOIN htblticket ON htblhistory.ticketid = htblticket.ticketid
                            LEFT OUTER JOIN htblspecialrules ON htblspecialrules.ruleid = htblhistory.ruleid
                            WHERE (htblhistory.userid <> @CurrentUserID) 
                            ORDER BY htblhistory.histid DESC", true, DB.NewDBParameter("@CurrentAgentID", user.AgentID), 
                                                                     DB.NewDBParameter("@CurrentUserID", user.UserID), DB.NewDBParameter("@LastExecution", lastUpdate));
            // These columns are placeholders for CreateNotification and start as DBNull in every
            // row.
            data.Columns.Add("name", typeof (string));
            data.Columns.Add("actionname", typeof(string));
            data.Columns.Add("iconcolor", typeof(string));

            // Rows by the user are removed only after the per-ticket pick, so a ticket whose
            // latest qualifying row is the user's own yields nothing. isnew is 0 when the agent's
            // notificationschecked time is later than the row date and 1 otherwise, including when
            // that time is missing. At most 1000 rows come back, newest histid first.
            return data;
        }

        /// <summary>
        /// Writes looked-up display values back into the row and then builds the Notification. It
        /// returns null when the client cache gives an empty name for the row's userid, and
        /// GetNotifications then skips that row.
        /// </summary>
        private static Notification CreateNotification(DataRow data, WebUser user)
        {
            var typeid = (int) data["typeid"];

            //Replace the userid with the name of the user

            data["name"] = CacheController.GetItemFromCache(CacheItem.Client, TranslationAttribute.Name,
                                                                data["userid"].ToString(), user);

            if (data["name"].ToString() == ""){
                return null;
            }

            //Replace the name and icon after the type.
            switch (typeid)
            {
                // Types 1 and 30, like 50 below, show the ticket state name with the style from
                // GetStateStyle.
                case 1:
                case 30:
                    data["actionname"] = CacheController.GetItemFromCache(CacheItem.TicketState, TranslationAttribute.Name, data["ticketstateid"].ToString(), user);
                    data["iconcolor"] = LS.WS.HelpdeskActions.GetStateStyle(data["ticketstateid"].ToString(), user);
                    break;
                // Type 2 shows the ticket type name and stores its cached icon as the icon value.
                case 2:
                    data["actionname"] = CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Name, data["tickettypeid"].ToString(), user);
                    data["iconcolor"] = CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Icon, data["tickettypeid"].ToString(), user);
                    break;
                // Type 3 shows the priority name with the style from GetPriorityStyle.
                case 3:
                    data["actionname"] = CacheController.GetItemFromCache(CacheItem.Priority, TranslationAttribute.Name, data["priority"].ToString(), user);
                    data["iconcolor"] =  LS.WS.HelpdeskActions.GetPriorityStyle(data["priority"].ToString(), user);
                    break;
                // These types show only the agent named in agentid2, including the rows let in by
                // attachedToTicket. Their iconcolor stays DBNull, and so do both fields for any
                // type not listed.
                case 5:
                case 31:
                case 32:
                case 33:
                case 34:
                    data["actionname"] = CacheController.GetItemFromCache(CacheItem.Agent, TranslationAttribute.Name, data["agentid2"].ToString(), user);
                    break;
                case 50:
                    data["actionname"] = CacheController.GetItemFromCache(CacheItem.TicketState, TranslationAttribute.Name, data["ticketstateid"].ToString(), user);
                    data["iconcolor"] = LS.WS.HelpdeskActions.GetStateStyle(data["ticketstateid"].ToString(), user);
                    break;
            }

            // The subject is HTML-encoded here, and any isnew value above 0 becomes true.
            return new Notification(Utils.FixDbNull<int>(data["histid"]), Utils.FixDbNull<int>(data["typeid"]), Utils.FixDbNull<string>(data["name"]),
                            Utils.FixDbNull<DateTime>(data["date"]), Utils.FixDbNull<string>(data["actionname"]), Utils.FixDbNull<string>(data["iconcolor"]), Utils.FixDbNull<string>(data["reason"]),
                            Utils.FixDbNull<int>(data["status"]), Utils.FixDbNull<string>(data["action"]), Utils.FixDbNull<int>(data["ticketid"]), HttpUtility.HtmlEncode(Utils.FixDbNull<string>(data["subject"])), Utils.FixDbNull<int>(data["userid"]), 
                            (Utils.FixDbNull<int>(data["isnew"]) > 0), Utils.FixDbNull<int>(data["type"]), Utils.FixDbNull<string>(data["rulename"]));
        }

        /// <summary>
        /// lastUpdate only narrows the query to rows dated after it.
        /// </summary>
        internal static Dictionary<int, Notification> GetNewAgentNotifications(WebUser user, DateTime lastUpdate)
        {
            return GetNotifications(LoadNewAgentNotifications(user, lastUpdate), user);
        }
        
        /// <summary>
        /// Works on any table with the columns CreateNotification reads and writes. Rows are taken
        /// in table order and rejected rows are skipped; if a history id repeats, the first row is
        /// kept.
        /// </summary>
        internal static Dictionary<int, Notification> GetNotifications(DataTable data, WebUser user)
        {
            var fromDB = new Dictionary<int, Notification>();
            foreach (DataRow row in data.Rows)
            {
                var mp = CreateNotification(row, user);
                if (mp != null)
                {
                    if (!fromDB.ContainsKey(mp.HistoryID))
                    {
                        fromDB.Add(mp.HistoryID, mp);
                    }
                }
            }
            return fromDB;
        }
    }
}
