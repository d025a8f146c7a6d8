/*
 * Converts dynamic entities into HyperVGuestNetwork messages, with the list mapper reusing the
 * single-entity mapper for each element.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

/// <summary>
/// AssetMapper takes the dynamic results of assets from the database and converts it to the object
/// retrieved by the Asset.GRPC.
/// </summary>
public static partial class AssetMapper
{
    #region Deprecated
    private static HyperVGuestNetwork DynamicToDeprecatedHyperVGuestNetwork(dynamic entity)
    {
        var instance = new HyperVGuestNetwork();

        // A field missing from the entity leaves the property null, while a present field is
        // wrapped, so absence stays distinct from a stored value.
        instance.HyperVGuestNetworkId = TypesMapper.CheckFieldExists(entity, "hyperVGuestNetworkId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "hyperVGuestNetworkId") } : null;
        instance.MacAddress = TypesMapper.CheckFieldExists(entity, "macAddress") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "macAddress") } : null;
        instance.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity, "lastChanged") } : null;

        return instance;
    }
    
    private static HyperVGuestNetworkList DynamicToDeprecatedHyperVGuestNetworkList(dynamic entities)
    {
        var instance = new HyperVGuestNetworkList();

        // The cast fails at runtime if entities is not enumerable; elements are mapped in order,
        // and an empty sequence yields an empty list.
        instance.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedHyperVGuestNetwork(e)));

        return instance;
    }
    #endregion
}
