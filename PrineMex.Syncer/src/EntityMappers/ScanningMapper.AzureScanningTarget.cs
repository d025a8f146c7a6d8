/*
 * Converts a dynamic entity into a gRPC AzureScanningTarget message as one part of the partial
 * ScanningMapper, using TypesMapper helpers for the optional fields.
 */
using Google.Protobuf;
using Ralvorix.ScanningAPI.GRPC;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.AsServer;
using Ralvorix.Model.Asset;
using Ralvorix.Model.Scanning;
using Ralvorix.Stream.GRPC;
using Ralvorix.Sync.GRPC;
using Ralvorix.AssetCommon.GRPC;

namespace PrineMex.Syncer.EntityMappers;

internal static partial class ScanningMapper
{
    #region Dynamic to GRPC
    /// <summary>
    /// Required members such as the IDs, enabled, scanNow and name are read straight from the
    /// dynamic entity, so their runtime types must match the message's properties.
    /// </summary>
    private static AzureScanningTarget DynamicToAzureScanningTarget(dynamic entity)
    {
        // Each optional field is wrapped in a NullableString only when CheckFieldExists finds it,
        // and is otherwise left null; lastScanned goes through GetDateTimeProperty rather than
        // GetStringProperty.
        var grpcEntity = new AzureScanningTarget
        {
            AzureScanningTargetId = entity.azureScanningTargetId,
            ScheduleId = entity.scheduleId,
            Enabled = entity.enabled,
            LastScanned = TypesMapper.CheckFieldExists(entity, "lastScanned") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastScanned, "lastScanned") } : null,
            ScanNow = entity.scanNow,
            Description = TypesMapper.CheckFieldExists(entity, "description") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") } : null,
            ErrorText = TypesMapper.CheckFieldExists(entity, "errorText") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.errorText, "errorText") } : null,
            AsServerId = entity.asServerId,
            Name = entity.name,
            CloudId = TypesMapper.CheckFieldExists(entity, "cloudId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.cloudId, "cloudId") } : null
        };
        return grpcEntity;
    }
    #endregion
}
