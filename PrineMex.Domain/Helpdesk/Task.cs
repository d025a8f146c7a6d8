using System;
using System.Collections.Generic;

namespace PrineMex.Domain.Helpdesk
{
    /// <summary>
    /// A task added to a ticket, with the agents and teams that get it (id to "is default").
    /// </summary>
    public class Task
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public DateTime Date { get; set; }
        public DateTime EndDate { get; set; }
        public int TypeId { get; set; }
        public bool AllDay { get; set; }
        public bool ShowToTeam { get; set; }
        public int RuleId { get; set; }
        public Dictionary<int, bool> AgentDic { get; set; }
        public Dictionary<int, bool> TeamDic { get; set; }
    }
}
