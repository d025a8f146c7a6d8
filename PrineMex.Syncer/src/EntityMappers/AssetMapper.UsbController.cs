/*
 * Converts a loosely typed dynamic record into the gRPC UsbController message, copying five fields
 * one at a time; each field is set only when the record carries it, so a record with missing keys
 * gives a partly filled message rather than an error.
 */
using Ralvorix.Asset.GRPC;
using PrineMex.Syncer.Entities;
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static global::Ralvorix.Asset.GRPC.UsbController DynamicToUsbController(dynamic entity)
        {
            global::Ralvorix.Asset.GRPC.UsbController usbController = new global::Ralvorix.Asset.GRPC.UsbController
            {
                // A missing key leaves the property null, while a present key always gets a
                // NullableString wrapper, which keeps "not supplied" apart from whatever value
                // GetStringProperty reads.
                UsbControllerId = (TypesMapper.CheckFieldExists(entity, "usbControllerId") ? new global::Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.usbControllerId, "usbControllerId")
                } : null),
                Caption = (TypesMapper.CheckFieldExists(entity, "caption") ? new global::Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.caption, "caption")
                } : null),
                Manufacturer = (TypesMapper.CheckFieldExists(entity, "manufacturer") ? new global::Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer")
                } : null),
                SupportedProtocolId = (TypesMapper.CheckFieldExists(entity, "supportedProtocolId") ? new global::Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.supportedProtocolId, "supportedProtocolId")
                } : null),
                LastChanged = (TypesMapper.CheckFieldExists(entity, "lastChanged") ? new global::Ralvorix.Stream.GRPC.NullableString
                {
                    // The timestamp is read by the date-time helper but is carried in the same
                    // NullableString wrapper as the text fields.
                    Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
                } : null)
            };
            return usbController;
        }
    }
}
