/*
 * Supplies the asset-group scanning-target specifics to the plain, non-scheduled scanning-target
 * base class. Unlike the scheduled handlers, it takes no scan schedule repository. It maps onto
 * AssetTypeScanningTarget and refreshes the AssetType cache item, which makes it share both the
 * domain type and the cache key with the asset-type handler. Its overrides copy the DTO onto a new
 * domain object and convert the DTO's scan schedule from UTC to database time in minutes.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.BL;
using PrineMex.Logging;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public class AssetGroupScanningTargetMessageHandler: ScanningTargetMessageHandler<AssetTypeScanningTarget, AssetGroupScanningTargetDto>
    {
        /// <summary>
        /// All dependencies are forwarded to the base in the same order they arrive.
        /// </summary>
        public AssetGroupScanningTargetMessageHandler(IAssetGroupScanningTargetRepository repository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, IScanConfig scanConfig, ILogging logging)
            : base(repository, dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Refreshes the AssetType cache item, the same one the asset-type handler refreshes,
            // through the caller's context.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.AssetType);
        }

        protected override AssetTypeScanningTarget MapToDomainObject(AssetGroupScanningTargetDto dtoObject)
        {
            // Only fields present on the asset DTO are copied. No ScheduleId is set here, while
            // the scheduled handlers do set one.
            var target = new AssetTypeScanningTarget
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

            // A zero id leaves Id at the value a new object starts with. Any other value, for
            // example 7, is copied onto Id.
            if (dtoObject.ScanningTargetId != 0)
            {
                target.Id = dtoObject.ScanningTargetId;
            }

            return target;
        }

        protected override AssetGroupScanningTargetDto ConvertUtcToDatabaseTime(AssetGroupScanningTargetDto target)
        {
            const string timeUnit = "minutes";

            // Converts in place: the same DTO is changed and returned, so no copy is made.
            target.ScanSchedule = ConvertScanScheduleUtcToDatabaseTime(target.ScanSchedule, timeUnit);

            return target;
        }
    }
}
