/*
 * Converts a dynamic record into a gRPC IntuneDeviceActionResult by copying five string fields,
 * each wrapped in a NullableString that the aliases resolve to the Stream.GRPC type.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using PrineMex.Syncer.Extensions;
using Ralvorix.Stream.GRPC;
using Module = Ralvorix.Asset.GRPC.Module;
using NullableBool = Ralvorix.Asset.GRPC.NullableBool;
using NullableDouble = Ralvorix.Asset.GRPC.NullableDouble;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{

    #region Private methods

    /// <summary>
    /// Members are read by dynamic access, so each key given to CheckFieldExists must match the
    /// member read next; renaming one means changing both.
    /// </summary>
    private static IntuneDeviceActionResult DynamicToDeprecatedIntuneDeviceActionResult(dynamic entity)
    {
        var grpcEntity = new IntuneDeviceActionResult();
        
        // An absent key leaves the property null, while a present key yields a wrapper whose Data
        // comes from GetStringProperty. A record holding only actionName gives ActionName set and
        // the other four null.
        grpcEntity.IntuneDeviceActionResultId = TypesMapper.CheckFieldExists(entity, "intuneDeviceActionResultId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.intuneDeviceActionResultId, "intuneDeviceActionResultId") } : null;
        grpcEntity.ActionName = TypesMapper.CheckFieldExists(entity, "actionName") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.actionName, "actionName") } : null;
        grpcEntity.ActionState = TypesMapper.CheckFieldExists(entity, "actionState") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.actionState, "actionState") } : null;
        grpcEntity.StartDateTime = TypesMapper.CheckFieldExists(entity, "startDateTime") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.startDateTime, "startDateTime") } : null;
        grpcEntity.LastUpdatedDateTime = TypesMapper.CheckFieldExists(entity, "lastUpdatedDateTime") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastUpdatedDateTime, "lastUpdatedDateTime") } : null;

        return grpcEntity;
    }
#endregion

}
