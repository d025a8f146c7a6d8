/*
 * Converts dynamically typed collections of VMware guest networks and snapshots into protobuf list
 * messages, passing each element to its per-item converter and adding the results to the list's
 * repeated Items field.
 */
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Model.Configuration;
using Ralvorix.Sync.GRPC;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Model.Asset;
using System.Collections.Concurrent;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static VmwareGuestNetworkList DynamicToVmwareGuestNetworkList(dynamic entities)
        {
            VmwareGuestNetworkList vmwareGuestNetworkList = new VmwareGuestNetworkList();
            // The cast lets LINQ extension methods bind. Without it they can't be called on a
            // dynamic value. The explicit Select type arguments make the result typed, because the
            // dynamic call would otherwise yield dynamic. A null input makes Select throw.
            vmwareGuestNetworkList.Items.Add(((IEnumerable<dynamic>)entities).Select<object, VmwareGuestNetwork>(e => DynamicToVmwareGuestNetwork(e)));
            return vmwareGuestNetworkList;
        }

        private static VmwareGuestSnapshotList DynamicToVmwareGuestSnapshotList(dynamic entities)
        {
            VmwareGuestSnapshotList vmwareGuestSnapshotList = new VmwareGuestSnapshotList();
            // Same pattern as the network list. An empty input gives an empty Items field.
            vmwareGuestSnapshotList.Items.Add(((IEnumerable<dynamic>)entities).Select<object, VmwareGuestSnapshot>(e => DynamicToVmwareGuestSnapshot(e)));
            return vmwareGuestSnapshotList;
        }
    }
}
