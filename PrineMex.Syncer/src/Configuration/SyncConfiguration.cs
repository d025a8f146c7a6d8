// The configuration of one sync run, which 071's SyncConfigurationFactory, RegularSyncManager and InitialPushManager
// build and the Syncer's services and senders read.
using PrineMex.Syncer.RegularSync.SendPolicies;

namespace PrineMex.Syncer.Configuration;

/// <summary>
/// What one sync run needs: the database, the cloud identity of the installation and its token.
/// </summary>
public class SyncConfiguration
{
    public string ConnectionString { get; set; }
    public string AuthToken { get; set; }
    public string InstallKey { get; set; }
    public string ClientKey { get; set; }
    public string InstallName { get; set; }
    public string OnPremVersion { get; set; }
    public Guid TransactionSyncId { get; set; }
    public DateTimeInfo DateTimeInfo { get; set; }
    public bool EnableAssetRecognition { get; set; }
    public bool EnableExtendedLogging { get; set; }
    public string LogPath { get; set; }

    /// <summary>
    /// Fetches a fresh token (the creator of the configuration hands in how).
    /// </summary>
    public Func<Task<string>> AccessTokenProvider { get; set; }

    public Task<string> GetAccessTokenAsync()
    {
        return AccessTokenProvider != null ? AccessTokenProvider() : Task.FromResult(AuthToken);
    }
}

/// <summary>
/// The date and time settings of the database: its stored dates are local to it.
/// </summary>
public class DateTimeInfo
{
    public TimeSpan UtcOffset { get; set; }
}

/// <summary>
/// The send policies of each context for a regular sync.
/// </summary>
public class UpdateSyncConfiguration
{
    private readonly IDictionary<string, IEnumerable<PolicyConfig>> _policies;

    public UpdateSyncConfiguration(IDictionary<string, IEnumerable<PolicyConfig>> policies)
    {
        _policies = new Dictionary<string, IEnumerable<PolicyConfig>>(policies ?? new Dictionary<string, IEnumerable<PolicyConfig>>(), StringComparer.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// New and manual changes are always sent at once; the numbered policies only where the context names them.
    /// </summary>
    public PolicyConfig GetPolicy(string context, PolicyType policyType)
    {
        if (policyType == PolicyType.NEW_CHANGE || policyType == PolicyType.MANUAL_CHANGE)
            return new PolicyConfig(policyType);

        return _policies.TryGetValue(context, out var policies) ? policies.FirstOrDefault(p => p.PolicyType == policyType) : null;
    }
}
