/*
 * Returns context policies with the request outcome.
 */
using System.Collections.Generic;
using PrineMex.LECServiceAgent.Domain.Dto.Policies;
using PrineMex.LECServiceAgent.Domain.Enums;
namespace PrineMex.LECServiceAgent.Domain.Enterprise
{
    public class LecPolicies: ILecRequest
    {
        public bool RequestResult { get; set; }
        /// <summary>
        /// ErrorMessages and ContextPolicies both start null until the sender sets them.
        /// </summary>
        public System.Collections.Generic.List<string> ErrorMessages { get; set; }
        public ErrorCode ErrorCode { get; set; }
        public IEnumerable<ContextPoliciesDto> ContextPolicies { get; set; }
    }
}
