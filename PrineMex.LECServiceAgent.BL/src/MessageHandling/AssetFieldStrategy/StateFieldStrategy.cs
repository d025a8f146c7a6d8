/*
 * Turns the JSON value of an "AssetState" field into the id of a matching asset state. ShouldApply
 * selects the field by exact, case-sensitive name. GetValue converts the JSON into a DTO and lets
 * the asset-state manager find or create the row.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.MasterData;
using Newtonsoft.Json.Linq;
using System;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.AssetFieldStrategy
{
    public class StateFieldStrategy : IAssetFieldStrategy
    {
        private readonly IAssetStateManager _assetStateManager;

        public StateFieldStrategy(IAssetStateManager assetStateManager)
        {
            _assetStateManager = assetStateManager ?? throw new ArgumentNullException(nameof(assetStateManager));
        }
        
        public bool ShouldApply(string fieldName)
        {
            return fieldName == "AssetState";
        }

        public object GetValue(dynamic value, IDbContext context)
        {
            // The value must be a JObject; any other token type fails this cast.
            var assetStateDto = ((JObject)value).ToObject<AssetStateDto>();
            // The id is returned boxed as object, and any create or update happens as a side
            // effect.
            return _assetStateManager.GetAssetState(assetStateDto, context).Id;
        }
    }
}
