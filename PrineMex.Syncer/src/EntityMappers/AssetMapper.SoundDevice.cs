/*
 * Converts a dynamically typed entity into a gRPC SoundDevice message, copying four fields only
 * when the source carries them.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The entity is dynamic, so member access such as entity.caption is resolved at runtime,
        /// and each access follows a CheckFieldExists test for that name.
        /// </summary>
        private static SoundDevice DynamicToSoundDevice(dynamic entity)
        {
            // A field that is missing stays null instead of being wrapped, so receivers can tell
            // an absent field from a present one.
            return new SoundDevice
            {
                SoundDeviceId = TypesMapper.CheckFieldExists(entity, "soundDeviceId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.soundDeviceId, "soundDeviceId") } : null,
                Caption = TypesMapper.CheckFieldExists(entity, "caption") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.caption, "caption") } : null,
                Manufacturer = TypesMapper.CheckFieldExists(entity, "manufacturer") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer") } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null,
            };
        }
    }
}
