/*
 * Converts a dynamic entity into a PortConnector message. Each of the six fields is read only
 * after TypesMapper.CheckFieldExists finds its key, then wrapped in a NullableString or
 * NullableFloat. A missing key leaves that field null, so an absent value stays distinct from an
 * empty one.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Because entity is dynamic, every TypesMapper call here is bound at run time, so a type
    /// mismatch surfaces only when this runs.
    /// </summary>
    private static PortConnector DynamicToPortConnector(dynamic entity)
    {
        // portType goes through GetDefaultProperty into a NullableFloat, and lastChanged is read
        // with GetDateTimeProperty yet stored in a NullableString.
        var portConnector = new PortConnector
        {
            PortConnectorId = TypesMapper.CheckFieldExists(entity, "portConnectorId")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, "portConnectorId")
                }
                : null,
            ConnectOrType = TypesMapper.CheckFieldExists(entity, "connectOrType")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, "connectOrType")
                }
                : null,
            ExternalReferenceDesignator = TypesMapper.CheckFieldExists(entity, "externalReferenceDesignator")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, "externalReferenceDesignator")
                }
                : null,
            InternalReferenceDesignator = TypesMapper.CheckFieldExists(entity, "internalReferenceDesignator")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, "internalReferenceDesignator")
                }
                : null,
            PortType = TypesMapper.CheckFieldExists(entity, "portType")
                ? new NullableFloat
                {
                    Data = TypesMapper.GetDefaultProperty(entity, "portType")
                }
                : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                ? new NullableString
                {
                    Data = TypesMapper.GetDateTimeProperty(entity, "lastChanged")
                }
                : null
        };

        return portConnector;
    }
}
