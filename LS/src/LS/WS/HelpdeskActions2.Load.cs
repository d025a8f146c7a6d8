using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS.Controllers;
using LS.Enums;
using LS.Exceptions;
using LS.WS.Exclude;

namespace LS.WS
{
    /// <summary>
    /// helpdesk/HelpdeskActions2.aspx's actions, which the masters' scripts post to: the top bar's notifications and
    /// event notices (checked, snoozed), the inactive-agent banner, the ticket and filter tabs (closed, reordered) and the
    /// request to be given a mail address another user holds.
    /// </summary>
    public static partial class HelpdeskActions2
    {
        public static void Load(object sender, EventArgs e)
        {
            HttpContext current = HttpContext.Current;
            string action = (current.Request["action"] ?? "").ToLower();
            switch (action)
            {
                case "checknotification":
                    if (User.Current().IsAgent())
                    {
                        CheckNotifications(current.Request["id"], true);
                    }
                    return;

                case "clearallnotifications":
                    if (User.Current().IsAgent())
                    {
                        CheckNotifications(current.Request["ids"], false);
                    }
                    return;

                case "snoozeevent":
                    if (User.Current().IsInRole(Permission.AccessCalendar) && User.Current().IsAgent())
                    {
                        Answer(ret => EventReminderController.SnoozeReminder(int.Parse(current.Request["eid"]), User.Current().AgentID, int.Parse(current.Request["min"])));
                    }
                    return;

                case "checkevent":
                    if (User.Current().IsInRole(Permission.AccessCalendar) && User.Current().IsAgent())
                    {
                        Answer(ret => EventReminderController.DismissEventInfo(int.Parse(current.Request["eid"]), User.Current().AgentID));
                    }
                    return;

                case "inactiveagenterror":
                    // The master shows the inactive agent's banner while the session holds no inactiveagenterror.
                    current.Session["inactiveagenterror"] = true;
                    return;

                case "changefiltersorder":
                    ChangeFiltersOrder(current.Request["order"]);
                    return;

                case "closetab":
                    current.Response.Write(CloseTab(current.Request["type"], int.Parse(current.Request["id"])));
                    return;

                case "asksubmitemail":
                    AskSubmitEmail(current.Request["email"]);
                    return;
            }
        }

        /// <summary>
        /// Marks the notifications (history ids, comma-separated) seen by the user and drops their tickets' notifications
        /// from the user's cache; with count, AddedRows[0] is the number of notifications left.
        /// </summary>
        private static void CheckNotifications(string ids, bool count)
        {
            Answer(ret =>
            {
                WebUser user = User.Current();
                foreach (string id in (ids ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int histid = int.Parse(id.Trim());
                    DB.ExecuteNonQuery("INSERT INTO htblnotificationschecked (histid, userid) VALUES (@histid, @userid)",
                        DB.NewDBParameter("@histid", histid), DB.NewDBParameter("@userid", user.UserID));
                    object ticketid = DB.ExecuteScalar("SELECT ticketid FROM htblhistory WHERE histid = @histid", DB.NewDBParameter("@histid", histid));
                    if (ticketid != null && ticketid != DBNull.Value && user.Cache != null)
                        user.Cache.RemoveNotificationByTicketid(Convert.ToInt32(ticketid));
                }
                if (count)
                    ret.AddedRows.Add(new[] { (user.Cache != null ? user.Cache.Notifications.Count : 0).ToString() });
            });
        }

        /// <summary>Does the action's work and answers its JsReturnObject; an error is logged and answered with its message.</summary>
        private static void Answer(Action<JsReturnObject> work)
        {
            JsReturnObject ret = new JsReturnObject();
            try
            {
                work(ret);
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                ret.Error = true;
                ret.Emsg = ex.Message;
            }
            HttpContext.Current.Response.Write(ret.GetJson());
        }

        /// <summary>
        /// Renumbers the user's filter tabs in the posted order (their former ids, comma-separated): the tab first in the
        /// order becomes tab 0, and so on; tabs the order leaves out follow.
        /// </summary>
        private static void ChangeFiltersOrder(string order)
        {
            JsReturnObject ret = new JsReturnObject();
            WebUser user = User.Current();
            try
            {
                lock (user.TabsLock)
                {
                    List<int> ids = (order ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => int.Parse(x.Trim())).ToList();
                    if (ids.Any(x => !user.Tabs.ContainsKey(x)) || ids.Distinct().Count() != ids.Count)
                        throw new CustomException(Tr.Do("The tabs have changed, please reload the page") + ".", "");
                    var tabs = new Dictionary<int, DataRow>();
                    foreach (int id in ids.Concat(user.Tabs.Keys.Except(ids).OrderBy(x => x)))
                    {
                        DataRow tab = user.Tabs[id];
                        tab["sortorder"] = tabs.Count;
                        tabs.Add(tabs.Count, tab);
                    }
                    SaveFilterTabs(tabs);
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex);
                ret.Error = true;
                ret.Emsg = ex.Message;
            }
            HttpContext.Current.Response.Write(ret.GetJson());
        }

        /// <summary>
        /// Closes a tab and answers how many tabs of its kind are left: type 1 a ticket tab (the session's opentabs), type
        /// 2 a filter tab (the user's Tabs), no type the unsaved new ticket tab (SessionObjects' newticket back to -5, its
        /// value at sign-in).
        /// </summary>
        private static int CloseTab(string type, int id)
        {
            HttpContext current = HttpContext.Current;
            WebUser user = User.Current();
            switch (type)
            {
                case "1":
                    var opentabs = (Dictionary<int, string>)current.Session["opentabs"];
                    if (opentabs == null)
                        return 0;
                    opentabs.Remove(id);
                    current.Session["opentabs"] = opentabs;
                    return opentabs.Count;
                case "2":
                    lock (user.TabsLock)
                    {
                        user.Tabs.Remove(id);
                        SaveFilterTabs(null);
                        return user.Tabs.Count;
                    }
                default:
                    user.SessionObjects["newticket"] = -5;
                    return 0;
            }
        }

        /// <summary>
        /// Asks an administrator to give the user the mail address another user holds: the request is the user's row
        /// of htblemailverification, which the helpdesk users page lists as the requested email.
        /// </summary>
        private static void AskSubmitEmail(string email)
        {
            Answer(ret =>
            {
                int userid = User.Current().UserID;
                DB.ExecuteNonQuery("DELETE FROM htblemailverification WHERE userid = @userid", DB.NewDBParameter("@userid", userid));
                DB.ExecuteNonQuery("INSERT INTO htblemailverification (email, userid) VALUES (@email, @userid)",
                    DB.NewDBParameter("@email", email), DB.NewDBParameter("@userid", userid));
            });
        }

        /// <summary>The user's filter tabs in their order (at least tab 0): the first is the tab the helpdesk shortcut opens.</summary>
        public static List<int> GetPrevTabs()
        {
            WebUser user = User.Current();
            lock (user.TabsLock)
            {
                List<int> tabs = InOrder(user.Tabs).Select(t => t.Key).ToList();
                return tabs.Count > 0 ? tabs : new List<int> { 0 };
            }
        }
    }
}
