/*
 * Represents an agent by id, active flag and Client. It works out team memberships on demand from
 * TeamController's cached teams rather than storing them.
 */
using LS.Controllers;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LS.Models
{
    public class Agent
    {
        public Agent(int agentid, bool active, Client client)
        {
            this.AgentID = agentid;
            this.Active = active;
            this.Client = client;

        }

        public int AgentID { get; set; }

        public bool Active { get; set; }

        public Client Client { get; set; }

        /// <summary>
        /// Teams builds a new dictionary on every read. It walks each team returned by
        /// TeamController.GetClonedCachedTeams, keeps those whose Members contain this AgentID, and
        /// keys them by TeamID. An agent in no team gets an empty dictionary.
        /// </summary>
        public Dictionary<int, Team> Teams
        {
            get
            {
                var teams = new Dictionary<int, Team>();
                foreach (var team in TeamController.GetClonedCachedTeams().Values)
                {
                    if (team.Members.ContainsKey(AgentID))
                    {
                        teams.Add(team.TeamID, team);
                    }
                }

                return teams;
            }
        }

        /// <summary>
        /// Clone copies the id and the flag but passes along the same Client object, so both agents
        /// share it.
        /// </summary>
        public Agent Clone()
        {
            return new Agent(this.AgentID, this.Active, this.Client);
        }

        public override string ToString()
        {
            var sb = new StringBuilder("*** Agent ***   \n");

            sb.Append("AgentID : " + this.AgentID + "\n");
            sb.Append("Active : " + this.Active + "\n");
            sb.Append("Client : \n" + this.Client);

            sb.Append("******   \n");
            return sb.ToString();
        }
    }
}
