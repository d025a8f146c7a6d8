/*
 * Returns remote credential configurations along with the request outcome.
 */
using PrineMex.Domain.Configuration;
using PrineMex.LECServiceAgent.Domain.Enums;
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.Enterprise
{
    public class LecDynamicCredentials : ILecRequest
    {
        /// <summary>
        /// A public field rather than a property, set to an empty list so callers can add to it
        /// without a null check.
        /// </summary>
        public List<RemoteConfiguration> DynamicCredentials = new List<RemoteConfiguration>();
        public bool RequestResult { get; set; }
        public List<string> ErrorMessages { get; set; } = new List<string>();
        public ErrorCode ErrorCode { get; set; }
    }
}
