/*
 * Adapts the generic scheduled scanning-target handler to ChromeOS targets by supplying three
 * overrides. They pick the cache entry to mark after a change, copy an incoming
 * ChromeOsScanningTargetDto into a new ChromeOsScanningTarget domain object, and convert the DTO's
 * scan schedule from UTC to database time. The repositories, the date-time service and the
 * conversion helper belong to the base class; this class forwards its constructor arguments and
 * reads SystemUpdateRepository from it.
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
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Roundtrip;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public class ChromeOsScanningTargetMessageHandler : ScheduledScanningTargetMessageHandler<ChromeOsScanningTarget, ChromeOsScanningTargetDto>
    {
        /// <summary>
        /// The constructor takes dbContextFactory ahead of scanScheduleRepository but hands them to
        /// the base in the base's order, so positional callers must follow this signature and not
        /// the base's.
        /// </summary>
        public ChromeOsScanningTargetMessageHandler(IChromeOsScanningTargetRepository repository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IScanScheduleRepository scanScheduleRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, IScanConfig scanConfig, ILogging logging) 
            : base(repository, scanScheduleRepository, dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // The cache update runs through the context the caller passes in, together with
            // whatever else that context is doing.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.ChromeOsScanningTargets);
        }

        protected override ChromeOsScanningTarget MapToDomainObject(ChromeOsScanningTargetDto dtoObject)
        {
            var target = new ChromeOsScanningTarget()
            {
                Enabled = dtoObject.Enabled,
                ScanNow = dtoObject.ScanNow,
                LastScanned = dtoObject.LastScanned,
                Description = dtoObject.Description,
                ErrorText = dtoObject.ErrorText,
                CloudId = dtoObject.CloudId,
                ScheduleId = dtoObject.ScheduleId,
                ScanSchedule = dtoObject.ScanSchedule,
                ServerName = dtoObject.ServerName,
                LastUpdate = dtoObject.LastUpdate,
            };

            // A ScanningTargetId of 0 is not copied, so the object keeps the Id its constructor
            // gives; a DTO carrying 17 yields a target whose Id is 17.
            if (dtoObject.ScanningTargetId != 0)
            {
                target.Id = dtoObject.ScanningTargetId;
            }
            return target;
        }

        protected override ChromeOsScanningTargetDto ConvertUtcToDatabaseTime(ChromeOsScanningTargetDto dtoObject)
        {
            const string source = nameof(ChromeOsScanningTargetMessageHandler);

            // The helper's result replaces the schedule on the same DTO instance that is then
            // returned, so the caller's object is changed in place; the class name goes along as
            // the source label.
            dtoObject.ScanSchedule = ConvertScanScheduleUtcToDatabaseTime(dtoObject.ScanSchedule, source);
            return dtoObject;
        }
    }
}
