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
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.LECServiceAgent.BL.MessageHandling;


/// <summary>
/// Maps cloud messages for asset relation types onto local rows; add and update both go through
/// CheckRelationType, so either action can create or change a row.
/// </summary>
public class AssetRelationTypeMessageHandler : MessageHandler<AssetRelationType, AssetRelationTypeDto>
{
    private readonly IAssetRelationTypeRepository _relationTypeRepository;

    public AssetRelationTypeMessageHandler(
        IAssetRelationTypeRepository repository,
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
        // Validate injected dependencies
        _relationTypeRepository = repository ?? throw new ArgumentNullException(nameof(repository));
    }


    #region MessageHandler method overrides ...

    protected override IEnumerable<LecMessageResult> HandleAdd(AssetRelationTypeDto param, IDbConnection dbConnection)
    {
        try
        {
            using IDbContext context = DbContextFactory.Create(dbConnection, 36, memberName: nameof(HandleAdd));
            List<LecMessageResult> list = new List<LecMessageResult>();
            // The create or update outcome is added to the list; the catch below only handles
            // errors from creating the context or from the lookup.
            CheckRelationType(param, context, list);
            return list;
        }
        catch (Exception ex)
        {
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(OnPremToLecMessageAction.New, param.CloudId, null, success: false, exception: ex)
            };
        }
    }


    protected override IEnumerable<LecMessageResult> HandleUpdate(AssetRelationTypeDto param, IDbConnection dbConnection)
    {
        // This check sits outside the try, so a message with neither id nor CloudId throws to the
        // caller instead of being acknowledged with an error.
        if (!param.RelationTypeId.HasValue && string.IsNullOrWhiteSpace(param.CloudId))
        {
            throw new MessageHandlerException("Cannot update an AssetRelationType I cannot find.");
        }
        try
        {
            using IDbContext context = DbContextFactory.Create(dbConnection, 58, memberName: nameof(HandleUpdate));
            List<LecMessageResult> list = new List<LecMessageResult>();
            CheckRelationType(param, context, list);
            return list;
        }
        catch (Exception ex)
        {
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(OnPremToLecMessageAction.Update, param, success: false, exception: ex)
            };
        }
    }


    protected override IEnumerable<LecMessageResult> HandleDelete(AssetRelationTypeDto param, IDbConnection dbConnection)
    {
        // Validate required parameters
        if (!param.RelationTypeId.HasValue && string.IsNullOrWhiteSpace(param.CloudId))
        {
            // As in HandleUpdate, this throws outside the try rather than returning a failure
            // acknowledgement.
            throw new MessageHandlerException("Cannot update an AssetRelationType I cannot find.");
        }

        try
        {
            using IDbContext context = DbContextFactory.Create(dbConnection, 80, memberName: nameof(HandleDelete));
            // Throws if no row is found; the catch below turns that into a failed Delete
            // acknowledgement.
            AssetRelationType assetRelationType = GetRelationType(param, context);

            // Delete the asset relation type
            _relationTypeRepository.RemoveAndSave(assetRelationType, context);

            return new List<LecMessageResult>
            {
                CreateAcknowledgement(
                    OnPremToLecMessageAction.Delete,
                    param.CloudId,
                    assetRelationType.Id.ToString(),
                    success: true)
            };
        }
        catch (Exception ex)
        {
            // The id taken from the message is sent back here, because the lookup may not have
            // succeeded. It is an empty string when RelationTypeId is null.
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(OnPremToLecMessageAction.Delete, param.CloudId,
                    param.RelationTypeId.ToString(), success: false, exception: ex)
            };
        }
    }

    #endregion


    #region Private methods ...

    /// <summary>
    /// Determines if an update is required based on the differences between the DTO and existing entity.
    /// </summary>
    /// <param name="dto">The asset relation type DTO containing the new values.</param>
    /// <param name="entity">The existing asset relation type entity.</param>
    /// <returns>True if any fields have changed and require an update; otherwise, false.</returns>
    private static bool CheckIfUpdateIsRequired(AssetRelationTypeDto dto, AssetRelationType entity)
    {
        // Standard is compared after GetValueOrDefault, so a null in the DTO counts as false and
        // matches a stored false without triggering an update.
        return entity.Name != dto.Name || entity.ReverseName != dto.ReverseName || entity.Standard != dto.Standard.GetValueOrDefault();
    }

    /// <summary>
    /// Creates a new AssetRelationType entity from a DTO.
    /// </summary>
    /// <param name="dto">The source DTO containing relation type data including CloudId.</param>
    /// <returns>A new AssetRelationType entity populated from the DTO.</returns>
    private static AssetRelationType CreateAssetRelationTypeFromDto(AssetRelationTypeDto dto)
    {
        AssetRelationType entity = new AssetRelationType
        {
            // Preserve the cloud ID which identifies this entity from the cloud side
            CloudId = dto.CloudId
        };

        return PopulateEntityWithDtoData(dto, entity);
    }

    /// <summary>
    /// Populates an AssetRelationType entity with data from a DTO, applying default values for icon properties.
    /// </summary>
    /// <param name="dto">The source DTO containing relation type data.</param>
    /// <param name="entity">The target entity to populate.</param>
    /// <returns>The populated AssetRelationType entity.</returns>
    private static AssetRelationType PopulateEntityWithDtoData(AssetRelationTypeDto dto, AssetRelationType entity)
    {
        entity.Name = dto.Name;
        entity.ReverseName = dto.ReverseName;
        entity.Standard = dto.Standard.GetValueOrDefault();
        // The icon paths are reset to the defaults on every create and every update, so any other
        // icon on an updated row is overwritten.
        entity.RelationTypeIcon10 = "/images/assetrelations/default_10.png";
        entity.RelationTypeIcon16 = "/images/assetrelations/default_16.png";
        entity.RelationTypeIcon48 = "/images/assetrelations/default_48.png";
        return entity;
    }

    /// <summary>
    /// Checks if an asset relation type exists and creates/updates it based on the DTO data.
    /// If the relation type doesn't exist, it creates a new one with an ID of at least 200.
    /// If it exists and needs updating (based on field differences), it updates the relation type.
    /// </summary>
    /// <param name="assetRelationType">The DTO containing the asset relation type data.</param>
    /// <param name="context">The database context to use.</param>
    /// <param name="messageResults">List to collect operation results and acknowledgements.</param>
    /// <returns>The existing or newly created AssetRelationType entity.</returns>
    public AssetRelationType CheckRelationType(AssetRelationTypeDto assetRelationType, IDbContext context, List<LecMessageResult> messageResults)
    {
        // Passes false so that a missing row returns null and leads to a create instead of an
        // exception.
        AssetRelationType relationType = GetRelationType(assetRelationType, context, false);

        // If the relation type doesn't exist locally, create a new one
        if (relationType == null)
        {
            // Failures are recorded as acknowledgements in messageResults rather than thrown, so
            // the caller's catch block only sees errors raised outside this method.
            try
            {
                // Create the new relation type from the DTO data
                AssetRelationType newRelationType = CreateAssetRelationTypeFromDto(assetRelationType);

                // Use the next available ID, but never less than 200
                int maxId = _relationTypeRepository.GetMaxId(context);
                // Ids are assigned here rather than by the database, and new rows start at 200 or
                // above. With a max id of 150 the new id is 200; with a max of 230 it is 231. Two
                // adds that read the same max id would get the same id.
                newRelationType.Id = maxId < 200 ? 200 : maxId + 1;

                // Save the new relation type
                _relationTypeRepository.AddAndSave(newRelationType, context);

                // Record successful creation
                messageResults.Add(CreateAcknowledgement(
                    OnPremToLecMessageAction.New,
                    assetRelationType.CloudId,
                    newRelationType.Id.ToString(),
                    success: true
                ));

                return newRelationType;
            }
            catch (Exception ex)
            {
                // Record creation failure
                messageResults.Add(CreateAcknowledgement(
                    OnPremToLecMessageAction.New,
                    assetRelationType.CloudId,
                    null,
                    success: false,
                    exception: ex
                ));
                // Null means creation failed; the failure acknowledgement has already been added
                // to the list.
                return null;
            }
        }
        // When nothing differs, no acknowledgement is added, so an update with no changes returns
        // an empty list.
        try
        {
            // Relation type exists - check if update is needed
            if (CheckIfUpdateIsRequired(assetRelationType, relationType))
            {
                // Apply updates from DTO to the existing entity
                PopulateEntityWithDtoData(assetRelationType, relationType);

                // Save the updated entity
                _relationTypeRepository.UpdateAndSave(relationType, context);

                // Record successful update
                messageResults.Add(CreateAcknowledgement(
                    OnPremToLecMessageAction.Update,
                    assetRelationType.CloudId,
                    relationType.Id.ToString(),
                    success: true
                ));
            }
        }
        catch (Exception ex)
        {
            // Record update failure
            messageResults.Add(CreateAcknowledgement(
                OnPremToLecMessageAction.Update,
                assetRelationType.CloudId,
                relationType.Id.ToString(),
                success: false,
                exception: ex
            ));
        }
        // The existing entity is returned even if its update failed; check messageResults to tell
        // success from failure.
        return relationType;
    }

    /// <summary>
    /// Retrieves an asset relation type by ID, CloudId, or both.
    /// </summary>
    /// <param name="dto">The DTO containing search criteria (RelationTypeId and/or CloudId).</param>
    /// <param name="context">The database context to query.</param>
    /// <param name="throwIfNotFound">If true, throws an exception when no relation type is found; otherwise returns null.</param>
    /// <returns>The found AssetRelationType entity, or null if not found and throwIfNotFound is false.</returns>
    /// <exception cref="MessageHandlerException">Thrown when no relation type is found and throwIfNotFound is true.</exception>
    private AssetRelationType GetRelationType(AssetRelationTypeDto dto, IDbContext context, bool throwIfNotFound = true)
    {
        // Attempt to find by RelationTypeId if provided
        AssetRelationType assetRelationType = null;
        if (dto.RelationTypeId.HasValue)
        {
            // The local id is tried first, and the CloudId is used only when no row matches that
            // id.
            assetRelationType = _relationTypeRepository.FirstOrDefault((AssetRelationType x) => x.Id == dto.RelationTypeId.Value, context);
        }

        // If not found by ID, try to find by CloudId
        if (assetRelationType == null && !string.IsNullOrWhiteSpace(dto.CloudId))
        {
            assetRelationType = _relationTypeRepository.FirstOrDefault((AssetRelationType x) => x.CloudId == dto.CloudId, context);
        }

        // Throw exception if required and not found
        if (assetRelationType == null && throwIfNotFound)
        {
            // Either value in the message can be empty when neither lookup finds a row.
            throw new MessageHandlerException($"Cannot find an AssetRelationType with Id {dto.RelationTypeId} or {dto.CloudId}.");
        }

        return assetRelationType;
    }
    #endregion
}
