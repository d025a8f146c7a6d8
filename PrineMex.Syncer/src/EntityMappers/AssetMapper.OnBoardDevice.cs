/*
 * Converts a dynamic entity into an OnBoardDevice gRPC message for the partial AssetMapper. Each
 * of the six properties is read through a TypesMapper helper only when CheckFieldExists approves
 * its name. Otherwise the property stays null, so an absent field differs from a present one.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Sync.GRPC;
using NullableBool = Ralvorix.Asset.GRPC.NullableBool;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using OnBoardDevice = Ralvorix.Asset.GRPC.OnBoardDevice;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Because the entity is dynamic, member accesses such as entity.tag bind at run time, and
        /// the conditional only reaches them after the existence check passes.
        /// </summary>
        private static OnBoardDevice DynamicToOnBoardDevice(dynamic entity)
        {
            // LastChanged is read with GetDateTimeProperty but stored in a NullableString, while
            // Enabled goes through GetDefaultProperty into a NullableBool. The using aliases
            // choose which generated namespace each wrapper type comes from.
            var onBoardDevice = new OnBoardDevice
            {
                OnBoardDeviceId = TypesMapper.CheckFieldExists(entity, "onBoardDeviceId")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.onBoardDeviceId, "onBoardDeviceId") }
                    : null,
                Description = TypesMapper.CheckFieldExists(entity, "description")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") }
                    : null,
                DeviceTypeId = TypesMapper.CheckFieldExists(entity, "deviceTypeId")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceTypeId, "deviceTypeId") }
                    : null,
                Enabled = TypesMapper.CheckFieldExists(entity, "enabled")
                    ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.enabled, "enabled") }
                    : null,
                Tag = TypesMapper.CheckFieldExists(entity, "tag")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.tag, "tag") }
                    : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                    ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") }
                    : null
            };

            // A message comes back even when no field was present, with every property null.
            return onBoardDevice;
        }
    }
}
