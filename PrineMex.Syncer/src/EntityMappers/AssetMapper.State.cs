/*
 * Builds a gRPC State from a dynamic entity: fields that are present are copied, cloudId picks the
 * origin, and a composite StateKey is then derived from the state id, the install and client keys,
 * and the cloud id.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// installKey and clientKey are used only when building StateKey.
        /// </summary>
        private static State DynamicToState(dynamic entity, string installKey, string clientKey)
        {
            // A missing cloudId becomes null, and a null or empty value marks the state as on-prem
            // rather than cloud.
            dynamic? assetId = TypesMapper.CheckFieldExists(entity, "cloudId") ? entity.cloudId : null;

            // An absent field leaves its property null rather than holding an empty NullableString
            // wrapper.
            var state = new State()
            {
                StateId = TypesMapper.CheckFieldExists(entity, "stateId") ? new NullableString()
                    {
                        Data = TypesMapper.GetStringProperty(entity.stateId, "stateId"),
                    }
                    : null,

                StateName = TypesMapper.CheckFieldExists(entity, "stateName")
                    ? new NullableString()
                    {
                        Data = TypesMapper.GetStringProperty(entity.stateName, "stateName"),
                    }
                    : null,

                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString()
                    {
                        Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged"),
                    }
                    : null,

                Origin = string.IsNullOrEmpty(assetId) ? Origin.Onprem : Origin.Cloud,
            };

            // The key is assigned after the initializer because it reads state.StateId, which
            // exists only once the object is built.
            state.StateKey = new NullableString()
            {
                Data = KeyMapper.BuildKey(state.StateId.Data, "State", installKey, clientKey, assetId),
            };

            return state;
        }
    }
}
