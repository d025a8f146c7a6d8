/*
 * Maps asset type messages from the cloud side to local database work and returns a list of
 * acknowledgement results. For add, update and delete, the handler opens a context on the given
 * connection and resolves the local asset type through the asset type manager. Delete then also
 * removes that entity through the repository. The acknowledgement pairs the message's CloudId with
 * the local Id. Exceptions raised inside each try block become one failed acknowledgement, while
 * update and delete first reject a message that has neither a TypeId nor a CloudId by throwing.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Exceptions;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MasterData;
using PrineMex.Logging;
using PrineMex.Utilities;
using System;
using System.Collections.Generic;
using System.Data;

namespace PrineMex.LECServiceAgent.BL.MessageHandling;

/// <summary>
/// Handles message processing operations for Asset Type entities in the Ralvorix service agent.
/// This class processes incoming messages related to asset type CRUD (Create, Read, Update, Delete) operations.
/// </summary>
public class AssetTypeMessageHandler : MessageHandler<PrineMex.Domain.AssetType, AssetTypeDto>
{
    /// <summary>
    /// Needed only for removal in HandleDelete; the manager handles lookup.
    /// </summary>
    private readonly IAssetTypeRepository _assetTypeRepository;
    /// <summary>
    /// Shared resolver for all three handlers; its behaviour decides whether an add or update
    /// creates or changes a row.
    /// </summary>
    private readonly IAssetTypeManager _assetTypeManager;

    /// <summary>
    /// Null repository or manager arguments fail at construction and not later during message
    /// handling.
    /// </summary>
    public AssetTypeMessageHandler(
        IAssetTypeRepository repository,
        IAssetTypeManager assetTypeManager,
        IDbContextFactory dbContextFactory,
        ISystemUpdateRepository systemUpdateRepository,
        IDateTimeService dateTimeService,
        ICloudConfigurationRepository cloudConfigurationRepository,
        IRoundTripJobExecutorFactory jobExecutorFactory,
        IScanConfig scanConfig,
        ILogging logging
    ) : base(
            dbContextFactory,
            systemUpdateRepository,
            dateTimeService,
            cloudConfigurationRepository,
            jobExecutorFactory,
            scanConfig,
            logging
        )
    {
        _assetTypeRepository = repository ?? throw new ArgumentNullException(nameof(repository));
        _assetTypeManager = assetTypeManager ?? throw new ArgumentNullException(nameof(assetTypeManager));
    }

    #region MessageHandler method overrides ... 

    /// <summary>
    /// Any failure, including one during context creation, ends up as a single unsuccessful New
    /// acknowledgement.
    /// </summary>
    protected override IEnumerable<LecMessageResult> HandleAdd(AssetTypeDto param, IDbConnection dbConnection)
    {
        try
        {
            using IDbContext context = DbContextFactory.Create(dbConnection, 38, memberName: nameof(HandleAdd));
            // The returned entity's Id is read right away, so a null here ends in the catch as a
            // failed add.
            PrineMex.Domain.AssetType assetType = _assetTypeManager.GetAssetType(param, context);
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(
                    OnPremToLecMessageAction.New,
                    param.CloudId,
                    assetType.Id.ToString(),
                    success: true)
            };
        }
        catch (Exception ex)
        {
            // The local Id is null because no entity was resolved.
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(OnPremToLecMessageAction.New, param.CloudId, null, success: false, exception: ex)
            };
        }
    }

    protected override IEnumerable<LecMessageResult> HandleUpdate(AssetTypeDto param, IDbConnection dbConnection)
    {
        // Thrown before any context is opened, so the caller gets an exception and no
        // acknowledgement list.
        if (!param.TypeId.HasValue && string.IsNullOrWhiteSpace(param.CloudId))
        {
            throw new MessageHandlerException("Cannot update an AssetType I cannot find.");
        }

        try
        {
            using IDbContext context = DbContextFactory.Create(dbConnection, 59, memberName: nameof(HandleUpdate));
            // Same manager call as HandleAdd; only the acknowledged action differs.
            PrineMex.Domain.AssetType assetType = _assetTypeManager.GetAssetType(param, context);
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(
                    OnPremToLecMessageAction.Update,
                    param.CloudId,
                    assetType.Id.ToString(),
                    success: true)
            };
        }
        catch (Exception ex)
        {
            // Passes the DTO itself, leaving the base class to pick identifiers from it.
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(OnPremToLecMessageAction.Update, param, success: false, exception: ex)
            };
        }
    }

    /// <summary>
    /// Looks the entity up with the manager, removes it through the repository, and acknowledges
    /// with the removed entity's Id.
    /// </summary>
    protected override IEnumerable<LecMessageResult> HandleDelete(AssetTypeDto param, IDbConnection dbConnection)
    {
        // Validate required parameters
        if (!param.TypeId.HasValue && string.IsNullOrWhiteSpace(param.CloudId))
        {
            // This guard is the same check as in HandleUpdate and also runs outside the try.
            throw new MessageHandlerException("Cannot update an AssetType I cannot find.");
        }

        try
        {
            using IDbContext context = DbContextFactory.Create(dbConnection, 81, memberName: nameof(HandleDelete));
            // Lookup and removal use the same context, which the using declaration disposes when
            // the try block ends.
            PrineMex.Domain.AssetType assetType = _assetTypeManager.GetAssetType(param, context);

            // Delete the asset type
            _assetTypeRepository.RemoveAndSave(assetType, context);

            // Built only after RemoveAndSave returns, so a failed save is reported through the
            // catch.
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(
                    OnPremToLecMessageAction.Delete,
                    param.CloudId,
                    assetType.Id.ToString(),
                    success: true)
            };
        }
        catch (Exception ex)
        {
            // Falls back to the TypeId supplied in the message, since the entity may never have
            // been found.
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(
                    OnPremToLecMessageAction.Delete,
                    param.CloudId,
                    param.TypeId.ToString(),
                    success: false,
                    exception: ex)
            };
        }
    }

    #endregion
}
