/*
 * Handles incoming messages for Office 365 V2 scanning targets by supplying the three
 * type-specific hooks of its generic base. ConvertUtcToDatabaseTime rewrites the DTO's scan
 * schedule times. MapToDomainObject then turns the converted DTO into an Office365V2ScanningTarget
 * entity. After a save, InvalidateCache marks the Office 365 V2 cache item as updated. The
 * constructor only forwards its dependencies, including the scan schedule repository, to
 * ScheduledScanningTargetMessageHandler.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets;

public class Office365V2ScanningTargetMessageHandler : ScheduledScanningTargetMessageHandler<Office365V2ScanningTarget, Office365V2ScanningTargetDto>
{
    public Office365V2ScanningTargetMessageHandler(IOffice365V2ScanningTargetRepository repository,
        IScanScheduleRepository scanScheduleRepository,
        IDbContextFactory dbContextFactory,
        ISystemUpdateRepository systemUpdateRepository,
        IDateTimeService datetimeService,
        ICloudConfigurationRepository cloudConfigurationRepository,
        IRoundTripJobExecutorFactory jobExecutorFactory,
        ILogging logging,
        PrineMex.BL.IScanConfig scanConfig)
        : base(repository,
            scanScheduleRepository,
            dbContextFactory,
            systemUpdateRepository,
            datetimeService,
            cloudConfigurationRepository,
            jobExecutorFactory,
            scanConfig,
            logging)
    {
    }

    protected override void InvalidateCache(IDbContext context)
    {
        SystemUpdateRepository.UpdateCacheItems(context, [PrineMex.Domain.Enums.SystemUpdate.Office365V2ScanningTargetUpdated]);
    }

    /// <summary>
    /// Copies the DTO fields one to one into a new entity, including the schedule object and
    /// ScheduleId.
    /// </summary>
    protected override Office365V2ScanningTarget MapToDomainObject(Office365V2ScanningTargetDto dtoObject)
    {
        var office365ScanningTarget = new Office365V2ScanningTarget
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
            LastUpdate = dtoObject.LastUpdate,
            Name = dtoObject.Name
        };

        // A ScanningTargetId of 0 means no stored key is known, so Id keeps its default for an
        // insert. A non-zero value, such as 42, gives the entity Id 42 so that an update addresses
        // that row.
        if (dtoObject.ScanningTargetId != 0)
        {
            office365ScanningTarget.Id = dtoObject.ScanningTargetId;
        }

        return office365ScanningTarget;
    }

    protected override Office365V2ScanningTargetDto ConvertUtcToDatabaseTime(Office365V2ScanningTargetDto dtoObject)
    {
        // Converts the schedule's seven day times using "Office365" as the table name, mutating
        // the DTO in place; a null schedule passes through unchanged.
        dtoObject.ScanSchedule = ConvertScanScheduleUtcToDatabaseTime(dtoObject.ScanSchedule, "Office365");
        return dtoObject;
    }
}
