/*
 * Builds a VmwareDiskList from a dynamic sequence, converting each element through
 * DynamicToVmwareDisk.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;

using Newtonsoft.Json;

using System.Collections.Generic;
using System.Linq;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {

        private static VmwareDiskList DynamicToVmwareDiskList(dynamic disks)
        {
            // The cast needs an enumerable input; a null input makes Select throw.
            return new VmwareDiskList { Items = { ((IEnumerable<object>)disks).Select(e => DynamicToVmwareDisk(e)) } }; 
        }
    }
}
