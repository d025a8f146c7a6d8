/*
 * Adds the fields of one ticket note to the inherited Success and Message, so a single JSON object
 * carries both the outcome and the note. Every added property is dropped from the serialized
 * output when null, so an instance that sets nothing else writes only Success and Message.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LS.Models.API
{
    public class AddNoteReturn : ApiModel
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? TicketID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Subject { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? CreationDate { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string User { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? UserID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<string> Files { get; set; }

        /// <summary>
        /// NoteID and Text can be assigned only inside this assembly, but the JsonProperty
        /// attribute still lets Newtonsoft.Json fill them when reading JSON.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? NoteID { get; internal set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Text { get; internal set; }
    }
}
