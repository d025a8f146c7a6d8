/*
 * Builds an IdeController gRPC message from a dynamic entity, copying five fields and leaving any
 * that TypesMapper.CheckFieldExists does not report as null. This keeps a missing field distinct
 * from a present one, whose value is always wrapped in a nullable message.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Stream = Ralvorix.Stream;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Each field is read through a TypesMapper getter and then cast: protocolSupported to
        /// float, and lastChanged to string after GetDateTimeProperty. These casts on dynamic
        /// values are checked only at runtime, so a getter result of another type throws here
        /// rather than failing to compile.
        /// </summary>
        private static IdeController DynamicToIdeController(dynamic entity) =>
            new IdeController
            {
                IdeControllerId = TypesMapper.CheckFieldExists(entity, "ideControllerId")
                    ? new Stream.GRPC.NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.ideControllerId, "ideControllerId")
                    }
                    : null,
                Caption = TypesMapper.CheckFieldExists(entity, "caption")
                    ? new Stream.GRPC.NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.caption, "caption")
                    }
                    : null,
                Manufacturer = TypesMapper.CheckFieldExists(entity, "manufacturer")
                    ? new Stream.GRPC.NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer")
                    }
                    : null,
                ProtocolSupported = TypesMapper.CheckFieldExists(entity, "protocolSupported")
                    ? new NullableFloat
                    {
                        Data = (float)TypesMapper.GetDefaultProperty(entity.protocolSupported, "protocolSupported")
                    }
                    : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                    ? new Stream.GRPC.NullableString
                    {
                        Data = (string)TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
                    }
                    : null
            };
    }
}
