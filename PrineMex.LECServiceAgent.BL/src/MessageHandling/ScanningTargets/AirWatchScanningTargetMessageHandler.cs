/*
 * Supplies the VMware Workspace ONE UEM scanning-target specifics to its scheduled-target base
 * class through three overrides. The first names the system-update cache item to refresh. The
 * second builds a new domain object from an incoming DTO, field by field. The third shifts the
 * DTO's scan schedule from UTC to database time in minutes. The constructor only forwards its
 * dependencies to the base.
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
    public class AirWatchScanningTargetMessageHandler: ScheduledScanningTargetMessageHandler<VMwareWorkspaceOneUemScanningTarget, VMwareWorkspaceOneUemScanningTargetDto>
    {
        /// <summary>
        /// The parameter order differs from the base call: scanScheduleRepository is passed second
        /// to the base but comes fourth here, so match arguments by name when adding or moving one.
        /// </summary>
        public AirWatchScanningTargetMessageHandler(IVMwareWorkspaceOneUemScanningTargetRepository repository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IScanScheduleRepository scanScheduleRepository,
            IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, IScanConfig scanConfig, ILogging logging)
            : base(repository, scanScheduleRepository, dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Refreshes the AWT cache item through the caller's context rather than a new one.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.AWT);
        }

        protected override VMwareWorkspaceOneUemScanningTarget MapToDomainObject(VMwareWorkspaceOneUemScanningTargetDto dtoObject)
        {
            var target = new VMwareWorkspaceOneUemScanningTarget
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
            };

            // A ScanningTargetId of zero is read as "no id", so Id keeps whatever value a new
            // object starts with. A non-zero id, for example 42, is copied onto Id.
            if (dtoObject.ScanningTargetId != 0)
            {
                target.Id = dtoObject.ScanningTargetId;
            }

            return target;
        }

        protected override VMwareWorkspaceOneUemScanningTargetDto ConvertUtcToDatabaseTime(VMwareWorkspaceOneUemScanningTargetDto dtoObject)
        {
            // This unit string goes to the shared base conversion, and every handler in these
            // files passes "minutes".
            const string timeUnit = "minutes";

            // Replaces the schedule on the same DTO instance that is returned, so the caller's
            // object already holds the converted value.
            dtoObject.ScanSchedule = ConvertScanScheduleUtcToDatabaseTime(dtoObject.ScanSchedule, timeUnit);

            return dtoObject;
        }
    }
}
