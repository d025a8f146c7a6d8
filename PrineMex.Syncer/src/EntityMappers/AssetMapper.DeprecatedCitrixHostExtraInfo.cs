/*
 * Builds a CitrixHostExtraInfo message from a dynamic entity. Each string field present on the
 * entity is wrapped in a NullableString, and each absent field is left null.
 */
using Ralvorix.Stream.GRPC;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ralvorix.Asset.GRPC;
namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        #region Types
        /// <summary>
        /// The conditional operator evaluates only the chosen branch, so a dynamic member such as
        /// entity.key is read only after CheckFieldExists has confirmed that it exists.
        /// </summary>
        private static CitrixHostExtraInfo DynamicToDeprecatedCitrixHostExtraInfo(dynamic entity) {
			// A null property means the field was absent, while a wrapper means it was present.
			// For example, an entity with only key "a" yields Key.Data "a" and four null
			// properties.
			return new CitrixHostExtraInfo() {
				CitrixHostExtraInfoId = (TypesMapper.CheckFieldExists(entity, "citrixHostExtraInfoId")
					? new NullableString { Data = TypesMapper.GetStringProperty(entity.citrixHostExtraInfoId, "citrixHostExtraInfoId") }
					: null),
				CitrixHostExtraInfoTypeId = (TypesMapper.CheckFieldExists(entity, "citrixHostExtraInfoTypeId")
					? new NullableString { Data = TypesMapper.GetStringProperty(entity.citrixHostExtraInfoTypeId, "citrixHostExtraInfoTypeId") }
					: null),
				Key = (TypesMapper.CheckFieldExists(entity, "key")
					? new NullableString { Data = TypesMapper.GetStringProperty(entity.key, "key") }
					: null),
				Value = (TypesMapper.CheckFieldExists(entity, "value")
					? new NullableString { Data = TypesMapper.GetStringProperty(entity.value, "value") }
					: null),
				CitrixHostExtraInfoTypeName = (TypesMapper.CheckFieldExists(entity, "CitrixHostExtraInfoTypeName")
					? new NullableString { Data = TypesMapper.GetStringProperty(entity.CitrixHostExtraInfoTypeName, "CitrixHostExtraInfoTypeName") }
					: null)
			};
		}
        #endregion
    }
}
