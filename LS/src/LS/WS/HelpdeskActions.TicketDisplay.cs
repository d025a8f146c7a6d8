/*
 * Builds the data and markup behind the ticket screens. It loads filter value lists for the ticket
 * summary, formats dates, and derives label CSS from state and priority colors. It checks tickets
 * for unfilled required custom fields, recursing into child fields linked to a parent's value. It
 * builds per-ticket avatar thumbnail URLs, cached in an Application dictionary under a lock. It
 * caches ticket custom field lists in a MemoryCache and hands out clones, updates the personal
 * flag for several tickets, and renders custom field rows. Many of these methods read the current
 * HttpContext request and write their answer straight to its response.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.Security;
using System.Security.Cryptography;
using LS.Controllers;
using LS.Models;
using LS.Enums;
using LS.Exceptions;
using Newtonsoft.Json;
using LS.Extensions;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using System.Drawing;

namespace LS.WS
{
    public partial class HelpdeskActions
    {
        //
        // REPORTING
        // 
        /** Load the tickets to display in ticketsummary **/
        public static void LoadTicketSummary(ref Dictionary<int, DataTable> fieldValues, ref DataTable customfieldValues, ref DataTable customfieldHeaders)
        {
            #region "Regular fields"
            //Typed customfields
            foreach (DataRow customfield in DB.ExecuteDataset("SELECT fieldid, name, type from htblcustomfields", true).Rows)
            {
                // The predefined options of the custom field are loaded first; both queries alias
                // their second column as value so callers see one shape.
                DataTable dt = DB.ExecuteDataset("select fieldid, value from htblcustomfieldvalues WHERE fieldid = @p1", true, DB.NewDBParameter("@p1", customfield["fieldid"]));
                // With fewer than two predefined options (zero or one), the list falls back to the
                // distinct non-empty values actually stored on tickets for that field; GROUP BY
                // makes each stored value appear once.
                if(dt.Rows.Count < 2)
                    dt = DB.ExecuteDataset("select fieldid, data as value from htblticketcustomfield WHERE fieldid = @p1 AND data != '' GROUP BY data, fieldid", true, DB.NewDBParameter("@p1", customfield["fieldid"]));

                // Entries go into the caller's dictionary under the field id; Dictionary.Add
                // throws on a key already present, so the dictionary must not already hold these
                // ids.
                fieldValues.Add(Int32.Parse(customfield["fieldid"].ToString()), dt);
            }
            #endregion


            #region "Reporting known criteria fields"

            //Creating users / agents
            DataTable users = DB.ExecuteDataset("select htblusers.userid, name from htblusers inner join htblagents on htblusers.userid = htblagents.userid WHERE name is not null", true);
            // Built-in criteria use fixed negative keys, from -2 here down to -13 for SLA; the
            // same Add rule against duplicates applies.
            fieldValues.Add(-2, users);

            //Subscribers
            DataTable subscribers = DB.ExecuteDataset("select DISTINCT htblusers.userid, name from htblusers inner join htblagents on htblusers.userid = htblagents.userid inner join htblticketsubscribers on htblticketsubscribers.agentid = htblagents.agentid WHERE htblusers.name is not null", true);
            // Only agents subscribed to at least one ticket are listed; DISTINCT removes repeats
            // when one agent follows several tickets.
            fieldValues.Add(-3, subscribers);

            //Team
            DataTable teams = DB.ExecuteDataset("SELECT teamid, teamname from htblteams", true);
            fieldValues.Add(-4, teams);

            //Priority
            DataTable priorities = DB.ExecuteDataset("SELECT priority, name from htblpriorities", true);
            fieldValues.Add(-5, priorities);

            //State
            DataTable states = DB.ExecuteDataset("SELECT ticketstateid, statename from htblticketstates", true);
            fieldValues.Add(-6, states);

            //Asset
            DataTable assets = DB.ExecuteDataset("select tblAssets.AssetID, AssetName from tblAssets inner join htblticketasset on tblAssets.AssetID = htblticketasset.assetid", true);
            // The inner join limits the list to assets linked to a ticket; without DISTINCT an
            // asset linked to three tickets appears three times.
            fieldValues.Add(-7, assets);

            //Source
            DataTable sources = DB.ExecuteDataset("SELECT sourceid, name from htblsource", true);
            fieldValues.Add(-8, sources);

            //Tickettype
            DataTable tickettypes = DB.ExecuteDataset("SELECT tickettypeid, typename from htbltickettypes", true);
            fieldValues.Add(-9, tickettypes);


            //SLA
            DataTable sla_active = DB.ExecuteDataset(" SELECT Distinct(slaname) from htblticket LEFT OUTER JOIN htblsla on htblsla.name = htblticket.slaname  where slaname is not null and slaname != ''", true);
            // SLA names come from the values stored on tickets, not from the SLA table; the LEFT
            // JOIN filters nothing, so a name with no SLA row still appears. The table has one
            // column, unlike the id/name pairs above.
            fieldValues.Add(-13, sla_active);

            #endregion

            // Only the headers table is reassigned here; customfieldValues is passed in but left
            // untouched by this method.
            customfieldHeaders = DB.ExecuteDataset("select name from htblcustomfields where showinsummary = 1", true);
        }
        /** Format the provided date within the current user's dateformat **/
        public static string FormatDateTime(string date)
        {
            // Parsing uses the current culture; anything unparsable, including null, gives an
            // empty string instead of an exception.
            DateTime d;
            // The format string is built by concatenation, so a DateFormat of dd/MM/yyyy becomes
            // {0:dd/MM/yyyy}.
            if (DateTime.TryParse(date, out d))
                return string.Format("{0:" + User.Current().DateFormat + "}", d);
            else
                return "";
        }

        /** Fetch the Stylesheet for a certain state **/
        public static string GetStateStyle(string ticketstateid, WebUser user = null)
        {
            // States and priorities share one style builder; the flag only selects which cache
            // list the color comes from.
            return HelpdeskActions.GetStateOrPriorityStyle(ticketstateid, false, user);
        }

        /** Fetch the Stylesheet for a certain priority **/
        public static string GetPriorityStyle(string priority, WebUser user = null)
        {
            // Same builder as GetStateStyle with the priority flag set.
            return HelpdeskActions.GetStateOrPriorityStyle(priority, true, user);
        }

        /** Creates the label stylesheet for both the state AND priority labels **/
        private static string GetStateOrPriorityStyle(string ticketstateid, bool ispriority = false, WebUser user = null)
        {
            // Without a user, the live request supplies browser and user agent; with a user,
            // userAgent stays empty, so the Trident test below can never match and only the stored
            // Browser string decides.
            string userAgent = user == null ? HttpContext.Current.Request.UserAgent : "";
            string browser = user == null ? HttpContext.Current.Request.Browser.Type : user.Browser;

            // The cached color is an HTML color string, which FromHtml accepts as #RRGGBB or a
            // named color.
            string statecolor = ispriority ?
                                CacheController.GetItemFromCache(CacheItem.Priority, TranslationAttribute.Color, ticketstateid, user)
                                :
                                CacheController.GetItemFromCache(CacheItem.TicketState, TranslationAttribute.Color, ticketstateid, user);
            Color color = System.Drawing.ColorTranslator.FromHtml(statecolor);
            float[] color_js = new float[9];

            // Each channel moves toward 255 by a fraction to make the lighter top color of the
            // gradient; R=100 gives (255-100)*0.2+100 = 131, hex 83.
            color_js[0] = (255 - color.R) * 0.2f + color.R; //color 1 r
            color_js[1] = (255 - color.G) * 0.2f + color.G; //color 1 g
            color_js[2] = (255 - color.B) * 0.3f + color.B; //color 1 b

            // A negative factor moves the channel away from white for the border; R=100 gives
            // 100-15.5 = 84.5, truncated later to 84, hex 54.
            color_js[3] = (255 - color.R) * -0.1f + color.R; //color 2 r
            color_js[4] = (255 - color.G) * -0.1f + color.G; //color 2 g
            color_js[5] = (255 - color.B) * -0.1f + color.B; //color 2 b

            // The third color is 30% closer to white on every channel.
            color_js[6] = (255 - color.R) * 0.3f + color.R; //color 3 r
            color_js[7] = (255 - color.G) * 0.3f + color.G; //color 3 g
            color_js[8] = (255 - color.B) * 0.3f + color.B; //color 3 b

            // Only the darkening factor can leave the 0..255 range: a channel of 0 gives
            // (255-0)*-0.1 = -25.5, which is clamped to 0 here before the hex conversion.
            for (int i = 0; i < color_js.Length; i++)
            {
                if (color_js[i] > 255f)
                    color_js[i] = 255f;
                if (color_js[i] < 0)
                    color_js[i] = 0f;
            }

            // A plain background color comes first, so browsers that skip the gradient still show
            // the state color.
            string result = "background-color: " + statecolor + ";";
            // The gradient is added only when the browser type contains Firefox or Chrome, or the
            // user agent contains Trident; Contains is case-sensitive.
            if (browser.Contains("Firefox") || browser.Contains("Chrome") || userAgent.Contains("Trident"))
                result += "background:linear-gradient(to bottom, " + string.Format("#{0:X2}{1:X2}{2:X2}", (int)color_js[0], (int)color_js[1], (int)color_js[2]) + " 5%, " + statecolor + " 100%);";
            // The (int) cast truncates and X2 writes two uppercase hex digits per channel, so 84.5
            // becomes 54.
            result += "border: 1px solid " + string.Format("#{0:X2}{1:X2}{2:X2}", (int)color_js[3], (int)color_js[4], (int)color_js[5]) + ";";
            result += " " + string.Format("#{0:X2}{1:X2}{2:X2}", (int)color_js[6], (int)color_js[7], (int)color_js[8]) + ";"
                      + string.Format("#{0:X2}{1:X2}{2:X2}", (int)color_js[6], (int)color_js[7], (int)color_js[8]) + ";";

            return result;
        }

        /** Are there any open required fields? **/
        internal static bool HasOpenRequiredFields(int id = 0, bool writeToResponse = true)
        {
            // The cast assumes the current handler is a Page; its Response is used when
            // writeToResponse is set.
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            bool returnValue = false;

            // First check if there are required fields missing in the top (collection) level
            // Also check ALL NESTED children levels for required fields missing
            string customFieldsQuery = @"SELECT htblticket.ticketid, htblcustomfields.fieldid, htblcustomfields.type, htblcustomfields.editable, htbltickettypecustomfield.agentonly, htblticketcustomfield.data, htbltickettypecustomfield.tickettypeid, htbltickettypecustomfield.requiredoncreation, htbltickettypecustomfield.requiredonclosing
                            FROM htbltickettypecustomfield 
                            INNER JOIN htblcustomfields ON htbltickettypecustomfield.fieldid = htblcustomfields.fieldid 
                            JOIN htblticket ON htblticket.tickettypeid = htbltickettypecustomfield.tickettypeid
                            LEFT JOIN htblticketcustomfield ON htblticketcustomfield.ticketid = htblticket.ticketid AND htblticketcustomfield.fieldid = htblcustomfields.fieldid 
                            LEFT OUTER JOIN htblcustomfieldvalues ON htblcustomfields.fieldid = htblcustomfieldvalues.fieldid AND htblticketcustomfield.data = htblcustomfieldvalues.value
                            WHERE htblticket.ticketid = @ticketid AND htbltickettypecustomfield.linked = 0
                            ORDER BY htbltickettypecustomfield.orderindex ASC";

            // An id of 0 means the ticket comes from the ticketid request value; a missing or
            // non-numeric value leaves it 0 and the multi-ticket path runs.
            if (id == 0)
                Int32.TryParse(context.Request["ticketid"], out id);

            // The query returns every non-linked custom field of the ticket's type with the
            // ticket's stored data, or null data when nothing is stored.
            if (id != 0)
            {
                if (HasCollectionOpenRequireds(DB.ExecuteDataset(customFieldsQuery, true, DB.NewDBParameter("@ticketid", id)), id))
                    returnValue = true;
            }
            else
            {
                // The ticketids request value is a JSON object whose keys are ticket ids, for
                // example {"12":"a","15":"b"}; only the keys are read.
                var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                var ticketids = serializer.Deserialize<Dictionary<string, string>>(context.Request["ticketids"]);

                foreach (string sTicketid in ticketids.Keys)
                {
                    // The id passed on is still 0 here, so HasFieldOpenRequireds takes each ticket
                    // id from the row's ticketid column instead.
                    if (HasCollectionOpenRequireds(DB.ExecuteDataset(customFieldsQuery, true, DB.NewDBParameter("@ticketid", Int32.Parse(sTicketid))), id))
                    {
                        returnValue = true;
                        break; // return true on first true result
                    }
                }

            }

            //Check if there are required fields missing in combo child fields and write the total response
            if (writeToResponse)
                page.Response.Write(returnValue);

            // The same result goes to server-side callers; when writeToResponse is set, the
            // response has already received the bool as True or False.
            return returnValue;
        }

        /** Recursive collection check for open required fields **/
        internal static bool HasCollectionOpenRequireds(DataTable fields, int ticketid)
        {
            // This method and HasFieldOpenRequireds recurse into each other; recursion ends when a
            // child query returns no rows, and an empty table gives false.
            foreach (DataRow customField in fields.Rows)
            {
                if (HasFieldOpenRequireds(customField, ticketid))
                    return true; // return true on first true result
            }

            //If we are here, there is no "missing required field" found in this entire set
            return false;
        }

        /** Recursive field check for open required fields. **/
        internal static bool HasFieldOpenRequireds(DataRow customField, int ticketid)
        {
            try
            {
                // The resolved id is passed down to child checks, so nested rows, whose ticketid
                // column can be null through the LEFT JOIN, never need parsing.
                ticketid = ticketid == 0 ? Int32.Parse(customField["ticketid"].ToString()) : ticketid;

                // Unboxing the column straight to the enum only works when the boxed value is an
                // int; any other type throws, and the catch below then reports no missing field.
                if ((CustomFieldType)customField["type"] != CustomFieldType.Checkbox)
                {
                    // DBNull.ToString() is an empty string, so a field with no stored row counts
                    // as empty just like one stored as blank.
                    if ((Boolean.Parse(customField["requiredoncreation"].ToString())
                        || Boolean.Parse(customField["requiredonclosing"].ToString()))
                        && customField["data"].ToString() == "")
                    {
                        return true;
                    }
                }
                else
                {
                    // For a checkbox, both an empty value and "0" count as unfilled when the field
                    // is required on creation or closing.
                    if (Boolean.Parse(customField["requiredoncreation"].ToString()) || Boolean.Parse(customField["requiredonclosing"].ToString()))
                    {
                        if (customField["data"].ToString() == "" || customField["data"].ToString() == "0")
                        {
                            return true;
                        }
                    }
                }

                // Child fields are those linked to this field as parent, for the same ticket type,
                // through a specific parent value; the LEFT JOIN keeps children the ticket has no
                // data for, so their empty data is seen as missing. The first check below asks for
                // children linked to the literal value Filled In whenever the parent has any
                // value.
                string childQuery = @"SELECT * FROM htbltickettypecustomfield 
                        JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldid = htbltickettypecustomfield.tickettypecustomfieldid
                        JOIN htblcustomfields ON htblcustomfields.fieldid = htbltickettypecustomfield.fieldid
                        JOIN htblcustomfieldvalues ON htblcustomfieldvalues.fieldvalueid = htblcustomfieldvaluelinks.fieldvalueid
                        LEFT JOIN htblticketcustomfield ON htblticketcustomfield.tickettypefieldid = htbltickettypecustomfield.tickettypecustomfieldid AND htblticketcustomfield.ticketid = @ticketid
                        WHERE htblcustomfieldvalues.value = @value AND htbltickettypecustomfield.tickettypeid = @ticketType AND htblcustomfieldvaluelinks.parentfieldid = @parentid";

                // If there are children and the Top Level field has a value ==> Check children
                if (customField["data"].ToString() != ""
                    && HasCollectionOpenRequireds(DB.ExecuteDataset(childQuery, true,
                                                                        DB.NewDBParameter("@value", "Filled In"),
                                                                        DB.NewDBParameter("@ticketType", customField["tickettypeid"].ToString()),
                                                                        DB.NewDBParameter("@parentid", customField["fieldid"].ToString()),
                                                                        DB.NewDBParameter("@ticketid", ticketid)
                                                                    ), ticketid))
                {
                    // A missing required field anywhere down the chain of children surfaces here
                    // as true.
                    return true;
                }
                // No children, but has value.
                else if (new List<CustomFieldType>() { CustomFieldType.Checkbox, CustomFieldType.ColorCombobox, CustomFieldType.Combobox, CustomFieldType.Radiobuttons, CustomFieldType.MultiSelect }.Contains((CustomFieldType)customField["type"]) && HasCollectionOpenRequireds(DB.ExecuteDataset(childQuery, true,
                                                                                                                                        DB.NewDBParameter("@value", customField["data"].ToString()),
                                                                                                                                        DB.NewDBParameter("@ticketType", customField["tickettypeid"].ToString()),
                                                                                                                                        DB.NewDBParameter("@parentid", customField["fieldid"].ToString()),
                                                                                                                                        DB.NewDBParameter("@ticketid", ticketid)
                                                                                                                                    ), ticketid))
                {
                    // For choice-type fields the children linked to the chosen value are checked
                    // too; for example, a combobox holding Hardware checks the children linked to
                    // Hardware. The whole stored data string is compared with one option value.
                    return true;
                }


            }
            catch (Exception ex)
            {
                // Parse and cast failures are logged, and the field then counts as not missing.
                ErrorLogging.LogToFile(ex);
            }

            return false;
        }




        /// <summary>
        /// Returns four thumbnail URLs for a ticket: slot 0 for the ticket's creator, slot 1 for
        /// the assigned agent, and slots 2 and 3 for up to two other note authors. Empty slots stay
        /// empty strings. Entries are cached per ticket with size placeholders still in them; the
        /// sizes are filled in on every call, with ingrid choosing the smaller set.
        /// </summary>
        internal static string[] GetTicketMozaiek(int ticketid, bool refresh = false, bool ingrid = false)
        {
            // Placeholders are replaced in this separate array; strings are immutable, so the
            // cached arrays keep their placeholders.
            string[] result = new string[4];
            Dictionary<int, string[]> mozaiek;
            string[] cached = null;
            // The shared dictionary is fetched and looked up under the application lock, the same
            // lock writers take before Remove and Add.
            lock (HttpContext.Current.Application["lock_ticketmozaiek"])
            {
                // Both Application entries must exist before this runs, since lock on null throws
                // an ArgumentNullException.
                mozaiek = (Dictionary<int, string[]>)HttpContext.Current.Application["ticketmozaiek"];
                if (!refresh)
                    mozaiek.TryGetValue(ticketid, out cached);
            }
            if (cached != null && !refresh)
            {
                // Only the array is copied; the strings are shared, which is harmless because they
                // are never changed in place.
                Array.Copy(cached, result, cached.Length);
            }
            else
            {
                string[] res = new string[4];
                try
                {
                    // The creator joins with an inner join and the agent with outer joins, so the
                    // agent columns are DBNull for an unassigned ticket; a missing ticket makes
                    // Rows[0] throw, and the catch below supplies the fallback URL.
                    DataTable dr = DB.ExecuteDataset(@"SELECT htblticket.fromuserid, htblusers.username, htblusers.userdomain, htblusers.name, htblusers.img, htblagents.userid,  
                                                    htblusers_1.username AS agentusername, htblusers_1.userdomain AS agentuserdomain, htblusers_1.name AS agentname, htblusers_1.img AS agentimg,
                                                    htblusers_1.userid AS agentuserid FROM htblticket
                                                    INNER JOIN htblusers ON htblusers.userid = htblticket.fromuserid LEFT OUTER JOIN htblagents ON htblticket.agentid = htblagents.agentid 
                                                    LEFT OUTER JOIN htblusers AS htblusers_1 ON htblusers_1.userid = htblagents.userid
                                                    WHERE ticketid = @p1", true, DB.NewDBParameter("@p1", ticketid));
                    // Note authors are fetched apart from the creator and the agent, excluding
                    // notetype 3; TOP 3 returns at most three, of which only the first two are
                    // used.
                    DataTable dr2 = DB.ExecuteDataset(@"SELECT DISTINCT TOP 3 htblusers.userid, htblusers.username, htblusers.name, htblusers.userdomain, htblusers.img FROM htblnotes INNER JOIN
                                                            htblusers ON htblnotes.userid = htblusers.userid WHERE htblnotes.userid <> @p1 AND htblnotes.userid <> @p2 AND htblnotes.ticketid=@p3 AND htblnotes.notetype <> 3",
                        true, DB.NewDBParameter("@p1", dr.Rows[0]["fromuserid"]), DB.NewDBParameter("@p2", dr.Rows[0]["userid"]), DB.NewDBParameter("@p3", ticketid));


                    //user...
                    res[0] = dr.Rows[0]["username"].ToString() != "" && dr.Rows[0]["userdomain"].ToString() != "" ? "user=" + System.Web.HttpUtility.UrlEncode(dr.Rows[0]["username"].ToString().Replace("#", "")) + "&domain=" + dr.Rows[0]["userdomain"].ToString().Replace("#", "") : "user=" + System.Web.HttpUtility.UrlEncode(dr.Rows[0]["name"].ToString().Replace("#", ""));
                    // The query string names the user by username plus domain when both are set,
                    // or else by display name, with # stripped. The uid, the URL-encoded name and
                    // the image version suffix are then appended, so this slot is never empty.
                    res[0] += "&uid=" + dr.Rows[0]["fromuserid"] + "&name=" + System.Web.HttpUtility.UrlEncode(dr.Rows[0]["name"].ToString().Replace("#", ""));
                    res[0] += GetUserImageVersion(dr.Rows[0]["fromuserid"].ToString(), dr.Rows[0]["userdomain"].ToString(), dr.Rows[0]["username"].ToString());

                    //agent...
                    if (dr.Rows[0]["fromuserid"].ToString() == dr.Rows[0]["userid"].ToString())
                    {
                        // When the agent is the creator, no separate agent tile is shown.
                        res[1] = "";
                    }
                    else
                    {
                        // An empty agent name, as for an unassigned ticket, leaves the agent slot
                        // empty; otherwise it follows the same user or domain rule as slot 0.
                        res[1] = dr.Rows[0]["agentname"].ToString() == "" ? "" : dr.Rows[0]["agentusername"].ToString() != "" && dr.Rows[0]["agentuserdomain"].ToString() != "" ? "user=" + System.Web.HttpUtility.UrlEncode(dr.Rows[0]["agentusername"].ToString().Replace("#", "")) + "&domain=" + dr.Rows[0]["agentuserdomain"].ToString().Replace("#", "") : "user=" + System.Web.HttpUtility.UrlEncode(dr.Rows[0]["agentname"].ToString().Replace("#", ""));
                        if (res[1] != "")
                        {
                            res[1] += "&uid=" + dr.Rows[0]["userid"] + "&name=" + System.Web.HttpUtility.UrlEncode(dr.Rows[0]["agentname"].ToString().Replace("#", ""));
                            res[1] += GetUserImageVersion(dr.Rows[0]["agentuserid"].ToString(), dr.Rows[0]["agentuserdomain"].ToString(), dr.Rows[0]["agentusername"].ToString());
                        }
                    }

                    //lastindiscuss2...
                    res[2] = "";
                    // Slots 2 and 3 start empty, so later tests can treat the empty string as no
                    // tile.
                    res[3] = "";
                    // The first other note author fills slot 2.
                    if (dr2.Rows.Count > 0)
                    {
                        res[2] = dr2.Rows[0]["username"].ToString() != "" && dr2.Rows[0]["userdomain"].ToString() != "" ? "user=" + System.Web.HttpUtility.UrlEncode(dr2.Rows[0]["username"].ToString().Replace("#", "")) + "&domain=" + dr2.Rows[0]["userdomain"].ToString().Replace("#", "") : "user=" + System.Web.HttpUtility.UrlEncode(dr2.Rows[0]["name"].ToString().Replace("#", ""));
                        res[2] += "&uid=" + dr2.Rows[0]["userid"] + "&name=" + System.Web.HttpUtility.UrlEncode(dr2.Rows[0]["name"].ToString().Replace("#", ""));
                        res[2] += GetUserImageVersion(dr2.Rows[0]["userid"].ToString(), dr2.Rows[0]["userdomain"].ToString(), dr2.Rows[0]["username"].ToString());
                    }
                    // A second note author fills slot 3.
                    if (dr2.Rows.Count > 1)
                    {
                        res[3] = dr2.Rows[1]["username"].ToString() != "" && dr2.Rows[1]["userdomain"].ToString() != "" ? "user=" + System.Web.HttpUtility.UrlEncode(dr2.Rows[1]["username"].ToString().Replace("#", "")) + "&domain=" + dr2.Rows[1]["userdomain"].ToString().Replace("#", "") : "user=" + System.Web.HttpUtility.UrlEncode(dr2.Rows[1]["name"].ToString().Replace("#", ""));
                        res[3] += "&uid=" + dr2.Rows[1]["userid"] + "&name=" + System.Web.HttpUtility.UrlEncode(dr2.Rows[1]["name"].ToString().Replace("#", ""));
                        res[3] += GetUserImageVersion(dr2.Rows[1]["userid"].ToString(), dr2.Rows[1]["userdomain"].ToString(), dr2.Rows[1]["username"].ToString());
                    }

                    //size stuff
                    if (res[0] != "")
                    {
                        // Slot 0's size depends on which other tiles exist. Creator alone gives
                        // [sizeX], one full tile. Creator plus agent and no slot 3 gives half with
                        // [sizeXX]. All four filled gives [sizeY] for every slot, that is four
                        // quarter tiles.
                        if (res[1] != "" && res[3] == "")
                            res[0] += "&half=1&size=[sizeXX]";
                        else if (res[2] != "" && res[3] == "")
                            res[0] += "&half=1&size=[sizeXX]";
                        else if (res[1] != "" && res[3] != "")
                            res[0] += "&size=[sizeY]";
                        else if (res[1] == "" && res[2] != "")
                            res[0] += "&size=[sizeXX]&half=1";
                        else
                            res[0] += "&size=[sizeX]";

                        // The agent tile is a half when no note author exists and a quarter
                        // otherwise; with creator, agent and one author, the agent and the author
                        // both get [sizeY].
                        if (res[1] != "")
                        {
                            if (res[2] == "")
                                res[1] += "&half=1&size=[sizeXX]";
                            else
                                res[1] += "&size=[sizeY]";
                        }
                        // The only layout with a half-size slot 2 is creator plus one note author
                        // and no agent.
                        if (res[2] != "" && res[1] == "" && res[3] == "")
                            res[2] += "&half=1&size=[sizeXX]";
                        else if (res[2] != "")
                            res[2] += "&size=[sizeY]";
                        // A fourth tile is always a quarter.
                        if (res[3] != "")
                            res[3] += "&size=[sizeY]";
                    }
                    else
                    {
                        res[0] = "name=" + dr.Rows[0]["name"] + "&size=[sizeX]&user=" + System.Web.HttpUtility.UrlEncode(dr.Rows[0]["username"].ToString().Replace("#", "")) + "&domain=" + dr.Rows[0]["userdomain"].ToString().Replace("#", "");
                        res[0] += GetUserImageVersion(dr2.Rows[0]["userid"].ToString(), dr2.Rows[0]["userdomain"].ToString(), dr2.Rows[0]["userdomain"].ToString());
                    }

                    // Only filled slots become URLs, so an empty slot still means no tile for
                    // callers.
                    for (int i = 0; i < 4; i++)
                    {
                        if (res[i] != "")
                        {
                            // Double quotes are percent-encoded as %22 after the other encoding,
                            // then the relative page prefix is added.
                            res[i] = res[i].Replace("\"", "%22");
                            res[i] = General.PathPrefix() + "Thumbnail.aspx?" + res[i];
                        }
                    }
                }
                catch (Exception ex)
                {
                    // On any failure a placeholder tile for slot 0 is built with the [sizeX]
                    // token, which still gets replaced below; this fallback is cached like a
                    // normal result.
                    ErrorLogging.LogToFile(ex);
                    res[0] = General.PathPrefix() + "Thumbnail.aspx?user=&domain=?&uid=0&name=?&size=[sizeX]&half=0";
                    res[1] = "";
                    res[2] = "";
                    res[3] = "";
                }
                // The caller gets a copy, while res itself becomes the cached entry.
                Array.Copy(res, result, res.Length);

                // Remove followed by Add replaces any entry under the shared lock;
                // Dictionary.Remove returns false for a missing key, and Add would throw if the
                // key were still present.
                lock (HttpContext.Current.Application["lock_ticketmozaiek"])
                {
                    try
                    {
                        ((Dictionary<int, string[]>)HttpContext.Current.Application["ticketmozaiek"]).Remove(ticketid);
                    }
                    catch
                    {
                    }
                    ((Dictionary<int, string[]>)HttpContext.Current.Application["ticketmozaiek"]).Add(ticketid, res);
                }

            }
            // The tokens cannot match each other, because [sizeX] is not a substring of [sizeXX],
            // so the order of the replacements does not matter. In a grid they become 37, 36 and
            // 18, elsewhere 51, 50 and 25.
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = result[i].Replace("[sizeXX]", ingrid ? "37" : "51");
                result[i] = result[i].Replace("[sizeX]", ingrid ? "36" : "50");
                result[i] = result[i].Replace("[sizeY]", ingrid ? "18" : "25");
            }
            return result;
        }



        /// <summary>
        /// Returns clones of the cached list, so callers can change the fields without altering the
        /// cache; refresh forces a reload from the database.
        /// </summary>
        internal static KeyValuePair<int, List<TicketCustomField>> GetTicketCustomFields(int ticketid, bool refresh = false)
        {
            // A null cache item means no entry exists for this ticket id.
            System.Runtime.Caching.CacheItem fromCache = HelpdeskActions.GetTicketCustomFieldsFromCache(ticketid);


            KeyValuePair<int, List<TicketCustomField>> vals;

            if (fromCache != null && !refresh) // if it is not null ==> match found
            {
                vals = new KeyValuePair<int, List<TicketCustomField>>(ticketid, (List<TicketCustomField>)fromCache.Value); // take key ==> ticketID, List<TicketCustomField> => List of associated items
            }
            else
            {
                // The reload also stores the fresh list in the cache for later calls.
                vals = UpdateTicketCustomFieldCache(ticketid); // if it is null ==> no cache found
            }

            var list = new List<TicketCustomField>();
            foreach (var item in vals.Value)
            {
                // Clone is called on every item, so the returned list and its elements are
                // separate from the cached ones.
                list.Add(item.Clone());
            }

            return new KeyValuePair<int, List<TicketCustomField>>(ticketid, list);
        }

        private static System.Runtime.Caching.CacheItem GetTicketCustomFieldsFromCache(int ticketid)
        {
            // The object under CacheItem.TicketCustomField is cast to a MemoryCache, keyed by the
            // ticket id as a string.
            var _cache = (System.Runtime.Caching.MemoryCache)CacheController.GetFromCache(CacheItem.TicketCustomField);

            System.Runtime.Caching.CacheItem fromCache = _cache.GetCacheItem(ticketid.ToString());
            return fromCache;
        }

        /// <summary>
        /// Rebuilds one ticket's custom field list from the database and stores it under the ticket
        /// id, replacing any existing entry.
        /// </summary>
        internal static KeyValuePair<int, List<TicketCustomField>> UpdateTicketCustomFieldCache(int ticketid)
        {
            //if item is not yet cached. Create new cache item for ticket
            //Generating and caching new list

            List<TicketCustomField> list = new List<TicketCustomField>();
            // For field types 4, 5 and 10, joined option rows that do not match the stored data
            // get fieldid 0, so only the matching option keeps the real id. DISTINCT folds the
            // mismatches into one 0 row per field. Colors come from the option only for type 10;
            // other types get #ffffff.
            foreach (DataRow customfield in DB.ExecuteDataset(@"SELECT DISTINCT CASE WHEN (htblcustomfields.type = 4 OR htblcustomfields.type = 5 OR htblcustomfields.type = 10) AND htblticketcustomfield.data <> htblcustomfieldvalues.value THEN 0 ELSE htblcustomfields.fieldid END AS fieldid, 
                                                                    htblcustomfields.name, CASE WHEN htblcustomfields.type = 10 THEN htblcustomfieldvalues.color ELSE '#ffffff' END AS color, htblcustomfields.type,
                                                                    CASE WHEN htblcustomfields.type = 10 THEN htblcustomfieldvalues.color2 ELSE '#ffffff' END AS color2, htblticketcustomfield.data AS value
                                                                    FROM htblcustomfields LEFT OUTER JOIN
                                                                    htblcustomfieldvalues ON htblcustomfields.fieldid = htblcustomfieldvalues.fieldid RIGHT OUTER JOIN
                                                                    htblticketcustomfield ON htblcustomfields.fieldid = htblticketcustomfield.fieldid
                                                                    WHERE (htblticketcustomfield.ticketid = @p1)
                                                                    ORDER BY fieldid", true, DB.NewDBParameter("@p1", ticketid)).Rows)
            {
                // Type and FieldId are parsed from their string form, so a null fieldid or type
                // would throw here.
                list.Add(new TicketCustomField
                {
                    Value = customfield["value"].ToString(),
                    Name = customfield["name"].ToString(),
                    Color = customfield["color"].ToString(),
                    Color2 = customfield["color2"].ToString(),
                    FieldId = Int32.Parse(customfield["fieldid"].ToString()),
                    Type = Int32.Parse(customfield["type"].ToString())
                });
            }
            // Use a lock, so 2 threads won't try to update the cache simultaniously
            KeyValuePair<int, List<TicketCustomField>> vals;
            // The database read happens outside the lock, so two concurrent refreshes each query,
            // and the one that stores last wins.
            lock (CacheController.GetFromCache(CacheItem.TicketCustomField_lock))
            {
                vals = new KeyValuePair<int, List<TicketCustomField>>(ticketid, list);

                var _cache = (System.Runtime.Caching.MemoryCache)CacheController.GetFromCache(CacheItem.TicketCustomField);

                System.Runtime.Caching.CacheItem fromCache = _cache.GetCacheItem(ticketid.ToString());

                // An existing entry is overwritten through the indexer; a new entry gets a 24-hour
                // sliding expiration, renewed on every access.
                if (fromCache != null)
                    _cache[ticketid.ToString()] = vals.Value;
                else
                    _cache.Add(ticketid.ToString(), vals.Value, new System.Runtime.Caching.CacheItemPolicy { SlidingExpiration = TimeSpan.FromHours(24) });
            }
            // The list returned here is the cached instance; GetTicketCustomFields clones it
            // before it reaches callers.
            return vals;
        }

        /// <summary>
        /// Reads type and a pipe-separated ids value such as 12|15|20 from the request, sets the
        /// personal flag on those tickets, and writes a JSON result; a bad number in either value
        /// ends in the JSON error path.
        /// </summary>
        private static void SetPersonal()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            var jro = new Exclude.JsReturnObject();
            try
            {
                int type = int.Parse(context.Request["type"]);
                List<int> ids = context.Request["ids"].Split('|').Select(int.Parse).ToList();

                StringBuilder sb = new StringBuilder();
                // Edit rights are checked for every ticket before any update, so one forbidden
                // ticket stops all changes.
                bool success = true;
                foreach (int ticketid in ids)
                {
                    if (!TicketController.HasEditRights(ticketid))
                    {
                        // For 12 and 15 this builds "#12, #15, ", and the trailing comma and space
                        // are trimmed away in the message.
                        sb.Append("#" + ticketid + ", ");
                        success = false;
                    }
                }
                if (!success)
                {
                    throw new CustomException("You have no edit rights to ticket: " + sb.ToString().TrimEnd(new[] { ',', ' ' }), "");
                }

                foreach (int ticketid in ids)
                {
                    // Each ticket is updated and gets a history entry in turn, with no
                    // transaction; a failure partway through leaves earlier tickets changed.
                    DB.ExecuteNonQuery("UPDATE htblticket SET ispersonal = @p1 WHERE ticketid = @p2", DB.NewDBParameter("@p1", type), DB.NewDBParameter("@p2", ticketid));
                    Dictionary<HistoryItem, object> dictionary = new Dictionary<HistoryItem, object> { { HistoryItem.Status, 1 } };
                    // The history type is 43 minus the requested type, so type 1 gives 42 and type
                    // 0 gives 43.
                    HistoryController.InsertHistory((HistoryType)(43 - type), ticketid, dictionary);
                }

            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                jro.Error = true;
                jro.Emsg = ex.Message;
            }
            // The JSON object is written on success and on error alike, with Error and Emsg set
            // only when an exception was caught.
            page.Response.Write(jro.GetJson());
        }


        /// <summary>
        /// Renders the ticket type's non-linked fields first, then the independent linked fields,
        /// as HTML table rows.
        /// </summary>
        public static string RenderTicketCustomFields(int ticketid, int typeID, bool addInfoDots = true)
        {
            StringBuilder output = new StringBuilder();
            Dictionary<int, HDCustomField> tickettypes = new Dictionary<int, HDCustomField>();
            Dictionary<int, HDCustomField> linked = new Dictionary<int, HDCustomField>();

            // The empty dictionaries created above are replaced here by the controller results.
            tickettypes = HDCustomFieldController.GetTicketCustomFields(ticketid, typeID);
            linked = HDCustomFieldController.GetIndependantCustomFields(ticketid, typeID);

            int i = 0;

            if (tickettypes.Values.Count != 0)
            {
                foreach (HDCustomField field in tickettypes.Values)
                {
                    if (!field.Linked)
                    {
                        // i is passed by reference to RenderTicketCustomField, and its value after
                        // this loop decides whether a separator row follows.
                        output.AppendLine((RenderTicketCustomField(field, -1, typeID, false, ref i, ticketid, tickettypes, null, addInfoDots)));
                    }
                }
            }
            if (linked.Values.Count != 0)
            {
                // The separator row is written only when the first loop left i non-zero.
                if (i != 0)
                    output.AppendLine("<tr><td colspan='5'><div style='margin:5px 0px;border-bottom: 1px solid rgba(0,60,180,0.15);'></div></td></tr>");
                // The counter restarts for the linked section.
                i = 0;
                foreach (HDCustomField field in linked.Values)
                {
                    // Linked fields are always rendered with the info-dots flag set, whatever
                    // addInfoDots says.
                    output.AppendLine((RenderTicketCustomField(field, -1, typeID, true, ref i, ticketid, linked, null, true)));
                }
            }
            return output.ToString();
        }
    }
}
