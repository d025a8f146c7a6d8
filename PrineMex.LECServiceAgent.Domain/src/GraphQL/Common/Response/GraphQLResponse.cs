using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    /// <summary>
    /// The body the cloud's GraphQL API answers with: the data of the query or mutation, and the
    /// errors it reports (null when there are none).
    /// </summary>
    public class GraphQLResponse
    {
        [JsonProperty("data")] public JToken Data { get; set; }

        [JsonProperty("errors")] public GraphQLError[] Errors { get; set; }
    }
}
