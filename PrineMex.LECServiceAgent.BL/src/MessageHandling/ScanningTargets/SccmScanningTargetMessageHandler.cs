/*
 * Handles scan-target messages for SCCM targets by supplying the three type-specific hooks that
 * the scheduled base handler calls: the cache group to refresh, the DTO-to-entity mapping and the
 * schedule time conversion. During an update the base handler converts times first, saves the
 * schedule, then maps and saves the target, and finally calls InvalidateCache on the context it
 * saved with.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public class SccmScanningTargetMessageHandler : ScheduledScanningTargetMessageHandler<SccmScanningTarget, SccmScanningTargetDto>
    {
        public SccmScanningTargetMessageHandler(ISccmScanningTargetRepository repository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IScanScheduleRepository scanScheduleRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, PrineMex.BL.IScanConfig scanConfig, Logging.ILogging logging)
            : base(repository, scanScheduleRepository, dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
        }

        /// <summary>
        /// Flags the SCCM group of cached items through the system-update repository; the base
        /// handler calls this right after an add or an update is saved, using that same context.
        /// </summary>
        protected override void InvalidateCache(IDbContext context)
        {
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.SCCM);
        }

        protected override SccmScanningTarget MapToDomainObject(SccmScanningTargetDto dtoObject)
        {
            var obj = new SccmScanningTarget
            {
                CloudId = dtoObject.CloudId,
                Description = dtoObject.Description,
                Enabled = dtoObject.Enabled,
                ErrorText = dtoObject.ErrorText,
                LastScanned = dtoObject.LastScanned,
                ServerName = dtoObject.ServerName,
                ScanNow = dtoObject.ScanNow,
                ScanSchedule = dtoObject.ScanSchedule,
                ScheduleId = dtoObject.ScheduleId,
                Name = dtoObject.Name,
                LastUpdate = dtoObject.LastUpdate,
            };
            // A zero ScanningTargetId means no stored row is known, so Id keeps its default and
            // the entity can be inserted; on the update path the base handler first copies the
            // found row's Id into the DTO, so the mapped entity carries the stored Id.
            if (dtoObject.ScanningTargetId != default) obj.Id = dtoObject.ScanningTargetId;
            return obj;
        }

        protected override SccmScanningTargetDto ConvertUtcToDatabaseTime(SccmScanningTargetDto dtoObject)
        {
            // Only the schedule carries times that need converting here; the DTO is changed in
            // place and the same instance is returned, which HandleUpdate then uses for both the
            // schedule save and the mapping.
            const string name = nameof(dtoObject.ScanSchedule);
            dtoObject.ScanSchedule = ConvertScanScheduleUtcToDatabaseTime(dtoObject.ScanSchedule, name);
            return dtoObject;
        }
    }
}
