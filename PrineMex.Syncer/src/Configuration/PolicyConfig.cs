/*
 * Turns a send interval in minutes and a policy-type name into a TimeSpan and a PolicyType enum
 * value. Parsing an unknown name throws. The second constructor takes the enum directly and sets a
 * zero interval.
 */
using PrineMex.Syncer.RegularSync.SendPolicies;
using System;

namespace PrineMex.Syncer.Configuration;

public class PolicyConfig
{
    public PolicyConfig(int sendEachTimeInMinutes, string policyType)
    {
        SendTimeSpan = TimeSpan.FromMinutes(sendEachTimeInMinutes);
        // Parsing matches member names case-sensitively, so "POLICY_2" or "2" succeeds, while the
        // Description text "SendFromLastSentWithChanges" throws below.
        var isValidPolicyType = Enum.TryParse(policyType, out PolicyType policyTypeEnum);
        if (isValidPolicyType)
        {
            PolicyType = policyTypeEnum;
            return;
        }
        throw new ArgumentException($"Invalid policy type passed {policyType}");
    }

    public PolicyConfig(PolicyType policyType)
    {
        SendTimeSpan = TimeSpan.Zero;
        PolicyType = policyType;
    } 
    
    public TimeSpan SendTimeSpan { get; set; } 
    public PolicyType PolicyType { get; set; }
}
