/*
 * Converts a dynamic entity into an IntuneDeviceActionResult, copying four string fields, each
 * wrapped in a NullableString.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;
public static partial class AssetMapper
{
	/// <summary>
	/// Fills each property only when TypesMapper.CheckFieldExists passes for its key, so a missing
	/// field leaves that property null rather than an empty wrapper.
	/// </summary>
	private static IntuneDeviceActionResult DynamicToIntuneDeviceActionResult(dynamic entity)
	{
		// If the entity has only actionName, ActionName gets a NullableString and the other three
		// properties stay null.
		return new IntuneDeviceActionResult
		{
			ActionName = TypesMapper.CheckFieldExists(entity, "actionName") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.actionName, "actionName") } : null,
			ActionState = TypesMapper.CheckFieldExists(entity, "actionState") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.actionState, "actionState") } : null,
			StartDateTime = TypesMapper.CheckFieldExists(entity, "startDateTime") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.startDateTime, "startDateTime") } : null,
			LastUpdatedDateTime = TypesMapper.CheckFieldExists(entity, "lastUpdatedDateTime") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastUpdatedDateTime, "lastUpdatedDateTime") } : null
		};
	}
}
