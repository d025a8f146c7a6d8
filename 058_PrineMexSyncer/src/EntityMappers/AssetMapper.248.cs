using System.Collections.Generic;
using Ralvorix.AssetCommon.GRPC;
using AssetGrpc = Ralvorix.Asset.GRPC;
// using AssetFileStore = Ralvorix.Asset.GRPC.AssetFileStore; (no file holds this name)
// using AssetGrpcCategory = Ralvorix.Asset.GRPC.Category; (no file holds this name)
// using AssetGrpcCloudServicesCategory = Ralvorix.Asset.GRPC.CloudServicesCategory; (no file holds this name)
// using AssetGrpcDomain = Ralvorix.Asset.GRPC.Domain; (no file holds this name)
// using AssetGrpcFormerUser = Ralvorix.Asset.GRPC.FormerUser; (no file holds this name)
// using AssetGrpcGuestLogin = Ralvorix.Asset.GRPC.GuestLogin; (no file holds this name)
// using AssetGrpcHostExtended = Ralvorix.Asset.GRPC.HostExtended; (no file holds this name)
// using AssetGrpcImage = Ralvorix.Asset.GRPC.Image; (no file holds this name)
// using AssetGrpcLocal = Ralvorix.Asset.GRPC.Local; (no file holds this name)
// using AssetGrpcLogin = Ralvorix.Asset.GRPC.Login; (no file holds this name)
// using AssetGrpcMonitorLayouts = Ralvorix.Asset.GRPC.MonitorLayout; (no file holds this name)
using AssetGrpcNetworkAdapter = Ralvorix.Asset.GRPC.NetworkAdapter;
// using AssetGrpcProductLicense = Ralvorix.Asset.GRPC.ProductLicense; (no file holds this name)
// using AssetGrpcScanUser = Ralvorix.Asset.GRPC.ScanUser; (no file holds this name)
// using AssetGrpcSQLInstance = Ralvorix.Asset.GRPC.SQLInstance; (no file holds this name)
// using AssetGrpcTask = Ralvorix.Asset.GRPC.Task; (no file holds this name)
// using AssetGrpcTPMInformation = Ralvorix.Asset.GRPC.TPMInformation; (no file holds this name)
// using AssetGrpcUPS = Ralvorix.Asset.GRPC.UPS; (no file holds this name)
using AssetGrpcVmwareDatastore = Ralvorix.Asset.GRPC.VmwareDatastore;
using AssetGrpcVmwareDatastoreList = Ralvorix.Asset.GRPC.VmwareDatastoreList;
// using AssetGrpcVmwareDhcpLease = Ralvorix.Asset.GRPC.VmwareDhcpLease; (no file holds this name)
// using AssetGrpcVmwareHost = Ralvorix.Asset.GRPC.VmwareHost; (no file holds this name)
// using AssetGrpcVmwareSnapshot = Ralvorix.Asset.GRPC.VmwareSnapshot; (no file holds this name)
// using AssetGrpcWebsite = Ralvorix.Asset.GRPC.Website; (no file holds this name)
// using AssetGrpcWebsiteInstance = Ralvorix.Asset.GRPC.WebsiteInstance; (no file holds this name)
using Google.Protobuf.WellKnownTypes;
using System.Linq;
// using Ralvorix.Utility; (no file holds this name)

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper {
        /// <summary>
        /// Builds a datastore list message from a loosely typed sequence of datastore records.
        /// Order is kept, and an empty sequence gives an empty Items list.
        /// </summary>
        private static AssetGrpcVmwareDatastoreList DynamicToVmwareDatastoreList(dynamic datastores)
        {
            // The cast lets Select bind as an ordinary extension method, which cannot be called on
            // a dynamic receiver. It fails if datastores is not enumerable, and null input throws
            // inside Select. The collection initializer adds every element at once, and a null
            // mapped item is rejected by RepeatedField.
            return new AssetGrpcVmwareDatastoreList { Items = { ((IEnumerable<object>)datastores).Select((object e) => DynamicToVmwareDatastore(e)) } };
        }
    }
}
