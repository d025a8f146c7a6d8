/*
 * Reports a ticket after an edit, with the core ticket fields plus a follow-up date, subscriber
 * IDs, an update time and IsPersonal. Only some properties carry the Ignore setting, so the JSON
 * shape is mixed: those are dropped when null and the rest are always written.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LS.Models.API
{
    public class EditTicketReturn : ApiModel
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? TicketID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Subject { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? CreationDate { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }

        /// <summary>
        /// Priority, Agent, AgentID and the last four properties have no Ignore setting, so they
        /// appear as null in the JSON when unset.
        /// </summary>
        public string Priority { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string State { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Team { get; set; }

        public string Agent { get; set; }

        public int? AgentID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? UserID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string User { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? FollowUp { get; set; }

        /// <summary>
        /// Can be assigned only inside this assembly, and is written even when it is null.
        /// </summary>
        public DateTime? FollowUpDate { get; internal set; }

        public List<int> Subscribers { get; set; }

        public DateTime? Updated { get; set; }

        public bool? IsPersonal { get; set; }
    }
}
