/*
 * Maps a dynamic entity onto a new CitrixPci message, wrapping each of seven string fields in a
 * NullableString when TypesMapper.CheckFieldExists reports the field, and leaving it null
 * otherwise.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Because entity is dynamic, member access such as entity.hostId binds at runtime, so each one
    /// is evaluated only in the true branch of its conditional.
    /// </summary>
    private static CitrixPci DynamicToDeprecatedCitrixPci(dynamic entity)
    {
        var result = new CitrixPci();
        // A null wrapper marks a field as absent, which keeps it apart from a present field whose
        // Data comes back from GetStringProperty.
        result.CitrixPciId = TypesMapper.CheckFieldExists(entity, "citrixPciId")
            ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.citrixPciId, "citrixPciId")
            }
            : null;
        result.HostId = TypesMapper.CheckFieldExists(entity, "hostId")
            ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.hostId, "hostId")
            }
            : null;
        result.ClassName = TypesMapper.CheckFieldExists(entity, "className")
            ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.className, "className")
            }
            : null;
        result.DeviceName = TypesMapper.CheckFieldExists(entity, "deviceName")
            ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.deviceName, "deviceName")
            }
            : null;
        // Each key string must match the dynamic member name it guards.
        result.SubSystemDeviceName = TypesMapper.CheckFieldExists(entity, "subSystemDeviceName")
            ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.subSystemDeviceName, "subSystemDeviceName")
            }
            : null;
        result.SubSystemVendorName = TypesMapper.CheckFieldExists(entity, "subSystemVendorName")
            ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.subSystemVendorName, "subSystemVendorName")
            }
            : null;
        result.VendorName = TypesMapper.CheckFieldExists(entity, "vendorName")
            ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.vendorName, "vendorName")
            }
            : null;
        // The result holds exactly the wrappers set above; missing fields stay null.
        return result;
    }
}
