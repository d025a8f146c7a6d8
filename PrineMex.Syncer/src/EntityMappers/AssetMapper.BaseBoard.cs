/*
 * Turns a dynamically typed entity into a gRPC BaseBoard message. Each field is filled only when
 * TypesMapper.CheckFieldExists finds its key on the entity, and is otherwise left null. Values are
 * read through TypesMapper helpers and wrapped in nullable message types.
 */
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.Asset;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Because the ternary evaluates its branch only after the check passes, a member such as
    /// entity.product is never read when its key is absent.
    /// </summary>
    private static Ralvorix.Asset.GRPC.BaseBoard DynamicToBaseBoard(dynamic entity)
    {
        // hostingBoard goes through GetDefaultProperty into a NullableBool. lastChanged goes
        // through GetDateTimeProperty but is stored in a NullableString, so its result lands in a
        // string field.
        return new Ralvorix.Asset.GRPC.BaseBoard
        {
            BaseBoardId = TypesMapper.CheckFieldExists(entity, "baseBoardId") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.baseBoardId, "baseBoardId") } : null,
            HostingBoard = TypesMapper.CheckFieldExists(entity, "hostingBoard") ? new Ralvorix.Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.hostingBoard, "hostingBoard") } : null,
            Manufacturer = TypesMapper.CheckFieldExists(entity, "manufacturer") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer") } : null,
            Product = TypesMapper.CheckFieldExists(entity, "product") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.product, "product") } : null,
            SerialNumber = TypesMapper.CheckFieldExists(entity, "serialNumber") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.serialNumber, "serialNumber") } : null,
            Version = TypesMapper.CheckFieldExists(entity, "version") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.version, "version") } : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null
        };
    }
}
