/*
 * Converts a dynamic record into a DalteLorAssetState message, wrapping each string field in a
 * NullableString. Identifier, state name and key are copied only when the record carries them, and
 * the key is then always rebuilt through KeyMapper from the identifier and installKey.
 */
using Newtonsoft.Json.Linq;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
	/// <summary>
	/// installKey is passed through only to KeyMapper.BuildKey, so it affects the key and no other
	/// field.
	/// </summary>
	private static DalteLorAssetState DynamicToDalteLorAssetState(dynamic entity, string installKey)
	{
		DalteLorAssetState dalteLorAssetState = new DalteLorAssetState();
		// Each field is checked before it is read, so a missing field leaves its property unset
		// instead of causing a failed dynamic lookup.
		if (TypesMapper.CheckFieldExists(entity, "dalteLorAssetStateId"))
		{
			dalteLorAssetState.DalteLorAssetStateId = new NullableString
			{
				Data = TypesMapper.GetStringProperty(entity.dalteLorAssetStateId, "dalteLorAssetStateId")
			};
		}
		if (TypesMapper.CheckFieldExists(entity, "stateName"))
		{
			dalteLorAssetState.StateName = new NullableString
			{
				Data = TypesMapper.GetStringProperty(entity.stateName, "stateName")
			};
		}
		if (TypesMapper.CheckFieldExists(entity, "dalteLorAssetStateKey"))
		{
			dalteLorAssetState.DalteLorAssetStateKey = new NullableString
			{
				Data = TypesMapper.GetStringProperty(entity.dalteLorAssetStateKey, "dalteLorAssetStateKey")
			};
		}
		// The key is always rebuilt from the identifier, the "DalteLorAssetState" type name and
		// installKey, so any key read from the record above is replaced.
		dalteLorAssetState.DalteLorAssetStateKey = new NullableString(){
			Data = KeyMapper.BuildKey(dalteLorAssetState.DalteLorAssetStateId.Data, "DalteLorAssetState", installKey, null, null),
		};
		return dalteLorAssetState;
	}
}
