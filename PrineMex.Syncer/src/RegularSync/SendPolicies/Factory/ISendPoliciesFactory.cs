/*
 * Builds the send policies for a context string from the update sync configuration, as a sequence
 * that may be empty.
 */
using PrineMex.Syncer.Configuration;
using System.Collections.Generic;

namespace PrineMex.Syncer.RegularSync.SendPolicies.Factory;

internal interface ISendPoliciesFactory
{
    IEnumerable<IContextSendPolicy> CreateContextPolicies(string context, UpdateSyncConfiguration updateSyncConfiguration);
}
