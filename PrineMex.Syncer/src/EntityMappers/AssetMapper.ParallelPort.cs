/*
 * Turns a dynamically typed entity into a gRPC ParallelPort message. It checks each key on the
 * entity and copies only the keys that are present. A missing key leaves the matching message
 * field null rather than filled with a default.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using NullableInt = Ralvorix.Asset.GRPC.NullableInt;
using NullableFloat = Ralvorix.Asset.GRPC.NullableFloat;
using NullableBool = Ralvorix.Asset.GRPC.NullableBool;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using ParallelPort = Ralvorix.Asset.GRPC.ParallelPort;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Because entity is dynamic, each member access and each assignment to Data is bound at
        /// runtime. A value whose type does not fit a wrapper's Data therefore fails only when that
        /// line executes.
        /// </summary>
        private static ParallelPort DynamicToParallelPort(dynamic entity)
        {
            ParallelPort returnValue = new ParallelPort();
            // String fields are read through GetStringProperty and wrapped in NullableString. The
            // same key name is passed to both CheckFieldExists and the getter.
            returnValue.ParallelPortId = TypesMapper.CheckFieldExists(entity, "parallelPortId") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.parallelPortId, "parallelPortId") } : null;
            returnValue.AvailabilityId = TypesMapper.CheckFieldExists(entity, "availabilityId") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.availabilityId, "availabilityId") } : null;
            returnValue.Caption = TypesMapper.CheckFieldExists(entity, "caption") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.caption, "caption") } : null;
            // Numeric and boolean fields go through GetDefaultProperty. The error code is carried
            // as NullableFloat, not NullableInt, so consumers receive it as a floating value.
            returnValue.ConfigManagerErrorCode = TypesMapper.CheckFieldExists(entity, "configManagerErrorCode") ? new NullableFloat() { Data = TypesMapper.GetDefaultProperty(entity.configManagerErrorCode, "configManagerErrorCode") } : null;
            returnValue.ConfigManagerUserConfig = TypesMapper.CheckFieldExists(entity, "configManagerUserConfig") ? new NullableBool() { Data = TypesMapper.GetDefaultProperty(entity.configManagerUserConfig, "configManagerUserConfig") } : null;
            returnValue.OsAutoDiscovered = TypesMapper.CheckFieldExists(entity, "osAutoDiscovered") ? new NullableBool() { Data = TypesMapper.GetDefaultProperty(entity.osAutoDiscovered, "osAutoDiscovered") } : null;
            returnValue.PowerManagementSupported = TypesMapper.CheckFieldExists(entity, "powerManagementSupported") ? new NullableBool() { Data = TypesMapper.GetDefaultProperty(entity.powerManagementSupported, "powerManagementSupported") } : null;
            returnValue.ProtocolSupported = TypesMapper.CheckFieldExists(entity, "protocolSupported") ? new NullableFloat() { Data = TypesMapper.GetDefaultProperty(entity.protocolSupported, "protocolSupported") } : null;
            // LastChanged stays a string and is passed on without being parsed as a time.
            returnValue.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") } : null;
            return returnValue;
        }
    }
}
