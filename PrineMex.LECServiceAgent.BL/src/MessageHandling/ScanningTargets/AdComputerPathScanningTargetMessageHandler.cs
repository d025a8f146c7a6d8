/*
 * Adapts the shared scanning-target message handling to AD computer path targets by supplying
 * three type-specific steps: cache invalidation, DTO-to-entity mapping and schedule time
 * conversion. The repository and other services are passed straight to the base handler, which
 * holds the rest of the handling.
 */
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.BL;
using Ralvorix.EF.Toolkit;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public class AdComputerPathScanningTargetMessageHandler : ScanningTargetMessageHandler<WindowsComputerBaseScanningTarget, WindowsComputerBaseScanningTargetDto>
    {
        public AdComputerPathScanningTargetMessageHandler(
            IAdComputerScanningTargetRepository repository, IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory, IScanConfig scanConfig, ILogging logging) : base(
            repository, dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Marks only the AD computer scanning-target cache item, leaving other target caches
            // untouched.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.AdcomputerScanningtargetsP);
        }

        protected override WindowsComputerBaseScanningTarget MapToDomainObject(WindowsComputerBaseScanningTargetDto dtoObject)
        {
            // Copies the DTO fields one to one, except Scantype, which is stored as its string
            // form.
            WindowsComputerBaseScanningTarget target = new WindowsComputerBaseScanningTarget {
                CloudId = dtoObject.CloudId, Description = dtoObject.Description, Enabled = dtoObject.Enabled, ErrorText = dtoObject.ErrorText, LastScanned = dtoObject.LastScanned, ServerName = dtoObject.ServerName, ScanNow = dtoObject.ScanNow, Scantype = dtoObject.Scantype.ToString(), Scantarget = dtoObject.Scantarget, Netbiosdomain = dtoObject.Netbiosdomain, ScanSchedule = dtoObject.ScanSchedule};
            // A ScanningTargetId of 0 leaves Id at its default, so the entity carries no existing
            // key; any nonzero value, such as 42, becomes the Id.
            if(dtoObject.ScanningTargetId != 0)
                target.Id = dtoObject.ScanningTargetId;
            return target;
        }

        protected override WindowsComputerBaseScanningTargetDto ConvertUtcToDatabaseTime(WindowsComputerBaseScanningTargetDto target)
        {
            // Backslashes escape the colons so they are written literally rather than as the
            // culture's time separator.
            const string datetimeFormat = "yyyy-MM-dd HH\\:mm\\:ss";
            // The DTO is changed in place and the same instance is returned.
            target.ScanSchedule = ConvertScanScheduleUtcToDatabaseTime(target.ScanSchedule, datetimeFormat);

            return target;
        }
    }
}
