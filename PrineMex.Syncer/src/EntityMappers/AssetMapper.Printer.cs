/*
 * Builds a gRPC Printer message from a dynamically typed entity, one field at a time. For each
 * expected field name, TypesMapper first checks that the field exists. If it does, a TypesMapper
 * getter reads the value and the result is wrapped in a nullable wrapper message. Text fields use
 * GetStringProperty, bool and float fields use GetDefaultProperty, and lastChanged uses
 * GetDateTimeProperty.
 */
using Ralvorix.Stream.GRPC;
using Asset = Ralvorix.Asset;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Each getter receives the same camel-case name used for the existence check, so both steps
    /// refer to one source field. A missing field leaves its property null, which keeps an absent
    /// field distinct from a present field whose value is empty or default.
    /// </summary>
    private static Asset.GRPC.Printer DynamicToPrinter(dynamic? entity)
    {
        // Because entity is dynamic, every getter call and its assignment to Data are bound at run
        // time, so a value that cannot convert to the wrapper's type fails only here. For example,
        // an entity with caption but no comment gets a NullableString Caption while Comment stays
        // null.
        var printer = new Asset.GRPC.Printer
        {
            PrinterId = TypesMapper.CheckFieldExists(entity, "printerId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.printerId, "printerId") } : null,
            CapabilityDescription =
                TypesMapper.CheckFieldExists(entity, "capabilityDescription")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.capabilityDescription, "capabilityDescription") }
                    : null,
            Caption = TypesMapper.CheckFieldExists(entity, "caption") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.caption, "caption") } : null,
            Comment = TypesMapper.CheckFieldExists(entity, "comment") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.comment, "comment") } : null,
            EnableBidi = TypesMapper.CheckFieldExists(entity, "enableBidi") ? new Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.enableBidi, "enableBidi") } : null,
            HorizontalResolution = TypesMapper.CheckFieldExists(entity, "horizontalResolution")
                ? new Asset.GRPC.NullableFloat { Data = TypesMapper.GetDefaultProperty(entity.horizontalResolution, "horizontalResolution") }
                : null,
            Local = TypesMapper.CheckFieldExists(entity, "local") ? new Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.local, "local") } : null,
            Location = TypesMapper.CheckFieldExists(entity, "location") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.location, "location") } : null,
            Network = TypesMapper.CheckFieldExists(entity, "network") ? new Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.network, "network") } : null,
            PortName = TypesMapper.CheckFieldExists(entity, "portName") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.portName, "portName") } : null,
            PrintJobDataType = TypesMapper.CheckFieldExists(entity, "printJobDataType")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.printJobDataType, "printJobDataType") }
                : null,
            PrintProcessor = TypesMapper.CheckFieldExists(entity, "printProcessor")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.printProcessor, "printProcessor") }
                : null,
            ShareName = TypesMapper.CheckFieldExists(entity, "shareName") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.shareName, "shareName") } : null,
            Status = TypesMapper.CheckFieldExists(entity, "status") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.status, "status") } : null,
            VerticalResolution = TypesMapper.CheckFieldExists(entity, "verticalResolution")
                ? new Asset.GRPC.NullableFloat { Data = TypesMapper.GetDefaultProperty(entity.verticalResolution, "verticalResolution") }
                : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null,
        };
        // Properties whose fields were absent are still null in the returned message.
        return printer;
    }
}
