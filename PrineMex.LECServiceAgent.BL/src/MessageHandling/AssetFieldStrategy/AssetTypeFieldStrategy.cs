/*
 * Turns the JSON value of an "AssetType" field into the id of a matching asset type. ShouldApply
 * selects the field by exact, case-sensitive name. GetValue converts the JSON into a DTO and lets
 * the asset-type manager find or create the row.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.MasterData;
using Newtonsoft.Json.Linq;
using System;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.AssetFieldStrategy
{
    public class AssetTypeFieldStrategy : IAssetFieldStrategy
    {
        private readonly IAssetTypeManager _assetTypeManager;

        public AssetTypeFieldStrategy(IAssetTypeManager assetTypeManager)
        {
            _assetTypeManager = assetTypeManager ?? throw new ArgumentNullException(nameof(assetTypeManager));
        }

        public bool ShouldApply(string fieldName)
        {
            return fieldName == "AssetType";
        }

        public object GetValue(dynamic value, IDbContext context)
        {
            // The value must be a JObject; any other token type fails this cast.
            var assetTypeDto = ((JObject)value).ToObject<AssetTypeDto>();
            // The id is returned boxed as object, and any create or update happens as a side
            // effect.
            return _assetTypeManager.GetAssetType(assetTypeDto, context).Id;
        }
    }
}
