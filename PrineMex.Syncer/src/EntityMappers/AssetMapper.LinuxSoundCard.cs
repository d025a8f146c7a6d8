/*
 * Converts a dynamically typed entity into a LinuxSoundCard message by copying five string fields,
 * each wrapped in a NullableString and each copied only when the entity reports that field.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static LinuxSoundCard DynamicToLinuxSoundCard(dynamic entity)
        {
            var obj = new LinuxSoundCard();

            // A field the entity lacks is never read, and that property stays at its default; the
            // cast turns the dynamic result into a string for Data.
            if (TypesMapper.CheckFieldExists(entity, "linuxSoundCardId")) obj.LinuxSoundCardId = new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.linuxSoundCardId, "linuxSoundCardId") };
            if (TypesMapper.CheckFieldExists(entity, "card")) obj.Card = new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.card, "card") };
            if (TypesMapper.CheckFieldExists(entity, "vendor")) obj.Vendor = new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.vendor, "vendor") };
            if (TypesMapper.CheckFieldExists(entity, "parent")) obj.Parent = new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.parent, "parent") };
            if (TypesMapper.CheckFieldExists(entity, "lastChanged")) obj.LastChanged = new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") };
            
            return obj;
        }
    }
}
