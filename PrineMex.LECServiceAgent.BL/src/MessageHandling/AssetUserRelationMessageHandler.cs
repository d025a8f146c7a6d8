/*
 * Applies add, update and delete messages for asset-user relations to the database and returns
 * acknowledgement results. Add and update both resolve the message's relation type through an
 * inner relation-type handler, then go through AddRelation, which updates an existing relation or
 * inserts a new one. Existing relations are found by RelationId, falling back to CloudId, and the
 * asset is found by AssetId, falling back to AssetCloudId. Each handler opens its own database
 * context on the given connection for one call. Failures inside that context become failed
 * acknowledgements, while checks on required fields throw before it and so reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.Logging;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Exceptions;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.BL;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public class AssetUserRelationMessageHandler : MessageHandler<AssetUserRelation, AssetUserRelationDto>
    {
        private readonly IAssetUserRelationRepository _assetUserRelationRepository;
        private readonly IAssetRepository _assetRepository;
        /// <summary>
        /// Resolves Type for add and update; it is built in the constructor rather than injected.
        /// </summary>
        private readonly AssetRelationTypeMessageHandler _assetRelationTypeMessageHandler;

        public AssetUserRelationMessageHandler(
            IAssetUserRelationRepository repository,
            IAssetRelationTypeRepository assetRelationTypeRepository,
            IAssetRepository assetRepository,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory,
            IScanConfig scanConfig,
            ILogging logging
            )
            : base(dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
            _assetUserRelationRepository = repository ?? throw new ArgumentNullException(nameof(repository));
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            // Built with the same factory, repositories and logging as this handler, so
            // relation-type checks use the same context and services.
            _assetRelationTypeMessageHandler = new AssetRelationTypeMessageHandler(assetRelationTypeRepository, dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging);
        }

        protected override IEnumerable<LecMessageResult> HandleAdd(AssetUserRelationDto param, IDbConnection dbConnection)
        {
            // This check runs before the try block, so the MessageHandlerException goes to the
            // caller instead of becoming a failed acknowledgement.
            if (param.Type == null)
            {
                throw new MessageHandlerException("AssetUserRelationDto type cannot be null");

            }
            var result = new List<LecMessageResult>();

            try
            {
                // memberName and sourceFilePath only label the context; the using block disposes
                // it once the relation is saved or the call fails.
                using (var uow = DbContextFactory.Create(dbConnection, memberName: "DatabaseEntryPoints.AssetUserRelation.Add", sourceFilePath: nameof(AssetUserRelationMessageHandler)))
                {
                    // The result list is passed in, so CheckRelationType can add its own entries
                    // to it; a null return means the type could not be resolved.
                    var relationType = _assetRelationTypeMessageHandler.CheckRelationType(param.Type, uow, result);
                    if (relationType == null)
                    {
                        // Failed add with no on-prem id, carrying the inherited ExceptionMessage.
                        result.Add(
                            CreateAcknowledgement(OnPremToLecMessageAction.AddedAcknowledgement, param.CloudId, null, false, null, ExceptionMessage)
                        );
                        return result;
                    }

                    // AddRelation updates instead of inserting when a relation with the same
                    // RelationId or CloudId already exists, so a repeated add does not create a
                    // duplicate.
                    var assetUserRelation = AddRelation(param, uow, relationType);
                    result.Add(
                        CreateAcknowledgement(OnPremToLecMessageAction.AddedAcknowledgement, param.CloudId, assetUserRelation.Id.ToString(), true)
                    );
                }
            }
            catch (Exception e)
            {
                // Any exception, including a missing asset reported by GetAssetId, is turned into
                // a failed acknowledgement.
                result.Add(
                    CreateAcknowledgement(OnPremToLecMessageAction.AddedAcknowledgement, param.CloudId, null, false, e)
                );
            }
            return result;
        }

        protected override IEnumerable<LecMessageResult> HandleUpdate(AssetUserRelationDto param, IDbConnection dbConnection)
        {
            // At least one key is required. For example, RelationId null with CloudId "  " throws,
            // but RelationId 5 with CloudId null passes.
            if (!param.RelationId.HasValue && string.IsNullOrWhiteSpace(param.CloudId))
            {
                throw new MessageHandlerException("AssetUserRelationDto cloudId or relationId cannot be null");
            }

            if (param.Type == null)
            {
                throw new MessageHandlerException("AssetUserRelationDto type cannot be null");

            }

            var result = new List<LecMessageResult>();

            try
            {
                using (var uow =
                       DbContextFactory.Create(dbConnection, memberName: "DatabaseEntryPoints.AssetUserRelation.Update", sourceFilePath: nameof(AssetUserRelationMessageHandler)))
                {
                    var relationType = _assetRelationTypeMessageHandler.CheckRelationType(param.Type, uow, result);

                    if (relationType == null)
                    {
                        // Unlike the add path, the failed update reports the message's OnPremId as
                        // its id.
                        result.Add(CreateAcknowledgement(OnPremToLecMessageAction.UpdatedAcknowledgement, param.CloudId, param.OnPremId.ToString(), false, null, ExceptionMessage));
                        return result;
                    }

                    // This uses the same update-or-insert as add. If neither key matches, a new
                    // relation is inserted and its new Id is acknowledged.
                    var assetUserRelation = AddRelation(param, uow, relationType);
                    result.Add(
                          CreateAcknowledgement(OnPremToLecMessageAction.UpdatedAcknowledgement, param.CloudId, assetUserRelation.Id.ToString(), true)
                    );
                }
            }
            catch (Exception e)
            {
                // This uses the CreateAcknowledgement overload that takes the whole dto rather
                // than its CloudId.
                result.Add(CreateAcknowledgement(OnPremToLecMessageAction.UpdatedAcknowledgement, param, null, false, e));
            }


            return result;
        }

        /// <summary>
        /// Finds the existing relation and the asset id before writing anything. GetAssetId throws
        /// when no asset matches, so nothing is saved in that case.
        /// </summary>
        private AssetUserRelation AddRelation(AssetUserRelationDto dto, IDbContext uow, AssetRelationType relationType)
        {
            var existing = GetRelation(dto, uow);
            var assetId = GetAssetId(dto, uow);

            if (existing == null)
            {
                var relation = GenerateAssetUserRelationObject(dto, assetId);

                // Type is stored as the relation type's Id in text, so Id 3 becomes "3".
                relation.Type = relationType.Id.ToString();
                // The timestamp comes from the database clock via DateTimeService, not from the
                // local machine.
                relation.Lastchanged = DateTimeService.GetDatabaseDateTime();

                _assetUserRelationRepository.AddAndSave(relation, uow);
                return relation;
            }
            else
            {
                // All fields from the dto are overwritten except CloudId, which keeps its stored
                // value.
                ApplyDtoToAssetRelation(dto, existing, assetId);

                existing.Type = relationType.Id.ToString();
                existing.Lastchanged = DateTimeService.GetDatabaseDateTime();

                _assetUserRelationRepository.UpdateAndSave(existing, uow);

                return existing;
            }
        }

        protected override IEnumerable<LecMessageResult> HandleDelete(AssetUserRelationDto param, IDbConnection dbConnection)
        {
            if (!param.RelationId.HasValue && string.IsNullOrWhiteSpace(param.CloudId))
            {
                throw new MessageHandlerException("AssetUserRelationDto cloudId or relationId cannot be null");
            }

            try
            {
                using (var uow =
                       DbContextFactory.Create(dbConnection, memberName: "DatabaseEntryPoints.AssetUserRelation.Delete", sourceFilePath: nameof(AssetUserRelationMessageHandler)))
                {
                    // A missing relation throws inside the try block, so the caller gets a failed
                    // DeleteAcknowledge rather than an exception.
                    var existingRelation = GetRelation(param, uow);

                    if (existingRelation == null)
                    {
                        throw new MessageHandlerException($"Relation not found with CloudId={param.RelationId} or OnPremId={param.CloudId}");
                    }

                    _assetUserRelationRepository.RemoveAndSave(existingRelation, uow);
                    return new List<LecMessageResult>
                    {
                        CreateAcknowledgement(OnPremToLecMessageAction.DeleteAcknowledge, param.CloudId, existingRelation.Id.ToString(), true)
                    };
                }
            }
            catch (Exception e)
            {
                // If RelationId is null, Nullable.ToString gives an empty string, so the failed
                // acknowledgement carries no id.
                return new List<LecMessageResult>
                {
                    CreateAcknowledgement(OnPremToLecMessageAction.DeleteAcknowledge, param.CloudId, param.RelationId.ToString(), false, e)
                };
            }
        }

        /// <summary>
        /// CloudId is set only here, when a relation is created; ApplyDtoToAssetRelation fills in
        /// the rest.
        /// </summary>
        private static AssetUserRelation GenerateAssetUserRelationObject(AssetUserRelationDto dto, int assetId)
        {
            var relation = new AssetUserRelation()
            {
                CloudId = dto.CloudId
            };
            return ApplyDtoToAssetRelation(dto, relation, assetId);
        }

        /// <summary>
        /// Copies the dto fields into the given instance and returns that same instance.
        /// </summary>
        private static AssetUserRelation ApplyDtoToAssetRelation(AssetUserRelationDto dto, AssetUserRelation relation, int assetId)
        {
            relation.AssetId = assetId;
            relation.Username = dto.Username;
            relation.Userdomain = dto.Userdomain;
            relation.Comments = dto.Comments;
            relation.StartDate = dto.StartDate;
            relation.EndDate = dto.EndDate;
            relation.Ou = dto.Ou;
            relation.AdObjectId = dto.AdObjectId;
            relation.IsLocalUser = dto.IsLocalUser;
            return relation;
        }

        /// <summary>
        /// RelationId is tried first, and CloudId only when that lookup finds nothing. For example,
        /// RelationId 7 with no match and a CloudId that matches returns the CloudId match. The
        /// method returns null when neither lookup finds a relation.
        /// </summary>
        private AssetUserRelation GetRelation(AssetUserRelationDto dto, IDbContext uow)
        {
            AssetUserRelation existingRelation = null;
            if (dto.RelationId.HasValue)
            {
                existingRelation = _assetUserRelationRepository.FirstOrDefault(x => x.Id == dto.RelationId.Value, uow);
            }

            if (existingRelation == null && !string.IsNullOrWhiteSpace(dto.CloudId))
            {
                existingRelation = _assetUserRelationRepository.FirstOrDefault(x => x.CloudId == dto.CloudId, uow);
            }

            return existingRelation;
        }

        /// <summary>
        /// Uses the same two-step order as GetRelation but throws instead of returning null, so
        /// callers always get a stored asset Id.
        /// </summary>
        private int GetAssetId(AssetUserRelationDto dto, IDbContext uow)
        {
            int? assetId = null;
            if (dto.AssetId != null)
            {
                assetId = _assetRepository.FirstOrDefault(x => x.Id == dto.AssetId.Value, uow)?.Id;
            }

            if (assetId == null && !string.IsNullOrWhiteSpace(dto.AssetCloudId))
            {
                assetId = _assetRepository.FirstOrDefault(x => x.CloudId == dto.AssetCloudId, uow)?.Id;
            }

            if (assetId == null)
            {
                throw new MessageHandlerException($"Asset not found with AssetId={dto.AssetId} or AssetCloudId={dto.AssetCloudId}");
            }

            return assetId.Value;
        }
    }
}
