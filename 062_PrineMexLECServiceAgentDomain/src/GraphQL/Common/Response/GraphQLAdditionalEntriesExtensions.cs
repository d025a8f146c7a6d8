namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    /// <summary>
    /// Members stay null when their JSON property is absent.
    /// </summary>
    public class GraphQLAdditionalEntriesExtensions
    {
        public string Code { get; set; }
        public GraphQLAdditionalEntriesException Exception { get; set; }
        public GraphQLAdditionalEntriesDetails Details { get; set; }
    }
}
