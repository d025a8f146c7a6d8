/*
 * Builds Team objects from the htblteams table plus their translations, member rows and ticket
 * types, and maintains the team dictionary that CacheController holds under CacheItem.Team.
 * CreateTeam is where every team is assembled: it runs LoadTeamTranslation, LoadTeamMembers and
 * GetTeamTicketTypes for a single row, and GetTeam, GetTeams and UpdateTeam all feed rows into it.
 * The cached readers return the live dictionary or live Team objects, while GetClonedCachedTeams
 * copies each team under the Teams_lock object. UpdateTeam refreshes a cached team in place or
 * inserts a new one, and UpdateAllTeams and DeleteTeam work on that same live dictionary.
 */
using System;
using System.Collections.Generic;
using LS.Controllers;
using LS.Models;
using LS.Enums;
using System.Data;
using System.Text;
using System.Linq;
using System.Xml.Linq;

namespace LS.Controllers
{
    public class TeamController
    {
        #region DB Loading

        /// <summary>
        /// Returns every team row sorted by teamname; GetTeams turns each row into a Team.
        /// </summary>
        internal static DataTable LoadAllTeams()
        {
            return DB.ExecuteDataset(@"SELECT htblteams.teamid, htblteams.color, htblteams.img, htblteams.teamname
                                FROM htblteams 
                                ORDER BY teamname", true);
        }

        /// <summary>
        /// Returns the first matching row, or null when the id has no row, which is how GetTeam
        /// ends up returning null.
        /// </summary>
        internal static DataRow LoadTeam(int teamID)
        {
            DataTable dt = DB.ExecuteDataset(@"SELECT htblteams.teamid, htblteams.color, htblteams.img, htblteams.teamname
                                FROM htblteams 
                                WHERE teamid = @teamid", true,
                DB.NewDBParameter("@teamid", teamID));

            if (dt.Rows.Count > 0)
                return dt.Rows[0];
            return null;
        }

        /// <summary>
        /// One row per language with that team's translated name; CreateTeam and UpdateTeam skip
        /// the empty ones.
        /// </summary>
        internal static DataTable LoadTeamTranslation(int id)
        {
            return DB.ExecuteDataset(@"SELECT [language] , teamname
                                FROM htblteamsLang
                                WHERE  teamid = @id
                                ORDER BY [language]", true, DB.NewDBParameter("@id", id));
        }

        /// <summary>
        /// Joins htblagentteam so each row carries agentid and webroleid; an agent linked more than
        /// once yields several rows for the same team.
        /// </summary>
        internal static DataTable LoadTeamMembers(int id)
        {
            return DB.ExecuteDataset(@"SELECT * FROM htblteams
                                      JOIN htblagentteam ON htblagentteam.teamid = htblteams.teamid
                                      WHERE htblteams.teamid = @id", true, DB.NewDBParameter("@id", id));
        }

        #endregion

        #region Data Interpretation 

        /// <summary>
        /// Builds a full Team from one htblteams row by issuing three more queries: translations,
        /// members and ticket types. Agents come from AgentController.GetCachedAgent, not from the
        /// member rows themselves.
        /// </summary>
        internal static Team CreateTeam(DataRow data)
        {
            // Create translation dictionary.
            DataTable translationData = LoadTeamTranslation((int)data["teamid"]);
            Dictionary<Language, string> translationDictionary = new Dictionary<Language, string>();
            foreach (DataRow translation in translationData.Rows)
            {
                // Null or blank names are skipped, so that language gets no entry; a second row
                // for the same language would make Add throw.
                if (translation["teamname"] != DBNull.Value &&
                    !String.IsNullOrWhiteSpace((string)translation["teamname"]))
                {
                    translationDictionary.Add((Language)translation["language"], (string)translation["teamname"]);
                }
            }
            // Create team members dictionary.
            DataTable teamMembers = LoadTeamMembers((int)data["teamid"]);
            Dictionary<int, Agent> members = new Dictionary<int, Agent>();
            Dictionary<int, Agent> teamleads = new Dictionary<int, Agent>();
            if (teamMembers != null)
            {
                foreach (DataRow teamMember in teamMembers.Rows)
                {
                    // An agent can appear on more than one row, so members is deduplicated by
                    // agentid. The teamleads entries below are assigned by key, so a repeated
                    // lead row is harmless.
                    if (!members.ContainsKey((int)teamMember["agentid"]))
                    {
                        members.Add((int)teamMember["agentid"], AgentController.GetCachedAgent((int)teamMember["agentid"]));
                    }
                    // Rows with webroleid 2 also go into teamleads, and because the row was added
                    // to members first, every team lead is also a member.
                    if ((int)teamMember["webroleid"] == 2)
                    {
                        teamleads[(int)teamMember["agentid"]] = AgentController.GetCachedAgent((int)teamMember["agentid"]);
                    }
                }
            }

            // Ticket types are keyed by tickettypeid; GetTeamTicketTypes reuses cached TicketType
            // instances where they exist.
            Dictionary<int, TicketType> tickettypes = GetTeamTicketTypes(Utils.FixDbNull<int>(data["teamid"]));

            Team team = new Team(Utils.FixDbNull<int>(data["teamid"]), Utils.FixDbNull<string>(data["teamname"])
                , Utils.FixDbNull<string>(data["img"]), translationDictionary
                , Utils.FixDbNull<string>(data["color"]), tickettypes, members, teamleads);
            return team;
        }

        /// <summary>
        /// Checks the cache first unless cachedResults is false, and on a miss builds the team from
        /// the database. The built team is not put into the cache, and a missing row gives null.
        /// </summary>
        internal static Team GetTeam(int teamID, bool cachedResults = true)
        {
            Team team = null;
            if (cachedResults)
            {
                team = GetCachedTeam(teamID);
            }

            if (team == null)
            {
                DataRow teamdata = LoadTeam(teamID);
                if (teamdata != null)
                    team = CreateTeam(teamdata);
            }
            return team;
        }

        /// <summary>
        /// Builds every team straight from the database, ignoring the cache; if a teamid repeats,
        /// the first Team built is kept.
        /// </summary>
        internal static Dictionary<int, Team> GetTeams()
        {
            DataTable teams = LoadAllTeams();
            Dictionary<int, Team> lookupteams = new Dictionary<int, Team>();
            foreach (DataRow teamdata in teams.Rows)
            {
                DataTable teamMembers = LoadTeamMembers((int)teamdata["teamid"]);
                Team team = CreateTeam(teamdata);

                if (!lookupteams.ContainsKey(team.TeamID))
                {
                    lookupteams.Add(team.TeamID, team);
                }
            }
            return lookupteams;
        }

        /// <summary>
        /// Returns the ticket types linked to the team through htbltickettypeteams, with a
        /// replacementid equal to the type's own id returned as NULL. An already cached TicketType
        /// is reused as is, so the row data only matters for types not yet cached; a tickettypeid
        /// appearing on two rows makes Add throw.
        /// </summary>
        private static Dictionary<int, TicketType> GetTeamTicketTypes(int teamid)
        {
            DataTable dtTicketTypes = DB.ExecuteDataset(@"SELECT htbltickettypes.tickettypeid, htbltickettypes.typename, htbltickettypes.icon, htbltickettypes.agentid, CASE WHEN htbltickettypes.replacementid = htbltickettypes.tickettypeid THEN NULL ELSE htbltickettypes.replacementid END AS replacementid, htbltickettypes.timeworked,
                                CASE WHEN htbltickettypeteams.teamid IS NULL THEN 'false' ELSE htbltickettypes.enabled END AS enabled, htbltickettypes.ignoredefaultstate, 
                                htbltickettypes.initialdescription, htbltickettypes.extraticketoptions, htbltickettypes.initialpriority, htbltickettypes.addccusers 
								FROM htbltickettypes 
								LEFT JOIN htbltickettypeteams ON htbltickettypeteams.tickettypeid = htbltickettypes.tickettypeid 
                                WHERE teamid = @id", true, DB.NewDBParameter("@id", teamid));

            Dictionary<int, TicketType> tickettypes = new Dictionary<int, TicketType>();
            foreach (DataRow row in dtTicketTypes.Rows)
            {
                TicketType type = TicketTypeController.GetCachedTicketType((int)row["tickettypeid"]);
                if (type == null)
                {
                    type = TicketTypeController.CreateTicketType(row);
                }

                tickettypes.Add(type.TicketTypeID, type);
            }

            return tickettypes;
        }

        #endregion

        #region Cached retrieval

        /// <summary>
        /// Clones each cached Team while holding the Teams_lock object, so callers can read or
        /// change the copies without touching the cache. Returns an empty dictionary when nothing
        /// is cached.
        /// </summary>
        public static Dictionary<int, Team> GetClonedCachedTeams()
        {
            Dictionary<int, Team> teams = (Dictionary<int, Team>)CacheController.GetFromCache(CacheItem.Team);
            Dictionary<int, Team> teamsClone = new Dictionary<int, Team>();
            if (teams != null)
            {
                lock (CacheController.GetFromCache(CacheItem.Teams_lock))
                {
                    foreach (Team team in teams.Values)
                    {
                        teamsClone.Add(team.TeamID, team.Clone());
                    }
                }
            }
            return teamsClone;
        }
        /// <summary>
        /// Returns the live cached dictionary, or a new empty one when nothing is cached; changes
        /// made to that empty one reach no cache.
        /// </summary>
        public static Dictionary<int, Team> GetCachedTeams()
        {
            // do not perform locking on the actual dictionary object in here to instead use lock(Teams_lock) at
            // utilization locations... this ensures we can update the dictionary in responses 
            return (Dictionary<int, Team>)CacheController.GetFromCache(CacheItem.Team) ?? new Dictionary<int, Team>();
        }

        /// <summary>
        /// Returns the live cached Team instance, not a clone, or null when the id is not cached or
        /// nothing is cached.
        /// </summary>
        public static Team GetCachedTeam(int teamID)
        {
            // do not perform locking on the actual dictionary object in here to instead use lock(Teams_lock) at
            // utilization locations... this ensures we can update the dictionary in responses 
            Dictionary<int, Team> teams = GetCachedTeams();
            if (teams.ContainsKey(teamID))
                return teams[teamID];
            return null;
        }

        #endregion

        #region Lookup table update methods

        /// <summary>
        /// Reloads one team row and syncs the cache. For a cached id it overwrites the fields of
        /// the existing Team object in place, so every holder of that instance sees the new values;
        /// otherwise it builds a team with CreateTeam and adds it. When the row no longer exists it
        /// returns null and leaves the cache as it was.
        /// </summary>
        public static Team UpdateTeam(int id)
        {
            Team currentProduct = null;
            Dictionary<int, Team> lookupTeams = GetCachedTeams();

            // Get the new data
            DataTable dtTm = DB.ExecuteDataset(@"SELECT htblteams.teamid, htblteams.color, htblteams.img, htblteams.teamname FROM htblteams 
                                                WHERE teamid = @p1", true, DB.NewDBParameter("@p1", id));
            if (dtTm.Rows.Count > 0)
            {
                // Update in lookup table
                if (lookupTeams.ContainsKey(id))
                {
                    // Same member and team lead rules as CreateTeam, including the keyed
                    // teamleads assignment.
                    DataTable members = LoadTeamMembers(id);
                    Dictionary<int, Agent> lookupMembers = new Dictionary<int, Agent>();
                    Dictionary<int, Agent> lookupTeamleads = new Dictionary<int, Agent>();
                    if (members != null)
                    {
                        foreach (DataRow members_row in members.Rows)
                        {
                            if (!lookupMembers.ContainsKey((int)members_row["agentid"]))
                            {
                                lookupMembers.Add((int)members_row["agentid"], AgentController.GetCachedAgent((int)members_row["agentid"]));
                            }
                            if ((int)members_row["webroleid"] == 2)
                            {
                                lookupTeamleads[(int)members_row["agentid"]] = AgentController.GetCachedAgent((int)members_row["agentid"]);
                            }
                        }
                    }

                    DataTable translations = LoadTeamTranslation(id);
                    Dictionary<Language, string> translationDictionary = new Dictionary<Language, string>();
                    foreach (DataRow translation in translations.Rows)
                    {
                        if (translation["teamname"] != DBNull.Value &&
                            !String.IsNullOrWhiteSpace((string)translation["teamname"]))
                        {
                            translationDictionary.Add((Language)translation["language"], (string)translation["teamname"]);
                        }
                    }

                    currentProduct = lookupTeams[id];
                    currentProduct.Name = Utils.FixDbNull<string>(dtTm.Rows[0]["teamname"]);
                    currentProduct.Color = Utils.FixDbNull<string>(dtTm.Rows[0]["color"]);
                    currentProduct.Image = Utils.FixDbNull<string>(dtTm.Rows[0]["img"]);
                    currentProduct.Members = lookupMembers;
                    currentProduct.Teamleads = lookupTeamleads;
                    currentProduct.TicketTypes = GetTeamTicketTypes(id);
                    currentProduct.NameTranslations = translationDictionary;
                }
                else
                {
                    currentProduct = CreateTeam(dtTm.Rows[0]);
                    // If nothing was cached, GetCachedTeams returned a new dictionary, so this
                    // insert reaches no cache.
                    lookupTeams[id] = currentProduct;
                }
            }

            return currentProduct;
        }

        public static void UpdateAllTeams()
        {
            // Iterates the keys of a cloned copy rather than the live dictionary, so UpdateTeam's
            // writes to the cache do not alter the collection being enumerated. Only teams already
            // cached are refreshed.
            IEnumerable<int> teamIDs = GetClonedCachedTeams().Keys;

            foreach (int teamID in teamIDs)
            {
                UpdateTeam(teamID);
            }
        }

        /// <summary>
        /// Removes the id from the live cache only; the database is not touched. Returns the live
        /// dictionary, or a new empty one when nothing is cached.
        /// </summary>
        public static Dictionary<int, Team> DeleteTeam(int id)
        {
            Dictionary<int, Team> lookupTeams = GetCachedTeams();
            if(lookupTeams.ContainsKey(id))
            {
                lookupTeams.Remove(id);
            }
            return lookupTeams;
        }

        #endregion
        /// <summary>
        /// Concatenates the ToString of each cloned cached team, one per line.
        /// </summary>
        public static void PrintCachedTeams()
        {
            var sb = new StringBuilder();
            foreach (var item in GetClonedCachedTeams().Values)
            {
                sb.Append(item + "\n");
            }
        }
    }
}
