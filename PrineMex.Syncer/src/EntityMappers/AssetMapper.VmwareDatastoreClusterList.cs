/*
 * Converts a dynamic sequence of datastore cluster values into a gRPC VmwareDatastoreClusterList
 * by passing each element through DynamicToVmwareDatastoreCluster.
 */
using Google.Protobuf.WellKnownTypes;
using Newtonsoft.Json;


namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        #region Vmware

        private static Ralvorix.Asset.GRPC.VmwareDatastoreClusterList DynamicToVmwareDatastoreClusterList(dynamic datastoreClusters)
        {
            var vmwareDatastoreClusterList = new Ralvorix.Asset.GRPC.VmwareDatastoreClusterList();
            // Items keep the input order, and a null input makes Select throw
            // ArgumentNullException.
            vmwareDatastoreClusterList.Items.Add(((IEnumerable<object>)datastoreClusters).Select(e => DynamicToVmwareDatastoreCluster(e)));
            return vmwareDatastoreClusterList;
        }
        #endregion
    }
}
