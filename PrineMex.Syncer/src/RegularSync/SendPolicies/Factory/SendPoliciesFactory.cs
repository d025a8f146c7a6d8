/*
 * Builds the send policies for one context by looking up five policy types in the sync
 * configuration. Each configured type is wrapped in a Policy that shares the factory's
 * change-tracking repository. Types with no configuration for the context are skipped, so the
 * result holds zero to five policies, in the fixed order of the calls below.
 */
using System;
using System.Collections.Generic;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.RegularSync.ChangeTracking;

namespace PrineMex.Syncer.RegularSync.SendPolicies.Factory;
internal class SendPoliciesFactory : ISendPoliciesFactory
{
    private readonly IChangeTrackingRepository _changeTrackingRepository;

    public SendPoliciesFactory(IChangeTrackingRepository changeTrackingRepository)
    {
        // Fails at construction when the repository is missing, because every Policy created later
        // needs it.
        _changeTrackingRepository = changeTrackingRepository ?? throw new ArgumentNullException(nameof(changeTrackingRepository));
    }

    public IEnumerable<IContextSendPolicy> CreateContextPolicies(string context, UpdateSyncConfiguration updateSyncConfiguration)
    {
        List<IContextSendPolicy> contextPolicies = [];

        AddNewPolicy(context, updateSyncConfiguration, contextPolicies, PolicyType.NEW_CHANGE);
        AddNewPolicy(context, updateSyncConfiguration, contextPolicies, PolicyType.MANUAL_CHANGE);

        AddNewPolicy(context, updateSyncConfiguration, contextPolicies, PolicyType.POLICY_1);
        AddNewPolicy(context, updateSyncConfiguration, contextPolicies, PolicyType.POLICY_2);
        AddNewPolicy(context, updateSyncConfiguration, contextPolicies, PolicyType.POLICY_3);

        return contextPolicies;
    }

    private void AddNewPolicy(
        string context,
        UpdateSyncConfiguration updateSyncConfiguration,
        List<IContextSendPolicy> contextPolicies,
        PolicyType policyType)
    {
        var policy = CreatePolicy(context, updateSyncConfiguration, policyType);
        // A null result means the configuration has no entry for this context and type, so it is
        // dropped rather than added.
        if (policy != null)
        {
            contextPolicies.Add(policy);
        }
    }

    private Policy? CreatePolicy(string context, UpdateSyncConfiguration updateSyncConfiguration, PolicyType policyType)
    {
        var policy = updateSyncConfiguration.GetPolicy(context, policyType);

        if (policy == null)
        {
            return null;
        }

        return new Policy(_changeTrackingRepository, context, policy);
    }
}
