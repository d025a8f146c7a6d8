/*
 * Supplies the AWS region scanning-target specifics to the scheduled-target base class, forwarding
 * each constructor dependency in the order the base takes them. InvalidateCache refreshes the
 * AWSRegions cache item through the caller's context. MapToDomainObject copies the DTO, including
 * its RegionId and ScheduleId, onto a new AwsScanningRegion and sets Id only when the DTO's id is
 * non-zero. ConvertUtcToDatabaseTime converts the schedule in place, with minutes as the unit.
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
    public class AwsRegionScanningTargetMessageHandler : ScheduledScanningTargetMessageHandler<AwsScanningRegion, AwsScanningRegionDto>
    {
        /// <summary>
        /// The scan schedule repository is the extra dependency the scheduled base needs and the
        /// plain base does not.
        /// </summary>
        public AwsRegionScanningTargetMessageHandler(IAwsScanningRegionRepository repository, IScanScheduleRepository scanScheduleRepository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository,
            IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, IScanConfig scanConfig, ILogging logging)
            : base(repository, scanScheduleRepository, dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Uses the caller's context, so no separate context is opened for the cache update.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.AWSRegions);
        }

        protected override AwsScanningRegion MapToDomainObject(AwsScanningRegionDto dtoObject)
        {
            var target = new AwsScanningRegion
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
                RegionId = dtoObject.RegionId,
            };

            // An id of zero leaves Id untouched at its initial value. A non-zero id, for instance
            // 3, is copied onto Id.
            if (dtoObject.ScanningTargetId != 0)
            {
                target.Id = dtoObject.ScanningTargetId;
            }

            return target;
        }

        protected override AwsScanningRegionDto ConvertUtcToDatabaseTime(AwsScanningRegionDto dtoObject)
        {
            const string timeUnit = "minutes";

            // Writes the converted schedule back onto the incoming DTO instead of a copy, and
            // returns that same object.
            dtoObject.ScanSchedule = ConvertScanScheduleUtcToDatabaseTime(dtoObject.ScanSchedule, timeUnit);

            return dtoObject;
        }
    }
}
