/*
 * Supplies the asset-type scanning-target specifics to the non-scheduled scanning-target base
 * class. The constructor forwards its dependencies unchanged. InvalidateCache refreshes the
 * AssetType cache item. MapToDomainObject copies each listed DTO field onto a new
 * AssetTypeScanningTarget and sets Id only for a non-zero target id. ConvertUtcToDatabaseTime
 * rewrites the DTO's scan schedule in place, using minutes as the unit.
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
    public class AssetTypeScanningTargetMessageHandler: ScanningTargetMessageHandler<AssetTypeScanningTarget, AssetTypeScanningTargetDto>
    {
        /// <summary>
        /// Unlike the scheduled handlers, this constructor takes no scan schedule repository. Its
        /// order matches the base call.
        /// </summary>
        public AssetTypeScanningTargetMessageHandler(IAssetTypeScanningTargetRepository repository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, IScanConfig scanConfig, ILogging logging)
            : base(repository, dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // The cache update goes through the context the caller passes in.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.AssetType);
        }

        protected override AssetTypeScanningTarget MapToDomainObject(AssetTypeScanningTargetDto dtoObject)
        {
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

            // Zero is treated as "no id", so Id is left at its initial value. A non-zero id such
            // as 15 becomes the object's Id.
            if (dtoObject.ScanningTargetId != 0)
            {
                target.Id = dtoObject.ScanningTargetId;
            }

            return target;
        }

        protected override AssetTypeScanningTargetDto ConvertUtcToDatabaseTime(AssetTypeScanningTargetDto target)
        {
            // "minutes" is handed to the base conversion as the unit, the same as in the other
            // handlers.
            const string timeUnit = "minutes";

            // The converted schedule is stored back on the incoming DTO, and that same instance is
            // returned.
            target.ScanSchedule = ConvertScanScheduleUtcToDatabaseTime(target.ScanSchedule, timeUnit);

            return target;
        }
    }
}
