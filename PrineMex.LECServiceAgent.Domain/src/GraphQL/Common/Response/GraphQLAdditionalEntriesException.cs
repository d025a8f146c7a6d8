/*
 * Holds a numeric code and details text; any other JSON members of this object land in Metadata.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    public class GraphQLAdditionalEntriesException
    {
        public int Code { get; set; }
        [JsonExtensionData] public IDictionary<string, JToken> Metadata { get; set; }
        public string Details { get; set; }
    }
}
