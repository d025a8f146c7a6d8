/*
 * Converts a dynamically typed entity into a ScsiController message by copying six optional fields
 * one at a time. Each field is first checked with TypesMapper.CheckFieldExists, and only then read
 * through a type-specific TypesMapper getter and wrapped in a nullable message type.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Model.Asset;


namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    #region MapFromEntity

    /// <summary>
    /// Because entity is dynamic, member accesses such as entity.caption bind only at runtime, so
    /// the existence check must come before each read.
    /// </summary>
    private static ScsiController DynamicToScsiController(dynamic entity)
    {
        var part = new ScsiController();

        // An absent field leaves the property null instead of holding a wrapper, so a missing
        // field stays distinct from an empty value.
        part.ScsiControllerId = TypesMapper.CheckFieldExists(entity, "scsiControllerId")
            ? new Ralvorix.Stream.GRPC.NullableString()
                { Data = TypesMapper.GetStringProperty(entity.scsiControllerId, "scsiControllerId") }
            : null;
        part.AvailabilityId = TypesMapper.CheckFieldExists(entity, "availabilityId")
            ? new Ralvorix.Stream.GRPC.NullableString()
                { Data = TypesMapper.GetStringProperty(entity.availabilityId, "availabilityId") }
            : null;
        part.Caption = TypesMapper.CheckFieldExists(entity, "caption")
            ? new Ralvorix.Stream.GRPC.NullableString()
                { Data = TypesMapper.GetStringProperty(entity.caption, "caption") }
            : null;
        part.Manufacturer = TypesMapper.CheckFieldExists(entity, "manufacturer")
            ? new Ralvorix.Stream.GRPC.NullableString()
                { Data = TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer") }
            : null;
        // This is the one field read with GetDefaultProperty and stored in a NullableFloat.
        part.ProtocolSupported = TypesMapper.CheckFieldExists(entity, "protocolSupported")
            ? new NullableFloat()
                { Data = TypesMapper.GetDefaultProperty(entity.protocolSupported, "protocolSupported") }
            : null;
        // The date is read through the date-time getter but stored in a string wrapper.
        part.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
            ? new Ralvorix.Stream.GRPC.NullableString()
                { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") }
            : null;

        return part;
    }

    #endregion
}
