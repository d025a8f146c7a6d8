/*
 * Handles scan-target messages for Windows event log targets through the generic handler, with no
 * separate schedule table of their own. It maps the message DTO to an event-log target entity,
 * flags the event-log cache items and does no time conversion.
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
using Microsoft.EntityFrameworkCore;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public class WindowsComputerEventLogScanningTargetMessageHandler : ScanningTargetMessageHandler<BaseEventLogScanningTarget, BaseEventLogScanningTargetDto>

    {
        public WindowsComputerEventLogScanningTargetMessageHandler(IWindowsComputerEventLogScanningTargetRepository repository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, PrineMex.BL.IScanConfig scanConfig, Logging.ILogging logging)
            : base(repository, dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
        }

        /// <summary>
        /// Flags the event-log group of cached items through the system-update repository, using
        /// the caller's context.
        /// </summary>
        protected override void InvalidateCache(IDbContext context)
        {
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.WINDOWS_EVENT_LOG);
        }

        protected override BaseEventLogScanningTarget MapToDomainObject(BaseEventLogScanningTargetDto dtoObject)
        {
            var obj = new BaseEventLogScanningTarget
            {
                CloudId = dtoObject.CloudId,
                Description = dtoObject.Description,
                Enabled = dtoObject.Enabled,
                ErrorText = dtoObject.ErrorText,
                LastScanned = dtoObject.LastScanned,
                ServerName = dtoObject.ServerName,
                ScanNow = dtoObject.ScanNow,
                Scantype = dtoObject.Scantype,
                Scantarget = dtoObject.Scantarget,
                Netbiosdomain = dtoObject.Netbiosdomain
            };
            // Unlike the SCCM and Windows computer mappings, which assign ScanSchedule directly,
            // this mapping hands the schedule to SetScanSchedule.
            obj.SetScanSchedule(dtoObject.ScanSchedule);
            // Id is set only for a known target; a zero ScanningTargetId leaves the default so the
            // entity can be added as new.
            if (dtoObject.ScanningTargetId != default)
                obj.Id = dtoObject.ScanningTargetId;

            return obj;
        }

        /// <summary>
        /// Returns the DTO unchanged, so schedule times reach the entity as they arrived, with no
        /// conversion to database time.
        /// </summary>
        protected override BaseEventLogScanningTargetDto ConvertUtcToDatabaseTime(BaseEventLogScanningTargetDto target)
        {
            return target;
        }
    }
}
