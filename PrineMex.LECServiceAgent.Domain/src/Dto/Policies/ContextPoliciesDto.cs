/*
 * Groups PolicyDto entries under a Context string; each entry has a type name, an enabled flag and
 * a SendEachTimeInMinutes count.
 */
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.Dto.Policies
{
    public class ContextPoliciesDto 
    {
        public ContextPoliciesDto()
        {
            // Starting with an empty list keeps Policies non-null unless a caller assigns null.
            this.Policies = new List<PolicyDto>();
        }
        public string Context { get; set; }
        public List<PolicyDto> Policies { get; set; }
    }

    public class PolicyDto
    {
        public int SendEachTimeInMinutes { get; set; }
        public string PolicyType { get; set; }
        public bool Enabled { get; set; }
    }
}
