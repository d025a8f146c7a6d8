/*
 * Builds a PcmciaController message from a dynamic entity, one property at a time. Each property
 * is set only when the entity has the matching camel-case field. The value is then read through
 * TypesMapper and wrapped in a nullable message; otherwise the property stays null.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static PcmciaController DynamicToPcmciaController(dynamic entity)
        {
            var stream = new PcmciaController();

            // A missing field yields a null property, not a wrapper, so absence stays
            // distinguishable from a present but empty value.
            stream.PcmciaControllerId = TypesMapper.CheckFieldExists(entity, "pcmciaControllerId") == true ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.pcmciaControllerId, "pcmciaControllerId")
            } : null;

            stream.Caption = TypesMapper.CheckFieldExists(entity, "caption") == true ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.caption, "caption")
            } : null;

            // GetDefaultProperty is used for both float and bool targets; because the argument is
            // dynamic, conversion into Data's type is resolved at runtime.
            stream.ConfigManagerErrorCode = TypesMapper.CheckFieldExists(entity, "configManagerErrorCode") == true ? new NullableFloat
            {
                Data = TypesMapper.GetDefaultProperty(entity.configManagerErrorCode, "configManagerErrorCode")
            } : null;

            stream.ConfigManagerUserConfig = TypesMapper.CheckFieldExists(entity, "configManagerUserConfig") == true ? new NullableBool
            {
                Data = TypesMapper.GetDefaultProperty(entity.configManagerUserConfig, "configManagerUserConfig")
            } : null;

            stream.Manufacturer = TypesMapper.CheckFieldExists(entity, "manufacturer") == true ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer")
            } : null;

            stream.ProtocolSupported = TypesMapper.CheckFieldExists(entity, "protocolSupported") == true ? new NullableFloat
            {
                Data = TypesMapper.GetDefaultProperty(entity.protocolSupported, "protocolSupported")
            } : null;

            // The value is kept as a string and is not parsed as a date here.
            stream.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") == true ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged")
            } : null;

            // If the entity has none of the seven fields, every property of the returned message
            // is null.
            return stream;
        }
    }
}
