using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IBL.PerformanceCounters;
using PrineMex.IDL;
using PrineMex.IDL.PerformanceCounters;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities.DataSource;

namespace PrineMex.BL
{

    /// <summary>
    /// Performance counters manager.
    /// </summary>
    public class PerformanceCountersManager : IPerformanceCountersManager
    {

        #region fields

        private readonly IPerformanceCountersAgent          _performanceCountersAgent;
        private readonly IPerformanceCountersScanRepository _performanceCountersScanRepository;
        private readonly IPerformanceCountersScanMetricIdentifierRepository _performanceCountersScanMetricIdentifierRepository;
        private readonly IAssetRepository   _assetRepository;
        private readonly IDbContextFactory _dbContextFactory;

        private readonly object         _lock;

        private IDictionary<string, int> _identifiers;


        #endregion
        #region constructors

        /// <summary>
        /// Creates an Instance of a PerformanceCountersManager.
        /// </summary>
        /// <param name="performanceCountersAgent">Performance Counters Agent</param>
        /// <param name="performanceCountersScanRepository">Performance Counters Scan Repository</param>
        /// <param name="performanceCountersScanMetricIdentifierRepository">Performance Counter Scan Metric Identifier Repository</param>
        /// <param name="assetRepository">Asset Repository</param>
        /// <param name="dbContextFactory">The dbContext factory</param>
        public PerformanceCountersManager
        (
            IPerformanceCountersAgent performanceCountersAgent,
            IPerformanceCountersScanRepository performanceCountersScanRepository,
            IPerformanceCountersScanMetricIdentifierRepository performanceCountersScanMetricIdentifierRepository,
            IAssetRepository assetRepository,
            IDbContextFactory dbContextFactory
        )
        {
            #region validate parameters

            // All dependencies are required. A null fails at construction time instead of at the
            // first scan or save.
            if (performanceCountersAgent               == null) throw new ArgumentNullException("performanceCountersAgent");
            if (performanceCountersScanRepository      == null) throw new ArgumentNullException("performanceCountersScanRepository");
            if (performanceCountersScanMetricIdentifierRepository == null) throw new ArgumentNullException("performanceCountersScanMetricIdentifierRepository");
            if (assetRepository                        == null) throw new ArgumentNullException("assetRepository");
            if (dbContextFactory == null) throw new ArgumentNullException(nameof(dbContextFactory));

            #endregion
            #region create instance

            _performanceCountersAgent = performanceCountersAgent;
            _performanceCountersScanRepository      = performanceCountersScanRepository;
            _performanceCountersScanMetricIdentifierRepository = performanceCountersScanMetricIdentifierRepository;
            _assetRepository                        = assetRepository;
            _dbContextFactory = dbContextFactory;

            _lock = new object();
            // The cache ignores case, so names such as "CPU" and "cpu" map to one id. This matches
            // the grouping in Save.
            _identifiers = new Dictionary<string, int>(StringComparer.InvariantCultureIgnoreCase);

            #endregion
        }

        #endregion
        #region public methods

        /// <summary>
        /// Scans the local pc.
        /// </summary>
        /// <param name="metricsToScan">The Metrics to Scan, by default all metrics are scanned.</param>
        /// <returns>The Scan result</returns>
        public PerformanceCountersScan ScanLocalPc(PerformanceMetrics metricsToScan = PerformanceMetrics.All)
        {
            // Scanning is delegated to the agent. This manager adds no logic to scans, only to
            // saving.
            return _performanceCountersAgent.ScanLocalPc(metricsToScan);
        }

        /// <summary>
        /// Scans the specified target.
        /// </summary>
        /// <param name="target">IP or hostname of target.</param>
        /// <param name="username">Username</param>
        /// <param name="password">Password</param>
        /// <param name="metricsToScan">The Metrics to Scan, by default all metrics are scanned.</param>
        /// <returns>Scan result.</returns>
        public PerformanceCountersScan Scan(string target, string username, string password, PerformanceMetrics metricsToScan = PerformanceMetrics.All)
        {
            return _performanceCountersAgent.Scan(target, username, password, metricsToScan);
        }


        /// <summary>
        /// Scans the specified target.
        /// </summary>
        /// <param name="managementScope">ManagementScope of target.</param>
        /// <param name="metricsToScan">The Metrics to Scan, by default all metrics are scanned.</param>
        /// <returns>Scan result.</returns>
        public PerformanceCountersScan Scan(System.Management.ManagementScope managementScope, PerformanceMetrics metricsToScan = PerformanceMetrics.All)
        {
            return _performanceCountersAgent.Scan(managementScope, metricsToScan);
        }


        /// <summary>
        /// Saves the specified performance counters scan.
        /// </summary>
        /// <param name="performanceCountersScan">Performance counters scan.</param>
        /// <param name="connection">An opened connection.</param>
        public void Save(PerformanceCountersScan performanceCountersScan, IDbConnection connection)
        {
            // Metrics are grouped by name with the same case-insensitive comparer as the cache, so
            // each distinct name is resolved to an id once per save, not once per metric. Only
            // metrics with data get an IdentifierId here; the rest keep whatever IdentifierId they
            // already had. Ids are resolved before the asset check below, so new identifier rows
            // can be written even when the scan itself is then skipped.
            foreach (var group in performanceCountersScan.Metrics.Where(i => i.HasData).GroupBy(i => i.Name, StringComparer.InvariantCultureIgnoreCase))
            {
                var id = GetIdentifierId(group.Key, connection);
                foreach (var scanMetric in group)
                {
                    scanMetric.IdentifierId = id;
                }
            }

            // This context is created only after all identifiers are resolved. GetIdentifierId
            // opens its own contexts on the same connection, and those are disposed before this
            // one is created.
            using var dbContext = _dbContextFactory.Create(connection);

            // Check if the asset exists
            bool exists = _assetRepository.Any(i => i.Id == performanceCountersScan.AssetId, dbContext);

            // A missing asset is not an error. The save is skipped with a warning and the method
            // returns normally, so callers saving many scans keep going.
            if (!exists)
            {
                this.LogSection(LogSection.PERFORMANCECOUNTERSMANAGER, LogLevel.WARN, $"Skip save performance counters. Asset with id {performanceCountersScan.AssetId} does not exist. Probably because it was filtered out after it was scanned.");
                return;
            }

            _performanceCountersScanRepository.AddAndSave(performanceCountersScan, dbContext);
        }


        /// <summary>
        /// Scans the specified target.
        /// </summary>
        /// <param name="sshDataSource">SSH DataSource.</param>
        /// <param name="metricsToScan">The Metrics to Scan, by default all metrics are scanned.</param>
        /// <returns>Scan result.</returns>
        public PerformanceCountersScan Scan(DataSource sshDataSource,PerformanceMetrics metricsToScan = PerformanceMetrics.All)
        {
            return _performanceCountersAgent.Scan(sshDataSource, metricsToScan);
        }
        #endregion

        private int GetIdentifierId(string name, IDbConnection connection)
        {
            // The lookup, the optional insert and the cache update all run under one lock. Without
            // it, two threads saving the same new name on this instance could both miss the cache
            // and both insert a row.
            lock (_lock)
            {
                _identifiers ??= _performanceCountersScanMetricIdentifierRepository.GetAllAsNoTracking().ToDictionary(i => i.Name, i => i.Id);
                // The count is logged on every lookup, so it shows how the cache grows across
                // saves.
                this.LogSection(LogSection.PERFORMANCECOUNTERSMANAGER, LogLevel.DEBUG, $"We have {_identifiers.Count} identifiersin cache.");

                // On a cache hit no database context is opened, so repeated saves of known metrics
                // cost no queries.
                if (_identifiers.TryGetValue(name, out var identifierId))
                {
                    this.LogSection(LogSection.PERFORMANCECOUNTERSMANAGER, LogLevel.DEBUG, $"Using cached id for identifier {identifierId} with name {name}");
                    return identifierId;
                }

                // Check if the metric exists in the database in another thread
                using var dbContext = _dbContextFactory.Create(connection);

                // Before creating a row, the database is checked for the name. The cache only
                // knows names this instance has seen, so another process or instance may already
                // have created the row.
                var metric = _performanceCountersScanMetricIdentifierRepository.FirstOrDefault(i => i.Name == name, dbContext);
                if (metric == null)
                {
                    metric = new ScanMetricIdentifier { Name = name };
                    // AddAndSave writes the new row so that metric.Id holds the database-generated
                    // id before it is cached and returned.
                    _performanceCountersScanMetricIdentifierRepository.AddAndSave(metric, dbContext);
                    this.LogSection(LogSection.PERFORMANCECOUNTERSMANAGER, LogLevel.DEBUG, $"Created metric identifier with id {metric.Id} and name {metric.Name}");
                }
                else
                {
                    this.LogSection(LogSection.PERFORMANCECOUNTERSMANAGER, LogLevel.DEBUG, $"Already exists identifier with id {metric.Id} and name {metric.Name}");
                }

                // Add cannot hit a duplicate key here. TryGetValue missed for this name, and the
                // same lock has been held since that check.
                _identifiers.Add(name, metric.Id);
                dbContext.SaveChanges();

                return metric.Id;
            }
        }
    }
}
