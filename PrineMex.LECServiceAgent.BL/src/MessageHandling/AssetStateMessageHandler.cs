/*
 * Turns incoming asset state messages into lists of acknowledgement results. Each handler opens a
 * database context on the supplied connection, resolves the entity through the asset state
 * manager, and reports its local Id against the message's CloudId. Add and update make the same
 * manager call and differ only in the action they record, while delete also removes the resolved
 * entity through the repository. An exception inside a handler's try block becomes one failed
 * acknowledgement, but the missing-identifier guard in update and delete throws to the caller
 * instead.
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
/// Handles message processing operations for Asset State entities in the Ralvorix service agent.
/// This class processes incoming messages related to asset state CRUD (Create, Read, Update, Delete) operations.
/// </summary>
public class AssetStateMessageHandler : MessageHandler<PrineMex.Domain.AssetState, AssetStateDto>
{
    /// <summary>
    /// Used only by HandleDelete to remove an entity once the manager has resolved it.
    /// </summary>
    private readonly IAssetStateRepository _assetStateRepository;
    /// <summary>
    /// Every handler resolves its entity through this manager, so lookup rules live there and not
    /// in this class.
    /// </summary>
    private readonly IAssetStateManager _assetStateManager;

    /// <summary>
    /// Only the repository and manager are null-checked here; the remaining dependencies are passed
    /// unchanged to the base handler.
    /// </summary>
    public AssetStateMessageHandler(
        IAssetStateRepository repository,
        IAssetStateManager stateManager,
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
        _assetStateRepository = repository ?? throw new ArgumentNullException(nameof(repository));
        _assetStateManager = stateManager ?? throw new ArgumentNullException(nameof(stateManager));
    }

    #region MessageHandler method overrides ... 

    /// <summary>
    /// Returns exactly one acknowledgement: success with the resolved Id, or failure with no local
    /// Id.
    /// </summary>
    protected override IEnumerable<LecMessageResult> HandleAdd(AssetStateDto param, IDbConnection dbConnection)
    {
        try
        {
            using IDbContext context = DbContextFactory.Create(dbConnection, 38, memberName: nameof(HandleAdd));
            // Whatever the manager returns is dereferenced for its Id, so a null result becomes a
            // NullReferenceException and is reported as a failed add by the catch below.
            PrineMex.Domain.AssetState assetState = _assetStateManager.GetAssetState(param, context);

            return new List<LecMessageResult>
            {
                CreateAcknowledgement(
                    OnPremToLecMessageAction.New,
                    param.CloudId,
                    assetState.Id.ToString(),
                    success: true)
            };
        }
        catch (Exception ex)
        {
            // The using declaration is scoped to the try block, so the context is already disposed
            // when this failure result is built.
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(OnPremToLecMessageAction.New, param.CloudId, null, success: false, exception: ex)
            };
        }
    }

    protected override IEnumerable<LecMessageResult> HandleUpdate(AssetStateDto param, IDbConnection dbConnection)
    {
        // Sits outside the try, so a message with neither an Id nor a non-blank CloudId throws to
        // the caller instead of producing a failed acknowledgement.
        if (!param.Id.HasValue && string.IsNullOrWhiteSpace(param.CloudId))
        {
            throw new MessageHandlerException("Cannot update an AssetState I cannot find.");
        }

        try
        {
            using IDbContext context = DbContextFactory.Create(dbConnection, 59, memberName: nameof(HandleUpdate));
            // No save follows this call here, so any change applied for an update has to come from
            // the manager's lookup.
            PrineMex.Domain.AssetState assetState = _assetStateManager.GetAssetState(param, context);
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(
                    OnPremToLecMessageAction.Update,
                    param.CloudId,
                    assetState.Id.ToString(),
                    success: true)
            };
        }
        catch (Exception ex)
        {
            // This overload takes the whole DTO instead of separate cloud and local ids.
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(OnPremToLecMessageAction.Update, param, success: false, exception: ex)
            };
        }
    }

    /// <summary>
    /// Resolves the entity, deletes it and saves, and acknowledges with the Id of the row that was
    /// removed.
    /// </summary>
    protected override IEnumerable<LecMessageResult> HandleDelete(AssetStateDto param, IDbConnection dbConnection)
    {
        // Validate required parameters
        if (!param.Id.HasValue && string.IsNullOrWhiteSpace(param.CloudId))
        {
            throw new MessageHandlerException("Cannot update an AssetState I cannot find.");
        }

        try
        {
            using IDbContext context = DbContextFactory.Create(dbConnection, 81, memberName: nameof(HandleDelete));
            // Must run before the delete so the repository gets a tracked entity from this same
            // context.
            PrineMex.Domain.AssetState assetState = _assetStateManager.GetAssetState(param, context);

            // Delete the asset state
            _assetStateRepository.RemoveAndSave(assetState, context);

            return new List<LecMessageResult>
            {
                CreateAcknowledgement(
                    OnPremToLecMessageAction.Delete,
                    param.CloudId,
                    assetState.Id.ToString(),
                    success: true)
            };
        }
        catch (Exception ex)
        {
            // Reports the Id taken from the message, because the lookup may have failed before any
            // entity was found.
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(
                    OnPremToLecMessageAction.Delete,
                    param.CloudId,
                    param.Id.ToString(),
                    success: false,
                    exception: ex)
            };
        }
    }

    #endregion
}
