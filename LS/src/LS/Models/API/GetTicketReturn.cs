/*
 * Defines a ticket result object that derives from ApiModel and is shaped for Newtonsoft.Json
 * serialization. Every property is either a reference type or nullable, and each carries
 * NullValueHandling.Ignore. Any field left unset is therefore left out of the JSON rather than
 * written as null, so a caller fills only the fields it has.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;

namespace LS.Models.API
{
    public class GetTicketReturn : ApiModel
    {
        /// <summary>
        /// The constructor only chains to the ApiModel base constructor; every property here starts
        /// as null.
        /// </summary>
        public GetTicketReturn()
            : base()
        {
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? TicketID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Subject { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }

        /// <summary>
        /// CreationDate is nullable, so a missing date is dropped from the JSON instead of being
        /// written as DateTime.MinValue.
        /// </summary>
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

        /// <summary>
        /// The three flags are bool?, so false is still written; only null leaves them out.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? FollowUp { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? AgentInitiated { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? Personal { get; set; }

        /// <summary>
        /// Files is null unless assigned; a null list is omitted, while an empty list is written as
        /// an empty array.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<string> Files { get; set; }
    }
}
