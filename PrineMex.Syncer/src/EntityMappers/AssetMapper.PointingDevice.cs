/*
 * Builds a gRPC PointingDevice message from a loosely typed entity, as one part of the partial
 * AssetMapper class. Every property follows one pattern: check that the source field exists, read
 * it with a TypesMapper getter, and wrap the result in a nullable wrapper message. A field missing
 * from the source leaves its property null instead of wrapped.
 */
using Stream = Ralvorix.Stream;
using Asset = Ralvorix.Asset;
using Ralvorix.Model.Asset;
using Grpc.Core;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Asset.GRPC;
using Newtonsoft.Json;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    #region Pointing Device

    private static Asset.GRPC.PointingDevice DynamicToPointingDevice(dynamic entity)
    {
        var ret = new Asset.GRPC.PointingDevice();
        // nameof on a member of the dynamic entity yields only the identifier text, such as
        // "pointingDeviceId", so these spellings, including handedNess and numberOfbuttons, are
        // the exact field names looked up on the source.
        ret.PointingDeviceId = TypesMapper.CheckFieldExists(entity, nameof(entity.pointingDeviceId)) ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, nameof(entity.pointingDeviceId)) } : null;
        ret.Caption = TypesMapper.CheckFieldExists(entity, nameof(entity.caption)) ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, nameof(entity.caption)) } : null;
        // Numeric fields are read with GetDefaultProperty and carried in NullableFloat wrappers.
        ret.DeviceInterface = TypesMapper.CheckFieldExists(entity, nameof(entity.deviceInterface)) ? new NullableFloat { Data = TypesMapper.GetDefaultProperty(entity, nameof(entity.deviceInterface)) } : null;
        ret.DoubleSpeedThreshold = TypesMapper.CheckFieldExists(entity, nameof(entity.doubleSpeedThreshold)) ? new NullableFloat { Data = TypesMapper.GetDefaultProperty(entity, nameof(entity.doubleSpeedThreshold)) } : null;
        ret.HandedNess = TypesMapper.CheckFieldExists(entity, nameof(entity.handedNess)) ? new NullableFloat { Data = TypesMapper.GetDefaultProperty(entity, nameof(entity.handedNess)) } : null;
        ret.Manufacturer = TypesMapper.CheckFieldExists(entity, nameof(entity.manufacturer)) ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, nameof(entity.manufacturer)) } : null;
        ret.NumberOfbuttons = TypesMapper.CheckFieldExists(entity, nameof(entity.numberOfbuttons)) ? new NullableFloat { Data = TypesMapper.GetDefaultProperty(entity, nameof(entity.numberOfbuttons)) } : null;
        ret.PointingType = TypesMapper.CheckFieldExists(entity, nameof(entity.pointingType)) ? new NullableFloat { Data = TypesMapper.GetDefaultProperty(entity, nameof(entity.pointingType)) } : null;
        ret.QuadSpeedThreshold = TypesMapper.CheckFieldExists(entity, nameof(entity.quadSpeedThreshold)) ? new NullableFloat { Data = TypesMapper.GetDefaultProperty(entity, nameof(entity.quadSpeedThreshold)) } : null;
        // The timestamp is read with GetDateTimeProperty but stored in a NullableString, so the
        // message carries it as text.
        ret.LastChanged = TypesMapper.CheckFieldExists(entity, nameof(entity.lastChanged)) ? new Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity, nameof(entity.lastChanged)) } : null;
        return ret;
    }
    #endregion
}
