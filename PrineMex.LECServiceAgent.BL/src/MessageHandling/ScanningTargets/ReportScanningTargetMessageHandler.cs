/*
 * Handles incoming report scanning target messages, which are stored as AssetTypeScanningTarget
 * entities, by filling the hooks of ScanningTargetMessageHandler. The base calls
 * ConvertUtcToDatabaseTime first, so the mapping hook receives schedule times already in database
 * time. After each add, update, delete or scan-now save, the base calls InvalidateCache, which
 * marks the report scanning target cache item as updated. The constructor does nothing beyond
 * passing its dependencies to the base.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain.ScanSchedules;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets;

public class ReportScanningTargetMessageHandler(IReportScanningTargetRepository repository,
    IDbContextFactory dbContextFactory,
    ISystemUpdateRepository systemUpdateRepository,
    IDateTimeService dateTimeService,
    ICloudConfigurationRepository cloudConfigurationRepository,
    IRoundTripJobExecutorFactory jobExecutorFactory,
    PrineMex.BL.IScanConfig scanConfig,
    ILogging logging)
    : ScanningTargetMessageHandler<AssetTypeScanningTarget, ReportScanningTargetDto>(repository,
        dbContextFactory,
        systemUpdateRepository,
        dateTimeService,
        cloudConfigurationRepository,
        jobExecutorFactory,
        scanConfig,
        logging)
{
    protected override void InvalidateCache(IDbContext context)
    {
        SystemUpdateRepository.UpdateCacheItems(context, [PrineMex.Domain.Enums.SystemUpdate.ReportScanningTargetUpdated]);
    }

    /// <summary>
    /// Builds the entity only from the fields listed here, including asset type, asset group, DNS
    /// and report settings; any entity member not assigned keeps its default.
    /// </summary>
    protected override AssetTypeScanningTarget MapToDomainObject(ReportScanningTargetDto dtoObject)
    {
        var report = new AssetTypeScanningTarget
        {
            ServerName = dtoObject.ServerName,
            Enabled = dtoObject.Enabled,
            ScanNow = dtoObject.ScanNow,
            Description = dtoObject.Description,
            CloudId = dtoObject.CloudId,
            Type = dtoObject.Type,
            AssetType = dtoObject.AssetType,
            LastAssetTypescan = dtoObject.LastAssetTypescan,
            DNS = dtoObject.Dns,
            AssetGroupId = dtoObject.AssetGroupId,
            Report = dtoObject.Report,
            ErrorText = dtoObject.ErrorText,
            LastScanned = dtoObject.LastScanned,
            ScanSchedule = dtoObject.ScanSchedule,
        };

        // The key is set only when known. HandleUpsert fills ScanningTargetId from the stored row
        // before mapping, so an update carries the existing Id, while an insert leaves it at 0 and
        // unset.
        if (dtoObject.ScanningTargetId != 0)
        {
            report.Id = dtoObject.ScanningTargetId;
        }

        return report;
    }

    protected override ReportScanningTargetDto ConvertUtcToDatabaseTime(ReportScanningTargetDto target)
    {
        // Schedule times are converted against the "RecurScanInfo" table name, column by column; a
        // null schedule is returned as is.
        target.ScanSchedule = ConvertScanScheduleUtcToDatabaseTime(target.ScanSchedule, "RecurScanInfo");
        return target;
    }
}
