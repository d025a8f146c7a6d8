/*
 * Handles add, update and delete messages for workgroup scanning targets by running the shared
 * scanning-target base logic. Each Handle override first passes the DTO through ExecuteActionOn,
 * which fills a zero ScanningTargetId from AsWorkgroupsId, and then calls the matching base
 * method. The remaining overrides supply the hooks for this target type: mapping a DTO to a
 * WorkgroupScanningTarget, flagging the workgroups job cache item, and a time conversion that
 * returns the DTO unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Lec.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.ScanningTargets;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.BL;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets;

public class WorkgroupScanningTargetMessageHandler(IWorkgroupScanningTargetRepository repository, IDbContextFactory dbContextFactory,
        ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService, 
        ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, 
        IScanConfig scanConfig, ILogging logging)
    : ScanningTargetMessageHandler<WorkgroupScanningTarget, WorkgroupScanningTargetDto>(repository, dbContextFactory, systemUpdateRepository,
        dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
{
    protected override IEnumerable<LecMessageResult> HandleAdd(WorkgroupScanningTargetDto param,
        IDbConnection dbConnection)
    {
        // The id fix-up runs before the base call, so the base handler receives a DTO whose
        // ScanningTargetId is already filled in. Update and delete follow the same pattern.
        return ExecuteActionOn(param, OnPremToLecMessageAction.Add,
            () => base.HandleAdd(param, dbConnection));
    }

    protected override IEnumerable<LecMessageResult> HandleUpdate(WorkgroupScanningTargetDto param, IDbConnection dbConnection)
    {
        return ExecuteActionOn(param, OnPremToLecMessageAction.Update,
            () => base.HandleUpdate(param, dbConnection));
    }

    protected override IEnumerable<LecMessageResult> HandleDelete(WorkgroupScanningTargetDto param, IDbConnection dbConnection)
    {
        return ExecuteActionOn(param, OnPremToLecMessageAction.Delete,
            () => base.HandleDelete(param, dbConnection));
    }

    protected override void InvalidateCache(IDbContext context)
    {
        // Flags the SystemUpdate.WorkgroupsJob cache item through the context the caller passes
        // in.
        SystemUpdateRepository.UpdateCacheItems(context, PrineMex.Domain.Enums.SystemUpdate.WorkgroupsJob);
    }

    protected override WorkgroupScanningTarget MapToDomainObject(WorkgroupScanningTargetDto dtoObject)
    {
        var domainObject = new WorkgroupScanningTarget
        {
            ServerName = dtoObject.ServerName,
            Enabled = dtoObject.Enabled,
            ScanNow = dtoObject.ScanNow,
            LastScanned = dtoObject.LastScanned,
            Description = dtoObject.Description,
            ErrorText = dtoObject.ErrorText,
            CloudId = dtoObject.CloudId,
            Workgroup = dtoObject.Workgroup,
        };
        
        // Id is assigned only when it is non-zero, so a zero id leaves the new object's default Id
        // in place.
        if(dtoObject.ScanningTargetId != 0)
        {
            domainObject.Id = dtoObject.ScanningTargetId;
        }
        return domainObject;
    }

    
    private static IEnumerable<LecMessageResult> ExecuteActionOn(WorkgroupScanningTargetDto dto,
        OnPremToLecMessageAction actionType,
        Func<IEnumerable<LecMessageResult>> func)
    {
        // The DTO is changed in place. For example, ScanningTargetId 0 with AsWorkgroupsId 42
        // becomes 42, while a non-zero ScanningTargetId is left as it is.
        if (dto.ScanningTargetId == 0)
        {
            dto.ScanningTargetId = dto.AsWorkgroupsId;
        }
        return func();
    }

    protected override WorkgroupScanningTargetDto ConvertUtcToDatabaseTime(WorkgroupScanningTargetDto target)
    {
        // No conversion is done, so date values such as LastScanned are passed through exactly as
        // received.
        return target;
    }
}
