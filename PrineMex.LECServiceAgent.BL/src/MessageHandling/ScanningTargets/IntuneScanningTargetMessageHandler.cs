/*
 * Adapts the generic scheduled scanning-target handler to Intune targets. It marks the Intune
 * scanning-target cache entry, builds an IntuneScanningTarget from the fields of an
 * IntuneScanningTargetDto, and swaps the DTO's scan schedule for its database-time form.
 * Dependencies and the shared conversion helper come from the base class, which receives every
 * constructor argument unchanged and in the same order.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanSchedules;
using ScanSchedule = PrineMex.Domain.ScanSchedules.ScanSchedule;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Roundtrip;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public class IntuneScanningTargetMessageHandler : ScheduledScanningTargetMessageHandler<IntuneScanningTarget, IntuneScanningTargetDto>
    {
        public IntuneScanningTargetMessageHandler(IIntuneScanningTargetRepository repository, IScanScheduleRepository scanScheduleRepository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, IScanConfig scanConfig, ILogging logging) 
            : base(repository, scanScheduleRepository, dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // SystemUpdate.IntuneScanningTargets is the entry marked here; the V2 handler uses a
            // separate member, so the two caches are flagged independently.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.IntuneScanningTargets);
        }

        protected override IntuneScanningTarget MapToDomainObject(IntuneScanningTargetDto dtoObject)
        {
            // Only the listed fields are copied; any other property of the domain object keeps its
            // constructor default.
            var target = new IntuneScanningTarget()
            {
                ServerName = dtoObject.ServerName,
                Enabled = dtoObject.Enabled,
                ScanNow = dtoObject.ScanNow,
                LastScanned = dtoObject.LastScanned,
                Description = dtoObject.Description,
                ErrorText = dtoObject.ErrorText,
                CloudId = dtoObject.CloudId,
                ScheduleId = dtoObject.ScheduleId,
                ScanSchedule = dtoObject.ScanSchedule,
                LastUpdate = dtoObject.LastUpdate,
            };

            // Zero means no id was supplied, so Id is left untouched; any other value, such as 5,
            // is written through as Id 5.
            if (dtoObject.ScanningTargetId != 0)
            {
                target.Id = dtoObject.ScanningTargetId;
            }
            return target;
        }

        protected override IntuneScanningTargetDto ConvertUtcToDatabaseTime(IntuneScanningTargetDto dtoObject)
        {
            const string source = nameof(IntuneScanningTargetMessageHandler);

            // The DTO is modified in place and returned as-is, so the caller's reference and the
            // return value are the same object after this call.
            dtoObject.ScanSchedule = ConvertScanScheduleUtcToDatabaseTime(dtoObject.ScanSchedule, source);

            return dtoObject;
        }
    }
}
