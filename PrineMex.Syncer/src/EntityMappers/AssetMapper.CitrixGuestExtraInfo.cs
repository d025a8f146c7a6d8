/*
 * Builds a CitrixGuestExtraInfo message from a dynamic entity by copying its key, value and
 * type-name fields into NullableString wrappers through TypesMapper helpers.
 */
using Ralvorix.AsServer.GRPC;
using Ralvorix.Asset.GRPC;
using Timestamp = Google.Protobuf.WellKnownTypes.Timestamp;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        #region Private

        /// <summary>
        /// Members of entity are bound at runtime, so each field is read only after its presence
        /// check.
        /// </summary>
        private static CitrixGuestExtraInfo DynamicToCitrixGuestExtraInfo(dynamic entity)
        {
            // When CheckFieldExists fails for a field, that property stays null instead of holding
            // a wrapper.
            return new CitrixGuestExtraInfo
            {
                Key = TypesMapper.CheckFieldExists(entity, "key") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.key, "key") } : null,
                Value = TypesMapper.CheckFieldExists(entity, "value") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.value, "value") } : null,
                CitrixGuestExtraInfoTypeName = TypesMapper.CheckFieldExists(entity, "citrixGuestExtraInfoTypeName") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.citrixGuestExtraInfoTypeName, "citrixGuestExtraInfoTypeName") } : null,
            };
        }

        #endregion
    }
}
