/*
 * Handles messages that link an asset to an asset group or remove that link. Both HandleAdd and
 * HandleDelete open a context on the given connection, resolve the asset's database id through
 * GetAssetId, change the link through the group repository, and return a single acknowledgement.
 * Any exception, including an unknown asset, is caught and turned into a failed acknowledgement
 * that carries the exception, so these handlers do not throw to their caller.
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
using PrineMex.Logging;
using PrineMex.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public class AssetGroupLinkMessageHandler : MessageHandler<AssetGroupLinkDto, AssetGroupLinkDto>
    {
        private readonly IAssetGroupRepository _repository;
        private readonly IAssetRepository _assetRepository;

        public AssetGroupLinkMessageHandler(IAssetGroupRepository repository, IAssetRepository assetRepository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, IScanConfig scanConfig, ILogging logging) : base(dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
        }

        protected override IEnumerable<LecMessageResult> HandleAdd(AssetGroupLinkDto param, IDbConnection dbConnection)
        {
            try
            {
                // The using declaration disposes the context when the try block ends, on both
                // success and failure.
                using var context = DbContextFactory.Create(dbConnection, 37, "AssetGroupLink", nameof(HandleAdd));

                var assetId = GetAssetId(param, context);

                // A result of 0 is treated as "no link exists yet".
                var relationId = _repository.GetAssetGroupLinkId(param.AssetGroupId, assetId, context);

                if (relationId == 0)
                {
                    // The new relation id is written back onto the DTO, so the acknowledgement
                    // carries it.
                    param.RelationId = _repository.AddAssetGroupLink(param.AssetGroupId, assetId, context);
                    // Changes are saved only when a link was added; an existing link needs no
                    // write.
                    context.SaveChanges();
                }
                else
                {
                    // Reusing the existing link makes a repeated add message harmless, and it
                    // still returns the same relation id.
                    param.RelationId = relationId;
                }


                return new List<LecMessageResult> { CreateAcknowledgement(OnPremToLecMessageAction.AssetAddedToGroup, param, null, true) };
            }
            catch (Exception e)
            {
                // The acknowledgement reports failure, so the sender learns the link was not made.
                return new List<LecMessageResult> { CreateAcknowledgement(OnPremToLecMessageAction.AssetAddedToGroup, param, null, false, e) };
            }
        }

        protected override IEnumerable<LecMessageResult> HandleDelete(AssetGroupLinkDto param, IDbConnection dbConnection)
        {
            try
            {
                using var context = DbContextFactory.Create(dbConnection, 66, "AssetGroupLink", nameof(HandleAdd));

                var assetId = GetAssetId(param, context);

                _repository.DeleteAssetGroupLink(param.AssetGroupId, assetId, context);
                // The delete is only persisted here; if GetAssetId throws, nothing is removed.
                context.SaveChanges();

                return new List<LecMessageResult> { CreateAcknowledgement(OnPremToLecMessageAction.AssetDeletedFromGroup, param, null, true) };
            }
            catch (Exception e)
            {
                return new List<LecMessageResult> { CreateAcknowledgement(OnPremToLecMessageAction.AssetDeletedFromGroup, param, null, false, e) };
            }
        }

        /// <summary>
        /// Finds the asset's database id, checking the DTO's AssetId against the table first and
        /// falling back to AssetCloudId. For example, if AssetId 5 is absent but the cloud id
        /// matches asset 12, the result is 12. It throws when both lookups fail.
        /// </summary>
        private int GetAssetId(AssetGroupLinkDto dto, IDbContext context)
        {
            // The id is looked up instead of trusted, so an id missing from the table falls
            // through to the cloud-id lookup.
            var assetId = dto.AssetId is null 
                ? null
                : _assetRepository.FirstOrDefault(a => a.Id == dto.AssetId.Value, context)?.Id;

            if (assetId is null && !string.IsNullOrWhiteSpace(dto.AssetCloudId))
            {
                assetId = _assetRepository.FirstOrDefault(a => a.CloudId == dto.AssetCloudId , context)?.Id;
            }

            if (assetId is null)
            {
                // The message includes both identifiers so the failed acknowledgement shows what
                // was searched for.
                throw new MessageHandlerException($"Could not find asset with {nameof(dto.AssetId)} \"{dto.AssetId}\" or {nameof(dto.AssetCloudId)} \"{dto.AssetCloudId}\"");
            }

            return assetId.Value;
        }
    }
}
