/*
 * Describes a whole ticket alongside the inherited Success and Message: its text, classification,
 * assignment, people, flags, custom fields and files. Nullable value types let every field be
 * absent, and the Ignore setting keeps absent fields out of the JSON, so only the fields that were
 * filled in appear.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LS.Models.API
{
    public class AddTicketReturn : ApiModel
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

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Priority { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string State { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Team { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Agent { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? AgentID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string User { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? UserID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? FollowUp { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? AgentInitiated { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? Personal { get; set; }

        /// <summary>
        /// Each entry is a Name and Value pair. The list is omitted when null, but an empty list is
        /// still written as [].
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ApiCustomField> CustomFields { get; set; }

        /// <summary>
        /// Unlike every other property here, Files has no Ignore setting, so a null list is still
        /// written as "Files": null.
        /// </summary>
        public List<string> Files { get; set; }
    }
}
