/*
 * Converts a dynamic collection of datastore records into the gRPC datastore list message, mapping
 * each element through the single-datastore mapper.
 */
using System.Collections.Generic;
using Ralvorix.AssetCommon.GRPC;
using AssetGrpc = Ralvorix.Asset.GRPC;
using AssetGrpcNetworkAdapter = Ralvorix.Asset.GRPC.NetworkAdapter;
using AssetGrpcVmwareDatastore = Ralvorix.Asset.GRPC.VmwareDatastore;
using AssetGrpcVmwareDatastoreList = Ralvorix.Asset.GRPC.VmwareDatastoreList;
using Google.Protobuf.WellKnownTypes;
using System.Linq;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper {
        private static AssetGrpcVmwareDatastoreList DynamicToVmwareDatastoreList(dynamic datastores)
        {
            // The cast is needed because LINQ extension methods cannot bind on a dynamic value;
            // mapped items are added to the list in source order.
            return new AssetGrpcVmwareDatastoreList { Items = { ((IEnumerable<object>)datastores).Select((object e) => DynamicToVmwareDatastore(e)) } };
        }
    }
}
