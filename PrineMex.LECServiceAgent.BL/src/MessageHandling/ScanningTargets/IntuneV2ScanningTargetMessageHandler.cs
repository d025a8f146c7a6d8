/*
 * Adapts the generic scheduled scanning-target handler to the second Intune target type. It marks
 * the IntuneV2 cache entry, copies an IntuneV2ScanningTargetDto into an IntuneV2ScanningTarget,
 * and converts the scan schedule to database time. Apart from the cache key and the extra Name
 * field, its mapping copies the same fields as the first Intune handler. The base class holds all
 * dependencies and supplies the conversion helper.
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
    public class IntuneV2ScanningTargetMessageHandler : ScheduledScanningTargetMessageHandler<IntuneV2ScanningTarget, IntuneV2ScanningTargetDto>
    {
        /// <summary>
        /// Logging comes before scanConfig in this signature, the reverse of the base call and the
        /// sibling handlers, so positional construction must use this order.
        /// </summary>
        public IntuneV2ScanningTargetMessageHandler(IIntuneV2ScanningTargetRepository repository, IScanScheduleRepository scanScheduleRepository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, ILogging logging, IScanConfig scanConfig )
            : base(repository, scanScheduleRepository, dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Uses its own SystemUpdate member, so changes here do not flag the first Intune
            // handler's cache.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.IntuneV2ScanningTargets);
        }

        protected override IntuneV2ScanningTarget MapToDomainObject(IntuneV2ScanningTargetDto dtoObject)
        {
            // Name is copied in addition to the shared fields; properties not listed keep their
            // constructor defaults.
            var target = new IntuneV2ScanningTarget()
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
                Name = dtoObject.Name
            };

            // A zero ScanningTargetId leaves Id as constructed; a nonzero one, such as 9, becomes
            // Id 9.
            if (dtoObject.ScanningTargetId != 0)
            {
                target.Id = dtoObject.ScanningTargetId;
            }
            return target;
        }

        protected override IntuneV2ScanningTargetDto ConvertUtcToDatabaseTime(IntuneV2ScanningTargetDto dtoObject)
        {
            const string source = nameof(IntuneV2ScanningTargetMessageHandler);

            // The converted schedule is stored back on the incoming DTO, which is then returned,
            // so callers see the change on their own object.
            dtoObject.ScanSchedule = ConvertScanScheduleUtcToDatabaseTime(dtoObject.ScanSchedule, source);

            return dtoObject;
        }
    }
}
