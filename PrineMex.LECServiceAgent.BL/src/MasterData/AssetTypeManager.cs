/*
 * Resolves an incoming asset-type DTO to a stored AssetType row with the same find-or-create shape
 * as asset states, but without a lock and without a name fallback. GetClosestMatch tries TypeId,
 * then CloudId. With no match, a new type gets an id of at least 900 and is saved. With a match,
 * only a changed name triggers a rewrite. Both paths go through the two-argument MapEntity, which
 * also sets fixed icon names and the LastChanged time.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.MasterData;
using PrineMex.Utilities;
using System.Linq;
using System;

namespace PrineMex.LECServiceAgent.BL.MasterData
{
    public class AssetTypeManager : IAssetTypeManager
    {
        private readonly IAssetTypeRepository _repository;
        private readonly IDateTimeService _dateTimeService;

        public AssetTypeManager(IAssetTypeRepository repository, IDateTimeService dateTimeService)
        {
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public AssetType GetAssetType(AssetTypeDto assetTypeDto, IDbContext context)
        {
            var assetType = GetClosestMatch(assetTypeDto, context);

            if (assetType is null)
            {
                var newAssetType = MapEntity(assetTypeDto);

                var maxId = _repository.GetMaxId(context);
                // For example, a max of 12 gives 900, and a max of 905 gives 906.
                newAssetType.Id = maxId < 900 ? 900 : (maxId + 1); // 900 is the minimum id for an AssetType;
                _repository.AddAndSave(newAssetType, context);

                return newAssetType;
            }

            // Only the name is compared, and the mapping never touches CloudId on an existing row,
            // so a differing cloud id alone causes no update.
            if (HasPropertiesChanged(assetTypeDto, assetType))
            {
                MapEntity(assetTypeDto, assetType);
                _repository.UpdateAndSave(assetType, context);
            }

            return assetType;
        }

        private AssetType MapEntity(AssetTypeDto assetTypeDto)
        {
            var dbEntity = new AssetType()
            {
                CloudId = assetTypeDto.CloudId
            };

            return MapEntity(assetTypeDto, dbEntity);
        }

        /// <summary>
        /// The three icon fields are set to the same fixed values on both create and update,
        /// replacing whatever a row held. LastChanged is stamped here, so both paths get it.
        /// </summary>
        private AssetType MapEntity(AssetTypeDto dto, AssetType dbAssetType)
        {
            dbAssetType.AssetTypename = dto.Name;
            dbAssetType.AssetTypeIcon10 = "ICOICON888_AssetType_Data Collector_10.png";
            dbAssetType.AssetTypeIcon16 = "ICOICON888_AssetType_Data Collector_16.png";
            dbAssetType.AssetTypeIcon48 = "ICOICON888_AssetType_Data Collector_48.png";
            dbAssetType.LastChanged = _dateTimeService.GetDatabaseDateTime();

            return dbAssetType;
        }

        private bool HasPropertiesChanged(AssetTypeDto dto, AssetType dbAssetType)
        {
            return dbAssetType.AssetTypename != dto.Name;
        }

        /// <summary>
        /// Returns null when neither the id nor a non-blank cloud id matches, which sends
        /// GetAssetType down the create path.
        /// </summary>
        private AssetType GetClosestMatch(AssetTypeDto assetTypeDto, IDbContext context)
        {
            AssetType closestMatch = null;

            if (assetTypeDto.TypeId.HasValue)
            {
                closestMatch = _repository.FirstOrDefault(t => t.Id == assetTypeDto.TypeId.Value, context);
            }

            if (closestMatch is null && !string.IsNullOrWhiteSpace(assetTypeDto.CloudId))
            {
                closestMatch = _repository.FirstOrDefault(t => t.CloudId == assetTypeDto.CloudId, context);
            }

            return closestMatch;
        }
    }
}
