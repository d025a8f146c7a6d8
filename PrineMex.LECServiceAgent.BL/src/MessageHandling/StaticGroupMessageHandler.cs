/*
 * Applies add, update and delete messages for asset groups to the local database through
 * IAssetGroupRepository. Each handler opens a context on the message's connection, performs its
 * write, and then flags the AssetGroup cache item. Each one returns a single acknowledgement: a
 * success when every step completes, otherwise one that carries the caught exception. Both
 * MapToDomainObject overloads end in the same copy routine, so a new group and an existing one
 * receive the same four fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling;

public class StaticGroupMessageHandler(IAssetGroupRepository repository, IDbContextFactory dbContextFactory, 
    ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService, 
    ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, 
    IScanConfig scanConfig, ILogging logging)
    : MessageHandler<AssetGroup, AssetGroupDto>(dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)

{
    /// <summary>
    /// A null repository throws at construction, before any message is handled.
    /// </summary>
    private readonly IAssetGroupRepository _assetGroupRepository = repository ?? throw new ArgumentNullException(nameof(repository));

    protected override IEnumerable<LecMessageResult> HandleAdd(AssetGroupDto param, IDbConnection dbConnection)
    {
        try
        {
            using var context = DbContextFactory.Create(dbConnection, 
                memberName: nameof(HandleAdd), sourceFilePath: "StaticGroupMessageHandler.cs");
            // The single-argument overload builds a fresh AssetGroup, which is what add needs.
            AssetGroup assetGroup = MapToDomainObject(param);

            _assetGroupRepository.AddAndSave(assetGroup, context);
            // The cache is flagged only after AddAndSave returns. If the save throws, control
            // jumps to the catch block and the cache item is left untouched.
            InvalidateCache(context);

            return [CreateAcknowledgement(OnPremToLecMessageAction.Add, param, success: true)];
        }
        catch (Exception e)
        {
            return [CreateAcknowledgement(OnPremToLecMessageAction.Add, param, exception: e)];
        }
    }

    protected override IEnumerable<LecMessageResult> HandleUpdate(AssetGroupDto param, IDbConnection dbConnection)
    {
        try
        {
            using var context = DbContextFactory.Create(dbConnection, 
                memberName: nameof(HandleUpdate), sourceFilePath: "StaticGroupMessageHandler.cs");
            // The loaded entity is overwritten in place by the two-argument mapping, instead of a
            // new object being built for the update.
            AssetGroup entityToUpdate = _assetGroupRepository.FindById(param.AssetGroupId, context);
            _assetGroupRepository.UpdateAndSave(MapToDomainObject(param, entityToUpdate), context);
            InvalidateCache(context);

            return [CreateAcknowledgement(OnPremToLecMessageAction.Update, param, success: true)];
        }
        catch (Exception e)
        {
            return [CreateAcknowledgement(OnPremToLecMessageAction.Update, param, exception: e)];
        }
    }

    protected override IEnumerable<LecMessageResult> HandleDelete(AssetGroupDto param, IDbConnection dbConnection)
    {
        try
        {
            using var context = DbContextFactory.Create(dbConnection, 
                memberName: nameof(HandleDelete), sourceFilePath: "StaticGroupMessageHandler.cs");
            // Rows are matched by AssetGroupId through a predicate. The changes are then saved
            // with context.SaveChanges before the cache is flagged.
            _assetGroupRepository.RemoveBy(g => g.AssetGroupId == param.AssetGroupId, context);
            context.SaveChanges();
            InvalidateCache(context);

            return [CreateAcknowledgement(OnPremToLecMessageAction.Delete, param, success: true)];
        }
        catch (Exception e)
        {
            return [CreateAcknowledgement(OnPremToLecMessageAction.Delete, param, exception: e)];
        }
    }

    /// <summary>
    /// Shared by all three handlers, each of which calls it only after its write has succeeded.
    /// </summary>
    private void InvalidateCache(IDbContext context)
    {
        SystemUpdateRepository.UpdateCacheItems(context, PrineMex.Domain.Enums.SystemUpdate.AssetGroup);
    }

    private static AssetGroup MapToDomainObject(AssetGroupDto dto)
    {
        var assetGroup = new AssetGroup();
        return MapToDomainObject(dto, assetGroup);
    }
    
    private static AssetGroup MapToDomainObject(AssetGroupDto dto, AssetGroup assetGroup)
    {
        // AssetGroupId is copied as well, so the DTO's id replaces the entity's. Fields that are
        // not listed here keep their existing values.
        assetGroup.AssetGroupId = dto.AssetGroupId;
        assetGroup.Builtin = dto.Builtin;
        assetGroup.Dynamic = dto.Dynamic;
        assetGroup.Name = dto.Name;

        return assetGroup;
    }
}
