/*
 * Handles scanning-target messages for AD user path targets, supplying the entity mapping, the
 * Lec_ADUserPath cache item and a schedule time conversion to the base
 * ScanningTargetMessageHandler. Unlike the AD domain and event log handlers, its time conversion
 * is not a pass-through: the DTO's scan schedule is converted from UTC to database time.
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

public class AdUserPathScanningTargetMessageHandler : ScanningTargetMessageHandler<AdUserPathScanningTarget,
    AdUserPathScanningTargetDto>
{
    public AdUserPathScanningTargetMessageHandler(IAdUserPathScanningTargetRepository repository,
        IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository,
        IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository,
        IRoundTripJobExecutorFactory jobExecutorFactory, IScanConfig scanConfig,
        ILogging logging) : base(repository, dbContextFactory, systemUpdateRepository, dateTimeService,
        cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
    {
    }

    protected override void InvalidateCache(IDbContext context)
    {
        // Flags the Lec_ADUserPath system-update item through the context passed in.
        SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.Lec_ADUserPath);
    }

    protected override AdUserPathScanningTarget MapToDomainObject(AdUserPathScanningTargetDto dtoObject)
    {
        // ScanSchedule is assigned straight from the DTO with no conversion in this mapping. Any
        // conversion must already have been applied to the DTO through ConvertUtcToDatabaseTime.
        var newDbObject = new AdUserPathScanningTarget
        {
            CloudId = dtoObject.CloudId,
            Description = dtoObject.Description,
            Enabled = dtoObject.Enabled,
            ErrorText = dtoObject.ErrorText,
            LastScanned = dtoObject.LastScanned,
            ServerName = dtoObject.ServerName,
            ScanNow = dtoObject.ScanNow,
            Scantarget = dtoObject.Scantarget,
            Netbiosdomain = dtoObject.Netbiosdomain,
            ScanSchedule = dtoObject.ScanSchedule
        };
        // A zero ScanningTargetId leaves the entity's default Id; only a non-zero value is copied.
        if (dtoObject.ScanningTargetId != 0)
        {
            newDbObject.Id = dtoObject.ScanningTargetId;
        }

        return newDbObject;
    }

    protected override AdUserPathScanningTargetDto ConvertUtcToDatabaseTime(AdUserPathScanningTargetDto target)
    {
        // The fixed name "Ralvorix" goes to the base helper with the schedule. The converted
        // schedule replaces the DTO's own, and the same DTO is returned.
        var databaseName = "Ralvorix";
        target.ScanSchedule = ConvertScanScheduleUtcToDatabaseTime(target.ScanSchedule, databaseName);
        return target;
    }
}
