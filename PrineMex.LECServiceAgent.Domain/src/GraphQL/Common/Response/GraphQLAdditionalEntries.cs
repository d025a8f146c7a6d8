/*
 * Typed shape that an error's leftover JSON members are read into.
 */
namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    public class GraphQLAdditionalEntries
    {
        public string[] Path { get; set; }
        public GraphQLAdditionalEntriesExtensions Extensions { get; set; }
    }
}
