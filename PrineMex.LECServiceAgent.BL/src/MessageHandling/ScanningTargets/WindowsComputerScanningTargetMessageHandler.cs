/*
 * Handles scan-target messages for Windows computer targets. It maps the message DTO to the
 * computer target entity, converts the schedule times to database time and flags the Windows
 * computer cache items. It derives from the generic handler rather than the scheduled one, so this
 * class's code does not look up, save or remove any schedule row.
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
    public class WindowsComputerScanningTargetMessageHandler : ScanningTargetMessageHandler<WindowsComputerBaseScanningTarget, WindowsComputerBaseScanningTargetDto>

    {
        public WindowsComputerScanningTargetMessageHandler(IWindowsComputerScanningTargetRepository repository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, PrineMex.BL.IScanConfig scanConfig, Logging.ILogging logging)
            : base(repository, dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
        }

        /// <summary>
        /// Flags the Windows computer group of cached items through the system-update repository,
        /// on the caller's context.
        /// </summary>
        protected override void InvalidateCache(IDbContext context)
        {
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.WINDOWS_COMPUTER);
        }

        protected override WindowsComputerBaseScanningTarget MapToDomainObject(WindowsComputerBaseScanningTargetDto dtoObject)
        {
            // Scantype is stored on the entity as the ToString text of the DTO value, while the
            // other fields are copied as they are; the schedule is assigned directly, as it is for
            // SCCM.
            var obj = new WindowsComputerBaseScanningTarget
            {
                CloudId = dtoObject.CloudId,
                Description = dtoObject.Description,
                Enabled = dtoObject.Enabled,
                ErrorText = dtoObject.ErrorText,
                LastScanned = dtoObject.LastScanned,
                ServerName = dtoObject.ServerName,
                ScanNow = dtoObject.ScanNow,
                Scantype = dtoObject.Scantype.ToString(),
                Scantarget = dtoObject.Scantarget,
                Netbiosdomain = dtoObject.Netbiosdomain,
                ScanSchedule = dtoObject.ScanSchedule
            };
            // Id is set only when the message names a stored target; zero leaves the default so
            // the entity can be added as new.
            if (dtoObject.ScanningTargetId != default)
                obj.Id = dtoObject.ScanningTargetId;

            return obj;
        }

        protected override WindowsComputerBaseScanningTargetDto ConvertUtcToDatabaseTime(WindowsComputerBaseScanningTargetDto target)
        {
            // The schedule is converted from UTC by the shared helper and written back into the
            // same DTO, which is then returned to the caller.
            const string name = nameof(target.ScanSchedule);
            target.ScanSchedule = ConvertScanScheduleUtcToDatabaseTime(target.ScanSchedule, name);
            return target;
        }
    }
}
