using System.Data;
using System.Linq.Expressions;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Azure;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
using PrineMex.LECServiceAgent.Exceptions;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.BL;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets;

public class AzureScanningTargetMessageHandler : ScanningTargetMessageHandler<AzureScanningTarget, AzureScanningTargetDto>
{
    private readonly IScanScheduleRepository scanScheduleRepository;
    private readonly IAzureScanningFilterRepository azureScanningFilterRepository;


    public AzureScanningTargetMessageHandler(IAzureScanningTargetRepository repository,
        IAzureScanningFilterRepository azureScanningFilterRepository, IScanScheduleRepository scanScheduleRepository,
        IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, IScanConfig scanConfig, ILogging logging) : base(repository,
            dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
    {
        this.scanScheduleRepository = scanScheduleRepository ?? throw new ArgumentNullException(nameof(scanScheduleRepository));
        this.azureScanningFilterRepository = azureScanningFilterRepository ?? throw new ArgumentNullException(nameof(azureScanningFilterRepository));
    }

    protected override IEnumerable<LecMessageResult> HandleAdd(AzureScanningTargetDto azureScanningTargetDto, IDbConnection dbConnection)
    {
        try
        {
            // Check if this Azure target already exists in the agent (by CloudId):
            // The cloud may resend AddAzureScanningTargetMessage on re-login even when the target already exists.
            // Delegate to HandleUpdate to preserve existing ScanNow, Enabled, and other agent-side settings.
            if (ExistenceCheck(azureScanningTargetDto, dbConnection))
            {
                // A repeated add is turned into an update, so the update acknowledgement and rules
                // apply instead of the add ones.
                return HandleUpdate(azureScanningTargetDto, dbConnection);
            }

            // Ensure the SubscriptionId is registered as a filter so FindResourceGroupIdsForAzureSubscription can find this ScanningTarget.
            AddSubscriptionIdAsFilter(azureScanningTargetDto);
            return base.HandleAdd(azureScanningTargetDto, dbConnection);
        }
        catch (Exception ex)
        {
            // Every failure is reported back as an AzureTargetAdded acknowledgement carrying the
            // exception, so nothing propagates to the caller.
            return
            [
                CreateAcknowledgement(OnPremToLecMessageAction.AzureTargetAdded, azureScanningTargetDto, success: false, exception: ex)
            ];
        }
    }

    protected override IEnumerable<LecMessageResult> HandleDelete(AzureScanningTargetDto azureScanningTargetDto, IDbConnection dbConnection)
    {
        var messages = new List<LecMessageResult>();
        try
        {
            // The schedule Id is resolved before base.HandleDelete removes the stored target. Any
            // exception adds a failure acknowledgement to the messages list.
            int scanScheduleId = azureScanningTargetDto.ScheduleId;
            if (scanScheduleId == 0)
            {
                scanScheduleId = GetScanScheduleId(dbConnection, azureScanningTargetDto.ScanningTargetId, azureScanningTargetDto.CloudId);
            }

            messages.AddRange(base.HandleDelete(azureScanningTargetDto, dbConnection));

            using IDbContext context = DbContextFactory.Create(dbConnection);
            // When ScheduleId is 0 it is resolved from the stored target. If that lookup finds
            // nothing, GetScanScheduleId throws, so no RemoveBy runs with Id 0.
            scanScheduleRepository.RemoveBy(x => x.Id == scanScheduleId, context);
        }
        catch (Exception ex)
        {
            messages.Add(CreateAcknowledgement(OnPremToLecMessageAction.AzureTargetDeleted, azureScanningTargetDto, success: false, exception: ex));
        }

        return messages;
    }

    protected override IEnumerable<LecMessageResult> HandleUpdate(AzureScanningTargetDto azureScanningTargetDto, IDbConnection dbConnection)
    {
        try
        {
            // Resolve ScanningTargetId from CloudId if not already set. This handles re-logins where the agent has
            // been recreated and the cloud has no knowledge of the on-premise ScanningTargetId.
            if (azureScanningTargetDto.ScanningTargetId == 0)
            {
                ResolveScanningTargetIdFromCloudId(azureScanningTargetDto, dbConnection);
            }

            // ScanningTargetId stays 0 when no stored target matches the CloudId. In that case the
            // schedule and filters are not touched here and the work is left to base.HandleUpdate.
            if (azureScanningTargetDto.ScanningTargetId > 0)
            {
                foreach (AzureScanningFilter azureScanningFilter in azureScanningTargetDto.Filters)
                {
                    azureScanningFilter.ScanningTargetId = azureScanningTargetDto.ScanningTargetId;
                }

                if (!azureScanningTargetDto.Filters.Any(x => x.Type == AzureFilterType.SubscriptionInclude && x.Filter == azureScanningTargetDto.SubscriptionId))
                {
                    AddSubscriptionIdAsFilter(azureScanningTargetDto);
                }

                if (azureScanningTargetDto.ScheduleId == 0)
                {
                    ResolveScanScheduleIdFromCloudId(azureScanningTargetDto, dbConnection);
                }

                // Convert UTC times to database time (original unconverted times are preserved in cloud template)
                azureScanningTargetDto = ConvertUtcToDatabaseTime(azureScanningTargetDto);

                using IDbContext context1 = DbContextFactory.Create(dbConnection);
                scanScheduleRepository.UpdateAndSave(azureScanningTargetDto.ScanSchedule, context1);
                // Filters are replaced wholesale: every stored filter for this target is removed
                // and the incoming list is re-added, which always holds the SubscriptionId include
                // filter.
                azureScanningFilterRepository.RemoveBy(x => x.ScanningTargetId == azureScanningTargetDto.ScanningTargetId, context1);
                // Filters arrive carrying the Ids they had before. Resetting each to 0 makes
                // AddRangeAndSave insert them as new rows after the RemoveBy above, rather than
                // pointing at rows that were just deleted.
                azureScanningTargetDto.Filters.ForEach(azureScanningFilter => azureScanningFilter.Id = 0);
                azureScanningFilterRepository.AddRangeAndSave(azureScanningTargetDto.Filters, context1);
            }
            else
            {
                // When still 0 after resolution attempts, register the SubscriptionId as a filter so
                // FindResourceGroupIdsForAzureSubscription can discover this ScanningTarget for the subscription.
                AddSubscriptionIdAsFilter(azureScanningTargetDto);
            }

            return base.HandleUpdate(azureScanningTargetDto, dbConnection);
        }
        catch (Exception ex)
        {
            // Failures, including those from base.HandleUpdate, become a single AzureTargetUpdated
            // acknowledgement carrying the exception.
            return
            [
                CreateAcknowledgement(OnPremToLecMessageAction.AzureTargetUpdated, azureScanningTargetDto, success: false, exception: ex)
            ];
        }
    }

    protected override void InvalidateCache(IDbContext context)
    {
        SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.AzureTarget);
    }

    protected override AzureScanningTarget MapToDomainObject(AzureScanningTargetDto dtoObject)
    {
        var azureScanningTarget = new AzureScanningTarget
        {
            ServerName = dtoObject.ServerName,
            Enabled = dtoObject.Enabled,
            ScanNow = dtoObject.ScanNow,
            LastScanned = dtoObject.LastScanned,
            Description = dtoObject.Description,
            ErrorText = dtoObject.ErrorText,
            CloudId = dtoObject.CloudId,
            ScanSchedule = dtoObject.ScanSchedule,
            Name = dtoObject.SubscriptionId,
            LastUpdate = dtoObject.LastUpdate,
            FiltersAsObject = dtoObject.Filters,
            ScheduleId = dtoObject.ScheduleId
        };

        // Set Id if available (for reconnect scenario where agent is being recreated)
        if (dtoObject.ScanningTargetId != 0)
        {
            azureScanningTarget.Id = dtoObject.ScanningTargetId;
        }

        return azureScanningTarget;
    }

    /// <summary>
    /// Ensures SubscriptionId is beforehand registered as a filter. That way FindResourceGroupIdsForAzureSubscription will still
    /// be able to find this ScanningTarget for the subscription, even when any other Azure filters are configured.
    /// </summary>
    /// <param name="azureScanningTargetDto">The dto containing the SubscriptionId</param>
    private static void AddSubscriptionIdAsFilter(AzureScanningTargetDto azureScanningTargetDto)
    {
        var filter = new AzureScanningFilter
        {
            Filter = azureScanningTargetDto.SubscriptionId,
            Type = AzureFilterType.SubscriptionInclude,
            ScanningTargetId = azureScanningTargetDto.Filters.Any() ? azureScanningTargetDto.Filters.First().ScanningTargetId : azureScanningTargetDto.ScanningTargetId
        };
        // The filter is added to the dto's list on every call, even when an identical
        // SubscriptionInclude entry is already present.
        azureScanningTargetDto.Filters.Add(filter);
    }

    private int GetScanScheduleId(IDbConnection dbConnection, int scanningTargetId, string cloudId)
    {
        using IDbContext context = DbContextFactory.Create(dbConnection);
        AzureScanningTarget result;

        // A non-zero Id takes precedence over CloudId. CloudId is used only when the Id is 0.
        if (scanningTargetId != 0)
        {
            result = Repository.FindById(scanningTargetId, context);
        }
        else
        {
            result = Repository.FindByAsNoTracking(x => x.CloudId == cloudId, context).FirstOrDefault();
        }

        // A missing target and a target whose ScheduleId is 0 are treated the same way. Both raise
        // MessageHandlerException, which callers turn into a failure acknowledgement.
        int scanScheduleId = result?.ScheduleId ?? 0;
        if (scanScheduleId == 0)
        {
            string identifierInfo = scanningTargetId == 0 ? $"CloudId {cloudId}" : $"Id {scanningTargetId}";
            throw new MessageHandlerException($"Could not find a valid ScanSchedule ID belonging to {TypeName}, based on {identifierInfo}");
        }

        return scanScheduleId;
    }

    private void ResolveScanningTargetIdFromCloudId(AzureScanningTargetDto azureScanningTargetDto, IDbConnection dbConnection)
    {
        using IDbContext context = DbContextFactory.Create(dbConnection);
        var existingScanningTarget = Repository.FindByAsNoTracking(x => x.CloudId == azureScanningTargetDto.CloudId, context)
            .FirstOrDefault();

        // When no target matches the CloudId, the Ids are reset to 0. This overwrites any
        // ScheduleId that arrived on the dto.
        azureScanningTargetDto.ScanningTargetId = existingScanningTarget?.Id ?? 0;
        azureScanningTargetDto.ScheduleId = existingScanningTarget?.ScheduleId ?? 0;
        if (azureScanningTargetDto.ScanSchedule != null)
        {
            // ScanSchedule.Id is kept equal to ScheduleId so the later UpdateAndSave targets the
            // schedule row already stored.
            azureScanningTargetDto.ScanSchedule.Id = existingScanningTarget?.ScheduleId ?? 0;
        }
    }

    private void ResolveScanScheduleIdFromCloudId(AzureScanningTargetDto azureScanningTargetDto, IDbConnection dbConnection)
    {
        // This throws when no schedule can be found for the target, which aborts the whole update.
        int scanScheduleId = GetScanScheduleId(dbConnection, azureScanningTargetDto.ScanningTargetId, azureScanningTargetDto.CloudId);
        azureScanningTargetDto.ScheduleId = scanScheduleId;
        if (azureScanningTargetDto.ScanSchedule != null)
        {
            azureScanningTargetDto.ScanSchedule.Id = scanScheduleId;
        }
    }

    protected override AzureScanningTargetDto ConvertUtcToDatabaseTime(AzureScanningTargetDto target)
    {
        // The key names the schedule's day times.
        const string timeZoneKeyName = "ScanSchedule.DayTimes.Time";
        target.ScanSchedule = ConvertScanScheduleUtcToDatabaseTime(target.ScanSchedule, timeZoneKeyName);
        return target;
    }

    /// <summary>
    /// Check if Azure target exists already in on-premises agent.
    /// (By checking if a target with the same CloudId is already stored)
    /// </summary>
    /// <param name="azureScanningTargetDto">Azure scanning target object</param>
    /// <param name="dbConnection">DB connection</param>
    /// <returns>Returns true or false whether Azure scanning target already exists</returns>
    private bool ExistenceCheck(AzureScanningTargetDto azureScanningTargetDto, IDbConnection dbConnection)
    {
        using IDbContext context = DbContextFactory.Create(dbConnection);

        // A null or empty CloudId is always treated as a new target, so the add path runs.
        if (!string.IsNullOrEmpty(azureScanningTargetDto.CloudId))
        {
            AzureScanningTarget existingAzureScanningTarget = Repository
                .FindByAsNoTracking(x => x.CloudId == azureScanningTargetDto.CloudId, context)
                .FirstOrDefault();

            return existingAzureScanningTarget != null;
        }

        return false;
    }
}
