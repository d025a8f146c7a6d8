/*
 * Stores the SQL Server instances found by a WMI scan against an asset, replacing whatever was
 * stored for that asset before. ScanSqlServersOfAsset and the single-instance SaveSqlServer both
 * funnel into SaveSqlServers. That method deletes the asset's existing rows, then hands each
 * instance to the private SaveSqlServer for trimming, cluster matching, time stamping and
 * add-or-update. Each step builds a ContextManager from the context it was given and passes that
 * manager's context down to the next step.
 */
using Ralvorix.EF.Toolkit;
using Ralvorix.Scanning.Wmi;
using PrineMex.Domain.SQL_Server;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace PrineMex.BL;

public class SqlServerManager : ISqlServerManager
{
    private readonly ISqlServerRepository sqlServerRepository;
    private readonly ISqlServerClusterRepository sqlServerClusterRepository;
    private readonly IDbContextFactory dbContextFactory;
    private readonly IWmiSqlServerManager wmiSqlServerManager;
    private readonly IDateTimeService dateTimeService;

    public SqlServerManager(ISqlServerRepository sqlServerRepository, ISqlServerClusterRepository sqlServerClusterRepository, IDbContextFactory dbContextFactory, IWmiSqlServerManager wmiSqlServerManager, IDateTimeService dateTimeService)
    {
        this.sqlServerRepository = sqlServerRepository ?? throw new ArgumentNullException(nameof(sqlServerRepository));
        this.sqlServerClusterRepository = sqlServerClusterRepository ?? throw new ArgumentNullException(nameof(sqlServerClusterRepository));
        this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        this.wmiSqlServerManager = wmiSqlServerManager ?? throw new ArgumentNullException(nameof(wmiSqlServerManager));
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
    }

    public void AddOrUpdateSqlServer(SqlServer sqlInstance, IDbContext dbContext)
    {
        sqlServerRepository.AddOrUpdateAndSave(sqlInstance, dbContext);
    }

    public SqlServer GetSqlServerByServiceName(string sqlServerServiceName, IDbContext dbContext)
    {
        return sqlServerRepository.FirstOrDefault(w => w.ServiceName == sqlServerServiceName, dbContext);
    }

    public void RemoveSqlServersByAssetId(int assetId, IDbContext dbContext)
    {
        var sqlServersToRemove = sqlServerRepository.GetAll(dbContext).Where(sqlServer => sqlServer.AssetId == assetId);
        sqlServerRepository.RemoveAndSaveMultiple(sqlServersToRemove, dbContext);
    }

    public SqlServerCluster GetSqlClusterByName(string clusterName, IDbContext dbContext)
    {
        return sqlServerClusterRepository.FirstOrDefault(f => f.Name == clusterName, dbContext);
    }

    public void ScanSqlServersOfAsset(int assetId, bool isSqlServerScanningAllowed, ManagementScope scope, ConnectionOptions connectionOptions, IDbContext context = null)
    {
        var scannedSqlServerInstances = wmiSqlServerManager.ScanSqlServerInfo(scope, connectionOptions);

        // The context parameter is forwarded so the save joins the caller's unit of work.
        SaveSqlServers(scannedSqlServerInstances, assetId, isSqlServerScanningAllowed, context);
    }

    /// <summary>
    /// A null instance is ignored and leaves stored rows alone. By contrast, SaveSqlServers with a
    /// null or empty list still deletes the asset's instances.
    /// </summary>
    public void SaveSqlServer(SqlServer sqlServer, int assetId, bool isSqlServerScanningAllowed = true, IDbContext context = null)
    {
        if (sqlServer == null)
        {
            return;
        }

        SaveSqlServers(new List<SqlServer>(1) { sqlServer }, assetId, isSqlServerScanningAllowed, context);
    }

    public void SaveSqlServers(List<SqlServer> sqlServers, int assetId, bool isSqlServerScanningAllowed = true, IDbContext context = null)
    {
        using ContextManager contextManager = new(dbContextFactory, context, null);

        // Deletion runs before the empty check, so a scan that finds no instances clears the
        // asset's previously stored servers.
        RemoveSqlServersByAssetId(assetId, contextManager.Context);

        if (sqlServers.IsNullOrEmpty())
        {
            return;
        }

        // One database time is read for the whole batch and stamped on each instance and its
        // databases.
        var lastChange = dateTimeService.GetDatabaseDateTime();

        foreach (var sqlServer in sqlServers)
        {
            sqlServer.LastChanged = lastChange;

            sqlServer.Databases?.ForEach(db => { db.Lastchanged = lastChange; });

            // With arguments (SqlServer, int, IDbContext, bool), this call binds to the private
            // overload rather than the public single-instance one, so it does not loop back into
            // SaveSqlServers.
            SaveSqlServer(sqlServer, assetId, contextManager.Context, isSqlServerScanningAllowed);
        }

        contextManager.SaveChanges();
    }

    private void SaveSqlServer(SqlServer toSave, int assetId, IDbContext dbContext, bool isSqlServerScanningAllowed)
    {
        // When SQL Server scanning is not allowed, only ServiceName and AssetId survive. The
        // cluster and databases are dropped, so the cluster lookup below is skipped.
        if (!isSqlServerScanningAllowed)
        {
            toSave = ReduceSqlServerInfo(toSave);
        }

        toSave.AssetId = assetId;

        using ContextManager contextManager = new(dbContextFactory, dbContext, null);

        // A cluster already stored under the same name replaces the scanned one and sets
        // ClusterId, so the server links to the existing row. A cluster not found by name is left
        // as scanned.
        if (toSave.Cluster != null)
        {
            var clusterFromDb = GetSqlClusterByName(toSave.Cluster.Name, contextManager.Context);
            if (clusterFromDb != null)
            {
                toSave.Cluster = clusterFromDb;
                toSave.ClusterId = clusterFromDb.Id;
            }
        }

        var lastChange = dateTimeService.GetDatabaseDateTime();
        toSave.LastChanged = lastChange;
        toSave.Databases?.ForEach(db => { db.Lastchanged = lastChange; });

        AddOrUpdateSqlServer(toSave, contextManager.Context);

        contextManager.SaveChanges();
    }

    /// <summary>
    /// Builds a new object rather than clearing fields, so the scanned instance is left unchanged;
    /// the private SaveSqlServer then overwrites AssetId.
    /// </summary>
    public SqlServer ReduceSqlServerInfo(SqlServer sqlServer)
    {
        return new SqlServer
        {
            ServiceName = sqlServer.ServiceName,
            AssetId = sqlServer.AssetId,
        };
    }
}
