/*
 * Reads agents (rows of htblagents joined to their users) from the database, turns them into Agent
 * objects keyed by agent ID, and keeps the cached agent dictionary in step with later changes.
 * LoadAllAgents feeds GetAgents, which builds each Agent through CreateAgent. Agent objects take
 * their Client from the client cache by user ID. UpdateAgent, DeleteAgent, AlterAgentTeams,
 * DisableAgent and EnableAgent change the database, the cached objects, or both. The license
 * helpers compare the licensed agent count from the cached License with the number of active
 * agents.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using LS.Models;

namespace LS.Controllers
{
    /// <summary>
    /// Every member is static, so callers use the class without creating an instance.
    /// </summary>
    public class AgentController
    {
        /// <summary>
        /// Loads all agents from the database.
        /// </summary>
        /// <returns>DataTable with the data.</returns>
        internal static DataTable LoadAllAgents()
        {
            // Where a user field is empty or NULL, the value comes from the AD user row with the
            // same domain and username. The LEFT JOIN keeps agents that have no AD match. A NULL
            // active flag becomes a 0 bit. At most 10000 rows are read, ordered by the resolved
            // display name.
            return DB.ExecuteDataset(@"SELECT TOP 10000 htblagents.agentid, htblagents.userid, CASE WHEN htblagents.active IS NULL THEN CAST(0 AS BIT) ELSE htblagents.active END AS active, htblusers.upn, htblusers.username, htblusers.userdomain, 
                                                                    CASE WHEN htblusers.email = '' OR htblusers.email IS NULL THEN tblADusers.Email ELSE htblusers.email END AS email, htblusers.img, 
                                                                    CASE WHEN htblusers.name = '' OR htblusers.name IS NULL THEN tblADusers.Displayname ELSE htblusers.name END AS name,
                                                                    CASE WHEN htblusers.company = '' OR htblusers.company IS NULL THEN tblADusers.Company ELSE htblusers.company END AS company, 
                                                                    CASE WHEN htblusers.department = '' OR htblusers.department IS NULL THEN tblADusers.Department ELSE htblusers.department END AS department,
                                                                    htblusers.address, htblusers.telephone, htblusers.mobile, htblusers.info, 
                                                                    CASE WHEN htblusers.upn = '' OR htblusers.upn IS NULL THEN tblADusers.UPN ELSE htblusers.upn END AS upn
                                                                    FROM htblagents JOIN htblusers ON htblagents.userid = htblusers.userid 
                                                                    LEFT JOIN tblADusers ON tblADusers.Userdomain = htblusers.userdomain AND tblADusers.Username = htblusers.username
                                                                    ORDER BY CASE WHEN htblusers.name = '' OR htblusers.name IS NULL THEN tblADusers.Displayname ELSE htblusers.name END", true);
        }

        /// <summary>
        /// Gets all teams of an agent.
        /// </summary>
        /// <param name="agentID">The ID of the agent.</param>
        /// <returns>Table with all the teams of the agent.</returns>
        internal static DataTable LoadAgentTeams(int agentID)
        {
            // Gives one row per htblagentteam link, with the team's name and color.
            string query = @"SELECT htblteams.teamid, htblteams.teamname, htblteams.color 
                                               FROM htblagentteam 
                                               JOIN htblteams on htblteams.teamid = htblagentteam.teamid 
                                               WHERE agentid=@agentID";

            return DB.ExecuteDataset(query, true,
                DB.NewDBParameter("@agentID", agentID));
        }

        /// <summary>
        /// Load the agents that are disabled by the system because of the license.
        /// </summary>
        internal static DataTable LoadSystemDisabledAgents()
        {
            // Rows are flagged by DisableAgent when it is called with bySystem true. EnableAgent
            // clears the flag.
            return DB.ExecuteDataset("SELECT * FROM htblagents WHERE disabledbysystem = 1 ORDER BY agentid ASC");
        }

        #region License functionality

        /// <summary>
        /// Gets the number of used agents.
        /// </summary>
        /// <returns>The number of used agents.</returns>
        public static int GetNumberOfUsedAgents()
        {
            // Only active agents with a user ID above zero are counted. COUNT returns a SQL int,
            // so the unboxing cast to int matches.
            return (int)DB.ExecuteScalar("SELECT COUNT(agentid) FROM htblagents WHERE active = 1 AND userid > 0");
        }

        /// <summary>
        /// Gets the number of available agents.
        /// </summary>
        /// <returns>The number of available agents.</returns>
        public static int GetNumberOfAvailableAgents()
        {
            // The License cache item must be present. The result goes negative when more agents
            // are active than licensed, for example 5 licensed and 7 used gives -2.
            return ((License)CacheController.GetFromCache(Enums.CacheItem.License)).LicensedAgents - AgentController.GetNumberOfUsedAgents();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Creates an agent from a database row.
        /// </summary>
        /// <param name="data">Database row containing the agent.</param>
        /// <returns>The agent.</returns>
        internal static Agent CreateAgent(DataRow data)
        {
            // The Client comes from the client cache, so clients must already be cached before
            // agents are built, or the agent gets whatever the client lookup returns.
            Client client = ClientController.GetCachedClient(Utils.FixDbNull<int>(data["userid"]));

            // Only agentid, active and userid are read from the row. The other columns of the
            // query are not used here.
            return new Agent(Utils.FixDbNull<int>(data["agentid"]),
                Utils.FixDbNull<bool>(data["active"]),
                client);
        }

        #endregion

        #region Agent retrieval

        /// <summary>
        /// Gets all agents.
        /// </summary>
        /// <returns>A dictionary containing all agents.</returns>
        internal static Dictionary<int, Agent> GetAgents()
        {
            // Rows are in display-name order, but the dictionary is keyed by agent ID.
            DataTable table = AgentController.LoadAllAgents();
            Dictionary<int, Agent> agents = new Dictionary<int, Agent>();

            foreach (DataRow row in table.Rows)
            {
                Agent agent = AgentController.CreateAgent(row);

                // The LEFT JOIN can return several rows for one agent when more than one AD row
                // matches its domain and username. The first row wins and later rows are skipped.
                if(!agents.ContainsKey(agent.AgentID))
                {
                    agents.Add(agent.AgentID, agent);
                }
            }

            return agents;
        }

        /// <summary>
        /// Returns the cloned agents from the cache.
        /// </summary>
        public static Dictionary<int, Agent> GetClonedCachedAgents()
        {
            // The as cast gives null when the cache item is missing or of another type. In that
            // case an empty dictionary is returned.
            Dictionary<int, Agent> agents = CacheController.GetFromCache(Enums.CacheItem.Agent) as Dictionary<int, Agent>;
            Dictionary<int, Agent> clonedAgents = new Dictionary<int, Agent>();

            if(agents != null)
            {
                foreach(Agent agent in agents.Values)
                {
                    // Each value is the result of Clone, stored in a new dictionary, so adding to
                    // or removing from it leaves the cached dictionary as it was.
                    clonedAgents.Add(agent.AgentID, agent.Clone());
                }
            }

            return clonedAgents;
        }

        /// <summary>
        /// Returns the cached agents or an empty dictionary when none are found.
        /// </summary>
        public static Dictionary<int, Agent> GetCachedAgents()
        {
            // Returns the cached dictionary itself, so UpdateAgent and DeleteAgent change the
            // cache directly. When nothing is cached, the new empty dictionary is not stored, so
            // additions to it are not kept.
            return (CacheController.GetFromCache(Enums.CacheItem.Agent) as Dictionary<int, Agent>) ?? new Dictionary<int, Agent>();
        }

        /// <summary>
        /// Gets the agent with the specified ID from the cache.
        /// </summary>
        /// <param name="agentID">The ID of the agent.</param>
        /// <returns>A agent.</returns>
        public static Agent GetCachedAgent(int agentID)
        {
            Dictionary<int, Agent> agents = GetCachedAgents();

            // An ID that is not cached gives null rather than an exception.
            if (agents.ContainsKey(agentID))
            {
                return agents[agentID];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Update a agent in the cache.
        /// </summary>
        /// <param name="id">The ID of the agent.</param>
        /// <returns>A agent.</returns>
        public static Agent UpdateAgent(int id)
        {
            // Stays null when the database has no row for the ID.
            Agent agent = null;
            Dictionary<int, Agent> agents = GetCachedAgents();

            // Same projection as LoadAllAgents, limited to one agent ID.
            DataTable data = DB.ExecuteDataset(@"SELECT TOP 10000 htblagents.agentid, htblagents.userid, CASE WHEN htblagents.active IS NULL THEN CAST(0 AS BIT) ELSE htblagents.active END AS active, htblusers.upn, htblusers.username, htblusers.userdomain, 
                                                CASE WHEN htblusers.email = '' OR htblusers.email IS NULL THEN tblADusers.Email ELSE htblusers.email END AS email, htblusers.img, 
                                                CASE WHEN htblusers.name = '' OR htblusers.name IS NULL THEN tblADusers.Displayname ELSE htblusers.name END AS name,
                                                CASE WHEN htblusers.company = '' OR htblusers.company IS NULL THEN tblADusers.Company ELSE htblusers.company END AS company, 
                                                CASE WHEN htblusers.department = '' OR htblusers.department IS NULL THEN tblADusers.Department ELSE htblusers.department END AS department,
                                                htblusers.address, htblusers.telephone, htblusers.mobile, htblusers.info,
                                                CASE WHEN htblusers.upn = '' OR htblusers.upn IS NULL THEN tblADusers.UPN ELSE htblusers.upn END AS upn
                                                FROM htblagents JOIN htblusers ON htblagents.userid = htblusers.userid 
                                                LEFT JOIN tblADusers ON tblADusers.Userdomain = htblusers.userdomain AND tblADusers.Username = htblusers.username 
                                                WHERE htblagents.agentid = @p1", true,
                                                    DB.NewDBParameter("@p1", id));
            // When the row is missing, any cached entry for the ID is left in place.
            if (data.Rows.Count > 0)
            {
                //Does the agent already exist in the cache?
                if (agents.ContainsKey(id))
                {
                    //Use the current agent object
                    agent = agents[id];
                    // The existing object is changed in place, so references already held
                    // elsewhere, such as in team Members and Teamleads dictionaries, see the new
                    // values.
                    agent.Active = Utils.FixDbNull<bool>(data.Rows[0]["active"]);
                    agent.Client = ClientController.GetCachedClient(Utils.FixDbNull<int>(data.Rows[0]["userid"]));
                }
                else
                {
                    //Create a new agent object
                    agent = AgentController.CreateAgent(data.Rows[0]);
                    // New agents are added to the live cached dictionary, but only if that
                    // dictionary came from the cache.
                    agents[id] = agent;
                }
            }

            // Called whether or not an agent was found.
            UpdateController.Update(Enums.UpdateItem.AgentOptions);
            return agent;
        }

        /// <summary>
        /// Delete a agent from the cache.
        /// </summary>
        /// <param name="id">The ID of the agent.</param>
        public static Dictionary<int, Agent> DeleteAgent(int id)
        {
            Dictionary<int, Agent> agents = GetCachedAgents();

            if (agents.ContainsKey(id))
            {
                // Only the cached dictionary changes. The database row and any team dictionaries
                // holding this agent are left untouched.
                agents.Remove(id);
            }

            UpdateController.Update(Enums.UpdateItem.AgentOptions);
            return agents;
        }
        #endregion

        #region Changes

        /// <summary>
        /// Alters an agent's teams in the database.
        /// </summary>
        /// <param name="agentID">The ID of the agent.</param>
        /// <param name="teams">The list of teams the agent is added to.</param>
        /// <param name="leadership">The list of teams the agent is a team leaad of.</param>
        public static void AlterAgentTeams(int agentID, List<int> teams, List<int> leadership)
        {
            //Empty the agent's teams
            DB.ExecuteNonQuery("DELETE FROM htblagentteam WHERE agentid=@p1",
                DB.NewDBParameter("@p1", agentID));

            // The value stored in the team dictionaries below is what GetCachedAgent returns,
            // which is null when the agent is not cached.
            Agent agent = GetCachedAgent(agentID);
            // The loop walks the cloned teams only to get team IDs. The edits go to the cached
            // Team objects fetched by GetCachedTeam. Because those are different collections, the
            // iteration is not disturbed by the changes.
            Dictionary<int, Team> teamsCached = TeamController.GetClonedCachedTeams();
            
            foreach(Team team in teamsCached.Values)
            {
                Team updateTeam = TeamController.GetCachedTeam(team.TeamID);
                
                // For example, with teams {1,2} and leadership {2}: team 1 gains the agent in
                // Members; team 2 gains it in Members and Teamleads; every other team loses it
                // from both.
                if(teams.Contains(team.TeamID))
                {
                    if(updateTeam.Members.ContainsKey(agentID) == false)
                    {
                        updateTeam.Members.Add(agentID, agent);
                    }
                }
                else
                {
                    if (updateTeam.Members.ContainsKey(agentID) == true)
                    {
                        updateTeam.Members.Remove(agentID);
                    }
                }

                // Lead status is set apart from membership, so a team listed only in leadership
                // gets the agent in Teamleads but not in Members.
                if(leadership.Contains(team.TeamID))
                {
                    if (updateTeam.Teamleads.ContainsKey(agentID) == false)
                    {
                        updateTeam.Teamleads.Add(agentID, agent);
                    }
                }
                else
                {
                    if (updateTeam.Teamleads.ContainsKey(agentID) == true)
                    {
                        updateTeam.Teamleads.Remove(agentID);
                    }
                }
            }

            //Add teams thats memberds
            foreach (int teamid in teams)
            {
                //Only add the team as a member if it isn't also a team lead
                if (leadership.Contains(teamid) == false)
                {
                    // Web role 1 marks a plain member. Teams also in leadership are skipped here,
                    // so each team gets only one row.
                    DB.ExecuteNonQuery("INSERT INTO htblagentteam (agentid,teamid,webroleid) VALUES (@p1,@p2,@p3)",
                        DB.NewDBParameter("@p1", agentID),
                        DB.NewDBParameter("@p2", teamid),
                        DB.NewDBParameter("@p3", 1));
                }
            }

            //Add teams thats leading
            foreach (int teamleadid in leadership)
            {
                // Web role 2 marks a lead. With teams {1,2} and leadership {2,3}, the rows written
                // are (1,1), (2,2) and (3,2). The earlier DELETE ensures these rows replace all
                // the old ones.
                DB.ExecuteNonQuery("INSERT INTO htblagentteam (agentid,teamid,webroleid) VALUES (@p1,@p2,@p3)",
                    DB.NewDBParameter("@p1", agentID),
                    DB.NewDBParameter("@p2", teamleadid),
                    DB.NewDBParameter("@p3", 2));
            }
        }

        /// <summary>
        /// With bySystem true, the agent shows up in LoadSystemDisabledAgents. The cached copy is
        /// only updated when the agent is cached.
        /// </summary>
        public static void DisableAgent(int agentid, bool bySystem = false)
        {
            DB.ExecuteNonQuery("UPDATE htblagents SET active=0, disabledbysystem=@bySystem WHERE agentid=@agentid", DB.NewDBParameter("@agentid", agentid), DB.NewDBParameter("@bySystem", bySystem));

            Agent agent = GetCachedAgent(agentid);

            if(agent != null)
            {
                agent.Active = false;
            }
        }

        /// <summary>
        /// Clears disabledbysystem as well as enabling, so the agent drops out of
        /// LoadSystemDisabledAgents.
        /// </summary>
        public static void EnableAgent(int agentid)
        {
            DB.ExecuteNonQuery("UPDATE htblagents SET active=1, disabledbysystem=0 WHERE agentid=@agentid", DB.NewDBParameter("@agentid", agentid));

            Agent agent = GetCachedAgent(agentid);

            if (agent != null)
            {
                agent.Active = true;
            }
        }
        #endregion

        public static void PrintCachedAgents()
        {
            StringBuilder builder = new StringBuilder();

            // Works on clones, so ToString on each agent cannot touch the cached objects.
            foreach (Agent agent in GetClonedCachedAgents().Values)
            {
                builder.Append(agent + "\n");
            }
            
        }
    }
}
