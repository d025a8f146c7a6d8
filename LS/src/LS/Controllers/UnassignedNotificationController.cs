/*
 * Lists the open, unassigned tickets an agent can pick up, keyed by ticket ID. The single-argument
 * overload queries the rows and passes them to the DataTable overload, which turns each row into
 * an UnassignedNotification through CreateUnassignedNotification. Priority and ticket type are
 * resolved from the cached PriorityController and TicketTypeController dictionaries. Rows whose
 * priority or type is not cached are dropped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers
{
    public class UnassignedNotificationController
    {
        internal static Dictionary<int, UnassignedNotification> GetUnassignedNotifications(WebUser user)
        {
            return GetUnassignedNotifications(LoadUnassignedNotifications(user), user);
        }

        /// <summary>
        /// Rows for which CreateUnassignedNotification returns null are skipped. If a ticket ID
        /// repeats, the first row is kept.
        /// </summary>
        internal static Dictionary<int, UnassignedNotification> GetUnassignedNotifications(DataTable data, WebUser user)
        {
            Dictionary<int, UnassignedNotification> UnassignedNotifications = new Dictionary<int, UnassignedNotification>();

            foreach (DataRow item in data.Rows)
            {
                UnassignedNotification newUnassignedNotification = CreateUnassignedNotification(item, user);
                if (newUnassignedNotification != null)
                {
                    if (!UnassignedNotifications.ContainsKey(newUnassignedNotification.TicketID))
                    {
                        UnassignedNotifications.Add(newUnassignedNotification.TicketID, newUnassignedNotification);
                    }
                }
            }

            return UnassignedNotifications;
        }

        private static DataTable LoadUnassignedNotifications(WebUser user)
        {
            // Selects tickets with no agent, a ticketstateid other than 1, and spam not set. A
            // ticket is included if one of its teams is among the agent's teams, or if its type is
            // linked to one of those teams. Results are capped at the 1000 oldest, and DISTINCT
            // merges the rows a ticket gets from belonging to several teams.
            return DB.ExecuteDataset(@"SELECT DISTINCT TOP 1000 htblticket.ticketid, htblticket.subject, htblticket.date, htbltickettypes.icon,
                                                        htblpriorities.priority, htblticket.tickettypeid FROM htblticket INNER JOIN
                                                        htblticketteam ON htblticketteam.ticketid = htblticket.ticketid INNER JOIN
                                                        htblpriorities ON htblticket.priority = htblpriorities.priority INNER JOIN
                                                        htbltickettypes ON htbltickettypes.tickettypeid = htblticket.tickettypeid 
                                                        WHERE (htblticket.agentid IS NULL) AND
                                                        htblticket.ticketstateid <> 1 AND htblticket.spam <> 1 AND 
                                                        ((htblticketteam.teamid IN (SELECT DISTINCT teamid FROM htblagentteam AS htblagentteam_1 WHERE (agentid = @p1)))
                                                        OR htblticket.tickettypeid IN (SELECT DISTINCT htbltickettypeteams.tickettypeid FROM htbltickettypeteams INNER JOIN 
                                                        htblagentteam ON htblagentteam.teamid = htbltickettypeteams.teamid WHERE htblagentteam.agentid = @p1))
                                                        ORDER BY htblticket.date ASC",
                                                          DB.NewDBParameter("@p1", user.AgentID), DB.NewDBParameter("@teamrestriction", user.IsInRole(Permission.AccessAllTickets) ? 0 : 1));
        }

        /// <summary>
        /// The (int) casts unbox the priority and tickettypeid columns directly, so a NULL or
        /// non-int value throws. The subject is HTML-encoded here, and the type name is taken in
        /// the user's language. Both cache reads go to the live dictionaries.
        /// </summary>
        private static UnassignedNotification CreateUnassignedNotification(DataRow data, WebUser user)
        {
            Priority priority = null;
            TicketType type = null;

            Dictionary<int, Priority> priorities = PriorityController.GetCachedPriorities();
            if (priorities.ContainsKey((int)data["priority"]))
            {
                priority = priorities[(int)data["priority"]];
            }

            Dictionary<int, TicketType> types = TicketTypeController.GetCachedTicketTypes();
            if (types.ContainsKey((int)data["tickettypeid"]))
            {
                type = types[(int)data["tickettypeid"]];
            }

            if (priority != null && type != null)
            {
                return new UnassignedNotification(Utils.FixDbNull<int>(data["ticketid"]), HttpUtility.HtmlEncode(Utils.FixDbNull<string>(data["subject"])),
                    Utils.FixDbNull<DateTime>(data["date"]), priority, type, Utils.FixDbNull<string>(data["icon"]), type.GetNameTranslation(user.Lang));
            }

            return null;
        }
    }
}
