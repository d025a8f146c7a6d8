/*
 * Renders one helpdesk ticket as the HTML markup of a single grid row, built from a DataRow of the
 * ticket query. BuildGridRow first reads the row's dates, the ticket's custom field values and the
 * application's "runningSessions" table. It then walks fieldsShown in order and appends one cell
 * per entry: either a custom field value or a column chosen by FilterType. Lookups go through
 * cached controllers (agents, clients, priorities, sources, states, teams, types), while
 * per-ticket helpers are called only for the columns that need them. A checkbox cell always opens
 * the row and a full-width filler cell always closes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using System.Data;
using LS.Models;
using LS.Controllers;
using LS.Enums;
using System.Data.SqlClient;

namespace LS.WS
{
    public partial class HelpdeskActions
    {
        #region Ticket grid
        /// <summary>
        /// Each fieldsShown entry is a one-character prefix followed by a number and must be
        /// non-empty, because its first character is read directly. A '2' prefix means a custom
        /// field id, so "215" is custom field 15. Any other prefix means a FilterType value, so
        /// "13" is FilterType 3. When issearch is true and the row's description column is
        /// non-empty, TicketDetails shows that text instead of SimpleTicketDescription.
        /// </summary>
        internal static string BuildGridRow(DataRow r, List<string> fieldsShown, Dictionary<int, HDCustomField> customfields, bool issearch)
        {
            // All cells are appended to this one builder, and the whole row is returned as a
            // single string.
            StringBuilder str = new StringBuilder();
            // Declared once and reassigned for every non-custom column, so no column reads a
            // client left over from a different row.
            Client fromuser = null;
            TicketCustomField customfield = null;
            string[] toolsdata;
            List<string[]> assetsdata;
            List<Client> ccusersdata;
            TimeSpan remaining;
            // The running sessions are read once per row and are used only by the AgentImage
            // column to decide whether an agent is online.
            HttpContext hcc = HttpContext.Current;
            Dictionary<string, WebUser> runningSessions = (Dictionary<string, WebUser>)hcc.Application["runningSessions"];
            // If "updated" is DBNull the cast throws and the catch keeps DateTime's default value.
            // The LastchangedDate columns check the raw column for an empty string, so that
            // default is never shown there.
            DateTime lastchanged = new DateTime();
            try
            {
                lastchanged = (DateTime)r["updated"];
            }
            catch
            {
            }
            // Same pattern as "updated": an unreadable "dateadded" leaves the default DateTime,
            // which the DateCreated columns would then display.
            DateTime created = new DateTime();
            try
            {
                created = (DateTime)r["dateadded"];
            }
            catch
            {
            }
            // All custom field values for this ticket are loaded once before the column loop, so
            // each custom-field column searches this list instead of querying again.
            List<TicketCustomField> ticketCustomFields = GetTicketCustomFields(int.Parse(r["ticketid"].ToString()), false).Value;

            // build row
            str.Append("<tr data-descr=\"" + "" + "\" data-id=\"" + r["ticketid"] + "\" data-lastupdate=\"" + HttpUtility.HtmlEncode(r["updated"]) + "\" class=\"" + (r["blue"].ToString() == "1" ? "updatedticket" : "") + "\">");
            // The selection checkbox carries the ticket id in data-id and is always the first
            // cell, whatever fieldsShown contains.
            str.Append("<td valign=\"center\" class=\"fastticketoptionsx\"><div class=\"fastticketoptions\" align=\"center\"><input align=\"center\" type=\"checkbox\" class=\"checkticket\" data-id=\"" + r["ticketid"] + "\"/></div></td>");
            // Cells are emitted in the order of fieldsShown, so the column order follows that
            // list.
            foreach (string i in fieldsShown)
            {
                // The first character selects between a custom field and a FilterType column; the
                // rest of the string is parsed as an integer.
                if (i[0] == '2')
                {
                    // custom field
                    int fieldid = int.Parse(i.Substring(1));
                    // A custom field id missing from the customfields dictionary produces no cell
                    // at all, not an empty one.
                    if (customfields.ContainsKey(fieldid))
                    {
                        str.Append("<td>");
                        // Reset for every column so that a value found for an earlier custom field
                        // cannot show up in this one.
                        customfield = null;
                        try
                        {
                            // First throws when the ticket has no value for this field; the empty
                            // catch leaves customfield null, and the cell is then written empty.
                            customfield = ticketCustomFields.First(x => x.FieldId == fieldid);
                        }
                        catch
                        {
                        }
                        // The literal "empty" is treated like an empty string, so both produce an
                        // empty cell.
                        if (customfield != null && customfield.Value != "" && customfield.Value != "empty")
                        {
                            // color
                            if (customfield.Color != "#ffffff" && customfield.Color2 != "#ffffff" && customfield.Color != "empty")
                            {
                                // The swatch image is named after Color2 without its '#', so
                                // "#ff0000" loads images/dynamic/ff0000.png. A white Color or
                                // Color2, or a Color of "empty", suppresses the swatch.
                                str.Append("<img alt=\"\" src=\"" + General.PathPrefix() + "images/dynamic/" + customfield.Color2.Replace("#", "") + ".png\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp;");
                            }
                            // data
                            if (customfield.Type == (int)LS.Enums.CustomFieldType.Hyperlink)
                            {
                                // The encoded value is used as the href, the tooltip and the
                                // visible text, and the link opens in a new window.
                                str.Append("<a href=\"" + HttpUtility.HtmlEncode(customfield.Value) + "\" title=\"" + HttpUtility.HtmlEncode(customfield.Value) + "\" target=\"_blank\">" + HttpUtility.HtmlEncode(customfield.Value) + "</a>");
                            }
                            else
                            {
                                // If a DateTime or Date value does not parse, none of the later
                                // type branches match it, so it falls through to the final else
                                // and is shown as raw encoded text.
                                DateTime tryDate;
                                if (customfield.Type == (int)LS.Enums.CustomFieldType.DateTime && DateTime.TryParse(customfield.Value, out tryDate))
                                {
                                    // DateTime fields are formatted with the current user's
                                    // DateTimeFormat.
                                    str.Append(HttpUtility.HtmlEncode(tryDate.ToString(User.Current().DateTimeFormat)));
                                }
                                else if (customfield.Type == (int)LS.Enums.CustomFieldType.Date && DateTime.TryParse(customfield.Value, out tryDate))
                                {
                                    // Date fields use the current user's shorter DateFormat.
                                    str.Append(HttpUtility.HtmlEncode(tryDate.ToString(User.Current().DateFormat)));
                                }
                                else if (customfield.Type == (int)LS.Enums.CustomFieldType.Checkbox)
                                {
                                    // Only the value "1" shows a translated "yes"; every other
                                    // checkbox value shows "no".
                                    str.Append(Tr.Do(customfield.Value == "1" ? "yes" : "no"));
                                }
                                else
                                {
                                    str.Append(HttpUtility.HtmlEncode(customfield.Value));
                                }
                            }
                            // type money
                            if (customfield.Type == (int)LS.Enums.CustomFieldType.Currency)
                            {
                                // The currency symbol comes from the current culture and follows
                                // the value, so "12.50" becomes "12.50 $" under a culture whose
                                // symbol is "$".
                                str.Append(" " + HttpUtility.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol));
                            }
                        }
                        str.Append("</td>");
                    }
                }
                else
                {
                    // The agent is looked up again for every non-custom column, not only for the
                    // agent columns. An empty or zero agentid gives null without a lookup.
                    // Otherwise the cloned agent cache is searched by AgentID, and FirstOrDefault
                    // on no match yields a default pair whose Value is null.
                    KeyValuePair<int, Agent> pair;
                    Agent agent = int.Parse(r["agentid"].ToString() == "" ? "0" : r["agentid"].ToString()) == 0 ? null : (pair = AgentController.GetClonedCachedAgents().Where(z => z.Value.AgentID == int.Parse(r["agentid"].ToString() == "" ? "0" : r["agentid"].ToString())).FirstOrDefault()).Value;
                    // An empty fromuserid is read as 0, meaning the ticket has no client.
                    int fromuserid = int.Parse(r["fromuserid"].ToString() == "" ? "0" : r["fromuserid"].ToString());
                    fromuser = fromuserid == 0 ? null : ClientController.GetCachedClient(fromuserid);
                    // On a cache miss for a real id, UpdateClient is called and the cache is read
                    // once more. fromuser can still be null after this, and the columns below
                    // check for that.
                    if (fromuser == null && fromuserid > 0)
                    {
                        ClientController.UpdateClient(fromuserid);
                        fromuser = ClientController.GetCachedClient(fromuserid);
                    }
                    // The number after the prefix is cast to FilterType; any value not handled
                    // below lands in the default case.
                    switch ((FilterType)int.Parse(i.Substring(1)))
                    {
                        // TicketDetails combines the ticket number, the subject link and a
                        // description block in one cell.
                        case FilterType.TicketDetails:
                            str.Append("<td valign=\"center\" class=\"ticketContentBlock\">");
                            // template for client/agent roles
                            str.Append("<span style=\"display: none;\">STARRED PLACEHOLDER</span>");
                            // ticket nr and subject and description
                            str.Append("<p class=\"ticketTitle\""+(r["blue"].ToString() == "1" ? "style=\"font-weight: bold;\"" : "")+">");
                            // The ticket number is shown with a '#' in front, e.g. "#1234".
                            str.Append("<span class=\"ticknr\">#" + r["ticketid"] + "</span>");
                            // The tooltip always shows the encoded "subject". The link text uses
                            // "subject2" when it is non-empty and falls back to the encoded
                            // "subject" otherwise.
                            str.Append("<a href=\"" + General.PathPrefix() + "helpdesk/Ticket.aspx?tid=" + r["ticketid"] + "\" class=\"subject\" title=\"" + HttpUtility.HtmlEncode(r["subject"]) + "\">" + (r["subject2"].ToString() == "" ? HttpUtility.HtmlEncode(r["subject"]) : r["subject2"]) + "</a>");
                            str.Append("</p>");
                            // In search mode a non-empty "description" column is shown as it is;
                            // otherwise SimpleTicketDescription builds the text from the ticket
                            // id.
                            str.Append("<div class=\"ticketdescription\">" + ((issearch == true && r["description"].ToString() != "" ? r["description"].ToString() : SimpleTicketDescription(int.Parse(r["ticketid"].ToString()), false))) + "</div>");
                            str.Append("</td>");
                            break;

                        // Three outcomes are possible: a pick-up button for an unassigned ticket,
                        // "Assigned to me" for the current agent's own ticket, or a link to the
                        // assigned agent.
                        case FilterType.Agent:
                            str.Append("<td valign=\"center\" class=\"ticketassignment\">");
                            if (agent == null)
                            {
                                // The access check runs only for unassigned tickets and is called
                                // with null for its last two arguments.
                                TicketAccessType accessType = TicketController.GetTicketAccess((int)r["ticketid"], null, null);
                                // The "Pick up" button needs both the AssignToSelf permission and
                                // AgentAccess on this ticket; otherwise the cell holds only a
                                // non-breaking space.
                                if (User.Current().IsInRole(Permission.AssignToSelf) && accessType == TicketAccessType.AgentAccess)
                                {
                                    str.Append("<a href=\"#\" class=\"selfassign btn\" data-id=\"" + r["ticketid"] + "\" title=\"" + Tr.Do("Agent") + "\"><img align=\"absbottom\" alt=\"\" src=\"" + General.PathPrefix() + "images/user--arrow.png\" width=\"16\" height=\"16\"/>&nbsp;" + Tr.Do("Pick up") + "</a>");
                                }
                                else
                                {
                                    str.Append("&nbsp;");
                                }
                            }
                            else
                            {
                                // The current user's AgentID and the row's agentid are compared as
                                // strings.
                                if (User.Current().AgentID.ToString() == r["agentid"].ToString())
                                {
                                    str.Append("<span" + (r["blue"].ToString() == "1" ? " style=\"font-weight: bold;\"" : "") + " title=\"" + Tr.Do("Agent") + "\">" + Tr.Do("Assigned to me") + "</span>");
                                }
                                else
                                {
                                    // Other agents are linked through their client record, bolded
                                    // when the row's "blue" flag is "1", and labelled with the
                                    // row's "agentname".
                                    str.Append(MakeClientLink(agent.Client.ClientID, r["blue"].ToString() == "1" ? true : false, r["agentname"].ToString()));
                                }
                            }
                            str.Append("</td>");
                            break;

                        // Unassigned tickets get an empty centered cell.
                        case FilterType.AgentImage:
                            str.Append("<td align=\"center\">");
                            if (agent != null)
                            {
                                str.Append("<div align=\"center\" style=\"position: relative; height: 36px; width:36px;\" " + (agent == null ? "" : "class=\"tooltip\" title=\"" + HttpUtility.HtmlEncode(agent.Client.Name) + "\"") + ">");
                                // The 36-pixel avatar URL passes username, domain, client id,
                                // name, size and the value returned by GetUserImageVersion as
                                // query parameters.
                                str.Append("<img alt=\"\" class=\"avatar\" src=\"" + General.PathPrefix() + "Thumbnail.aspx?" + "user=" + HttpUtility.UrlEncode(agent.Client.Username) + "&domain=" + HttpUtility.UrlEncode(agent.Client.Userdomain) + "&uid=" + agent.Client.ClientID + "&name=" + HttpUtility.UrlEncode(agent.Client.Name) + "&size=" + "36" + "&version=" + GetUserImageVersion(agent.Client.ClientID.ToString(), agent.Client.Userdomain, agent.Client.Username) + "\" width=\"36\" height=\"36\"/>");
                                // Status dot: an inactive agent shows red with "Disabled". An
                                // active agent shows green with "Online" when any running session
                                // has the same AgentID, and grey with "Offline" otherwise.
                                str.Append("<img class=\"agentstatusicon\" title=\"" + (agent.Active ? (runningSessions.Values.Any(z => z.AgentID == agent.AgentID) ? Tr.Do("Online") : Tr.Do("Offline")) : Tr.Do("Disabled")) + "\" src=\"" + General.PathPrefix() + "images/dot_" + (agent.Active ? (runningSessions.Values.Any(z => z.AgentID == agent.AgentID) ? "green" : "grey") : "red") + ".png\" width=\"10\" height=\"10\"></span>");
                                str.Append("</div>");
                            }
                            str.Append("</td>");
                            break;

                        // The td start tag is left open here. With a client, its attributes, the
                        // closing '>' and an unfinished img tag follow. The '>' appended after the
                        // if block then closes either the td start tag when there is no client, or
                        // the img tag ("/" + ">") when there is one.
                        case FilterType.UserImage:
                            str.Append("<td align=\"center\" ");
                            if (fromuser != null)
                            {
                                str.Append("style=\"position: relative;\" " + (fromuser == null ? "" : "class=\"tooltip\" title=\"" + HttpUtility.HtmlEncode(fromuser.Name) + "\"") + "><img alt=\"\" class=\"avatar\" src=\"" + General.PathPrefix() + "Thumbnail.aspx?");
                                // Clients missing a domain or a username use their Name as the
                                // user parameter, and empty domain and username are passed for the
                                // version lookup.
                                if (string.IsNullOrEmpty(fromuser.Userdomain) || string.IsNullOrEmpty(fromuser.Username))
                                {
                                    str.Append("user=" + HttpUtility.UrlEncode(fromuser.Name) + "&name=" + HttpUtility.UrlEncode(fromuser.Name) + "&uid=" + fromuser.ClientID + "&size=" + "36" + "&version=" + GetUserImageVersion(fromuser.ClientID.ToString(), "", ""));
                                }
                                else
                                {
                                    str.Append("user=" + HttpUtility.UrlEncode(fromuser.Username) + "&domain=" + HttpUtility.UrlEncode(fromuser.Userdomain) + "&uid=" + fromuser.ClientID + "&name=" + HttpUtility.UrlEncode(fromuser.Name) + "&size=" + "36" + "&version=" + GetUserImageVersion(fromuser.ClientID.ToString(), fromuser.Userdomain, fromuser.Username));
                                }
                                str.Append("\" width=\"36\" height=\"36\"/");
                            }
                            str.Append(">");
                            str.Append("</td>");
                            break;

                        case FilterType.MetroUsersImage:
                            // toolsdata is indexed from 0 to 3 as image URLs, where an empty
                            // string means there is no image at that position. Index 0 is always
                            // rendered.
                            toolsdata = GetTicketMozaiek(int.Parse(r["ticketid"].ToString()), false, true);
                            str.Append("<td align=\"center\" class=\"ticketMetroImageBlock\">");
                            // Up to four 18-pixel images are tiled inside a 40-pixel box. The
                            // rounded corners depend on which slots are filled: with only index 0
                            // all its corners are rounded, and with 0 and 1 filled the first image
                            // rounds its left corners and the second its right corners.
                            str.Append("<div class=\"metroimgs tu1\" style=\"width: 40px; height: 40px; margin-top: 2px;\">");
                            str.Append("<p rel=\"1\" class=\"tu2\" style=\"width: 18px;\"" + "><img style=\"margin: 0px; "
                                + (toolsdata[3] == "" && toolsdata[2] == "" && toolsdata[1] == "" ? "border-radius: 3px;" : "border-top-left-radius: 3px;"
                                + (toolsdata[3] == "" || toolsdata[2] == "" || toolsdata[1] == "" ? "border-bottom-left-radius: 3px;" : ""))
                                + "\" src=\"" + toolsdata[0] + "\" alt=\"\"  hspace=\"6\"/></p>");
                            // n-1
                            str.Append(toolsdata[1] != "" ? "<p rel=\"2\" class=\"tu3\" style=\"width: 18px;\"" + "><img style=\"margin: 0px; border-top-right-radius: 3px;"
                                + (toolsdata[3] == "" && toolsdata[2] == "" ? "border-bottom-right-radius: 3px;" : "") + "\" src=\"" + toolsdata[1] + "\" alt=\"\"  hspace=\"6\"/></p>" : "");
                            // n-2
                            str.Append(toolsdata[2] != "" ? "<p rel=\"3\" class=\"tu2\" style=\"width: 18px;\"" + "><img style=\"margin: 0px; "
                                + (toolsdata[1] != "" && toolsdata[3] != "" ? "border-bottom-left-radius: 3px;" : toolsdata[1] != "" ? "border-bottom-right-radius: 3px" : "border-top-right-radius: 3px;")
                                + "\" src=\"" + toolsdata[2] + "\" alt=\"\"  hspace=\"6\"/></p>" : "");
                            // n-3
                            str.Append(toolsdata[3] != "" ? "<p rel=\"4\" style=\"display:inline-block; width: 18px;\"><img style=\"margin: 0px; border-bottom-right-radius: 3px;\" src=\"" + toolsdata[3] + "\" alt=\"\"  hspace=\"6\"/></p>" : "");
                            // The clearing div ends the floated tiles before the box and the cell
                            // close.
                            str.Append("<div style=\"clear:both;\"></div></div></td>");
                            break;

                        case FilterType.Assets:
                            // Each asset is a string array of id [0], display name [1] and icon
                            // file name [2].
                            assetsdata = GetTicketAssets((int)r["ticketid"], false);
                            str.Append("<td valign=\"center\"><table><tr>");
                            // A list with exactly one asset is fixed at 16 pixels high.
                            str.Append("<td class=\"ticketassets\" style=\"border: none; position: relative;\"><ul class=\"ticketassetslist\"" + (assetsdata.Count == 1 ? " style=\"height: 16px;\"" : "") + ">");
                            for (int j = 0; j < assetsdata.Count; j++)
                            {
                                // At most the first two assets go into the visible list.
                                if (j == 2)
                                {
                                    break;
                                }
                                str.Append("<li><img align=\"absbottom\" src=\"" + General.PathPrefix() + "images/" + HttpUtility.UrlEncode(assetsdata[j][2]) + "\" width=\"16\" height=\"16\">&nbsp;<a class=\"popup\" rel=\"" + (assetsdata[j][0]) + "\" href=\"" + General.PathPrefix() + "Asset.aspx?AssetID=" + assetsdata[j][0] + "\" style=\"color: #333333;\">" + HttpUtility.HtmlEncode(assetsdata[j][1]) + "</a></li>");
                            }
                            // With more than two assets, a dotted marker is added and a second
                            // list holds every asset, including the first two already shown.
                            if (assetsdata.Count > 2)
                            {
                                str.Append("</ul>" + "<span style=\"margin-left: 20px;margin-top: -8px;float: left;font-size: 12px;height: 12px;\">.........</span>" + "<ul class=\"ticketassetslist2\">");
                                for (int j = 0; j < assetsdata.Count; j++)
                                {
                                    str.Append("<li><img align=\"absbottom\" src=\"" + General.PathPrefix() + "images/" + HttpUtility.UrlEncode(assetsdata[j][2]) + "\" width=\"16\" height=\"16\">&nbsp;<a class=\"popup\" rel=\"" + (assetsdata[j][0]) + "\" href=\"" + General.PathPrefix() + "Asset.aspx?AssetID=" + assetsdata[j][0] + "\" style=\"color: #333333;\">" + HttpUtility.HtmlEncode(assetsdata[j][1]) + "</a></li>");
                                }
                            }
                            str.Append("</ul></td></tr></table></td>");
                            break;

                        case FilterType.Client:
                            str.Append("<td valign=\"center\">");
                            // Tickets without a resolved client get an empty cell; the link text
                            // comes from the "clientname" column.
                            if (fromuser != null)
                            {
                                str.Append(MakeClientLink(fromuser.ClientID, r["blue"].ToString() == "1" ? true : false, r["clientname"].ToString()));
                            }
                            str.Append("</td>");
                            break;

                        case FilterType.DateCreated:
                            // Shows the creation date in the current user's DateTimeFormat, bolded
                            // for "blue" rows.
                            str.Append("<td valign=\"center\" " + (r["blue"].ToString() == "1" ? "style=\"font-weight: bold;\"" : "") + ">" + HttpUtility.HtmlEncode(created.ToString(User.Current().DateTimeFormat)) + "</td>");
                            break;

                        case FilterType.LastchangedDate:
                            // An empty "updated" column gives a blank cell, so the default date
                            // from the failed cast is never shown.
                            if (r["updated"].ToString() == "")
                            {
                                str.Append("<td align=\"center\">&nbsp;</td>");
                            }
                            else
                            {
                                str.Append("<td valign=\"center\" " + (r["blue"].ToString() == "1" ? "style=\"font-weight: bold;\"" : "") + ">" + HttpUtility.HtmlEncode(lastchanged.ToString(User.Current().DateTimeFormat)) + "</td>");
                            }
                            break;

                        case FilterType.DateCreatedShort:
                            // The relative age is measured against the row's "datetimenow" column
                            // rather than the web server's clock.
                            str.Append("<td valign=\"center\" " + (r["blue"].ToString() == "1" ? "style=\"font-weight: bold;\"" : "") + ">" + LS.General.TimeAgo(created, (DateTime)r["datetimenow"]) + "</td>");
                            break;

                        case FilterType.LastchangedDateShort:
                            if (r["updated"].ToString() == "")
                            {
                                str.Append("<td align=\"center\">&nbsp;</td>");
                            }
                            else
                            {
                                str.Append("<td valign=\"center\" " + (r["blue"].ToString() == "1" ? "style=\"font-weight: bold;\"" : "") + ">" + LS.General.TimeAgo(lastchanged, (DateTime)r["datetimenow"]) + "</td>");
                            }
                            break;

                        case FilterType.Personal:
                            // Personal tickets show a faded message icon; the others get an empty
                            // cell.
                            if ((bool)r["ispersonal"])
                            {
                                str.Append("<td align=\"center\" title=\"" + Strings.UCaseFirst(Tr.Do("personal")) + "\"><img style=\"opacity: 0.45;\" alt=\"\" src=\"" + General.PathPrefix() + "images/imessage-16.png\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>");
                            }
                            else
                            {
                                str.Append("<td align=\"center\"></td>");
                            }
                            break;

                        case FilterType.Priority:
                            // The inline style comes from GetPriorityStyle for the priority id.
                            // The label is the cached priority's translated name with its first
                            // letter uppercased.
                            str.Append("<td class=\"tooltip\" valign=\"center\"><div class=\"ticketpriority\" style=\"" + HttpUtility.HtmlEncode(GetPriorityStyle(r["priority"].ToString())) + "\">" + HttpUtility.HtmlEncode(Strings.UCaseFirst(PriorityController.GetCachedPriority((int)r["priority"]).GetNameTranslation())) + "</div></td>");
                            break;

                        case FilterType.SLA:
                            // check if there is a sla active (ticket + ticketsol)
                            bool slaisactive = true;
                            // sla left or since ...
                            remaining = new TimeSpan();
                            // Sign multiplier: -1 when the remaining time is negative, so the day,
                            // hour and minute parts can be printed as positive numbers behind a "-
                            // ".
                            int positive = 1;
                            string color = "";
                            try
                            {
                                if (r["slatime"] != DBNull.Value)
                                {
                                    // slatime is stored as an offset from 1900-01-01. For example,
                                    // 1900-01-02 03:15 gives 1d 3h 15m remaining, and 1899-12-31
                                    // 22:00 gives -2h, which is shown as "- 0d 2h 0m".
                                    remaining = ((DateTime)r["slatime"] - DateTime.Parse("1900-01-01 00:00:00.000"));
                                    positive = remaining.Ticks < 0 ? -1 : 1;
                                    // The text is red when the time is overdue, or when 0 days, 0
                                    // hours and fewer than 31 minutes remain. So 0d 0h 20m is red
                                    // and 0d 1h 0m is black.
                                    color = (remaining.Days * positive == 0 && remaining.Hours * positive == 0 && remaining.Minutes * positive < 31) || positive == -1 ? "#ff0000" : "#000000";
                                }
                                else
                                {
                                    slaisactive = false;
                                }
                            }
                            catch
                            {
                                // Any failure while reading or casting the SLA columns hides the
                                // countdown.
                                slaisactive = false;
                            }
                            // show the final sla
                            string other = "";
                            // For ticketstateid "1" with an SLA name, GetSLAFinal builds the text
                            // from the ticket id and the "updated" date.
                            if (r["ticketstateid"].ToString() == "1" && r["slaname"].ToString() != "")
                            {
                                other = GetSLAFinal((int)r["ticketid"], (DateTime)r["updated"]);
                            }
                            // build output
                            if (other == "")
                            {
                                // For state "1" without a final text the cell stays empty.
                                // Otherwise the countdown appears only when the SLA is active and
                                // named. The icon is clock_green when "slatype" is false and
                                // alarm-clock-select-remain when it is true.
                                other = r["ticketstateid"].ToString() == "1" ? "" : slaisactive == true && r["slaname"].ToString() != "" ? "<span  style=\"white-space: nowrap;\"><img style=\"margin-right: 5px;\" align=\"absbottom\" alt=\"\" src=\"" + General.PathPrefix() + "images/" + (!bool.Parse(r["slatype"].ToString()) ? "clock_green" : "alarm-clock-select-remain") + ".png\"/><span class=\"sladate\" style=\"" + (r["blue"].ToString() == "1" ? "font-weight: bold;" : "") + "margin-right: 2px; color: " + color + ";\">" + (positive < 0 ? "- " : "") + (remaining.Days * positive) + "d " + (remaining.Hours * positive) + "h " + (remaining.Minutes * positive) + "m</span></span>" : "";
                            }
                            str.Append("<td valign=\"center\"><div class=\"allticketssla\">" + other + "</div></td>");
                            break;

                        case FilterType.Source:
                            // The icon falls back to blank.png when "srcicon" is empty. The
                            // translated source name serves as both the alt text and the visible
                            // label.
                            str.Append("<td valign=\"center\" " + (r["blue"].ToString() == "1" ? "style=\"font-weight: bold;\"" : "") + "><img align=\"absbottom\" width=\"16\" height=\"16\" src=\"" + General.PathPrefix() + "helpdesk/icons/" + (r["srcicon"].ToString() == "" ? "blank.png" : HttpUtility.UrlEncode(r["srcicon"].ToString())) + "\" alt=\"" + HttpUtility.HtmlEncode(HDSourceController.GetCachedSource((int)r["sourceid"]).GetNameTranslation()) + "\"/>&nbsp;<span>" + HttpUtility.HtmlEncode(HDSourceController.GetCachedSource((int)r["sourceid"]).GetNameTranslation()) + "</span></td>");
                            break;

                        case FilterType.State:
                            // The badge style comes from GetStateStyle, and the translated state
                            // name comes from the cache, keyed by the state id string.
                            str.Append("<td valign=\"center\"><span class=\"ticketstate\" style=\"" + HttpUtility.HtmlEncode(GetStateStyle(r["ticketstateid"].ToString())) + "\">" + HttpUtility.HtmlEncode(Strings.UCaseFirst(CacheController.GetItemFromCache(CacheItem.TicketState, TranslationAttribute.Name, r["ticketstateid"].ToString()))) + "</span></td>");
                            break;

                        case FilterType.Team:
                            // The team's cached Color value is inserted directly as the CSS color
                            // of the team name.
                            str.Append("<td valign=\"center\" " + (r["blue"].ToString() == "1" ? "style=\"font-weight: bold;\"" : "") + "><div><div class=\"ticketteamname\" style=\"color: " + CacheController.GetItemFromCache(CacheItem.Team, TranslationAttribute.Color, r["teamid"].ToString()) + ";\"><img alt=\"\" src=\"" + General.PathPrefix() + "images/group.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp;" + HttpUtility.HtmlEncode(Strings.UCaseFirst(CacheController.GetItemFromCache(CacheItem.Team, TranslationAttribute.Name, r["teamid"].ToString()))) + "</div></div></td>");
                            break;

                        case FilterType.Type:
                            // Both the icon file and the translated name of the ticket type are
                            // read from the cache by the type id.
                            str.Append("<td valign=\"center\" " + (r["blue"].ToString() == "1" ? "style=\"font-weight: bold;\"" : "") + "><div><div class=\"tickettype\" style=\"padding-bottom:2px;\"><img alt=\"\" align=\"absbottom\" src=\"" + General.PathPrefix() + "helpdesk/icons/" + HttpUtility.UrlEncode(CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Icon, r["tickettypeid"].ToString())) + "\" width=\"16\" height=\"16\"/>&nbsp;<span class=\"firstspan\">" + HttpUtility.HtmlEncode(Strings.UCaseFirst(CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Name, r["tickettypeid"].ToString()))) + "</span></div></div></td>");
                            break;

                        case FilterType.FollowUp:
                            // The text turns red only when the ticket is flagged and "fld" is
                            // negative.
                            str.Append("<td valign=\"center\"><div class=\"followuptd\" style=\"margin-top: 1px; font-weight: bold; color: " + ((bool)r["flagged"] && (int)r["fld"] < 0 ? "#ff0000" : "#000000") + ";\">");
                            if ((bool)r["flagged"])
                            {
                                // The flag image is chosen by "flagcolor", e.g. "red" loads
                                // images/flag_red.png.
                                str.Append("<img align=\"absbottom\" src=\"" + General.PathPrefix() + "images/flag_" + r["flagcolor"].ToString() + ".png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;");
                                // Flags other than blue add a day label: "today" when "fld" is 0,
                                // otherwise the number and "days", e.g. "3 days". A blue flag
                                // shows only its icon.
                                str.Append(r["flagcolor"].ToString() != "blue" ? " " + (r["fld"].ToString() == "0" ? Tr.Do("today") : r["fld"] + " " + Tr.Do("days")) : "");
                            }
                            str.Append("</div></td>");
                            break;

                        case FilterType.CCusers:
                            // CC users follow the same layout as assets: up to two visible
                            // entries, then a dotted marker and a full second list when there are
                            // more than two.
                            ccusersdata = GetTicketCCusers((int)r["ticketid"], false);
                            str.Append("<td valign=\"center\">" + "<table>" + "<tr>");
                            str.Append("<td class=\"ticketassets\" style=\"border: none; position: relative;\"><ul class=\"ticketassetslist\"" + (ccusersdata.Count == 1 ? " style=\"height: 16px;\"" : "") + ">");
                            for (int j = 0; j < ccusersdata.Count; j++)
                            {
                                if (j == 2)
                                {
                                    break;
                                }
                                // The avatar URL is built in two parts: a user parameter chosen
                                // below, then the remaining query and the tag close.
                                str.Append("<li>" + "<img alt=\"\" width=\"16\" height=\"16\" class=\"avatar\" align=\"absbottom\" src=\"" + General.PathPrefix() + "thumbnail.aspx?" + "user=");
                                // With both username and domain set, the username (with '#' and
                                // ':' removed) and the domain identify the avatar. Otherwise the
                                // name does, together with uid and an empty domain.
                                if (ccusersdata[j].Username != "" && ccusersdata[j].Userdomain != "") { str.Append(HttpUtility.UrlEncode(ccusersdata[j].Username.Replace("#", "").Replace(":", "")) + "&domain=" + HttpUtility.UrlEncode(ccusersdata[j].Userdomain) + "&size=16&name=" + HttpUtility.UrlEncode(ccusersdata[j].Name) + "&version=" + GetUserImageVersion(ccusersdata[j].ClientID.ToString(), ccusersdata[j].Userdomain, ccusersdata[j].Username) + "\"/>"); }
                                else { str.Append(HttpUtility.UrlEncode(ccusersdata[j].Name.Replace("#", "").Replace(":", "")) + "&size=16&uid=" + ccusersdata[j].ClientID + "&name=" + HttpUtility.UrlEncode(ccusersdata[j].Name) + "&domain=" + "&version=" + GetUserImageVersion(ccusersdata[j].ClientID.ToString(), "", "") + "\"/>"); }
                                str.Append("&nbsp;" + MakeClientLink(ccusersdata[j].ClientID, false, ""));
                                str.Append("</li>");
                            }
                            // The second list repeats every CC user, including the two already
                            // shown above.
                            if (ccusersdata.Count > 2)
                            {
                                str.Append("</ul>" + "<span style=\"margin-left: 20px;margin-top: -8px;float: left;font-size: 12px;height: 12px;\">.........</span>" + "<ul class=\"ticketassetslist2\">");
                                for (int j = 0; j < ccusersdata.Count; j++)
                                {
                                    str.Append("<li>" + "<img alt=\"\" width=\"16\" height=\"16\" class=\"avatar\" align=\"absbottom\" src=\"" + General.PathPrefix() + "thumbnail.aspx?" + "user=");
                                    if (ccusersdata[j].Username != "" && ccusersdata[j].Userdomain != "") { str.Append(HttpUtility.UrlEncode(ccusersdata[j].Username.Replace("#", "").Replace(":", "")) + "&domain=" + HttpUtility.UrlEncode(ccusersdata[j].Userdomain) + "&size=16&name=" + HttpUtility.UrlEncode(ccusersdata[j].Name) + "&version=" + GetUserImageVersion(ccusersdata[j].ClientID.ToString(), ccusersdata[j].Userdomain, ccusersdata[j].Username) + "\"/>"); }
                                    else { str.Append(HttpUtility.UrlEncode(ccusersdata[j].Name.Replace("#", "").Replace(":", "")) + "&size=16&uid=" + ccusersdata[j].ClientID + "&name=" + HttpUtility.UrlEncode(ccusersdata[j].Name) + "&domain=" + "&version=" + GetUserImageVersion(ccusersdata[j].ClientID.ToString(), "", "") + "\"/>"); }
                                    str.Append("&nbsp;" + MakeClientLink(ccusersdata[j].ClientID, false, ""));
                                    str.Append("</li>");
                                }
                            }
                            str.Append("</ul></td></tr></table></td>");
                            break;

                        case FilterType.LastEditor:
                            str.Append("<td valign=\"center\">");
                            // The link is built from the client id in "userid_hist" and passes no
                            // display name.
                            str.Append(MakeClientLink((int)r["userid_hist"], r["blue"].ToString() == "1" ? true : false, ""));
                            str.Append("</td>");
                            break;

                        case FilterType.Notes:
                            // The counts are keyed by note kind, matching the titles below: 1 for
                            // public and 2 for internal. A missing key counts as zero.
                            Dictionary<int, int> notes = GetTicketNotesCount((int)r["ticketid"], false);
                            str.Append("<td valign=\"center\">");
                            // A balloon is drawn only when at least one count is non-zero;
                            // otherwise the cell holds a non-breaking space.
                            if ((notes.ContainsKey(1) && notes[1] != 0) || (notes.ContainsKey(2) && notes[2] != 0))
                            {
                                // Only public notes: a 30-pixel grey balloon with the public
                                // count.
                                if (!notes.ContainsKey(2) || notes[2] == 0)
                                {
                                    str.Append("<div style=\"background-image: url('" + General.PathPrefix() + "images/balloon_grey.png'); width: 30px; height: 20px; cursor: pointer;\"><table style=\"width: 30px;\"><tr>");
                                    str.Append("<td title=\"Public notes\" class=\"publicamount\" valign=\"center\"><center>" + (notes.ContainsKey(1) ? notes[1].ToString() : "&#47;") + "</center></td>");
                                }
                                else
                                {
                                    // Only internal notes: a 30-pixel yellow balloon with the
                                    // internal count.
                                    if (!notes.ContainsKey(1) || notes[1] == 0)
                                    {
                                        str.Append("<div style=\"background-image: url('" + General.PathPrefix() + "images/balloon_yellow.png'); width: 30px; height: 20px; cursor: pointer;\"><table style=\"width: 30px;\"><tr>");
                                        str.Append("<td title=\"Internal notes\" class=\"internalamount\" valign=\"center\"><center>" + (notes.ContainsKey(2) ? notes[2].ToString() : "&#47;") + "</center></td>");
                                    }
                                    else
                                    {
                                        // Both kinds present: a wider 52-pixel mixed balloon with
                                        // the public count followed by the internal count.
                                        str.Append("<div style=\"background-image: url('" + General.PathPrefix() + "images/balloon_mixed.png'); width: 52px; height: 20px; cursor: pointer;\"><table style=\"width: 52px;\"><tr>");
                                        str.Append("<td title=\"Public notes\" class=\"publicamount\" valign=\"center\" ><center>" + (notes.ContainsKey(1) ? notes[1].ToString() : "&#47;") + "</center></td>");
                                        str.Append("<td title=\"Internal notes\" class=\"internalamount\" valign=\"center\"><center>" + (notes.ContainsKey(2) ? notes[2].ToString() : "&#47;") + "</center></td>");
                                    }
                                }
                                str.Append("</tr></table></div>");
                            }
                            else
                            {
                                str.Append("&nbsp;");
                            }
                            str.Append("</td>");
                            break;
                        // Subject shows the same number and subject link as TicketDetails, without
                        // the description and with extra top padding.
                        case FilterType.Subject:
                            str.Append("<td valign=\"center\" style=\"padding-top:4px;\">");
                            str.Append("<p class=\"ticketTitle\"" + (r["blue"].ToString() == "1" ? "style=\"font-weight: bold;\"" : "") + ">");
                            str.Append("<span class=\"ticknr\">#" + r["ticketid"] + "</span>");
                            str.Append("<a href=\"" + General.PathPrefix() + "helpdesk/Ticket.aspx?tid=" + r["ticketid"] + "\" class=\"subject\" title=\"" + HttpUtility.HtmlEncode(r["subject"]) + "\">" + (r["subject2"].ToString() == "" ? HttpUtility.HtmlEncode(r["subject"]) : r["subject2"]) + "</a>");
                            str.Append("</p></td>");
                            break;

                        default:
                            // An unrecognized column still produces a cell, so the number of cells
                            // stays in line with fieldsShown.
                            str.Append("<td valign=\"center\">&nbsp;</td>");
                            break;
                    }
                }
            }
            // A trailing full-width cell takes up the remaining table width after the shown
            // columns.
            str.Append("<td style=\"width: 100%;\">&nbsp;</td>");
            str.Append("</tr>");
            return str.ToString();
        }
        #endregion
    }
}
