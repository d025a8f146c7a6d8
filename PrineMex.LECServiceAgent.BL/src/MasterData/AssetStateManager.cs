/*
 * Resolves an incoming asset-state DTO to a stored AssetState row, creating one when nothing
 * matches and updating the match when its data differs. GetAssetState asks GetClosestMatch for a
 * row, trying the DTO's Id, then its CloudId, then its Name among rows that have no cloud id. With
 * no match, MapEntity builds a new entity that is given the next free id and saved. With a match,
 * HasPropertiesChanged decides whether MapEntity copies the DTO onto it and saves. Every write
 * stamps LastChanged with the database time, and the whole find-or-create sequence runs under one
 * instance lock.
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
    public class AssetStateManager : IAssetStateManager
    {
        private readonly IAssetStateRepository _repository;
        private readonly IDateTimeService _dateTimeService;
        /// <summary>
        /// Serializes GetAssetState calls made through this instance, so two of them cannot both
        /// read the same max id and insert rows with equal ids.
        /// </summary>
        private readonly object _lock = new object();

        public AssetStateManager(IAssetStateRepository repository, IDateTimeService dateTimeService)
        {
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public AssetState GetAssetState(AssetStateDto assetState, IDbContext context)
        {
            lock (_lock)
            {
                var existingAssetState = GetClosestMatch(assetState, context);

                if (existingAssetState is null)
                {
                    var newAssetState = MapEntity(assetState);

                    // The new id is one above the current maximum; for example, a max of 14 gives
                    // 15.
                    var maxId = _repository.GetMaxId(context);
                    newAssetState.Id = maxId + 1;
                    newAssetState.LastChanged = _dateTimeService.GetDatabaseDateTime();

                    _repository.AddAndSave(newAssetState, context);

                    return newAssetState;
                }

                // An unchanged match causes no write, so its LastChanged keeps its old value.
                if (HasPropertiesChanged(assetState, existingAssetState))
                {
                    existingAssetState = MapEntity(assetState, existingAssetState);
                    existingAssetState.LastChanged = _dateTimeService.GetDatabaseDateTime();

                    _repository.UpdateAndSave(existingAssetState, context);
                }

                return existingAssetState;
            }
        }

        private AssetState MapEntity(AssetStateDto assetState)
        {
            // The cloud id is copied here as given, even when blank, because the shared MapEntity
            // below only fills a cloud id that is still null.
            var dbEntity = new AssetState()
            {
                CloudId = assetState.CloudId
            };
            
            return MapEntity(assetState, dbEntity);
        }

        private static bool HasPropertiesChanged(AssetStateDto assetState, AssetState existingAssetState)
        {
            // && binds tighter than ||, so this reads as "name differs, or a cloud id is supplied
            // while the row has none". For example, a stored "Idle" row with a null CloudId and a
            // DTO "Idle" with CloudId "x" returns true.
            return existingAssetState.Name != assetState.Name ||
                   !string.IsNullOrWhiteSpace(assetState.CloudId) && existingAssetState.CloudId is null;
        }

        private AssetState MapEntity(AssetStateDto dto, AssetState assetState)
        {
            assetState.Name = dto.Name;
            
            // An existing cloud id is never overwritten; it can only be filled in once.
            if (!string.IsNullOrWhiteSpace(dto.CloudId) && assetState.CloudId is null)
            {
                assetState.CloudId = dto.CloudId;
            }

            return assetState;
        }

        private AssetState GetClosestMatch(AssetStateDto assetState, IDbContext context)
        {
            AssetState closestMatch = null;

            if (assetState.Id.HasValue)
            {
                closestMatch = _repository.FirstOrDefault(t => t.Id == assetState.Id.Value, context);
            }

            if (closestMatch is null && !string.IsNullOrWhiteSpace(assetState.CloudId))
            {
                closestMatch = _repository.FirstOrDefault(t => t.CloudId == assetState.CloudId, context);
            }

            if (closestMatch is null && !string.IsNullOrWhiteSpace(assetState.Name))
            {
                // Rows already linked to a cloud id are excluded, so a name match can only claim
                // an unlinked row. A null return makes GetAssetState create a new row.
                closestMatch = _repository.FirstOrDefault(t => t.Name == assetState.Name && t.CloudId == null, context);
            }

            return closestMatch;
        }
    }
}
