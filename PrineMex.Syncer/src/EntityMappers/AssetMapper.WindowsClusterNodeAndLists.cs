/*
 * Converts loosely typed dynamic entity data into gRPC asset messages: a single Windows cluster
 * node, plus SCSI controller, SCCM network adapter and SCCM site lists. Each list method treats
 * its input as a sequence of objects and converts every element with a per-item mapper. The node
 * mapper sets only the fields the entity actually carries.
 */
using GAssetCommon = Ralvorix.AssetCommon.GRPC;
using MAsset = Ralvorix.Model.Asset;
using GAsset = Ralvorix.Asset.GRPC;
using GStream = Ralvorix.Stream.GRPC;

using Google.Protobuf;
using Google.Protobuf.Collections;

using PrineMex.Logging;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static GAsset.WindowsClusterNode DynamicToWindowsClusterNode(dynamic? entity, string installKey)
    {
        var windowsClusterNode = new GAsset.WindowsClusterNode();

        // A field absent from the entity is left null rather than set to an empty wrapper, so
        // readers can tell "missing" apart from "empty".
        windowsClusterNode.WindowsClusterNodeId = TypesMapper.CheckFieldExists(entity, "windowsClusterNodeId") ? new GStream.NullableString { Data = TypesMapper.GetStringProperty(entity.windowsClusterNodeId, "windowsClusterNodeId") } : null;
        windowsClusterNode.WindowsClusterId = TypesMapper.CheckFieldExists(entity, "windowsClusterId") ? new GStream.NullableString { Data = TypesMapper.GetStringProperty(entity.windowsClusterId, "windowsClusterId") } : null;
        windowsClusterNode.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new GStream.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null;
        // The cluster key is derived only when a cluster id was mapped; otherwise
        // WindowsClusterKey stays unset.
        if (windowsClusterNode.WindowsClusterId != null)
        {
            windowsClusterNode.WindowsClusterKey = new GStream.NullableString { Data = KeyMapper.BuildKey(windowsClusterNode.WindowsClusterId.Data, "WindowsCluster", installKey) };
        }
        return windowsClusterNode;
    }

    private static GAsset.ScsiControllerList DynamicToScsiControllerList(dynamic entities)
    {
        var scsiControllerList = new GAsset.ScsiControllerList();
        // The cast fails at runtime if the dynamic value is not a sequence; an empty sequence
        // yields an empty Items list.
        scsiControllerList.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToScsiController(e)));
        return scsiControllerList;
    }

    private static GAsset.SccmNetworkAdapterList DynamicToSccmNetworkAdapterList(dynamic entities)
    {
        var sccmNetworkAdapterList = new GAsset.SccmNetworkAdapterList();
        sccmNetworkAdapterList.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToSccmNetworkAdapter(e)));
        return sccmNetworkAdapterList;
    }

    private static GAsset.SccmSiteList DynamicToSccmSiteList(dynamic entities, string installKey)
    {
        var items = new GAsset.SccmSiteList();
        // Unlike the other lists, each site needs installKey, which is passed through to its
        // per-item mapper.
        items.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToSccmSite(e, installKey, false)));
        return items;
    }

}
