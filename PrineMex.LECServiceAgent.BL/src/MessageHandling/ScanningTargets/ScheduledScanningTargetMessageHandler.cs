/*
 * Adds scan-schedule handling to the generic scan-target message handler for targets that point to
 * a schedule row through ScheduleId. On update it recovers a missing ScheduleId from the stored
 * target, converts times, saves the schedule, then either inserts a new target or updates the
 * matching one, refreshes the cache and returns one acknowledgement. On delete it resolves the
 * schedule id before the base delete runs, so the schedule can still be removed afterwards. Each
 * step opens its own context from the factory on the caller's connection, and an exception becomes
 * a failed acknowledgement instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Lec.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain.ScanSchedules;
using PrineMex.IDL;
using PrineMex.IDL.Base;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public abstract class ScheduledScanningTargetMessageHandler<T, TDto> : ScanningTargetMessageHandler<T, TDto>
        where T : ScanningTarget, IHasScheduleId
        where TDto : Domain.Dto.ScanningTargets.ScanningTargetDto<ScanSchedule>, Domain.Dto.ICloudDto, IHasScheduleId
    {
        /// <summary>
        /// Used only for schedule rows; target rows go through the base Repository.
        /// </summary>
        private readonly IScanScheduleRepository scanScheduleRepository;

        protected ScheduledScanningTargetMessageHandler(IRepositoryBase<T> repository, IScanScheduleRepository scanScheduleRepository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IDateTimeService datetimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, PrineMex.BL.IScanConfig scanConfig, ILogging logging)
            : base(repository, dbContextFactory, systemUpdateRepository, datetimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
            this.scanScheduleRepository = scanScheduleRepository ?? throw new ArgumentNullException(nameof(scanScheduleRepository));
        }

        /// <summary>
        /// Finds the stored target by primary key when scanningTargetId is set, otherwise takes the
        /// first untracked row with the given CloudId. Returns 0 when no target matches or when its
        /// ScheduleId is 0, so callers treat 0 as no known schedule.
        /// </summary>
        private int GetScanScheduleId(IDbConnection dbConnection, int scanningTargetId, string cloudId)
        {
            using var context = DbContextFactory.Create(dbConnection, memberName: nameof(GetScanScheduleId));

            return scanningTargetId != default
                ? Repository.FindById(scanningTargetId, context)?.ScheduleId ?? 0
                : Repository.FindByAsNoTracking(x => x.CloudId == cloudId, context).FirstOrDefault()?.ScheduleId ?? 0;
        }

        protected override IEnumerable<LecMessageResult> HandleUpdate(TDto param, IDbConnection dbConnection)
        {
            IEnumerable<LecMessageResult> results;

            try
            {
                // When the message carries no schedule id, it is recovered from the stored target
                // and also copied onto the schedule object, so the schedule save below hits the
                // existing row; if nothing is found, both ids become 0.
                if (param.ScheduleId == default)
                {
                    var scheduleId = GetScanScheduleId(
                        dbConnection,
                        param.ScanningTargetId,
                        param.CloudId
                    );

                    param.ScheduleId = scheduleId;
                    param.ScanSchedule.Id = scheduleId;
                }

                param = ConvertUtcToDatabaseTime(param);

                // The schedule is saved only when an id is known; for a target with no stored row
                // the id stays 0 and the schedule is not saved here.
                if (param.ScheduleId > 0)
                {
                    using var scheduleContext = DbContextFactory.Create(dbConnection, memberName: nameof(HandleUpdate));
                    scanScheduleRepository.UpdateAndSave(param.ScanSchedule, scheduleContext);
                }

                T objectToUpdate;

                // The lookup and the mapping use their own context, which is disposed before the
                // update, so the update below runs on a separate context.
                using (var mapContext = DbContextFactory.Create(dbConnection, memberName: nameof(HandleUpdate)))
                {
                    var exist = GetRelatedObject(
                        param,
                        mapContext,
                        Repository,
                        $"{nameof(SccmScanningTargetMessageHandler)}::{nameof(HandleUpdate)}"
                    );

                    // No matching target means an insert: the mapped entity is added, the cache is
                    // refreshed and a success acknowledgement is returned at once, skipping the
                    // update step.
                    if (exist == null)
                    {
                        objectToUpdate = MapToDomainObject(param);
                        Repository.AddAndSave(objectToUpdate, mapContext);
                        InvalidateCache(mapContext);

                        results = new List<LecMessageResult>
                        {
                            CreateAcknowledgement(OnPremToLecMessageAction.UpdateScanningTarget, param)
                        };
                        return results;
                    }

                    // Copying the found Id into the DTO makes MapToDomainObject set obj.Id, so the
                    // update targets the existing row; for example, a message with
                    // ScanningTargetId 0 whose CloudId matches stored row 42 is saved as Id 42.
                    param.ScanningTargetId = exist.Id;
                    objectToUpdate = MapToDomainObject(param);
                }

                using var updateContext = DbContextFactory.Create(dbConnection, memberName: nameof(HandleUpdate));
                Repository.UpdateAndSave(objectToUpdate, updateContext);
                InvalidateCache(updateContext);

                results = new List<LecMessageResult>
                {
                    CreateAcknowledgement(OnPremToLecMessageAction.UpdateScanningTarget, param)
                };
            }
            catch (Exception ex)
            {
                // A failure in the lookup, the conversion or either save yields a single failed
                // acknowledgement that carries the exception.
                results = new List<LecMessageResult>
                {
                    CreateAcknowledgement(OnPremToLecMessageAction.UpdateScanningTarget, param, null, false, ex)
                };
            }

            return results;
        }

        protected override IEnumerable<LecMessageResult> HandleDelete(TDto param, IDbConnection dbConnection)
        {
            var retList = new List<LecMessageResult>();

            try
            {
                // The schedule id has to be read before base.HandleDelete removes the target,
                // because GetScanScheduleId finds it through the stored target row.
                int scheduleId = param.ScheduleId;

                if (scheduleId == default)
                {
                    scheduleId = GetScanScheduleId(
                        dbConnection,
                        param.ScanningTargetId,
                        param.CloudId
                    );
                }

                retList.AddRange(
                    base.HandleDelete(param, dbConnection)
                );

                using var context = DbContextFactory.Create(dbConnection, memberName: nameof(HandleDelete));

                // Runs after the target delete; if it throws, a failed acknowledgement is appended
                // after whatever the base delete already added, so the list can then hold two
                // entries.
                scanScheduleRepository.RemoveBy(ss => ss.Id == scheduleId, context);
            }
            catch (Exception ex)
            {
                retList.Add(CreateAcknowledgement(OnPremToLecMessageAction.DeleteScanningTarget, param, null, false, ex));
            }

            return retList;
        }
    }
}
