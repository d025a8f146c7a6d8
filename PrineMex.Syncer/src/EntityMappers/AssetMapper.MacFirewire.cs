/*
 * Converts a dynamic entity into a MacFirewire message by copying four named fields. Each field
 * present on the entity is read as a string and wrapped in a NullableString; each absent field is
 * set to null.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static MacFirewire DynamicToMacFirewire(dynamic entity)
        {
            MacFirewire macFirewire = new MacFirewire();

            // A missing key yields null rather than a wrapper, so absent and present fields stay
            // distinguishable in the message.
            macFirewire.MacFirewireId = TypesMapper.CheckFieldExists(entity, "macFirewireId")
                ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.macFirewireId, "macFirewireId") }
                : null;

            macFirewire.Name = TypesMapper.CheckFieldExists(entity, "name")
                ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.name, "name") }
                : null;

            // Speed and timestamp values also pass through GetStringProperty, so they stay
            // strings.
            macFirewire.MaxSpeed = TypesMapper.CheckFieldExists(entity, "maxSpeed")
                ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.maxSpeed, "maxSpeed") }
                : null;

            macFirewire.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") }
                : null;

            return macFirewire;
        }
    }
}
