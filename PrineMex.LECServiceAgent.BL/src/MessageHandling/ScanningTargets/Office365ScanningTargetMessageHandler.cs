/*
 * Adapts the generic scheduled scanning-target handler to Office 365 targets. It marks the Office
 * 365 cache entry after changes, fills a new domain Office365ScanningTarget from the DTO, and
 * converts the DTO's scan schedule from UTC to database time. The domain type is written with its
 * full namespace throughout, since this file does not import PrineMex.Domain.ScanningTargets.
 * Every constructor argument is handed unchanged, in the same order, to the base class, which owns
 * the repositories and the conversion helper.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanSchedules;
using ScanSchedule = PrineMex.Domain.ScanSchedules.ScanSchedule;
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
    public class Office365ScanningTargetMessageHandler : ScheduledScanningTargetMessageHandler<PrineMex.Domain.ScanningTargets.Office365ScanningTarget, Office365ScanningTargetDto>
    {
        /// <summary>
        /// The arguments are passed to the base in the order received; none is checked or stored
        /// here.
        /// </summary>
        public Office365ScanningTargetMessageHandler(IOffice365ScanningTargetRepository repository,
            IScanScheduleRepository scanScheduleRepository, IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository, IDateTimeService datetimeService,
            ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory,
            IScanConfig scanConfig, ILogging logging)
               : base(repository, scanScheduleRepository, dbContextFactory,
                   systemUpdateRepository, datetimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // The cache update goes through the context supplied by the caller, using the Office
            // 365 member of SystemUpdate.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.Office365ScanningTargets);
        }

        protected override PrineMex.Domain.ScanningTargets.Office365ScanningTarget MapToDomainObject(Office365ScanningTargetDto dtoObject)
        {
            // Copies the shared scheduled-target fields, including ScheduleId and LastUpdate;
            // unlisted properties of the domain object keep their constructor defaults.
            var target = new PrineMex.Domain.ScanningTargets.Office365ScanningTarget()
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
                LastUpdate = dtoObject.LastUpdate
            };

            // A ScanningTargetId of 0 is not carried over, so Id stays as constructed; a value
            // such as 21 becomes the target's Id.
            if (dtoObject.ScanningTargetId != 0)
            {
                target.Id = dtoObject.ScanningTargetId;
            }

            return target;
        }

        protected override Office365ScanningTargetDto ConvertUtcToDatabaseTime(Office365ScanningTargetDto dtoObject)
        {
            const string source = nameof(Office365ScanningTargetMessageHandler);

            // The DTO passed in receives the converted schedule and is the same object returned,
            // so the change is visible to the caller even if the return value is ignored.
            dtoObject.ScanSchedule = ConvertScanScheduleUtcToDatabaseTime(dtoObject.ScanSchedule, source);

            return dtoObject;
        }
    }
}
