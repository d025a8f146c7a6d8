/*
 * Builds an AsWorkGroup message from a dynamic entity, copying required fields directly and
 * wrapping optional fields in NullableString only when the entity has them.
 */
using Ralvorix.ScanningAPI.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

internal static partial class ScanningMapper {
	private static AsWorkGroup DynamicToAsWorkGroup(dynamic entity) {
		// When CheckFieldExists reports an optional field as absent, that property is set to null
		// rather than an empty NullableString; lastScanned is read through GetDateTimeProperty but
		// is still stored as NullableString Data.
		return new AsWorkGroup {
			AsServerId = entity.asServerId,
			WorkGroup = entity.workGroup,
			Description = TypesMapper.CheckFieldExists(entity, "description") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") } : null,
			ScanNow = entity.scanNow,
			LastScanned = TypesMapper.CheckFieldExists(entity, "lastScanned") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastScanned, "lastScanned") } : null,
			Enabled = entity.enabled,
			ErrorText = TypesMapper.CheckFieldExists(entity, "errorText") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.errorText, "errorText") } : null,
			ASWorkgroupsId = entity.aSWorkgroupsId,
			CloudId = TypesMapper.CheckFieldExists(entity, "cloudId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.cloudId, "cloudId") } : null
		};
	}
}
