/*
 * Converts a loosely typed, dynamic entity into a PhysicalMemory message for the gRPC asset
 * contract. One private method in the partial AssetMapper class reads each known field through
 * TypesMapper helpers and wraps the value in a nullable wrapper message. A field the entity lacks
 * is left null rather than given a default, so a receiver can tell a missing value from zero or an
 * empty string.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using Any = Google.Protobuf.WellKnownTypes.Any;
using Google.Protobuf.WellKnownTypes;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {

        /// <summary>
        /// The entity is typed dynamic, so every member access and every cast below is bound at
        /// runtime against the value's actual type. A value that cannot be cast to float or long
        /// therefore throws only when that field is mapped, not at compile time.
        /// </summary>
        private static PhysicalMemory DynamicToPhysicalMemory(dynamic entity)
        {
            // Each property follows one pattern: CheckFieldExists guards the read, and because the
            // conditional operator evaluates only the chosen branch, the entity's member is
            // touched only when the check passes. Strings go through GetStringProperty, and
            // numbers go through GetDefaultProperty cast to float, or to long for memoryType,
            // configuredClockSpeed and configuredVoltage. lastChanged goes through
            // GetDateTimeProperty and is stored as a NullableString. For example, an entity
            // carrying only speed yields a message whose Speed holds that value and whose other
            // fields are all null.
            return new PhysicalMemory
            {
                PhysicalMemoryId = TypesMapper.CheckFieldExists(entity, @"physicalMemoryId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.physicalMemoryId, @"physicalMemoryId") } : null
                , Capacity = TypesMapper.CheckFieldExists(entity, @"capacity") ? new NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.capacity, @"capacity") } : null
                , DataWidth = TypesMapper.CheckFieldExists(entity, @"dataWidth") ? new NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.dataWidth, @"dataWidth") } : null
                , DeviceLocator = TypesMapper.CheckFieldExists(entity, "deviceLocator") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceLocator, "deviceLocator") } : null
                , FormFactor = TypesMapper.CheckFieldExists(entity, "formFactor") ? new NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.formFactor, "formFactor") } : null
                , InterleaveDatadepth = TypesMapper.CheckFieldExists(entity, "interleaveDatadepth") ? new NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.interleaveDatadepth, "interleaveDatadepth") } : null
                , InterleavePosition = TypesMapper.CheckFieldExists(entity, "interleavePosition") ? new NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.interleavePosition, "interleavePosition") } : null
                , MemoryType = TypesMapper.CheckFieldExists(entity, "memoryType") ? new NullableInt64 { Data = (long)TypesMapper.GetDefaultProperty(entity.memoryType, "memoryType") } : null
                , PositionInRow = TypesMapper.CheckFieldExists(entity, "positionInRow") ? new NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.positionInRow, "positionInRow") } : null
                , Speed = TypesMapper.CheckFieldExists(entity, "speed") ? new NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.speed, "speed") } : null
                , TotalWidth = TypesMapper.CheckFieldExists(entity, "totalWidth") ? new NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.totalWidth, "totalWidth") } : null
                , TypeDetail = TypesMapper.CheckFieldExists(entity, "typeDetail") ? new NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.typeDetail, "typeDetail") } : null
                , LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null
                , Manufacturer = TypesMapper.CheckFieldExists(entity, "manufacturer") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer") } : null
                , PartNumber = TypesMapper.CheckFieldExists(entity, "partNumber") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.partNumber, "partNumber") } : null
                , SerialNumber = TypesMapper.CheckFieldExists(entity, "serialNumber") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.serialNumber, "serialNumber") } : null
                , Sku = TypesMapper.CheckFieldExists(entity, "sku") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.sku, "sku") } : null
                , ConfiguredClockSpeed = TypesMapper.CheckFieldExists(entity, "configuredClockSpeed") ? new NullableInt64 { Data = (long)TypesMapper.GetDefaultProperty(entity.configuredClockSpeed, "configuredClockSpeed") } : null
                , ConfiguredVoltage = TypesMapper.CheckFieldExists(entity, "configuredVoltage") ? new NullableInt64 { Data = (long)TypesMapper.GetDefaultProperty(entity.configuredVoltage, "configuredVoltage") } : null
                , MemoryName = TypesMapper.CheckFieldExists(entity, "memoryName") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.memoryName, "memoryName") } : null
            };
        }
    }
}
