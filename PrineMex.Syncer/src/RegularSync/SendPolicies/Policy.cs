/*
 * Binds one context and its policy configuration to the change-tracking repository, so callers can
 * fetch changes without passing either value.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.RegularSync.ChangeTracking;

namespace PrineMex.Syncer.RegularSync.SendPolicies;
internal class Policy : IContextSendPolicy
{
    private readonly IChangeTrackingRepository _changeTrackingRepository;

    public Policy(
        IChangeTrackingRepository changeTrackingRepository,
        string context,
        PolicyConfig policy)
    {
        _changeTrackingRepository = changeTrackingRepository ?? throw new ArgumentNullException(nameof(changeTrackingRepository));
        Context = context;
        PolicyConfig = policy;
    }

    public string Context { get; }

    public PolicyConfig PolicyConfig { get; }

    /// <summary>
    /// Pure delegation: the repository receives the stored configuration and context along with the
    /// caller's connection string, current date and row limit, and its task is returned without
    /// being awaited.
    /// </summary>
    public Task<IList<ChangeTrackingRecord>> GetEntitiesChangesAsync(string connectionString, DateTime currentDate, int limit)
    {
        return _changeTrackingRepository.GetEntitiesChangesAsync(
            connectionString,
            PolicyConfig,
            Context,
            currentDate,
            limit);
    }
}
