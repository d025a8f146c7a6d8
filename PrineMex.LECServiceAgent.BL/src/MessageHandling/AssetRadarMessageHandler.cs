/*
 * Keeps the stored asset-radar server record in step with lifecycle events that arrive as
 * AssetRadarDto messages. HandleAction maps the action name to one of three operations, and each
 * passes a mutation to ProcessAssetRadarState. That shared routine finds the server, applies the
 * mutation, saves it, refreshes the cached AssetRadar system-update items and builds the
 * acknowledgement. The operations differ only in how much state they reset: from clearing the
 * initial-done flag to zeroing every query, count and telemetry statistic.
 */
using System.Data;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling;

public class AssetRadarMessageHandler : MessageHandler<AssetRadarDto, AssetRadarDto>
{
    /// <summary>
    /// This is kept here as well as passed to the base, so ProcessAssetRadarState can refresh the
    /// AssetRadar cache items after a save.
    /// </summary>
    private readonly ISystemUpdateRepository _systemUpdateRepository;

    private readonly IAsServerRepository _asServerRepository;

    public AssetRadarMessageHandler(IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService, IAsServerRepository asServerRepository, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, PrineMex.BL.IScanConfig scanConfig, ILogging logging)
        : base(dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
    {
        _systemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException("systemUpdateRepository");
        _asServerRepository = asServerRepository ?? throw new ArgumentNullException("asServerRepository");
    }

    protected override IEnumerable<LecMessageResult> HandleAction(AssetRadarDto assetRadarDto, IDbConnection dbConnection, string action, string? operationId)
    {
        // Action names must match exactly, including case. Any other name yields an empty list, so
        // no acknowledgement is produced for it.
        return action switch
        {
            "AssetRadarAssetInitialized" => new List<LecMessageResult> { AssetRadarAssetInitialized(assetRadarDto, dbConnection) },
            "AssetRadarRemoved" => new List<LecMessageResult> { AssetRadarRemoved(assetRadarDto, dbConnection) },
            "AssetRadarAssetRemoved" => new List<LecMessageResult> { AssetRadarAssetRemoved(assetRadarDto, dbConnection) },
            _ => new List<LecMessageResult>(),
        };
    }

    private LecMessageResult AssetRadarAssetInitialized(AssetRadarDto assetRadarDto, IDbConnection dbConnection)
    {
        return ProcessAssetRadarState(assetRadarDto, dbConnection, delegate(AsServer r)
        {
            r.InitialDone = true;
        });
    }

    private LecMessageResult AssetRadarRemoved(AssetRadarDto assetRadarDto, IDbConnection dbConnection)
    {
        return ProcessAssetRadarState(assetRadarDto, dbConnection, delegate(AsServer r)
        {
            // Only the initial-done flag is cleared here. The query, count and telemetry figures
            // keep their values, unlike in AssetRadarAssetRemoved.
            r.InitialDone = false;
        });
    }

    private LecMessageResult AssetRadarAssetRemoved(AssetRadarDto assetRadarDto, IDbConnection dbConnection)
    {
        return ProcessAssetRadarState(assetRadarDto, dbConnection, delegate(AsServer r)
        {
            // Besides marking the server as not initialized, this zeroes every collected query,
            // host, category and telemetry statistic, so no earlier counters or averages remain on
            // the record.
            r.InitialDone = false;
            r.TotalQueries = 0;
            r.QueriesDone = 0;
            r.UnresolvedQueries = 0;
            r.PhCount = 0;
            r.RecentLinksCount = 0;
            r.CountHReceivedLast6H = 0;
            r.CountHReceivedLas24H = 0;
            r.AccHReceivedLast6H = 0;
            r.AccHReceivedLas24H = 0;
            r.CountCImported = 0;
            r.CountCName = 0;
            r.CountCDomain = 0;
            r.CountCIP = 0;
            r.CountCTelemetry = 0;
            r.CountCOwner = 0;
            r.CountCOS = 0;
            r.CountCMAC = 0;
            r.TelemetryTotalCpuCores = 0;
            r.TelemetryCountCpuCores = 0;
            r.TelemetryAverageUsedCpuPercentage = 0.0;
            r.TelemetryTotalRam = 0;
            r.TelemetryCountRam = 0;
            r.TelemetryAverageUsedRamPercentage = 0.0;
            r.TelemetryTotalDiskSpace = 0;
            r.TelemetryCountDiskSpace = 0;
            r.TelemetryAverageUsedDiskSpacePercentage = 0.0;
        });
    }

    private AsServer? FindAssetRadar(AssetRadarDto assetRadarDto, IDbContext dbContext)
    {
        // A non-blank ServerName takes precedence. Only when it is null, empty or whitespace is
        // the first record matching the DTO's CloudId used.
        if (!string.IsNullOrWhiteSpace(assetRadarDto.ServerName))
        {
            return _asServerRepository.GetAsServerByServerName(assetRadarDto.ServerName, dbContext);
        }
        return _asServerRepository.FindByAsNoTracking((AsServer d) => d.CloudId == assetRadarDto.CloudId, dbContext).FirstOrDefault();
    }

    private LecMessageResult ProcessAssetRadarState(AssetRadarDto assetRadarDto, IDbConnection dbConnection, Action<AsServer> update)
    {
        try
        {
            using IDbContext ctx = DbContextFactory.Create(dbConnection, 72, "LECServiceAgent.BL.MessageHandling", "HandleAction");
            AsServer? assetRadar = FindAssetRadar(assetRadarDto, ctx);
            if (assetRadar == null)
            {
                return LecMessageResult.CreateFailAcknowledgement(OnPremToLecMessageAction.SendAssetRadarAssetRemoved, assetRadarDto.CloudId, assetRadarDto.OnPremId?.ToString(), TypeName, "AsServer not found in onprem DB. AsServer.CloudId was lost in between the onprem and Cloud DB.");
            }
            // The mutation runs only on a found record and before the save, so a failed lookup
            // changes nothing.
            update(assetRadar);
            _asServerRepository.UpdateAndSave(assetRadar, ctx);
            // This runs after the save, so the refreshed AssetRadar cache items reflect the
            // updated record. If saving throws, this step is skipped.
            _systemUpdateRepository.UpdateCacheItems(ctx, SystemUpdate.AssetRadar);
            return LecMessageResult.CreateSuccessAcknowledgement(OnPremToLecMessageAction.SendAssetRadarAssetRemoved, assetRadarDto.CloudId, assetRadarDto.OnPremId?.ToString(), TypeName);
        }
        catch (Exception)
        {
            // Any exception is swallowed and reported only as a failure acknowledgement, without
            // the exception or a reason text.
            return LecMessageResult.CreateFailAcknowledgement(OnPremToLecMessageAction.SendAssetRadarAssetRemoved, assetRadarDto.CloudId, assetRadarDto.OnPremId?.ToString(), TypeName);
        }
    }
}
