/*
 * Provides the shared add, update, delete and scan-now handling for scanning target messages,
 * while subclasses supply the mapping, time conversion and cache invalidation hooks. Add and
 * Update both go through HandleUpsert, which looks up the stored target by cloud id, then inserts
 * or updates it. Each path converts schedule times before mapping, saves, and then invalidates the
 * cache. Every handler catches exceptions and returns a failed acknowledgement instead of
 * throwing, so one bad message yields a result rather than an error.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Lec.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain.ScanSchedules;
using PrineMex.IDL;
using PrineMex.IDL.Base;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using System.Data;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets;

public abstract class ScanningTargetMessageHandler<T, TDto>(IRepositoryBase<T> repository,
    IDbContextFactory dbContextFactory,
    ISystemUpdateRepository systemUpdateRepository,
    IDateTimeService dateTimeService,
    ICloudConfigurationRepository cloudConfigurationRepository,
    IRoundTripJobExecutorFactory jobExecutorFactory,
    PrineMex.BL.IScanConfig scanConfig,
    ILogging logging)
    : CloudMessageHandler<T, TDto>(dbContextFactory,
        systemUpdateRepository,
        dateTimeService,
        cloudConfigurationRepository,
        jobExecutorFactory,
        scanConfig,
        logging)
    where T : ScanningTarget
    where TDto : ScanningTargetDto, ICloudDto
{
    /// <summary>
    /// Fails at construction with ArgumentNullException when no repository is given.
    /// </summary>
    protected readonly IRepositoryBase<T> Repository = repository ?? throw new ArgumentNullException(nameof(repository));

    protected IEnumerable<LecMessageResult> HandleUpsert(TDto param, IDbConnection dbConnection, OnPremToLecMessageAction action)
    {
        try
        {
            T target;
            using (var context = DbContextFactory.Create(dbConnection))
            {
                // Finds the stored target related to the message by cloud id; null means it is not
                // stored yet.
                var existingTarget = GetRelatedObject(param, context, Repository, Constants.CloudId);
                if (existingTarget == null)
                {
                    param = ConvertUtcToDatabaseTime(param);
                    target = MapToDomainObject(param);
                    Repository.AddAndSave(target, context);
                    InvalidateCache(context);
                    return
                    [
                        CreateAcknowledgement(action, param)
                    ];
                }

                // The key must be copied before mapping, because MapToDomainObject sets Id only
                // from a non-zero ScanningTargetId; without it the update would carry no key.
                param.ScanningTargetId = existingTarget.Id;
                param = ConvertUtcToDatabaseTime(param);
                target = MapToDomainObject(param);
            }

            // The lookup context is already disposed, so the newly mapped object is saved through
            // a second context on the same connection.
            using var updateContext = DbContextFactory.Create(dbConnection);
            Repository.UpdateAndSave(target, updateContext);
            InvalidateCache(updateContext);

            return
            [
                CreateAcknowledgement(action, param)
            ];
        }
        catch (Exception ex)
        {
            // param may already hold converted times here if the failure came after conversion.
            return
            [
                CreateAcknowledgement(action, param, null, false, ex)
            ];
        }
    }

    /// <summary>
    /// Add and Update share HandleUpsert, so an Add for a known cloud id updates that row and an
    /// Update for an unknown one inserts it; only the acknowledged action differs.
    /// </summary>
    protected override IEnumerable<LecMessageResult> HandleAdd(TDto param, IDbConnection dbConnection)
    {
        return HandleUpsert(param, dbConnection, OnPremToLecMessageAction.Add);
    }

    protected override IEnumerable<LecMessageResult> HandleUpdate(TDto param, IDbConnection dbConnection)
    {
        return HandleUpsert(param, dbConnection, OnPremToLecMessageAction.Update);
    }

    protected override IEnumerable<LecMessageResult> HandleDelete(TDto param, IDbConnection dbConnection)
    {
        try
        {
            using (var context = DbContextFactory.Create(dbConnection))
            {
                // A known key deletes by Id; otherwise the first target with a matching CloudId is
                // removed. For example, ScanningTargetId 0 with CloudId "abc" removes the first
                // target whose CloudId is "abc".
                if (param.ScanningTargetId != 0)
                {
                    Repository.RemoveBy(x => x.Id == param.ScanningTargetId, context);
                }
                else
                {
                    var target = Repository.FirstOrDefault(x => x.CloudId == param.CloudId, context);
                    Repository.RemoveAndSave(target, context);
                }

                InvalidateCache(context);

                return
                [
                    CreateAcknowledgement(OnPremToLecMessageAction.Delete, param)
                ];
            }
        }
        catch (Exception ex)
        {
            return
            [
                CreateAcknowledgement(OnPremToLecMessageAction.Delete, param, null, false, ex)
            ];
        }
    }

    /// <summary>
    /// Only the scan-now action is recognised. Any other action string gets a failed
    /// acknowledgement without touching the database.
    /// </summary>
    protected override IEnumerable<LecMessageResult> HandleAction(TDto param, IDbConnection dbConnection, string action, string operationId)
    {
        return action switch
        {
            Constants.ScanNow => [ScanNowInternal(param, dbConnection)],
            _ => [CreateAcknowledgement(OnPremToLecMessageAction.Action, param, null, false)]
        };
    }

    protected abstract void InvalidateCache(IDbContext context);

    protected abstract T MapToDomainObject(TDto dtoObject);

    protected abstract TDto ConvertUtcToDatabaseTime(TDto dtoObject);

    /// <summary>
    /// Mutates and returns the same schedule instance. Each day time is converted with its table
    /// name and its own column name, which are passed to ConvertFromLec.
    /// </summary>
    protected TSchedule ConvertScanScheduleUtcToDatabaseTime<TSchedule>(TSchedule scanSchedule, string tableName) where TSchedule : ScanScheduleBase
    {
        if (scanSchedule != null)
        {
            scanSchedule.Day1Time = DateTimeService.ConvertFromLec(scanSchedule.Day1Time, tableName, "Day1Time");
            scanSchedule.Day2Time = DateTimeService.ConvertFromLec(scanSchedule.Day2Time, tableName, "Day2Time");
            scanSchedule.Day3Time = DateTimeService.ConvertFromLec(scanSchedule.Day3Time, tableName, "Day3Time");
            scanSchedule.Day4Time = DateTimeService.ConvertFromLec(scanSchedule.Day4Time, tableName, "Day4Time");
            scanSchedule.Day5Time = DateTimeService.ConvertFromLec(scanSchedule.Day5Time, tableName, "Day5Time");
            scanSchedule.Day6Time = DateTimeService.ConvertFromLec(scanSchedule.Day6Time, tableName, "Day6Time");
            scanSchedule.Day7Time = DateTimeService.ConvertFromLec(scanSchedule.Day7Time, tableName, "Day7Time");
        }

        return scanSchedule;
    }

    private LecMessageResult ScanNowInternal(TDto param, IDbConnection dbConnection)
    {
        try
        {
            T target;
            using (var context = DbContextFactory.Create(dbConnection))
            {
                // If no stored target is found, dereferencing it throws, and the catch below
                // returns a failure.
                target = GetRelatedObject(param, context, Repository, Constants.CloudId);
                target.ScanNow = true;
                Repository.UpdateAndSave(target, context);

                InvalidateCache(context);

                // The success result reports the stored row's Id; the failure result can only
                // report the DTO's ScanningTargetId, which may be 0.
                return LecMessageResult.CreateSuccessAcknowledgement(OnPremToLecMessageAction.Action, param.CloudId, target.Id.ToString(), TypeName);
            }
        }
        catch (Exception ex)
        {
            // Reduces the exception to its innermost message, with an empty string passed as the
            // fallback.
            return LecMessageResult.CreateFailAcknowledgement(OnPremToLecMessageAction.Action, param.CloudId, param.ScanningTargetId.ToString(), TypeName, ex.GetInnermostExceptionMessage(string.Empty));
        }
    }
}
