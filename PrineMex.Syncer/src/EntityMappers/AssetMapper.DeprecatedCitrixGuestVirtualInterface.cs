/*
 * Turns a dynamic entity into a Citrix guest virtual interface asset message. It copies the two id
 * fields and derives a key for the linked virtual interface.
 */
using Ralvorix.Stream.GRPC;
using static PrineMex.Syncer.EntityMappers.KeyMapper;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static Ralvorix.Asset.GRPC.CitrixGuestVirtualInterface DynamicToDeprecatedCitrixGuestVirtualInterface(
        dynamic entity, string? installKey)
    {
        // An id that is absent from the entity stays null instead of being wrapped in
        // NullableString.
        var result = new Ralvorix.Asset.GRPC.CitrixGuestVirtualInterface
        {
            CitrixGuestVirtualInterfaceId = !TypesMapper.CheckFieldExists(entity, "citrixGuestVirtualInterfaceId")
                ? null
                : new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.citrixGuestVirtualInterfaceId, "citrixGuestVirtualInterfaceId") },
            CitrixVirtualInterfaceId = !TypesMapper.CheckFieldExists(entity, "citrixVirtualInterfaceId")
                ? null
                : new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.citrixVirtualInterfaceId, "citrixVirtualInterfaceId") }
        };

        // Without a virtual interface id no key is built, so CitrixVirtualInterfaceKey stays
        // unset.
        if (result.CitrixVirtualInterfaceId != null)
        {
            // BuildKey gets the id, the type name and installKey, with its last two arguments
            // null.
            result.CitrixVirtualInterfaceKey = new NullableString
            {
                Data = BuildKey(result.CitrixVirtualInterfaceId.Data, "CitrixVirtualInterface", installKey, null, null)
            };
        }
        return result;
    }
}
