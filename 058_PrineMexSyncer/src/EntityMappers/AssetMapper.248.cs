using System.Collections.Generic;
using Ralvorix.AssetCommon.GRPC;
using AssetGrpc = Ralvorix.Asset.GRPC;
using AssetFileStore = Ralvorix.Asset.GRPC.AssetFileStore;
using AssetGrpcCategory = Ralvorix.Asset.GRPC.Category;
using AssetGrpcCloudServicesCategory = Ralvorix.Asset.GRPC.CloudServicesCategory;
using AssetGrpcDomain = Ralvorix.Asset.GRPC.Domain;
using AssetGrpcFormerUser = Ralvorix.Asset.GRPC.FormerUser;
using AssetGrpcGuestLogin = Ralvorix.Asset.GRPC.GuestLogin;
using AssetGrpcHostExtended = Ralvorix.Asset.GRPC.HostExtended;
using AssetGrpcImage = Ralvorix.Asset.GRPC.Image;
using AssetGrpcLocal = Ralvorix.Asset.GRPC.Local;
using AssetGrpcLogin = Ralvorix.Asset.GRPC.Login;
using AssetGrpcMonitorLayouts = Ralvorix.Asset.GRPC.MonitorLayout;
using AssetGrpcNetworkAdapter = Ralvorix.Asset.GRPC.NetworkAdapter;
using AssetGrpcProductLicense = Ralvorix.Asset.GRPC.ProductLicense;
using AssetGrpcScanUser = Ralvorix.Asset.GRPC.ScanUser;
using AssetGrpcSQLInstance = Ralvorix.Asset.GRPC.SQLInstance;
using AssetGrpcTask = Ralvorix.Asset.GRPC.Task;
using AssetGrpcTPMInformation = Ralvorix.Asset.GRPC.TPMInformation;
using AssetGrpcUPS = Ralvorix.Asset.GRPC.UPS;
using AssetGrpcVmwareDatastore = Ralvorix.Asset.GRPC.VmwareDatastore;
using AssetGrpcVmwareDatastoreList = Ralvorix.Asset.GRPC.VmwareDatastoreList;
using AssetGrpcVmwareDhcpLease = Ralvorix.Asset.GRPC.VmwareDhcpLease;
using AssetGrpcVmwareHost = Ralvorix.Asset.GRPC.VmwareHost;
using AssetGrpcVmwareSnapshot = Ralvorix.Asset.GRPC.VmwareSnapshot;
using AssetGrpcWebsite = Ralvorix.Asset.GRPC.Website;
using AssetGrpcWebsiteInstance = Ralvorix.Asset.GRPC.WebsiteInstance;
using Google.Protobuf.WellKnownTypes;
using System.Linq;
using Ralvorix.Utility;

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
            return new AssetGrpcVmwareDatastoreList { Items = { ((IEnumerable<dynamic>)datastores).Select((object e) => DynamicToVmwareDatastore(e)) } };
        }
    }
}
