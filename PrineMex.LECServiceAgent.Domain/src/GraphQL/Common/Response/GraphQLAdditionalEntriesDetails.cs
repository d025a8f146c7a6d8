/*
 * Three message strings nested under an error's extensions.
 */
namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    public class GraphQLAdditionalEntriesDetails
    {
        public string ErrorLogMessage { get; set; }
        public string ErrorUserMessage { get; set; }
        public string ErrorHeader { get; set; }
    }
}
