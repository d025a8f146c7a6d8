/*
 * Tests LDAP and LDAPS connectivity for the servers of cached LDAP configurations that run on this
 * server, and saves the new statuses. Execute picks eligible configurations, runs the connection
 * tester, then reads the cache update time again and drops all results if the cache was reloaded
 * meanwhile. Otherwise ProcessTestResults bulk-saves the results, copies them onto the tested
 * configurations' server entries and records a test time per server. The per-server test times
 * live in _lastTestTimesCache, which is cleared each time the configuration cache reports a new
 * update time. That clear makes every eligible server testable again after a reload.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.BL.Helper;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.IDL.ActiveDirectory;
using PrineMex.Logging;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.BL.Jobs
{
    public class LdapConfigurationTestJob : JobDefinition
    {
        /// <summary>
        /// A server tested at 10:00 is skipped until 10:05. At exactly 10:05 the check "lastTest +
        /// delay &gt; now" is false, so the server is eligible again.
        /// </summary>
        private static readonly TimeSpan MinimalDelayBetweenTests = TimeSpan.FromMinutes(5);
        /// <summary>
        /// Passed as the field list to BulkUpdateAndSave, so this save names only these two
        /// properties.
        /// </summary>
        private static readonly List<string> BufferedFieldsToUpdate = new List<string> { nameof(LdapConfigurationServer.LastStatusCheck), nameof(LdapConfigurationServer.LdapConfigurationStatus) };

        // Cache last check times
        private readonly Dictionary<int, DateTime> _lastTestTimesCache = new Dictionary<int, DateTime>();

        /// <summary>
        /// Starts at DateTime.MinValue, so the first Execute almost certainly sees a different
        /// cache time and records it.
        /// </summary>
        private DateTime? _lastCacheRefresh = DateTime.MinValue;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly ILdapConfigurationServerRepository _ldapConfigurationServerRepository;
        private readonly ILdapConnectionTester _ldapConnectionTester;
        private readonly IScanConfig _scanConfig;
        
        public LdapConfigurationTestJob(IDbContextFactory dbContextFactory, ILdapConfigurationServerRepository ldapConfigurationServerRepository, ILdapConnectionTester ldapConnectionTester, IScanConfig scanConfig)
            : base(TimeSpan.FromSeconds(5))
        {
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException("dbContextFactory");
            _ldapConfigurationServerRepository = ldapConfigurationServerRepository ?? throw new ArgumentNullException("ldapConfigurationServerRepository");
            _ldapConnectionTester = ldapConnectionTester ?? throw new ArgumentNullException("ldapConnectionTester");
            _scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            // The update time is captured here so it can be compared again after the slow
            // connection tests.
            var (innerLdapConfigurations, cacheLastUpdate) = _scanConfig.LdapConfigurationCache.GetCachedItemsAndUpdateTime();

            // A cache reload may bring new or changed servers, so old test times are discarded and
            // every server must pass the 5-minute rule afresh.
            if (_lastCacheRefresh != cacheLastUpdate)
            {
                _lastTestTimesCache.Clear();
                _lastCacheRefresh = cacheLastUpdate;
            }

            var ldapConfigurationsToTest = MethodFilterLdapConfigurations(innerLdapConfigurations);
            if (!ldapConfigurationsToTest.Any())
            {
                return;
            }

            // Created with a using declaration before testing, so it is disposed on every later
            // return or exception.
            using var databaseContext = _dbContextFactory.Create();

            var ldapConfigurationTestJobResults = _ldapConnectionTester.TestLdapConfigurations(ldapConfigurationsToTest, _scanConfig.ThisServer, _scanConfig.CredentialManager);
            if (!ldapConfigurationTestJobResults.Any())
            {
                // No results
                return;
            }

            // Check that cache has changed between results and save
            var currentCacheLastUpdate = _scanConfig.LdapConfigurationCache.GetCachedItemsAndUpdateTime().Item2;
            // If the cache changed during testing, nothing is saved and no test time is recorded,
            // so these servers are tested again on a following run.
            if (currentCacheLastUpdate != cacheLastUpdate)
            {
                // Cache has changed since we started the cache - don't save.
                Logger.LogSection(LogSection.LdapConfigurationTestJob, LogLevel.Debug, $"LdapConfigurationTestJob: {ldapConfigurationTestJobResults.Count} test results not saved due to outdated cache, they will be ran again.");
                // The results will be dropped, as the scanconfig state has changed and those results are no longer relevant
                return;
            }

            // Only results tested against the still-current cache reach the database.
            ProcessTestResults(ldapConfigurationTestJobResults, ldapConfigurationsToTest, databaseContext);
        }

        private void ProcessTestResults(List<LdapConfigurationServer> ldapConfigurationServerResults, List<LdapConfiguration> ldapConfigurationsToTest,
            IDbContext databaseContext)
        {
            int saveChangesResult;

            try
            {
                // The returned count is compared with the number of results below. An exception
                // skips that comparison and goes to the catch.
                saveChangesResult = _ldapConfigurationServerRepository.BulkUpdateAndSave(ldapConfigurationServerResults, databaseContext, true, BufferedFieldsToUpdate);
            }
            catch (Exception)
            {
                // Save just the DateTime when the job was ran and add to last test times cache
                // So we don't rapidly spam the same failed test repeatedly when there's SQL issues.
                MethodUpdateLastTestedTimes(ldapConfigurationServerResults);
                // Test times are recorded before rethrowing, so a failing save does not retest the
                // same servers every five seconds.
                throw;
            }

            // For example, 3 results with a save count of 2 are treated as a failure for all 3.
            // The cache is not updated, but the test times are recorded.
            if (saveChangesResult != ldapConfigurationServerResults.Count)
            {
                // The results will be dropped, as the ldapConfigurationServer Id (the save key) does not exist.
                Logger.LogSection(LogSection.LdapConfigurationTestJob, LogLevel.Error, $"LdapConfigurationTestJob: Save result {saveChangesResult} did not match expected result of {ldapConfigurationServerResults.Count}. Query requested to update LdapConfigurationServer Id: {JoinServerIds(ldapConfigurationServerResults)}");

                // Save just the DateTime when the job was ran and add to last test times cache
                MethodUpdateLastTestedTimes(ldapConfigurationServerResults);
                return;
            }

            MethodUpdateLdapConfigurationCache(ldapConfigurationsToTest, ldapConfigurationServerResults);
        }

        private static string JoinServerIds(List<LdapConfigurationServer> ldapConfigurationServers)
        {
            return string.Join(string.Empty, ldapConfigurationServers.Select(x => x.LdapServerId.ToString()));
        }

        private void MethodUpdateLdapConfigurationCache(List<LdapConfiguration> ldapConfigurationsToTest, List<LdapConfigurationServer> testedLdapServers)
        {
            // Flattens all servers of the tested configurations by LdapServerId. ToDictionary
            // throws if two configurations list the same server id.
            var cachedLdapServersById = ldapConfigurationsToTest.SelectMany(x => x.LdapConfigurationServers).ToDictionary(x => x.LdapServerId);

            foreach (var ldapConfigurationServer in testedLdapServers)
            {
                // A saved result records the test time, so the server is not tested again within
                // MinimalDelayBetweenTests.
                _lastTestTimesCache[ldapConfigurationServer.LdapServerId] = DateTimeServiceHelper.GetDatabaseDateTime();

                // A result without a matching server entry still gets its test time recorded
                // above; only the copy is skipped.
                if (!cachedLdapServersById.TryGetValue(ldapConfigurationServer.LdapServerId, out var cachedLdapServer))
                {
                    continue;
                }

                // Copies both protocols' status and error and the check time, more fields than the
                // bulk save listed.
                cachedLdapServer.LdapConfigurationStatus = ldapConfigurationServer.LdapConfigurationStatus;
                cachedLdapServer.LdapError = ldapConfigurationServer.LdapError;
                cachedLdapServer.LdapsConfigurationStatus = ldapConfigurationServer.LdapsConfigurationStatus;
                cachedLdapServer.LdapsError = ldapConfigurationServer.LdapsError;
                cachedLdapServer.LastStatusCheck = ldapConfigurationServer.LastStatusCheck;
            }
        }

        private void MethodUpdateLastTestedTimes(List<LdapConfigurationServer> ldapConfigurationServers)
        {
            // One timestamp is shared by every server in the batch.
            var dbTime = DateTimeServiceHelper.GetDatabaseDateTime();
            // Update cache even if test fails
            foreach (var ldapConfigurationServer in ldapConfigurationServers)
            {
                _lastTestTimesCache[ldapConfigurationServer.LdapServerId] = dbTime;
            }
        }

        private List<LdapConfiguration> MethodFilterLdapConfigurations(List<LdapConfiguration> ldapConfigurations)
        {
            // A configuration stays in the list if at least one of its servers qualifies; the
            // tester receives the whole configuration.
            return ldapConfigurations.Where(item => MethodShouldBeTestedAgain(item)).ToList();
        }

        /// <summary>
        /// A server qualifies only if its name equals ThisServer ignoring case. It also needs a
        /// configured LDAP port with an Ok LDAP status, or a configured LDAPS port with an Ok LDAPS
        /// status. Finally, it must not have been tested recently. An LDAP port with a non-Ok
        /// status and no LDAPS port returns false.
        /// </summary>
        private bool MethodShouldBeTestedAgain(LdapConfiguration ldapConfiguration, LdapConfigurationServer ldapConfigurationServer)
        {
            if (!StringExtensions.CaseInsensitiveEquals(ldapConfigurationServer.ServerName, _scanConfig.ThisServer))
            {
                return false;
            }

            if ((ldapConfiguration.LdapPort != null && ldapConfigurationServer.LdapConfigurationStatus == PrineMex.Domain.ActiveDirectory.LdapConfigurationStatus.Ok)
                || (ldapConfiguration.LdapsPort != null && ldapConfigurationServer.LdapsConfigurationStatus == PrineMex.Domain.ActiveDirectory.LdapConfigurationStatus.Ok))
            {
                return !MethodTestBeenRecentlyPerformed(ldapConfigurationServer);
            }

            return false;
        }

        /// <summary>
        /// Returns whether this server has been tested in the last <see cref="MinimalDelayBetweenTests"/>.
        /// </summary>
        /// <param name="ldapConfigurationServer"></param>
        /// <returns></returns>
        private bool MethodTestBeenRecentlyPerformed(LdapConfigurationServer ldapConfigurationServer)
        {
            var ldapServerId = ldapConfigurationServer.LdapServerId;
            if (!_lastTestTimesCache.TryGetValue(ldapServerId, out var lastTest))
            {
                // The server has never been performed.
                return false;
            }

            // Both sides use the database clock, so the 5-minute window does not depend on the
            // local machine time.
            if (lastTest + MinimalDelayBetweenTests > DateTimeServiceHelper.GetDatabaseDateTime())
            {
                // Test has been performed recently.
                return true;
            }

            // An expired entry is removed, so the dictionary holds only servers inside their
            // waiting window.
            _lastTestTimesCache.Remove(ldapServerId);
            return false;
        }

        private bool MethodShouldBeTestedAgain(LdapConfiguration ldapConfiguration)
        {
            // A configuration with a null or empty Dns is never tested. Any() stops at the first
            // qualifying server.
            return !string.IsNullOrEmpty(ldapConfiguration.Dns) && ldapConfiguration.LdapConfigurationServers.Any(ldapConfigurationServer => MethodShouldBeTestedAgain(ldapConfiguration, ldapConfigurationServer));
        }
    }
}
