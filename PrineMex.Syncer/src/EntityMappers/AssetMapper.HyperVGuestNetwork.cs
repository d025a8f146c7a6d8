/*
 * Converts dynamic entity objects into HyperVGuestNetwork messages and collects a sequence of them
 * into a HyperVGuestNetworkList, leaving a field null when the entity lacks it.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static HyperVGuestNetwork DynamicToHyperVGuestNetwork(dynamic entity)
        {
            HyperVGuestNetwork hyperVGuestNetwork = new ()
            {
                MacAddress = (TypesMapper.CheckFieldExists(entity, "macAddress") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.macAddress, "macAddress") } : null),
                LastChanged = (TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null)
            };
            return hyperVGuestNetwork;
        }

        private static HyperVGuestNetworkList DynamicToHyperVGuestNetworkList(dynamic entities)
        {
            HyperVGuestNetworkList hyperVGuestNetworkList = new HyperVGuestNetworkList();
            // Every element is mapped and added in source order, and an empty sequence yields an
            // empty list.
            hyperVGuestNetworkList.Items.Add(((IEnumerable<object>)entities).Select(e => AssetMapper.DynamicToHyperVGuestNetwork(e)));
            return hyperVGuestNetworkList;
        }
    }
}
