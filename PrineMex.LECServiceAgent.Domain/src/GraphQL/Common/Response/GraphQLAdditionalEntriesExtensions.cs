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
        // The error's kind and the id it names: EnterpriseServiceAgent.GetErrorCode tells client errors, bad requests
        // and a not unique id apart by them.
        public GraphQLAdditionalEntriesErrorType? ErrorType { get; set; }
        public System.Guid? ErrorAsGuid { get; set; }
    }

    public enum GraphQLAdditionalEntriesErrorType
    {
        CLIENT_ERROR,
        BAD_REQUEST
    }
}
