/*
 * Result object derived from ApiModel with four optional fields, each left out of Newtonsoft.Json
 * output while it is null.
 */
using System.Web;
using Newtonsoft.Json;

namespace LS.Models.API
{
    public class RemoveAssetReturn : ApiModel
    {
        public RemoveAssetReturn()
            : base()
        {
        }

        /// <summary>
        /// TicketID is int?, so an unset id is omitted rather than sent as 0.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? TicketID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Subject { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Assetname { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string IPAdress { get; set; }
    }
}
