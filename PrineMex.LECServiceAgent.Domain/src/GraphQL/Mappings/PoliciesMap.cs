/*
 * Converts a dynamic query result into policy DTOs: MapToContextPolicies walks data.organizations,
 * uses each organization's policies value as the context, and turns every entry of its
 * lecTaskPolicies into a PolicyDto through MapToPolicy. Members of dynamic data bind at runtime,
 * so the input's shape is only checked when these lines run.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using PrineMex.LECServiceAgent.Domain.Dto.Policies;
namespace PrineMex.LECServiceAgent.Domain.GraphQL.Mappings
{
    public static class PoliciesMap
    {
        public static IEnumerable<ContextPoliciesDto> MapToContextPolicies(dynamic data)
        {
            var policies = new List<ContextPoliciesDto>();
            foreach (var org in data.organizations)
            {
                var contextPolicies = new ContextPoliciesDto
                {
                    Context = org.policies,
                };
                foreach (var ltp in org.lecTaskPolicies)
                {
                    contextPolicies.Policies.Add(MapToPolicy(ltp));
                }

                // An organization yields one entry, in input order, even when its lecTaskPolicies
                // is empty.
                policies.Add(contextPolicies);

            }

            return policies;
        }
        static PolicyDto MapToPolicy(dynamic data)
        {
            var policy = new PolicyDto()
            {
                SendEachTimeInMinutes = data.sendEachTimeInMinutes,
                PolicyType = data.policyType,
                Enabled = data.enabled,
            };
            return policy;
        }
    }
}
