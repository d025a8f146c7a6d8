/*
 * Builds a gRPC PortableBattery message from a dynamically typed entity by copying thirteen named
 * fields. Each field is looked up by a ConstantsEntity key and wrapped in a nullable string or
 * float message. Reads go through the shared TypesMapper helpers, and the only state is the entity
 * passed in.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Model.Asset;
using Ralvorix.Model.AssetCommon;
using System.Dynamic;
using Stream = Ralvorix.Stream;
using Asset = Ralvorix.Asset;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Takes the entity as dynamic, so it is bound at run time. Any member lookups inside
        /// TypesMapper are not checked by the compiler. Every field follows one pattern:
        /// CheckFieldExists runs first, and only when it succeeds is the value read and wrapped.
        /// For example, an entity holding a name but no design voltage yields a Name wrapper and a
        /// null DesignVoltage.
        /// </summary>
        private static Asset.GRPC.PortableBattery DynamicToPortableBattery(dynamic entity)
        {
            // A field whose key is absent gets null rather than a wrapper around a default. So a
            // missing value stays distinguishable from a present zero or empty string. Strings use
            // GetStringProperty and numbers use GetDefaultProperty<float>. ManufactureDate and
            // LastChanged use GetDateTimeProperty, and their results are carried in NullableString
            // wrappers rather than a timestamp type.
            return new Asset.GRPC.PortableBattery
            {
                PortableBatteryId = TypesMapper.CheckFieldExists(entity, ConstantsEntity.PORTABLE_BATTERY_PORTABLE_BATTERY_ID) ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, ConstantsEntity.PORTABLE_BATTERY_PORTABLE_BATTERY_ID) } : null,
                CapacityMultiPlier = TypesMapper.CheckFieldExists(entity, ConstantsEntity.PORTABLE_BATTERY_CAPACITY_MULTIPLIER) ? new Asset.GRPC.NullableFloat { Data = TypesMapper.GetDefaultProperty<float>(entity, ConstantsEntity.PORTABLE_BATTERY_CAPACITY_MULTIPLIER) } : null,
                ChemisTry = TypesMapper.CheckFieldExists(entity, ConstantsEntity.PORTABLE_BATTERY_CHEMISTRY) ? new Asset.GRPC.NullableFloat { Data = TypesMapper.GetDefaultProperty<float>(entity, ConstantsEntity.PORTABLE_BATTERY_CHEMISTRY) } : null,
                DesignCapacity = TypesMapper.CheckFieldExists(entity, ConstantsEntity.PORTABLE_BATTERY_DESIGN_CAPACITY) ? new Asset.GRPC.NullableFloat { Data = TypesMapper.GetDefaultProperty<float>(entity, ConstantsEntity.PORTABLE_BATTERY_DESIGN_CAPACITY) } : null,
                DesignVoltage = TypesMapper.CheckFieldExists(entity, ConstantsEntity.PORTABLE_BATTERY_DESIGN_VOLTAGE) ? new Asset.GRPC.NullableFloat { Data = TypesMapper.GetDefaultProperty<float>(entity, ConstantsEntity.PORTABLE_BATTERY_DESIGN_VOLTAGE) } : null,
                DeviceId = TypesMapper.CheckFieldExists(entity, ConstantsEntity.PORTABLE_BATTERY_DEVICE_ID) ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, ConstantsEntity.PORTABLE_BATTERY_DEVICE_ID) } : null,
                Location = TypesMapper.CheckFieldExists(entity, ConstantsEntity.PORTABLE_BATTERY_LOCATION) ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, ConstantsEntity.PORTABLE_BATTERY_LOCATION) } : null,
                ManufactureDate = TypesMapper.CheckFieldExists(entity, ConstantsEntity.PORTABLE_BATTERY_MANUFACTURE_DATE) ? new Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity, ConstantsEntity.PORTABLE_BATTERY_MANUFACTURE_DATE) } : null,
                Manufacturer = TypesMapper.CheckFieldExists(entity, ConstantsEntity.PORTABLE_BATTERY_MAUFACTURER) ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, ConstantsEntity.PORTABLE_BATTERY_MAUFACTURER) } : null,
                MaxBatteryError = TypesMapper.CheckFieldExists(entity, ConstantsEntity.PORTABLE_BATTERY_MAX_BATERRY_ERROR) ? new Asset.GRPC.NullableFloat { Data = TypesMapper.GetDefaultProperty<float>(entity, ConstantsEntity.PORTABLE_BATTERY_MAX_BATERRY_ERROR) } : null,
                Name = TypesMapper.CheckFieldExists(entity, ConstantsEntity.PORTABLE_BATTERY_NAME) ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, ConstantsEntity.PORTABLE_BATTERY_NAME) } : null,
                SmartBatteryVersion = TypesMapper.CheckFieldExists(entity, ConstantsEntity.PORTABLE_BATTERY_SMART_BATTERY_VERSION) ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, ConstantsEntity.PORTABLE_BATTERY_SMART_BATTERY_VERSION) } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, ConstantsEntity.PORTABLE_BATTERY_LAST_CHANGED) ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetDateTimeProperty(entity, ConstantsEntity.PORTABLE_BATTERY_LAST_CHANGED) } : null
            };
        }
    }
}
