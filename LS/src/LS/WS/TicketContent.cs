/*
 * Gathers the lookup data a ticket settings screen needs and hands each piece back through a ref
 * parameter. The data is: ticket types with their team ids and a short HTML preview of their
 * custom fields, states and priorities in sort order, the names of the PNG icons in the helpdesk
 * icons folder, agents, the setup table cached in application state, teams paired with their
 * ticket types, and template categories. Each ref argument is replaced with a new object rather
 * than filled. The method needs a live HttpContext.Current for both Server.MapPath and
 * Application.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.IO;

namespace LS.WS
{
    public class TicketContent
    {
        public TicketContent()
        {
        }

        public static void Load(ref DataTable DsTypes, ref DataTable DsStates, ref DataTable DsPriorities, ref List<string> icons, ref DataTable DsAgents, ref DataTable DsSetup, ref DataTable DsTeams, ref DataTable DsTemplateCategories)
        {
            // The left join makes a type that is linked to several teams appear once per team, and
            // a type with no team appears with a null teamid; DISTINCT removes only rows that are
            // identical. Because the fields query below runs once per row, a type in three teams
            // is queried three times.
            DsTypes = DB.ExecuteDataset("SELECT DISTINCT htbltickettypes.*, htbltickettypeteams.teamid FROM htbltickettypes LEFT OUTER JOIN htbltickettypeteams ON htbltickettypeteams.tickettypeid = htbltickettypes.tickettypeid ORDER BY htbltickettypes.typename");

            // The new column starts as DBNull, which concatenates as empty text with the +
            // operations below, so the first field needs no special case.
            DsTypes.Columns.Add("fields", typeof(string));

            foreach (DataRow row in DsTypes.Rows)
            {
                // Six rows are fetched although at most four are shown, so the loop can tell
                // whether more fields exist and add the ellipsis.
                var fields = DB.ExecuteDataset(@"SELECT TOP 6 htblcustomfields.name, htbltickettypecustomfield.agentonly FROM htbltickettypes INNER JOIN
                                                htbltickettypecustomfield ON htbltickettypes.tickettypeid = htbltickettypecustomfield.tickettypeid INNER JOIN
                                                htblcustomfields ON htbltickettypecustomfield.fieldid = htblcustomfields.fieldid 
                                                WHERE htbltickettypes.tickettypeid = @p1 ORDER BY htbltickettypecustomfield.orderindex ASC", DB.NewDBParameter("@p1", row["tickettypeid"]));
                // Counts the fields written so far. For six fields, names one to four are joined
                // with commas, and the fifth row appends ",..." and stops. For exactly four
                // fields, no ellipsis is added.
                int c = 0;
                foreach (DataRow f in fields.Rows)
                {
                    if (c == 4)
                    {
                        row["fields"] = row["fields"] + ",...";
                        break;
                    }
                    if (c > 0)
                    {
                        row["fields"] = row["fields"] + ",";
                    }
                    // The agentonly value is parsed from its text form, so it must read "True" or
                    // "False"; a null value makes bool.Parse throw. Agent-only fields are wrapped
                    // in a bold span.
                    row["fields"] = row["fields"] + "<span" + (bool.Parse(f["agentonly"].ToString()) ? " style=\"font-weight: bold;\"" : "") + ">" + f["name"] + "</span>";
                    c++;
                }
            }

            DsStates = DB.ExecuteDataset("SELECT * FROM htblticketstates ORDER BY sortorder ASC");

            DsPriorities = DB.ExecuteDataset("SELECT * FROM htblpriorities ORDER BY sortorder ASC");

            icons = new List<string>(); ;
            // Keeps only the bare file names. The extension check is case-sensitive, so ".PNG"
            // files are left out. GetFiles throws if the folder does not exist.
            DirectoryInfo d = new DirectoryInfo(HttpContext.Current.Server.MapPath("~/helpdesk/icons"));
            foreach (FileInfo fi in d.GetFiles())
            {
                if (fi.Extension == ".png")
                {
                    icons.Add(fi.Name);
                }
            }

            // Inactive agents are included; the caller can tell them apart by the active column.
            DsAgents = DB.ExecuteDataset(@"SELECT htblagents.agentid, htblusers.name, htblusers.username, htblusers.userdomain, htblagents.active FROM htblagents INNER JOIN
                                            htblusers ON htblagents.userid = htblusers.userid  
                                            WHERE htblusers.userid > 0 ORDER BY name ASC");

            // Taken from application state as stored, not queried; it is null if the key was never
            // set.
            DsSetup = (DataTable)HttpContext.Current.Application["hdsetup"];

            // Returns one row per team and type pair; a team with no types gets one row with a
            // null typename.
            DsTeams = DB.ExecuteDataset(@"SELECT htblteams.teamid, htblteams.teamname, htblteams.color, htbltickettypes.typename FROM htblteams LEFT OUTER JOIN
                                          htbltickettypeteams ON htblteams.teamid = htbltickettypeteams.teamid LEFT OUTER JOIN
                                          htbltickettypes ON htbltickettypeteams.tickettypeid = htbltickettypes.tickettypeid ORDER BY htblteams.teamname, htbltickettypes.typename");

            DsTemplateCategories = DB.ExecuteDataset("SELECT * FROM htbltemplatecategories ORDER BY name ASC");
        }

        /// <summary>
        /// Returns the text after the last '/'. A path without '/' comes back whole, and a path
        /// ending in '/' gives an empty string. Backslashes are not treated as separators.
        /// </summary>
        public static string getFileName(string path)
        {
            return path.Split('/').Last();
        }
    }
}
