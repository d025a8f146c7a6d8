using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.Enterprise
{
    /// <summary>
    /// The clean-up rules of a site, read from the cloud's site configuration; a failed read leaves
    /// its reasons in ErrorMessages.
    /// </summary>
    public class CleanUpRulesConfig
    {
        public List<string> ErrorMessages { get; set; } = new List<string>();
    }
}
