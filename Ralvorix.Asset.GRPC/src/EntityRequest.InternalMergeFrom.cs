/*
 * Parses protobuf wire data into an EntityRequest, reading it tag by tag until the input ends. The
 * entity name and the headers are plain fields. Every other recognized tag fills one member of the
 * entity oneof, whose current case is tracked in entityCase_. Each oneof tag builds a fresh
 * message, first merges in the existing member when the oneof already holds that same case, then
 * reads the nested bytes into it and assigns it back through its property. Tags the switch does
 * not list are kept in _unknownFields rather than dropped.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  #region Messages

  /// <summary>
  /// Request object with the Asset to be inserted/updated
  /// </summary>
  public sealed partial class EntityRequest : pb::IMessage<EntityRequest>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Buffer-based merge that Google.Protobuf calls when parsing into an EntityRequest or merging
    /// into an existing one. Fields already set stay unless the input overwrites them or merges
    /// into them. Every tag handled here ends in wire type 2 (length-delimited) and equals the
    /// field number times eight plus two, so tag 10 is field 1 and tag 1770 is field 221. The order
    /// of cases in the switch has no effect on the result. Only the order of tags in the input
    /// matters, because later occurrences replace earlier ones or merge into them.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    #pragma warning disable CS0162 // Unreachable statement
      // Holds the full key, which is the field number shifted left three bits combined with the
      // wire type. It is compared as a whole, so a known field number sent with another wire type
      // falls into default; for example, field 1 sent as a varint arrives as tag 8, not 10.
      uint tag;
      // ReadTag returns 0 once the input, or the current length limit of an enclosing message, is
      // used up, and that ends the loop. An empty input therefore leaves the message unchanged.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unmatched tags are stored in _unknownFields, which MergeFieldFrom creates when it is
            // null, so they are written out again on serialization instead of being lost. Field 5
            // (tag 42), for instance, has no case and lands here.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // Field 1, a length-prefixed UTF-8 string. A repeated occurrence replaces the earlier
            // value, so the last one in the input wins.
            EntityName = input.ReadString();
            break;
          }
          case 1770: {
            // Headers is a singular message field outside the oneof. It is created only when the
            // backing field is still null, and later occurrences merge into that same instance
            // instead of replacing it.
            if (headers_ == null) {
              Headers = new global::Ralvorix.Stream.GRPC.Headers();
            }
            // Reads the length prefix and parses that many bytes into Headers in place. Fields set
            // by an earlier occurrence remain unless these bytes overwrite them.
            input.ReadMessage(Headers);
            break;
          }
          case 1370: {
            // Tag 1370 is field 171, since (1370 - 2) / 8 = 171. A new Sqlserver is built every
            // time, so the object the oneof currently holds is never the one ReadMessage writes
            // into.
            global::Ralvorix.Asset.GRPC.Sqlserver subBuilder = new global::Ralvorix.Asset.GRPC.Sqlserver();
            // The current content is merged in first only when the oneof already holds Sqlserver.
            // Two Sqlserver occurrences in one input therefore combine, while a Sqlserver read
            // after some other oneof member starts from empty.
            if (entityCase_ == EntityOneofCase.Sqlserver) {
              subBuilder.MergeFrom(Sqlserver);
            }
            // If the nested bytes are truncated or malformed, the library throws here, before the
            // assignment below, so the oneof keeps whatever it held before this tag.
            input.ReadMessage(subBuilder);
            // The result is stored through the Sqlserver property. Each case below repeats this
            // build, optional merge, read and assign sequence, with only the tag and the type
            // changing.
            Sqlserver = subBuilder;
            break;
          }
          // Tag 1882, field 235: SqlServerCluster. The existing member is merged in only if the
          // oneof already holds that case.
          case 1882: {
            global::Ralvorix.Asset.GRPC.SqlServerCluster subBuilder = new global::Ralvorix.Asset.GRPC.SqlServerCluster();
            if (entityCase_ == EntityRequest.EntityOneofCase.SqlServerCluster) {
              subBuilder.MergeFrom(SqlServerCluster);
            }
            input.ReadMessage(subBuilder);
            SqlServerCluster = subBuilder;
            break;
          }
          // Tag 1986, field 248: WindowsCluster, built the same way with a fresh instance.
          case 1986: {
            global::Ralvorix.Asset.GRPC.WindowsCluster subBuilder = new global::Ralvorix.Asset.GRPC.WindowsCluster();
            if (entityCase_ == EntityRequest.EntityOneofCase.WindowsCluster) {
              subBuilder.MergeFrom(WindowsCluster);
            }
            input.ReadMessage(subBuilder);
            WindowsCluster = subBuilder;
            break;
          }
          // Tag 1498, field 187: AssetRelation. Field numbers in the oneof are neither contiguous
          // nor in switch order.
          case 1498: {
            global::Ralvorix.Asset.GRPC.AssetRelation subBuilder = new global::Ralvorix.Asset.GRPC.AssetRelation();
            if (entityCase_ == EntityRequest.EntityOneofCase.AssetRelation) {
              subBuilder.MergeFrom(AssetRelation);
            }
            input.ReadMessage(subBuilder);
            AssetRelation = subBuilder;
            break;
          }
          // Tag 1506, field 188: AssetRelationType.
          case 1506: {
            global::Ralvorix.Asset.GRPC.AssetRelationType subBuilder = new global::Ralvorix.Asset.GRPC.AssetRelationType();
            if (entityCase_ == EntityRequest.EntityOneofCase.AssetRelationType) {
              subBuilder.MergeFrom(AssetRelationType);
            }
            input.ReadMessage(subBuilder);
            AssetRelationType = subBuilder;
            break;
          }
          // Tag 1522, field 190: AssetUserRelation.
          case 1522: {
            global::Ralvorix.Asset.GRPC.AssetUserRelation subBuilder = new global::Ralvorix.Asset.GRPC.AssetUserRelation();
            if (entityCase_ == EntityRequest.EntityOneofCase.AssetUserRelation) {
              subBuilder.MergeFrom(AssetUserRelation);
            }
            input.ReadMessage(subBuilder);
            AssetUserRelation = subBuilder;
            break;
          }
          // Tag 1530, field 191: AwsAmi.
          case 1530: {
            global::Ralvorix.Asset.GRPC.AwsAmi subBuilder = new global::Ralvorix.Asset.GRPC.AwsAmi();
            if (entityCase_ == EntityRequest.EntityOneofCase.AwsAmi) {
              subBuilder.MergeFrom(AwsAmi);
            }
            input.ReadMessage(subBuilder);
            AwsAmi = subBuilder;
            break;
          }
          // Tag 1538, field 192: AwsHost.
          case 1538: {
            global::Ralvorix.Asset.GRPC.AwsHost subBuilder = new global::Ralvorix.Asset.GRPC.AwsHost();
            if (entityCase_ == EntityRequest.EntityOneofCase.AwsHost) {
              subBuilder.MergeFrom(AwsHost);
            }
            input.ReadMessage(subBuilder);
            AwsHost = subBuilder;
            break;
          }
          // Tag 130 is field 16, because (130 - 2) / 8 = 16. It fills AwsInstance and, like every
          // oneof case, replaces a different current member.
          case 130: {
            global::Ralvorix.Asset.GRPC.AwsInstance subBuilder = new global::Ralvorix.Asset.GRPC.AwsInstance();
            if (entityCase_ == EntityRequest.EntityOneofCase.AwsInstance) {
              subBuilder.MergeFrom(AwsInstance);
            }
            input.ReadMessage(subBuilder);
            AwsInstance = subBuilder;
            break;
          }
          // Tag 1546, field 193: AwsSecurityGroup.
          case 1546: {
            global::Ralvorix.Asset.GRPC.AwsSecurityGroup subBuilder = new global::Ralvorix.Asset.GRPC.AwsSecurityGroup();
            if (entityCase_ == EntityRequest.EntityOneofCase.AwsSecurityGroup) {
              subBuilder.MergeFrom(AwsSecurityGroup);
            }
            input.ReadMessage(subBuilder);
            AwsSecurityGroup = subBuilder;
            break;
          }
          // Tag 1562, field 195: AwsSecurityGroupPermissionIpRange.
          case 1562: {
            global::Ralvorix.Asset.GRPC.AwsSecurityGroupPermissionIpRange subBuilder = new global::Ralvorix.Asset.GRPC.AwsSecurityGroupPermissionIpRange();
            if (entityCase_ == EntityRequest.EntityOneofCase.AwsSecurityGroupPermissionIpRange) {
              subBuilder.MergeFrom(AwsSecurityGroupPermissionIpRange);
            }
            input.ReadMessage(subBuilder);
            AwsSecurityGroupPermissionIpRange = subBuilder;
            break;
          }
          // Tag 114, field 14: AwsSubnet.
          case 114: {
            global::Ralvorix.Asset.GRPC.AwsSubnet subBuilder = new global::Ralvorix.Asset.GRPC.AwsSubnet();
            if (entityCase_ == EntityRequest.EntityOneofCase.AwsSubnet) {
              subBuilder.MergeFrom(AwsSubnet);
            }
            input.ReadMessage(subBuilder);
            AwsSubnet = subBuilder;
            break;
          }
          // Tag 1570, field 196: AzureDisk.
          case 1570: {
            global::Ralvorix.Asset.GRPC.AzureDisk subBuilder = new global::Ralvorix.Asset.GRPC.AzureDisk();
            if (entityCase_ == EntityRequest.EntityOneofCase.AzureDisk) {
              subBuilder.MergeFrom(AzureDisk);
            }
            input.ReadMessage(subBuilder);
            AzureDisk = subBuilder;
            break;
          }
          // Tag 1586, field 198: AzureNetwork.
          case 1586: {
            global::Ralvorix.Asset.GRPC.AzureNetwork subBuilder = new global::Ralvorix.Asset.GRPC.AzureNetwork();
            if (entityCase_ == EntityRequest.EntityOneofCase.AzureNetwork) {
              subBuilder.MergeFrom(AzureNetwork);
            }
            input.ReadMessage(subBuilder);
            AzureNetwork = subBuilder;
            break;
          }
          // Tag 194, field 24: AzureResourceGroup.
          case 194: {
            global::Ralvorix.Asset.GRPC.AzureResourceGroup subBuilder = new global::Ralvorix.Asset.GRPC.AzureResourceGroup();
            if (entityCase_ == EntityRequest.EntityOneofCase.AzureResourceGroup) {
              subBuilder.MergeFrom(AzureResourceGroup);
            }
            input.ReadMessage(subBuilder);
            AzureResourceGroup = subBuilder;
            break;
          }
          // Tag 1602, field 200: AzureSubnetIpConfiguration.
          case 1602: {
            global::Ralvorix.Asset.GRPC.AzureSubnetIpConfiguration subBuilder = new global::Ralvorix.Asset.GRPC.AzureSubnetIpConfiguration();
            if (entityCase_ == EntityRequest.EntityOneofCase.AzureSubnetIpConfiguration) {
              subBuilder.MergeFrom(AzureSubnetIpConfiguration);
            }
            input.ReadMessage(subBuilder);
            AzureSubnetIpConfiguration = subBuilder;
            break;
          }
          // Tag 1610, field 201: AzureNetworkInterface.
          case 1610: {
            global::Ralvorix.Asset.GRPC.AzureNetworkInterface subBuilder = new global::Ralvorix.Asset.GRPC.AzureNetworkInterface();
            if (entityCase_ == EntityRequest.EntityOneofCase.AzureNetworkInterface) {
              subBuilder.MergeFrom(AzureNetworkInterface);
            }
            input.ReadMessage(subBuilder);
            AzureNetworkInterface = subBuilder;
            break;
          }
          // Tag 1618, field 202: AzureIpConfiguration.
          case 1618: {
            global::Ralvorix.Asset.GRPC.AzureIpConfiguration subBuilder = new global::Ralvorix.Asset.GRPC.AzureIpConfiguration();
            if (entityCase_ == EntityRequest.EntityOneofCase.AzureIpConfiguration) {
              subBuilder.MergeFrom(AzureIpConfiguration);
            }
            input.ReadMessage(subBuilder);
            AzureIpConfiguration = subBuilder;
            break;
          }
          // Tag 218, field 27: AzureVirtualMachine.
          case 218: {
            global::Ralvorix.Asset.GRPC.AzureVirtualMachine subBuilder = new global::Ralvorix.Asset.GRPC.AzureVirtualMachine();
            if (entityCase_ == EntityRequest.EntityOneofCase.AzureVirtualMachine) {
              subBuilder.MergeFrom(AzureVirtualMachine);
            }
            input.ReadMessage(subBuilder);
            AzureVirtualMachine = subBuilder;
            break;
          }
          // Tag 1650, field 206: IntuneContainer.
          case 1650: {
            global::Ralvorix.Asset.GRPC.IntuneContainer subBuilder = new global::Ralvorix.Asset.GRPC.IntuneContainer();
            if (entityCase_ == EntityRequest.EntityOneofCase.IntuneContainer) {
              subBuilder.MergeFrom(IntuneContainer);
            }
            input.ReadMessage(subBuilder);
            IntuneContainer = subBuilder;
            break;
          }
          // Tag 1658, field 207: IpLocation.
          case 1658: {
            global::Ralvorix.Asset.GRPC.IpLocation subBuilder = new global::Ralvorix.Asset.GRPC.IpLocation();
            if (entityCase_ == EntityRequest.EntityOneofCase.IpLocation) {
              subBuilder.MergeFrom(IpLocation);
            }
            input.ReadMessage(subBuilder);
            IpLocation = subBuilder;
            break;
          }
          // Tag 1666, field 208: DalteLorAssetState.
          case 1666: {
            global::Ralvorix.Asset.GRPC.DalteLorAssetState subBuilder = new global::Ralvorix.Asset.GRPC.DalteLorAssetState();
            if (entityCase_ == EntityRequest.EntityOneofCase.DalteLorAssetState) {
              subBuilder.MergeFrom(DalteLorAssetState);
            }
            input.ReadMessage(subBuilder);
            DalteLorAssetState = subBuilder;
            break;
          }
          // Tag 1682, field 210: SnmpAssetMac.
          case 1682: {
            global::Ralvorix.Asset.GRPC.SnmpAssetMac subBuilder = new global::Ralvorix.Asset.GRPC.SnmpAssetMac();
            if (entityCase_ == EntityRequest.EntityOneofCase.SnmpAssetMac) {
              subBuilder.MergeFrom(SnmpAssetMac);
            }
            input.ReadMessage(subBuilder);
            SnmpAssetMac = subBuilder;
            break;
          }
          // Tag 1690, field 211: State. The type and property share the name State, which is why
          // the type is written fully qualified.
          case 1690: {
            global::Ralvorix.Asset.GRPC.State subBuilder = new global::Ralvorix.Asset.GRPC.State();
            if (entityCase_ == EntityRequest.EntityOneofCase.State) {
              subBuilder.MergeFrom(State);
            }
            input.ReadMessage(subBuilder);
            State = subBuilder;
            break;
          }
          // Tag 1698, field 212: VmwareDatastore.
          case 1698: {
            global::Ralvorix.Asset.GRPC.VmwareDatastore subBuilder = new global::Ralvorix.Asset.GRPC.VmwareDatastore();
            if (entityCase_ == EntityRequest.EntityOneofCase.VmwareDatastore) {
              subBuilder.MergeFrom(VmwareDatastore);
            }
            input.ReadMessage(subBuilder);
            VmwareDatastore = subBuilder;
            break;
          }
          // Tag 1706, field 213: VmwareDatastoreClusterConfiguration.
          case 1706: {
            global::Ralvorix.Asset.GRPC.VmwareDatastoreClusterConfiguration subBuilder = new global::Ralvorix.Asset.GRPC.VmwareDatastoreClusterConfiguration();
            if (entityCase_ == EntityRequest.EntityOneofCase.VmwareDatastoreClusterConfiguration) {
              subBuilder.MergeFrom(VmwareDatastoreClusterConfiguration);
            }
            input.ReadMessage(subBuilder);
            VmwareDatastoreClusterConfiguration = subBuilder;
            break;
          }
          // Tag 1714, field 214: VmwareDatastoreClusterOverride.
          case 1714: {
            global::Ralvorix.Asset.GRPC.VmwareDatastoreClusterOverride subBuilder = new global::Ralvorix.Asset.GRPC.VmwareDatastoreClusterOverride();
            if (entityCase_ == EntityRequest.EntityOneofCase.VmwareDatastoreClusterOverride) {
              subBuilder.MergeFrom(VmwareDatastoreClusterOverride);
            }
            input.ReadMessage(subBuilder);
            VmwareDatastoreClusterOverride = subBuilder;
            break;
          }
          // Tag 1722, field 215: VmwareDisk.
          case 1722: {
            global::Ralvorix.Asset.GRPC.VmwareDisk subBuilder = new global::Ralvorix.Asset.GRPC.VmwareDisk();
            if (entityCase_ == EntityRequest.EntityOneofCase.VmwareDisk) {
              subBuilder.MergeFrom(VmwareDisk);
            }
            input.ReadMessage(subBuilder);
            VmwareDisk = subBuilder;
            break;
          }
          // Tag 570, field 71: VmwareVCenter.
          case 570: {
            global::Ralvorix.Asset.GRPC.VmwareVCenter subBuilder = new global::Ralvorix.Asset.GRPC.VmwareVCenter();
            if (entityCase_ == EntityRequest.EntityOneofCase.VmwareVCenter) {
              subBuilder.MergeFrom(VmwareVCenter);
            }
            input.ReadMessage(subBuilder);
            VmwareVCenter = subBuilder;
            break;
          }
          // Tag 578, field 72: VmwareDataCenter.
          case 578: {
            global::Ralvorix.Asset.GRPC.VmwareDataCenter subBuilder = new global::Ralvorix.Asset.GRPC.VmwareDataCenter();
            if (entityCase_ == EntityRequest.EntityOneofCase.VmwareDataCenter) {
              subBuilder.MergeFrom(VmwareDataCenter);
            }
            input.ReadMessage(subBuilder);
            VmwareDataCenter = subBuilder;
            break;
          }
          // Tag 586, field 73: VmwareDatastoreCluster.
          case 586: {
            global::Ralvorix.Asset.GRPC.VmwareDatastoreCluster subBuilder = new global::Ralvorix.Asset.GRPC.VmwareDatastoreCluster();
            if (entityCase_ == EntityRequest.EntityOneofCase.VmwareDatastoreCluster) {
              subBuilder.MergeFrom(VmwareDatastoreCluster);
            }
            input.ReadMessage(subBuilder);
            VmwareDatastoreCluster = subBuilder;
            break;
          }
          // Tag 1730, field 216: VmwareEsxiCluster.
          case 1730: {
            global::Ralvorix.Asset.GRPC.VmwareEsxiCluster subBuilder = new global::Ralvorix.Asset.GRPC.VmwareEsxiCluster();
            if (entityCase_ == EntityRequest.EntityOneofCase.VmwareEsxiCluster) {
              subBuilder.MergeFrom(VmwareEsxiCluster);
            }
            input.ReadMessage(subBuilder);
            VmwareEsxiCluster = subBuilder;
            break;
          }
          // Tag 1738, field 217: VmwareNetwork.
          case 1738: {
            global::Ralvorix.Asset.GRPC.VmwareNetwork subBuilder = new global::Ralvorix.Asset.GRPC.VmwareNetwork();
            if (entityCase_ == EntityRequest.EntityOneofCase.VmwareNetwork) {
              subBuilder.MergeFrom(VmwareNetwork);
            }
            input.ReadMessage(subBuilder);
            VmwareNetwork = subBuilder;
            break;
          }
          // Tag 1754, field 219: VmwareProductInfo. Field 218 (tag 1746) has no case and goes to
          // unknown fields.
          case 1754: {
            global::Ralvorix.Asset.GRPC.VmwareProductInfo subBuilder = new global::Ralvorix.Asset.GRPC.VmwareProductInfo();
            if (entityCase_ == EntityRequest.EntityOneofCase.VmwareProductInfo) {
              subBuilder.MergeFrom(VmwareProductInfo);
            }
            input.ReadMessage(subBuilder);
            VmwareProductInfo = subBuilder;
            break;
          }
          // Tag 1762, field 220: Field, fully qualified because the type and the property share
          // the name.
          case 1762: {
            global::Ralvorix.Asset.GRPC.Field subBuilder = new global::Ralvorix.Asset.GRPC.Field();
            if (entityCase_ == EntityRequest.EntityOneofCase.Field) {
              subBuilder.MergeFrom(Field);
            }
            input.ReadMessage(subBuilder);
            Field = subBuilder;
            break;
          }
          // Tag 538, field 67: VmwareGuest.
          case 538: {
            global::Ralvorix.Asset.GRPC.VmwareGuest subBuilder = new global::Ralvorix.Asset.GRPC.VmwareGuest();
            if (entityCase_ == EntityRequest.EntityOneofCase.VmwareGuest) {
              subBuilder.MergeFrom(VmwareGuest);
            }
            input.ReadMessage(subBuilder);
            VmwareGuest = subBuilder;
            break;
          }
          // Tag 282, field 35: CitrixGuest.
          case 282: {
            global::Ralvorix.Asset.GRPC.CitrixGuest subBuilder = new global::Ralvorix.Asset.GRPC.CitrixGuest();
            if (entityCase_ == EntityRequest.EntityOneofCase.CitrixGuest) {
              subBuilder.MergeFrom(CitrixGuest);
            }
            input.ReadMessage(subBuilder);
            CitrixGuest = subBuilder;
            break;
          }
          // Tag 314, field 39: CitrixHost.
          case 314: {
            global::Ralvorix.Asset.GRPC.CitrixHost subBuilder = new global::Ralvorix.Asset.GRPC.CitrixHost();
            if (entityCase_ == EntityRequest.EntityOneofCase.CitrixHost) {
              subBuilder.MergeFrom(CitrixHost);
            }
            input.ReadMessage(subBuilder);
            CitrixHost = subBuilder;
            break;
          }
          // Tag 394, field 49: CitrixPool.
          case 394: {
            global::Ralvorix.Asset.GRPC.CitrixPool subBuilder = new global::Ralvorix.Asset.GRPC.CitrixPool();
            if (entityCase_ == EntityRequest.EntityOneofCase.CitrixPool) {
              subBuilder.MergeFrom(CitrixPool);
            }
            input.ReadMessage(subBuilder);
            CitrixPool = subBuilder;
            break;
          }
          // Tag 418, field 52: CitrixNetworkPhysicalInterface.
          case 418: {
            global::Ralvorix.Asset.GRPC.CitrixNetworkPhysicalInterface subBuilder = new global::Ralvorix.Asset.GRPC.CitrixNetworkPhysicalInterface();
            if (entityCase_ == EntityRequest.EntityOneofCase.CitrixNetworkPhysicalInterface) {
              subBuilder.MergeFrom(CitrixNetworkPhysicalInterface);
            }
            input.ReadMessage(subBuilder);
            CitrixNetworkPhysicalInterface = subBuilder;
            break;
          }
          // Tag 426, field 53: CitrixNetworkVirtualInterface.
          case 426: {
            global::Ralvorix.Asset.GRPC.CitrixNetworkVirtualInterface subBuilder = new global::Ralvorix.Asset.GRPC.CitrixNetworkVirtualInterface();
            if (entityCase_ == EntityRequest.EntityOneofCase.CitrixNetworkVirtualInterface) {
              subBuilder.MergeFrom(CitrixNetworkVirtualInterface);
            }
            input.ReadMessage(subBuilder);
            CitrixNetworkVirtualInterface = subBuilder;
            break;
          }
          // Tag 434, field 54: CitrixPhysicalInterface.
          case 434: {
            global::Ralvorix.Asset.GRPC.CitrixPhysicalInterface subBuilder = new global::Ralvorix.Asset.GRPC.CitrixPhysicalInterface();
            if (entityCase_ == EntityRequest.EntityOneofCase.CitrixPhysicalInterface) {
              subBuilder.MergeFrom(CitrixPhysicalInterface);
            }
            input.ReadMessage(subBuilder);
            CitrixPhysicalInterface = subBuilder;
            break;
          }
          // Tag 482, field 60: CitrixVirtualInterface.
          case 482: {
            global::Ralvorix.Asset.GRPC.CitrixVirtualInterface subBuilder = new global::Ralvorix.Asset.GRPC.CitrixVirtualInterface();
            if (entityCase_ == EntityRequest.EntityOneofCase.CitrixVirtualInterface) {
              subBuilder.MergeFrom(CitrixVirtualInterface);
            }
            input.ReadMessage(subBuilder);
            CitrixVirtualInterface = subBuilder;
            break;
          }
          // Tag 378, field 47: CitrixPhysicalBlockDevice.
          case 378: {
            global::Ralvorix.Asset.GRPC.CitrixPhysicalBlockDevice subBuilder = new global::Ralvorix.Asset.GRPC.CitrixPhysicalBlockDevice();
            if (entityCase_ == EntityRequest.EntityOneofCase.CitrixPhysicalBlockDevice) {
              subBuilder.MergeFrom(CitrixPhysicalBlockDevice);
            }
            input.ReadMessage(subBuilder);
            CitrixPhysicalBlockDevice = subBuilder;
            break;
          }
          // Tag 386, field 48: CitrixVirtualDiskImage.
          case 386: {
            global::Ralvorix.Asset.GRPC.CitrixVirtualDiskImage subBuilder = new global::Ralvorix.Asset.GRPC.CitrixVirtualDiskImage();
            if (entityCase_ == EntityRequest.EntityOneofCase.CitrixVirtualDiskImage) {
              subBuilder.MergeFrom(CitrixVirtualDiskImage);
            }
            input.ReadMessage(subBuilder);
            CitrixVirtualDiskImage = subBuilder;
            break;
          }
          // Tag 498, field 62: HyperVGuest.
          case 498: {
            global::Ralvorix.Asset.GRPC.HyperVGuest subBuilder = new global::Ralvorix.Asset.GRPC.HyperVGuest();
            if (entityCase_ == EntityRequest.EntityOneofCase.HyperVGuest) {
              subBuilder.MergeFrom(HyperVGuest);
            }
            input.ReadMessage(subBuilder);
            HyperVGuest = subBuilder;
            break;
          }
          // Tag 74, field 9: AntiVirusSoftware.
          case 74: {
            global::Ralvorix.Asset.GRPC.AntiVirusSoftware subBuilder = new global::Ralvorix.Asset.GRPC.AntiVirusSoftware();
            if (entityCase_ == EntityRequest.EntityOneofCase.AntiVirusSoftware) {
              subBuilder.MergeFrom(AntiVirusSoftware);
            }
            input.ReadMessage(subBuilder);
            AntiVirusSoftware = subBuilder;
            break;
          }
          // Tag 82, field 10: Asset. The fully qualified name keeps the type apart from the Asset
          // property and the enclosing namespace segment.
          case 82: {
            global::Ralvorix.Asset.GRPC.Asset subBuilder = new global::Ralvorix.Asset.GRPC.Asset();
            if (entityCase_ == EntityRequest.EntityOneofCase.Asset) {
              subBuilder.MergeFrom(Asset);
            }
            input.ReadMessage(subBuilder);
            Asset = subBuilder;
            break;
          }
          // Tag 90, field 11: AirWatchDevice.
          case 90: {
            global::Ralvorix.Asset.GRPC.AirWatchDevice subBuilder = new global::Ralvorix.Asset.GRPC.AirWatchDevice();
            if (entityCase_ == EntityRequest.EntityOneofCase.AirWatchDevice) {
              subBuilder.MergeFrom(AirWatchDevice);
            }
            input.ReadMessage(subBuilder);
            AirWatchDevice = subBuilder;
            break;
          }
          // Tag 58, field 7: AirWatchOrganizationGroup.
          case 58: {
            global::Ralvorix.Asset.GRPC.AirWatchOrganizationGroup subBuilder = new global::Ralvorix.Asset.GRPC.AirWatchOrganizationGroup();
            if (entityCase_ == EntityRequest.EntityOneofCase.AirWatchOrganizationGroup) {
              subBuilder.MergeFrom(AirWatchOrganizationGroup);
            }
            input.ReadMessage(subBuilder);
            AirWatchOrganizationGroup = subBuilder;
            break;
          }
          // Tag 66, field 8: AirWatchUser.
          case 66: {
            global::Ralvorix.Asset.GRPC.AirWatchUser subBuilder = new global::Ralvorix.Asset.GRPC.AirWatchUser();
            if (entityCase_ == EntityRequest.EntityOneofCase.AirWatchUser) {
              subBuilder.MergeFrom(AirWatchUser);
            }
            input.ReadMessage(subBuilder);
            AirWatchUser = subBuilder;
            break;
          }
          // Tag 514, field 64: IntuneDevice.
          case 514: {
            global::Ralvorix.Asset.GRPC.IntuneDevice subBuilder = new global::Ralvorix.Asset.GRPC.IntuneDevice();
            if (entityCase_ == EntityRequest.EntityOneofCase.IntuneDevice) {
              subBuilder.MergeFrom(IntuneDevice);
            }
            input.ReadMessage(subBuilder);
            IntuneDevice = subBuilder;
            break;
          }
          // Tag 1890, field 236: ExchangeActiveSyncDevice, the first of a run of Exchange members
          // on fields 236 to 245.
          case 1890: {
            global::Ralvorix.Asset.GRPC.ExchangeActiveSyncDevice subBuilder = new global::Ralvorix.Asset.GRPC.ExchangeActiveSyncDevice();
            if (entityCase_ == EntityRequest.EntityOneofCase.ExchangeActiveSyncDevice) {
              subBuilder.MergeFrom(ExchangeActiveSyncDevice);
            }
            input.ReadMessage(subBuilder);
            ExchangeActiveSyncDevice = subBuilder;
            break;
          }
          // Tag 1898, field 237: ExchangeGroup.
          case 1898: {
            global::Ralvorix.Asset.GRPC.ExchangeGroup subBuilder = new global::Ralvorix.Asset.GRPC.ExchangeGroup();
            if (entityCase_ == EntityRequest.EntityOneofCase.ExchangeGroup) {
              subBuilder.MergeFrom(ExchangeGroup);
            }
            input.ReadMessage(subBuilder);
            ExchangeGroup = subBuilder;
            break;
          }
          // Tag 1906, field 238: ExchangeGroupMember.
          case 1906: {
            global::Ralvorix.Asset.GRPC.ExchangeGroupMember subBuilder = new global::Ralvorix.Asset.GRPC.ExchangeGroupMember();
            if (entityCase_ == EntityRequest.EntityOneofCase.ExchangeGroupMember) {
              subBuilder.MergeFrom(ExchangeGroupMember);
            }
            input.ReadMessage(subBuilder);
            ExchangeGroupMember = subBuilder;
            break;
          }
          // Tag 1914, field 239: ExchangeLicense.
          case 1914: {
            global::Ralvorix.Asset.GRPC.ExchangeLicense subBuilder = new global::Ralvorix.Asset.GRPC.ExchangeLicense();
            if (entityCase_ == EntityRequest.EntityOneofCase.ExchangeLicense) {
              subBuilder.MergeFrom(ExchangeLicense);
            }
            input.ReadMessage(subBuilder);
            ExchangeLicense = subBuilder;
            break;
          }
          // Tag 1922, field 240: ExchangeMailbox.
          case 1922: {
            global::Ralvorix.Asset.GRPC.ExchangeMailbox subBuilder = new global::Ralvorix.Asset.GRPC.ExchangeMailbox();
            if (entityCase_ == EntityRequest.EntityOneofCase.ExchangeMailbox) {
              subBuilder.MergeFrom(ExchangeMailbox);
            }
            input.ReadMessage(subBuilder);
            ExchangeMailbox = subBuilder;
            break;
          }
          // Tag 1930, field 241: ExchangeMailboxAddress.
          case 1930: {
            global::Ralvorix.Asset.GRPC.ExchangeMailboxAddress subBuilder = new global::Ralvorix.Asset.GRPC.ExchangeMailboxAddress();
            if (entityCase_ == EntityRequest.EntityOneofCase.ExchangeMailboxAddress) {
              subBuilder.MergeFrom(ExchangeMailboxAddress);
            }
            input.ReadMessage(subBuilder);
            ExchangeMailboxAddress = subBuilder;
            break;
          }
          // Tag 1938, field 242: ExchangeMailboxStatistics.
          case 1938: {
            global::Ralvorix.Asset.GRPC.ExchangeMailboxStatistics subBuilder = new global::Ralvorix.Asset.GRPC.ExchangeMailboxStatistics();
            if (entityCase_ == EntityRequest.EntityOneofCase.ExchangeMailboxStatistics) {
              subBuilder.MergeFrom(ExchangeMailboxStatistics);
            }
            input.ReadMessage(subBuilder);
            ExchangeMailboxStatistics = subBuilder;
            break;
          }
          // Tag 1946, field 243: ExchangeServer.
          case 1946: {
            global::Ralvorix.Asset.GRPC.ExchangeServer subBuilder = new global::Ralvorix.Asset.GRPC.ExchangeServer();
            if (entityCase_ == EntityRequest.EntityOneofCase.ExchangeServer) {
              subBuilder.MergeFrom(ExchangeServer);
            }
            input.ReadMessage(subBuilder);
            ExchangeServer = subBuilder;
            break;
          }
          // Tag 1954, field 244: ExchangeUser.
          case 1954: {
            global::Ralvorix.Asset.GRPC.ExchangeUser subBuilder = new global::Ralvorix.Asset.GRPC.ExchangeUser();
            if (entityCase_ == EntityRequest.EntityOneofCase.ExchangeUser) {
              subBuilder.MergeFrom(ExchangeUser);
            }
            input.ReadMessage(subBuilder);
            ExchangeUser = subBuilder;
            break;
          }
          // Tag 1962, field 245: ExchangeUserLicense.
          case 1962: {
            global::Ralvorix.Asset.GRPC.ExchangeUserLicense subBuilder = new global::Ralvorix.Asset.GRPC.ExchangeUserLicense();
            if (entityCase_ == EntityRequest.EntityOneofCase.ExchangeUserLicense) {
              subBuilder.MergeFrom(ExchangeUserLicense);
            }
            input.ReadMessage(subBuilder);
            ExchangeUserLicense = subBuilder;
            break;
          }
          // Tag 1778, field 222: O365ActiveSyncDevice, starting the O365 run on fields 222 to 234,
          // right after Headers on field 221.
          case 1778: {
            global::Ralvorix.Asset.GRPC.O365ActiveSyncDevice subBuilder = new global::Ralvorix.Asset.GRPC.O365ActiveSyncDevice();
            if (entityCase_ == EntityRequest.EntityOneofCase.O365ActiveSyncDevice) {
              subBuilder.MergeFrom(O365ActiveSyncDevice);
            }
            input.ReadMessage(subBuilder);
            O365ActiveSyncDevice = subBuilder;
            break;
          }
          // Tag 1786, field 223: O365AssignedLicense.
          case 1786: {
            global::Ralvorix.Asset.GRPC.O365AssignedLicense subBuilder = new global::Ralvorix.Asset.GRPC.O365AssignedLicense();
            if (entityCase_ == EntityRequest.EntityOneofCase.O365AssignedLicense) {
              subBuilder.MergeFrom(O365AssignedLicense);
            }
            input.ReadMessage(subBuilder);
            O365AssignedLicense = subBuilder;
            break;
          }
          // Tag 1794, field 224: O365AssignedPlan.
          case 1794: {
            global::Ralvorix.Asset.GRPC.O365AssignedPlan subBuilder = new global::Ralvorix.Asset.GRPC.O365AssignedPlan();
            if (entityCase_ == EntityRequest.EntityOneofCase.O365AssignedPlan) {
              subBuilder.MergeFrom(O365AssignedPlan);
            }
            input.ReadMessage(subBuilder);
            O365AssignedPlan = subBuilder;
            break;
          }
          // Tag 1802, field 225: O365Contact.
          case 1802: {
            global::Ralvorix.Asset.GRPC.O365Contact subBuilder = new global::Ralvorix.Asset.GRPC.O365Contact();
            if (entityCase_ == EntityRequest.EntityOneofCase.O365Contact) {
              subBuilder.MergeFrom(O365Contact);
            }
            input.ReadMessage(subBuilder);
            O365Contact = subBuilder;
            break;
          }
          // Tag 1810, field 226: O365Domain.
          case 1810: {
            global::Ralvorix.Asset.GRPC.O365Domain subBuilder = new global::Ralvorix.Asset.GRPC.O365Domain();
            if (entityCase_ == EntityRequest.EntityOneofCase.O365Domain) {
              subBuilder.MergeFrom(O365Domain);
            }
            input.ReadMessage(subBuilder);
            O365Domain = subBuilder;
            break;
          }
          // Tag 1818, field 227: O365Group.
          case 1818: {
            global::Ralvorix.Asset.GRPC.O365Group subBuilder = new global::Ralvorix.Asset.GRPC.O365Group();
            if (entityCase_ == EntityRequest.EntityOneofCase.O365Group) {
              subBuilder.MergeFrom(O365Group);
            }
            input.ReadMessage(subBuilder);
            O365Group = subBuilder;
            break;
          }
          // Tag 1826, field 228: O365Groupmember.
          case 1826: {
            global::Ralvorix.Asset.GRPC.O365Groupmember subBuilder = new global::Ralvorix.Asset.GRPC.O365Groupmember();
            if (entityCase_ == EntityRequest.EntityOneofCase.O365Groupmember) {
              subBuilder.MergeFrom(O365Groupmember);
            }
            input.ReadMessage(subBuilder);
            O365Groupmember = subBuilder;
            break;
          }
          // Tag 1834, field 229: O365License.
          case 1834: {
            global::Ralvorix.Asset.GRPC.O365License subBuilder = new global::Ralvorix.Asset.GRPC.O365License();
            if (entityCase_ == EntityRequest.EntityOneofCase.O365License) {
              subBuilder.MergeFrom(O365License);
            }
            input.ReadMessage(subBuilder);
            O365License = subBuilder;
            break;
          }
          // Tag 1842, field 230: O365Mailbox.
          case 1842: {
            global::Ralvorix.Asset.GRPC.O365Mailbox subBuilder = new global::Ralvorix.Asset.GRPC.O365Mailbox();
            if (entityCase_ == EntityRequest.EntityOneofCase.O365Mailbox) {
              subBuilder.MergeFrom(O365Mailbox);
            }
            input.ReadMessage(subBuilder);
            O365Mailbox = subBuilder;
            break;
          }
          // Tag 1850, field 231: O365Organization.
          case 1850: {
            global::Ralvorix.Asset.GRPC.O365Organization subBuilder = new global::Ralvorix.Asset.GRPC.O365Organization();
            if (entityCase_ == EntityRequest.EntityOneofCase.O365Organization) {
              subBuilder.MergeFrom(O365Organization);
            }
            input.ReadMessage(subBuilder);
            O365Organization = subBuilder;
            break;
          }
          // Tag 1858, field 232: O365ServicePlan.
          case 1858: {
            global::Ralvorix.Asset.GRPC.O365ServicePlan subBuilder = new global::Ralvorix.Asset.GRPC.O365ServicePlan();
            if (entityCase_ == EntityRequest.EntityOneofCase.O365ServicePlan) {
              subBuilder.MergeFrom(O365ServicePlan);
            }
            input.ReadMessage(subBuilder);
            O365ServicePlan = subBuilder;
            break;
          }
          // Tag 1866, field 233: O365Sku.
          case 1866: {
            global::Ralvorix.Asset.GRPC.O365Sku subBuilder = new global::Ralvorix.Asset.GRPC.O365Sku();
            if (entityCase_ == EntityRequest.EntityOneofCase.O365Sku) {
              subBuilder.MergeFrom(O365Sku);
            }
            input.ReadMessage(subBuilder);
            O365Sku = subBuilder;
            break;
          }
          // Tag 1874, field 234: O365User.
          case 1874: {
            global::Ralvorix.Asset.GRPC.O365User subBuilder = new global::Ralvorix.Asset.GRPC.O365User();
            if (entityCase_ == EntityRequest.EntityOneofCase.O365User) {
              subBuilder.MergeFrom(O365User);
            }
            input.ReadMessage(subBuilder);
            O365User = subBuilder;
            break;
          }
          // Tag 1994, field 249: SccmAsset.
          case 1994: {
            global::Ralvorix.Asset.GRPC.SccmAsset subBuilder = new global::Ralvorix.Asset.GRPC.SccmAsset();
            if (entityCase_ == EntityRequest.EntityOneofCase.SccmAsset) {
              subBuilder.MergeFrom(SccmAsset);
            }
            input.ReadMessage(subBuilder);
            SccmAsset = subBuilder;
            break;
          }
          // Tag 2002, field 250: SccmServer.
          case 2002: {
            global::Ralvorix.Asset.GRPC.SccmServer subBuilder = new global::Ralvorix.Asset.GRPC.SccmServer();
            if (entityCase_ == EntityRequest.EntityOneofCase.SccmServer) {
              subBuilder.MergeFrom(SccmServer);
            }
            input.ReadMessage(subBuilder);
            SccmServer = subBuilder;
            break;
          }
          // Tag 2010, field 251: SccmSite.
          case 2010: {
            global::Ralvorix.Asset.GRPC.SccmSite subBuilder = new global::Ralvorix.Asset.GRPC.SccmSite();
            if (entityCase_ == EntityRequest.EntityOneofCase.SccmSite) {
              subBuilder.MergeFrom(SccmSite);
            }
            input.ReadMessage(subBuilder);
            SccmSite = subBuilder;
            break;
          }
          // Tag 18, field 2: AdMembership, the lowest field number in the oneof, with the entity
          // name on field 1 just before it.
          case 18: {
            global::Ralvorix.Asset.GRPC.AdMembership subBuilder = new global::Ralvorix.Asset.GRPC.AdMembership();
            if (entityCase_ == EntityRequest.EntityOneofCase.AdMembership) {
              subBuilder.MergeFrom(AdMembership);
            }
            input.ReadMessage(subBuilder);
            AdMembership = subBuilder;
            break;
          }
          // Tag 26, field 3: AdObject.
          case 26: {
            global::Ralvorix.Asset.GRPC.AdObject subBuilder = new global::Ralvorix.Asset.GRPC.AdObject();
            if (entityCase_ == EntityRequest.EntityOneofCase.AdObject) {
              subBuilder.MergeFrom(AdObject);
            }
            input.ReadMessage(subBuilder);
            AdObject = subBuilder;
            break;
          }
          // Tag 34, field 4: AdGroup.
          case 34: {
            global::Ralvorix.Asset.GRPC.AdGroup subBuilder = new global::Ralvorix.Asset.GRPC.AdGroup();
            if (entityCase_ == EntityRequest.EntityOneofCase.AdGroup) {
              subBuilder.MergeFrom(AdGroup);
            }
            input.ReadMessage(subBuilder);
            AdGroup = subBuilder;
            break;
          }
          // Tag 50, field 6: AdUser. Field 5 between AdGroup and AdUser has no case.
          case 50: {
            global::Ralvorix.Asset.GRPC.AdUser subBuilder = new global::Ralvorix.Asset.GRPC.AdUser();
            if (entityCase_ == EntityRequest.EntityOneofCase.AdUser) {
              subBuilder.MergeFrom(AdUser);
            }
            input.ReadMessage(subBuilder);
            AdUser = subBuilder;
            break;
          }
          // Tag 2018, field 252: OnpremUser, the highest field number handled here. Any larger tag
          // goes to unknown fields.
          case 2018: {
            global::Ralvorix.Asset.GRPC.OnpremUser subBuilder = new global::Ralvorix.Asset.GRPC.OnpremUser();
            if (entityCase_ == EntityRequest.EntityOneofCase.OnpremUser) {
              subBuilder.MergeFrom(OnpremUser);
            }
            input.ReadMessage(subBuilder);
            OnpremUser = subBuilder;
            break;
          }
          // Tag 1970, field 246: OidLookUp, the last case listed. As with every oneof case, the
          // last member read from the input is the one the message ends up holding.
          case 1970: {
            global::Ralvorix.Asset.GRPC.OidLookUp subBuilder = new global::Ralvorix.Asset.GRPC.OidLookUp();
            if (entityCase_ == EntityRequest.EntityOneofCase.OidLookUp) {
              subBuilder.MergeFrom(OidLookUp);
            }
            input.ReadMessage(subBuilder);
            OidLookUp = subBuilder;
            break;
          }
        }
      }
    #pragma warning restore CS0162
    }
  }
  #endregion

}

#endregion Designer generated code
