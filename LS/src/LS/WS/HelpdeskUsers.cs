/*
 * Loads the data behind the helpdesk users and teams administration pages and hands it back
 * through ref parameters. Load gathers teams with their ticket types, cached web roles, a legacy
 * role table and a demo-data flag. It also has a write side effect: it assigns unassigned tickets
 * when the agent query returns exactly one row. Users reads filter, sort and page values from the
 * current HTTP request and builds one WHERE clause twice: once for the total count and once for a
 * page of up to 100 users. It then renders each listed user's teams as an HTML list, fills team,
 * role and licence figures, and joins the names of users awaiting email verification.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using System.Data;
using LS.Controllers;

namespace LS.WS
{
    public class HelpdeskUsers
    {
        public static void Load(ref DataTable DsTeams, ref Dictionary<int, Models.WebRole> DsRoles, ref DataTable oldWebroles, ref bool hasdemotickets)
        {
            // The left joins give one row per team and ticket type pair. A team with no ticket
            // types appears once, with a null typename.
            DsTeams = DB.ExecuteDataset("SELECT htblteams.teamid, htblteams.teamname, htblteams.color, htbltickettypes.typename FROM htblteams LEFT OUTER JOIN\n" +
                                          "htbltickettypeteams ON htblteams.teamid = htbltickettypeteams.teamid LEFT OUTER JOIN\n" +
                                          "htbltickettypes ON htbltickettypeteams.tickettypeid = htbltickettypes.tickettypeid ORDER BY htblteams.teamname, htbltickettypes.typename");

            // The subquery keeps only team links with webroleid 1, so an agent appears once for
            // each such team, and once with null team columns when there are none.
            DataTable agentUser = DB.ExecuteDataset("SELECT htblUsers.userid, htblUsers.email, htblUsers.img, htblUsers.name, htblUsers.password, htblUsers.upn, htblagents.active, AT.teamname, htblagents.agentid,\n" +
                                        "htblUsers.username, htblUsers.userdomain, AT.color FROM htblUsers INNER JOIN htblagents ON htblUsers.userid = htblagents.userid LEFT OUTER JOIN\n" +
                                        "(SELECT     htblteams.color, htblteams.teamname, htblagentteam.agentid\n" +
                                        "FROM htblagentteam INNER JOIN htblteams ON htblagentteam.teamid = htblteams.teamid\n" +
                                        "WHERE (htblagentteam.webroleid = 1)) AS AT ON htblagents.agentid = AT.agentid");

            // The count is of joined rows, so a single agent linked to two teams with web role 1
            // gives two rows and skips the update.
            if (agentUser.Rows.Count == 1)
            {   // if there is only one agent, then assign any unassigned ticket to that agent
                // Only tickets whose agentid is NULL change, so running this again does nothing
                // once they are assigned.
                DB.ExecuteDataset("UPDATE htblticket SET agentid = @p1 WHERE agentid IS NULL", DB.NewDBParameter("@p1", agentUser.Rows[0]["agentid"]));
            }

            DsRoles = Controllers.WebroleController.GetCachedWebRoles().OrderBy(key => key.Value.Name).ToDictionary(key => key.Key, key => key.Value);
            // Any failure while reading tsysWebRoles leaves an empty table instead of stopping the
            // load.
            try
            {
                oldWebroles = DB.ExecuteDataset("SELECT AuthID FROM tsysWebRoles");
            }
            catch
            {
                oldWebroles = new DataTable();
            }
            // True when any user's name contains "(DEMO)"; it looks only at user names, not
            // tickets.
            hasdemotickets = DB.ExecuteDataset("SELECT userid FROM htblusers WHERE name LIKE '%(DEMO)%'").Rows.Count > 0;
        }
        /// <summary>
        /// All filters come from HttpContext.Current.Request. The count query and the page query
        /// must keep identical WHERE clauses so the count matches the paged rows.
        /// </summary>
        public static void Users(ref DataTable DsUser, ref DataTable DsTeams, ref int count, ref Dictionary<int, Models.WebRole> DsRoles, ref Int32 agentlicenses, ref Int32 agentlicensesused, ref Boolean agenttrial, ref DataTable DsAllTeams, ref string awaitingapproval)
        {
            HttpContext context = HttpContext.Current;
            string html, sortOrder, sortField, order;
            int type, role, team;
            string name, email, active, username;
            // The cached License is read for the agent licence figures near the end.
            License license = (License)Controllers.CacheController.GetFromCache(Enums.CacheItem.License);

            // "-1" means no active filter. Any other value adds the condition, and @active is true
            // only for "1", so "0" lists inactive agents.
            var activeval = context.Request["active"] ?? "-1";

            name = context.Request["name"] ?? "";
            email = context.Request["email"] ?? "";
            username = context.Request["username"] ?? "";
            // Zero means no role or team filter; a value that is present but not numeric throws a
            // FormatException from Int32.Parse.
            role = context.Request["role"] != null ? Int32.Parse(context.Request["role"]) : 0;
            team = context.Request["team"] != null ? Int32.Parse(context.Request["team"]) : 0;
            active = activeval;

            // Function 1 lists all users, 2 only agents, and 3 non-agents with a role and a
            // username. Any other value lists non-agents that have no role or have neither a
            // username nor a domain.
            type = Int32.Parse(context.Request["function"] ?? "1");

            // Only "desc", in any case and with surrounding spaces trimmed, gives DESC; anything
            // else, including a missing value, gives ASC.
            order = String.Equals((context.Request["order"] ?? "").Trim(), "desc", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";

            sortField = context.Request["sort"];
            // The sort value only chooses among fixed SQL expressions, and unknown or missing
            // values fall through to the default.
            switch (sortField)
            {
                case "2":
                    sortOrder = "htblUsers.name " + order;
                    break;
                case "3":
                    sortOrder = "htblUsers.email " + order;
                    break;
                case "4":
                    sortOrder = "htblusers.userdomain + htblusers.username " + order;
                    break;
                case "7":
                    sortOrder = "htblagents.active " + order;
                    break;
                case "8":
                    // Agents map to 0 and others to 1, so ASC lists agents first; the name is then
                    // always sorted ascending.
                    sortOrder = "case when htblagents.agentid is null then 1 else 0 end " + order + ", htblUsers.name ";
                    break;
                default:
                    // The groups are agents (0), users with a role and a username (1) and the rest
                    // (2), always in ascending order; the requested direction applies only to the
                    // name.
                    sortOrder = "case when htblagents.agentid is not null then 0 when htblUsers.roleid is not null " +
                        "AND (htblusers.username IS NOT NULL AND htblusers.username <> '') then 1 else 2 end, htblUsers.name " + order;
                    break;
            }

            // The name, email and username filters are wrapped in % so they match substrings. The
            // username filter is tested against domain, a backslash and the username, so "dom\jo"
            // matches domain dom with user john.
            count = int.Parse(DB.ExecuteDataset("SELECT Count(htblUsers.userid) as number FROM htblUsers \n" +
                                    "LEFT JOIN htblagents ON htblUsers.userid = htblagents.userid \n" +
									"LEFT OUTER JOIN htblemailverification ON htblusers.userid = htblemailverification.userid \n" +
									"LEFT OUTER JOIN tsysroles ON htblusers.roleid = tsysroles.roleid \n" +
                                    "WHERE htblusers.userid > 0 \n" +
                                    "AND (COALESCE(htblusers.name,'' )like @name) \n" +
                                    "AND (COALESCE(htblusers.email,'') like @email) \n" +
                                    "AND COALESCE(htblusers.userdomain,'') + '\\' + COALESCE(htblusers.username,'') like @username " +
                                    (role != 0 ? "AND COALESCE(tsysroles.roleid,'') = @role " : "") +
									(team != 0 ? "AND @team in (SELECT htblteams.teamid FROM htblteams \n" +
														"JOIN htblagentteam ON htblagentteam.teamid = htblteams.teamid\n" +
													    "JOIN htblagents a ON a.agentid = htblagentteam.agentid\n" +
                                                    "WHERE a.agentid = htblagents.agentid)" : "") +
                                    (active != "-1" ? "AND htblagents.active = @active " : "") +
                                    (type == 3 ? "AND htblusers.roleid IS NOT NULL AND htblagents.agentid IS NULL AND (htblusers.username IS NOT NULL AND htblusers.username <> '') AND (htblusers.userdomain IS NOT NULL OR htblusers.userdomain <> '')" :
                                    (type == 2 ? "AND htblagents.agentid IS NOT NULL " :
                                    (type == 1 ? "" : "AND (htblusers.roleid IS NULL OR (htblusers.username IS NULL OR htblusers.username = '') AND (htblusers.userdomain IS NULL OR htblusers.userdomain = '')) AND htblagents.agentid IS NULL "))),
                                    DB.NewDBParameter("@name", "%" + name + "%"),
                                    DB.NewDBParameter("@email", "%" + email + "%"),
                                    DB.NewDBParameter("@username", "%" + username + "%"),
                                    DB.NewDBParameter("@role", role),
                                    DB.NewDBParameter("@team", team),
                                    DB.NewDBParameter("@active", activeval == "1")).Rows[0]["number"].ToString());

            // The page query repeats the count's WHERE clause and adds the chosen ORDER BY. The
            // "page" parameter must be present and numeric: page 2 passes 200 and 100 to
            // DB.ExecuteDataset. The aduser column is 0 only when both username and domain are
            // empty.
            DsUser = DB.ExecuteDataset("SELECT htblUsers.userid, htblemailverification.email AS requestedemail, htblagents.agentid, htblUsers.email AS emails, htblUsers.img, htblusers.name, htblagents.active, htblusers.roleid,\n" +
                                    "htblusers.username, htblusers.userdomain, CASE WHEN ((htblusers.username IS NULL OR htblusers.username = '') AND (htblusers.userdomain IS NULL OR htblusers.userdomain = '')) THEN 0 ELSE 1 END AS aduser, htblusers.userdomain + htblusers.username AS fullname \n" +
									"FROM htblUsers \n" +
                                    "LEFT JOIN htblagents ON htblUsers.userid = htblagents.userid \n" +
									"LEFT OUTER JOIN htblemailverification ON htblusers.userid = htblemailverification.userid \n" +
									"LEFT OUTER JOIN tsysroles ON htblusers.roleid = tsysroles.roleid \n" +
                                    "WHERE htblusers.userid > 0 \n" +
                                    "AND (COALESCE(htblusers.name,'' )like @name) \n" +
                                    "AND (COALESCE(htblusers.email,'') like @email) \n" +
                                    "AND COALESCE(htblusers.userdomain,'') + '\\' + COALESCE(htblusers.username,'') like @username " +
                                    (role != 0 ? "AND COALESCE(tsysroles.roleid,'') = @role " : "") +
									(team != 0 ? "AND @team in (SELECT htblteams.teamid FROM htblteams \n" +
														"JOIN htblagentteam ON htblagentteam.teamid = htblteams.teamid\n" +
													    "JOIN htblagents a ON a.agentid = htblagentteam.agentid\n" +
                                                    "WHERE a.agentid = htblagents.agentid)" : "") +
                                    (active != "-1" ? "AND htblagents.active = @active " : "") +
                                    (type == 3 ? "AND htblusers.roleid IS NOT NULL AND htblagents.agentid IS NULL AND (htblusers.username IS NOT NULL AND htblusers.username <> '') AND (htblusers.userdomain IS NOT NULL OR htblusers.userdomain <> '')" :
                                    (type == 2 ? "AND htblagents.agentid IS NOT NULL " :
                                    (type == 1 ? "" : "AND (htblusers.roleid IS NULL OR (htblusers.username IS NULL OR htblusers.username = '') AND (htblusers.userdomain IS NULL OR htblusers.userdomain = '')) AND htblagents.agentid IS NULL "))) +
                                    "ORDER BY " + sortOrder, int.Parse(context.Request["page"]) * 100, 100,
                                    DB.NewDBParameter("@name", "%" + name + "%"),
                                    DB.NewDBParameter("@email", "%" + email + "%"),
                                    DB.NewDBParameter("@username", "%" + username + "%"),
                                    DB.NewDBParameter("@role", role),
                                    DB.NewDBParameter("@team", team),
                                    DB.NewDBParameter("@active", activeval == "1"));
            // The added column holds ready-made HTML for each row, built in the loop below.
            DsUser.Columns.Add("teams");

            foreach (DataRow r in DsUser.Rows)
            {
                // Runs one query per listed user. Grouping by team with MAX(webroleid) shows each
                // team once even when the agent has several role rows in it.
                DataTable teams = DB.ExecuteDataset("SELECT htblagentteam.agentid, htblagentteam.teamid, MAX(htblagentteam.webroleid) AS WRI, htblteams.teamname, htblteams.color\n" +
                                                    "FROM htblagentteam INNER JOIN htblteams ON htblagentteam.teamid = htblteams.teamid\n" +
                                                    "WHERE (htblagentteam.agentid = @p1) GROUP BY htblagentteam.teamid, htblteams.teamname, htblteams.color, htblagentteam.agentid",
                                                    DB.NewDBParameter("@p1", r["agentid"]));
                html = "";
                foreach (DataRow r2 in teams.Rows)
                {
                    // A comma item goes between teams but not before the first.
                    if (html != "")
                    {
                        html += "<li style=\"float: left; color: black;\">,&nbsp;</li>";
                    }

                    // Each team becomes a square in the team colour. A WRI of 2 adds a crown
                    // image; otherwise ".." is written in the same colour as the background.
                    html += "<li style=\"float: left; font-size: 6px; width: 12px; height: 12px; border-radius: 1px; background-color: " + r2["color"] + "; color: " + r2["color"] + "; margin-top: 1px;\">" +
                                    (r2["WRI"].ToString() == "2" ? "<img style=\"float: left; margin-left: -1px;\" src=\"" + General.PathPrefix() + "images/crown.png\" alt=\"\" align=\"absbottom\"/>&nbsp;" : "..") +
                                    "</li>";
                    // The team name is HTML-encoded before it is placed in the markup.
                    html += "<li style=\"float: left; color: black; margin-left: 1px;\">" + HttpUtility.HtmlEncode(r2["teamname"]) + "</li>";
                }

                if (teams.Rows.Count == 0)
                {
                    // With no team rows the whole list content becomes "None".
                    html = "<span>None</span>";
                }

                html += "<br/>";
                r["teams"] = "<ul style=\"list-style: none; padding: 0px; margin: 0px;\">" + html + "</ul>";
            }

            // Every team, sorted by name, with no filter applied.
            DsAllTeams = DB.ExecuteDataset("SELECT * FROM htblteams ORDER BY teamname");

            // The right outer join keeps every team. Teams without a webroleid 2 agent get a null
            // userid, and a team with several such agents appears once per agent.
            DsTeams = DB.ExecuteDataset("SELECT htblteams.teamid, htblteams.teamname, htblteams.color, htblteams.img, htblagents.userid\n" +
                                        "FROM (SELECT teamid, agentid\n" +
                                                "FROM          htblagentteam\n" +
                                                "WHERE      (webroleid = 2)) AS teamlink INNER JOIN\n" +
                                        "htblagents ON teamlink.agentid = htblagents.agentid RIGHT OUTER JOIN\n" +
                                        "htblteams ON teamlink.teamid = htblteams.teamid");

            // The same name-ordered copy of the cached web roles that Load fills.
            DsRoles = Controllers.WebroleController.GetCachedWebRoles().OrderBy(key => key.Value.Name).ToDictionary(key => key.Key, key => key.Value);

            agentlicenses = license.LicensedAgents;
            // Counts active agents whose userid is above 0; if the result text does not parse,
            // TryParse leaves agentlicensesused at 0.
            Int32.TryParse(DB.ExecuteScalar("SELECT COUNT(agentid) FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid WHERE htblusers.userid > 0 AND (active = 1)").ToString(), out agentlicensesused);
            agenttrial = license.AgentTrial;

            DataTable requester = DB.ExecuteDataset("SELECT htblemailverification.userid, htblusers.name AS uname FROM htblemailverification INNER JOIN htblusers ON htblemailverification.userid = htblusers.userid\n" +
                                                    "ORDER BY htblusers.name");
            // Stays empty when no email verification is pending; otherwise it holds the encoded
            // names joined by ", ", in name order.
            awaitingapproval = "";
            foreach (DataRow r in requester.Rows)
            {
                if (awaitingapproval != "")
                {
                    awaitingapproval += ", ";
                }
                awaitingapproval += HttpUtility.HtmlEncode(r["uname"]);
            }
        }
    }
}
