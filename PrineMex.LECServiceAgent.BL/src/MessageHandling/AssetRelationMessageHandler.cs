/*
 * Applies add, update and delete messages for asset relations to the on-prem database. Each
 * handler opens a database context on the supplied connection, resolves the relation type through
 * a nested type handler, resolves the parent and child asset ids and then writes the relation. It
 * returns acknowledgement results. Add and update share CreateOrUpdateAssetRelation, so an add
 * that matches an existing relation updates it, and an update that matches nothing creates one.
 * Validation that runs before the try block throws MessageHandlerException to the caller. Failures
 * inside the try block become failed acknowledgements instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Exceptions;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling;

public class AssetRelationMessageHandler(IAssetRelationRepository repository, IAssetRelationTypeRepository assetRelationTypeRepository, IAssetRepository assetRepository,
        IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService,
        ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, IScanConfig scanConfig, ILogging logging)
    : MessageHandler<AssetRelation, AssetRelationDto>(dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository,
        jobExecutorFactory, scanConfig, logging)
{
    private readonly IAssetRelationRepository repository = repository ?? throw new ArgumentNullException(nameof(repository));
    private readonly IAssetRepository assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
    /// <summary>
    /// Built from the same dependencies as this handler and used only to resolve or check the
    /// relation type named in the message.
    /// </summary>
    private readonly AssetRelationTypeMessageHandler relationTypeHandler = new(assetRelationTypeRepository, dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging);
    protected override IEnumerable<LecMessageResult> HandleAdd(AssetRelationDto param, IDbConnection dbConnection /* will be handled by datalayer */)
    {
        // This check sits outside the try block, so a missing type propagates as an exception
        // rather than producing a failed acknowledgement.
        if (param.Type == null)
        {
            throw new MessageHandlerException($"{nameof(param.Type)} is required");
        }

        var results = new List<LecMessageResult>();
        try
        {
            using var dbContext = DbContextFactory.Create(dbConnection, memberName: nameof(AssetRelationMessageHandler));

            // The results list is passed in, so anything the type check appends is returned
            // together with this handler's acknowledgement.
            var type = relationTypeHandler.CheckRelationType(param.Type, dbContext, results);
            if (type == null)
            {
                // The acknowledgement carries no on-prem id because nothing was written.
                results.Add(CreateAcknowledgement(OnPremToLecMessageAction.AddAssetRelation, param.CloudId, null, false, resultMessage: "RelationType could not be found on prem."));
                return results;
            }

            // If the message's RelationId or CloudId matches a stored relation, that relation is
            // updated rather than duplicated.
            var relation = CreateOrUpdateAssetRelation(param, dbContext, type);
            results.Add(CreateAcknowledgement(OnPremToLecMessageAction.AddAssetRelation, param.CloudId, relation.Id.ToString()));
        }
        catch (Exception ex)
        {
            // This also catches the MessageHandlerException that AssertAssetGetId throws for a
            // missing parent or child asset, turning it into a failed acknowledgement.
            results.Add(CreateAcknowledgement(OnPremToLecMessageAction.AddAssetRelation, param.CloudId, null, false, exception: ex));
        }
        return results;
    }

    protected override IEnumerable<LecMessageResult> HandleUpdate(AssetRelationDto param, IDbConnection dbConnection /*will be handled by datalayer */)
    {
        // Update requires at least one identifier, while add does not. Even so, a valid identifier
        // that matches no stored relation still leads to a new relation being created below.
        if (!param.RelationId.HasValue && string.IsNullOrWhiteSpace(param.CloudId))
        {
            throw new MessageHandlerException($"{nameof(param.RelationId)} or {nameof(param.CloudId)} is required");
        }
        if (param.Type == null)
        {
            throw new MessageHandlerException($"{nameof(param.Type)} is required");
        }

        var results = new List<LecMessageResult>();
        try
        {
            using var dbContext = DbContextFactory.Create(dbConnection, memberName: nameof(AssetRelationMessageHandler));

            var type = relationTypeHandler.CheckRelationType(param.Type, dbContext, results);
            if (type == null)
            {
                // Unlike the add path, this failure acknowledgement echoes the message's OnPremId.
                results.Add(CreateAcknowledgement(OnPremToLecMessageAction.UpdateAssetRelation, param.CloudId, param.OnPremId.ToString(), false, resultMessage: "RelationType could not be found on prem."));
                return results;
            }

            var assetRelation = CreateOrUpdateAssetRelation(param, dbContext, type);

            results.Add(CreateAcknowledgement(OnPremToLecMessageAction.UpdateAssetRelation, param.CloudId, assetRelation.Id.ToString()));
        }
        catch (Exception ex)
        {
            // Uses the overload that takes the whole DTO rather than the separate ids passed on
            // the success path.
            results.Add(CreateAcknowledgement(OnPremToLecMessageAction.UpdateAssetRelation, param, success: false, exception: ex));
        }
        return results;
    }

    /// <summary>
    /// Creates a new asset relation if no existing asset relation was found using assetRelationDto, updates existing existing asset relation otherwise.
    /// </summary>
    private AssetRelation CreateOrUpdateAssetRelation(AssetRelationDto assetRelationDto, IDbContext dbContext, AssetRelationType type)
    {
        // All three lookups run before any write. A missing parent or child asset throws here, so
        // nothing is added or saved in that case.
        var assetRelation = GetAssetRelation(assetRelationDto, dbContext);
        var parentAssetId = AssertAssetGetId(assetRelationDto.ParentAssetId, assetRelationDto.ParentAssetCloudId, dbContext);
        var childAssetId = AssertAssetGetId(assetRelationDto.ChildAssetId, assetRelationDto.ChildAssetCloudId, dbContext);
        if (assetRelation == null)
        {
            var assetRel = CreateNewAssetRelation(assetRelationDto, parentAssetId, childAssetId);
            // The relation stores the type's numeric Id converted to a string.
            assetRel.Type = type.Id.ToString();
            assetRel.Lastchanged = DateTimeService.GetDatabaseDateTime();
            repository.AddAndSave(assetRel, dbContext);

            return assetRel;
        }

        // The DTO fields overwrite the stored ones, while the existing Id and CloudId are kept.
        UpdateAssetRelation(assetRelationDto, assetRelation, parentAssetId, childAssetId);
        assetRelation.Type = type.Id.ToString();
        assetRelation.Lastchanged = DateTimeService.GetDatabaseDateTime();
        repository.UpdateAndSave(assetRelation, dbContext);

        return assetRelation;
    }

    protected override IEnumerable<LecMessageResult> HandleDelete(AssetRelationDto param, IDbConnection dbConnection /*will be handled by datalayer */)
    {
        if (!param.RelationId.HasValue && string.IsNullOrWhiteSpace(param.CloudId))
        {
            throw new MessageHandlerException($"{nameof(param.RelationId)} or {nameof(param.CloudId)} is required");
        }

        try
        {
            using var dbContext = DbContextFactory.Create(dbConnection, memberName: nameof(AssetRelationMessageHandler));

            // Looks up by RelationId first and falls back to CloudId, as described in
            // GetAssetRelation.
            var assetRelation = GetAssetRelation(param, dbContext);
            if (assetRelation == null)
            {
                // This exception is caught below and reported as a failed delete acknowledgement.
                throw new MessageHandlerException($"Could not find asetRelation.Id = '{param.RelationId}', assetRelation.CloudId = '{param.CloudId}'");
            }

            repository.RemoveAndSave(assetRelation, dbContext);
            return new List<LecMessageResult> { CreateAcknowledgement(OnPremToLecMessageAction.DeleteAssetRelation, param.CloudId, assetRelation.Id.ToString()) };
        }
        catch (Exception ex)
        {
            // When RelationId has no value, calling ToString on the nullable int gives an empty
            // string, so the acknowledgement then carries an empty on-prem id.
            return new List<LecMessageResult> { CreateAcknowledgement(OnPremToLecMessageAction.DeleteAssetRelation, param.CloudId, param.RelationId.ToString(), success: false, exception: ex) };
        }
    }

    private static AssetRelation CreateNewAssetRelation(AssetRelationDto relation, int parentAssetId, int childAssetId)
    {
        // Only CloudId is set here. Every other field comes from UpdateAssetRelation, and the Type
        // and Lastchanged values are assigned by the caller.
        return UpdateAssetRelation(relation, new AssetRelation { CloudId = relation.CloudId }, parentAssetId, childAssetId);
    }

    /// <summary>
    /// Every field is copied without checking for null, so a null Comments, StartDate or EndDate in
    /// the DTO clears the stored value.
    /// </summary>
    private static AssetRelation UpdateAssetRelation(AssetRelationDto relation, AssetRelation onPremAssetRelation, int parentAssetId, int childAssetId)
    {
        onPremAssetRelation.ParentAssetID = parentAssetId;
        onPremAssetRelation.ChildAssetID = childAssetId;
        onPremAssetRelation.Comments = relation.Comments;
        onPremAssetRelation.StartDate = relation.StartDate;
        onPremAssetRelation.EndDate = relation.EndDate;
        onPremAssetRelation.posX = relation.PosX;
        onPremAssetRelation.posY = relation.PosY;
        return onPremAssetRelation;
    }

    /// <summary>
    /// Tries RelationId first, then CloudId. For example, if RelationId 5 matches nothing and
    /// CloudId is "abc", the second query runs. The CloudId guard uses IsNullOrEmpty, so a
    /// whitespace-only CloudId still triggers that query.
    /// </summary>
    private AssetRelation? GetAssetRelation(AssetRelationDto dto, IDbContext dbContext)
    {
        AssetRelation? obj = null;
        if (dto.RelationId.HasValue)
        {
            obj = repository.FirstOrDefault(x => x.Id == dto.RelationId.Value, dbContext);
        }

        if (obj == null && !string.IsNullOrEmpty(dto.CloudId))
        {
            obj = repository.FirstOrDefault(x => x.CloudId == dto.CloudId, dbContext);
        }

        return obj;
    }
    /// <summary>
    /// Asserts that an the given asset exists and return it's Id. Throws an MessageHandlerException otherwise
    /// </summary>
    private int AssertAssetGetId(int? onPremId, string? cloudId, IDbContext dbContext)
    {
        // Same order as the relation lookup: on-prem Id first, then CloudId. For example, if
        // onPremId 12 matches no asset and cloudId is null, key stays null and the exception
        // message reads "No asset found with Id 12 or CloudId ".
        int? key = null;
        if (onPremId.HasValue)
        {
            key = assetRepository.FirstOrDefault(a => a.Id == onPremId.Value, dbContext)?.Id;
        }

        if (!key.HasValue && !string.IsNullOrWhiteSpace(cloudId))
        {
            // A whitespace-only cloudId skips this query, unlike the relation lookup in
            // GetAssetRelation.
            key = assetRepository.FirstOrDefault(a => a.CloudId == cloudId, dbContext)?.Id;
        }

        if (!key.HasValue)
        {
            throw new MessageHandlerException($"No asset found with Id {onPremId} or CloudId {cloudId}");
        }

        return key.Value;
    }
}
