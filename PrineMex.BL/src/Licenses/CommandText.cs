namespace PrineMex.BL.Licenses;

/// <summary>
/// The licence cache's updates of the agent trial (LicenseCache.DeleteExpiredTrialKey runs them; the console reads
/// tsysconfig AgentsTrialMode = 1 and AgentsTrialDateTo as the agent trial in force).
/// </summary>
internal static class CommandText
{
    /// <summary>No agent trial (none found, or no licence): the console shows none.</summary>
    internal const string UpdateSystemUpdateForLicenceTrial = "UPDATE tsysconfig SET AgentsTrialMode = 0";

    /// <summary>The agent trial in force, ending on @license (yyyyMMdd).</summary>
    internal const string UpdateSystemUpdateForLicenceKey = "UPDATE tsysconfig SET AgentsTrialMode = 1, AgentsTrialDateTo = @license";
}
