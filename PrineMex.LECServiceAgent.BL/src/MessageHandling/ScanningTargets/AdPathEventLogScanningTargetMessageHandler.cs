/*
 * Handles scanning-target messages for AD path event log targets, which are stored as
 * BaseEventLogScanningTarget, and leaves the add and update flow to the base
 * ScanningTargetMessageHandler. It supplies only the type-specific pieces: the DTO-to-entity
 * mapping, the Lec_BaseEvent cache item to flag, and a time conversion that leaves the DTO
 * untouched.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets;

using PrineMex.Domain.ScanSchedules;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL;

public class AdPathEventLogScanningTargetMessageHandler : ScanningTargetMessageHandler<BaseEventLogScanningTarget,
    BaseEventLogScanningTargetDto>
{
    public AdPathEventLogScanningTargetMessageHandler(IAdPathEventLogsScanningTargetRepository repository,
        IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository,
        IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository,
        IRoundTripJobExecutorFactory jobExecutorFactory, IScanConfig scanConfig,
        ILogging logging) : base(repository, dbContextFactory, systemUpdateRepository, dateTimeService,
        cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
    {
    }

    protected override void InvalidateCache(IDbContext context)
    {
        // Flags the Lec_BaseEvent system-update item through the context passed in.
        SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.Lec_BaseEvent);
    }

    protected override BaseEventLogScanningTarget MapToDomainObject(BaseEventLogScanningTargetDto dtoObject)
    {
        // Scantype is copied here; the AD user path mapping has no such field.
        var newDbObject = new BaseEventLogScanningTarget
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
        // The schedule goes through SetScanSchedule rather than a direct assignment, unlike
        // the other target types.
        newDbObject.SetScanSchedule(dtoObject.ScanSchedule);
        // Id is set only for a non-zero ScanningTargetId. Zero leaves the entity's default Id,
        // whereas the AD domain mapping copies it unconditionally.
        if (dtoObject.ScanningTargetId != 0)
        {
            newDbObject.Id = dtoObject.ScanningTargetId;
        }

        return newDbObject;
    }

    protected override BaseEventLogScanningTargetDto ConvertUtcToDatabaseTime(BaseEventLogScanningTargetDto target)
    {
        // database time currently (april 2025) has no impact on event log
        return target;
    }
}
