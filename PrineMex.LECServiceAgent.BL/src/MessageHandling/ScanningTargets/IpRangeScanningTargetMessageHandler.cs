/*
 * Adapts the generic scanning-target handler, not the scheduled variant, to IP-range targets. That
 * base takes no scan-schedule repository, so the constructor passes one argument fewer than the
 * sibling handlers. Its overrides mark the IP-range cache entry, copy the range, ping, SSH and SIP
 * settings from an IpRangeScanningTargetDto into an IpRangeScanningTarget, and still convert the
 * DTO's ScanSchedule to database time through the base helper.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanSchedules;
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
    /// <summary>
    /// Derives from ScanningTargetMessageHandler, so no scan-schedule repository is supplied even
    /// though a ScanSchedule value is mapped and converted.
    /// </summary>
    public class IpRangeScanningTargetMessageHandler : ScanningTargetMessageHandler<IpRangeScanningTarget, IpRangeScanningTargetDto>
    {
        public IpRangeScanningTargetMessageHandler(IIpRangeScanningTargetRepository repository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, IScanConfig scanConfig, ILogging logging) 
            : base(repository, dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
        }

        protected override void InvalidateCache(IDbContext context)
        {
            // Marks the IP-range scanning-target cache entry through the caller's context.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.IpRangeScanningTargets);
        }

        protected override IpRangeScanningTarget MapToDomainObject(IpRangeScanningTargetDto dtoObject)
        {
            // Besides the common fields, this mapping copies the IP start and end, ping timeout
            // and ping switch, the Windows-ignore flags, the last IP scan, SSH settings, SIP port
            // and whether pinged addresses are saved. Unlike the scheduled handlers, it sets no
            // ScheduleId or LastUpdate.
            var target = new IpRangeScanningTarget()
            {
                ServerName = dtoObject.ServerName,
                Enabled = dtoObject.Enabled,
                ScanNow = dtoObject.ScanNow,
                LastScanned = dtoObject.LastScanned,
                Description = dtoObject.Description,
                ErrorText = dtoObject.ErrorText,
                CloudId = dtoObject.CloudId,
                Ipstart = dtoObject.Ipstart,
                Ipend = dtoObject.Ipend,
                PingTimeout = dtoObject.PingTimeout,
                IpIgnoreWindows = dtoObject.IpIgnoreWindows,
                DontPing = dtoObject.DontPing,
                LastIPscan = dtoObject.LastIPscan,
                NoSsh = dtoObject.NoSsh,
                SshPort = dtoObject.SshPort,
                SavePingedIp = dtoObject.SavePingedIp,
                IpIgnoreKnownWindows = dtoObject.IpIgnoreKnownWindows,
                SipPort = dtoObject.SipPort,
                ScanSchedule = dtoObject.ScanSchedule
            };

            // Id is set only for a nonzero ScanningTargetId; with 0 the constructor's Id stays,
            // with 12 the target gets Id 12.
            if (dtoObject.ScanningTargetId != 0)
            {
                target.Id = dtoObject.ScanningTargetId;
            }
            return target;
        }

        protected override IpRangeScanningTargetDto ConvertUtcToDatabaseTime(IpRangeScanningTargetDto target)
        {
            const string source = nameof(IpRangeScanningTargetMessageHandler);

            // The conversion helper comes from the non-scheduled base; its result overwrites the
            // schedule on the passed-in DTO, which is returned unchanged otherwise.
            target.ScanSchedule = ConvertScanScheduleUtcToDatabaseTime(target.ScanSchedule, source);
            return target;
        }
    }
}
