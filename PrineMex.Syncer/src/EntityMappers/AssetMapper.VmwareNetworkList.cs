using Google.Protobuf;
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Microsoft.Data.SqlClient;
using System.Data;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Converts a dynamic sequence of network records into a VmwareNetworkList, mapping each
        /// element through DynamicToVmwareNetwork; the result keeps the input order.
        /// </summary>
        static VmwareNetworkList DynamicToVmwareNetworkList(dynamic networks)
        {
            var vmwareNetworkList = new VmwareNetworkList();
            // The cast to IEnumerable<object> is needed because extension methods like Select
            // cannot bind on a dynamic receiver.
            vmwareNetworkList.Items.Add(((IEnumerable<object>)networks).Select(e => DynamicToVmwareNetwork(e)));
            return vmwareNetworkList;
        }
    }
}
