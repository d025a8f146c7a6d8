/*
 * Serializes an EntityRequest message into a Protocol Buffers WriteContext. The message carries an
 * optional name string, a Headers sub-message and one selected entity from a large oneof. It also
 * carries any unknown fields kept from earlier parsing. Each present field is written as a varint
 * tag followed by a length-delimited payload. Fields go out in ascending field-number order.
 * entityCase_ decides which single oneof member, if any, reaches the output.
 */
#nullable disable
#pragma warning disable CS1591, CS0612, CS3021, CS8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {
#region Messages
    public sealed partial class EntityRequest : pb::IMessage<EntityRequest>
        , pb::IBufferMessage
    {
        /// <summary>
        /// Explicit IBufferMessage implementation that the Protobuf library calls when it writes
        /// this message through a WriteContext. The method returns nothing; its only effect is the
        /// bytes appended to output. The order of the if blocks fixes the byte order on the wire,
        /// and the field numbers they encode rise from 1 to 252. New blocks need a tag computed as
        /// (field number &lt;&lt; 3) | 2 and a position that keeps this order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          // A string is written only when it is non-empty, so the default empty value adds no
          // bytes. Tag 10 is (1 << 3) | 2, which is field 1 with wire type 2 (length-delimited).
          if (EntityName.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(EntityName);
          }
          // Each block below compares entityCase_ with one oneof case, so only the member
          // currently selected in the oneof is written. When entityCase_ matches none of the
          // cases, no entity bytes are emitted. Tag 18 is field 2.
          if (entityCase_ == EntityOneofCase.AdMembership) {
            output.WriteRawTag(18);
            // WriteMessage writes the nested message's byte length as a varint, then its contents,
            // which matches wire type 2 in the preceding tag.
            output.WriteMessage(AdMembership);
          }
          if (entityCase_ == EntityOneofCase.AdObject) {
            output.WriteRawTag(26);
            output.WriteMessage(AdObject);
          }
          if (entityCase_ == EntityOneofCase.AdGroup) {
            output.WriteRawTag(34);
            output.WriteMessage(AdGroup);
          }
          // Tag 34 is field 4; the next tag, 50, is field 6, so no field 5 is written here.
          if (entityCase_ == EntityOneofCase.AdUser) {
            output.WriteRawTag(50);
            output.WriteMessage(AdUser);
          }
          if (entityCase_ == EntityOneofCase.AirWatchOrganizationGroup) {
            output.WriteRawTag(58);
            output.WriteMessage(AirWatchOrganizationGroup);
          }
          if (entityCase_ == EntityOneofCase.AirWatchUser) {
            output.WriteRawTag(66);
            output.WriteMessage(AirWatchUser);
          }
          if (entityCase_ == EntityOneofCase.AntiVirusSoftware) {
            output.WriteRawTag(74);
            output.WriteMessage(AntiVirusSoftware);
          }
          if (entityCase_ == EntityOneofCase.Asset) {
            output.WriteRawTag(82);
            output.WriteMessage(Asset);
          }
          if (entityCase_ == EntityOneofCase.AirWatchDevice) {
            output.WriteRawTag(90);
            output.WriteMessage(AirWatchDevice);
          }
          // Tag 114 is (14 << 3) | 2, so this is field 14; the previous block used tag 90, which
          // is field 11.
          if (entityCase_ == EntityOneofCase.AwsSubnet) {
            output.WriteRawTag(114);
            output.WriteMessage(AwsSubnet);
          }
          // Field numbers of 16 and above need a two-byte varint tag. Here 130 has its high bit
          // set, leaving 2 in the low seven bits. The second byte adds 1 × 128, giving 130. Then
          // 130 >> 3 is field 16 and 130 & 7 is wire type 2.
          if (entityCase_ == EntityOneofCase.AwsInstance) {
            output.WriteRawTag(130, 1);
            output.WriteMessage(AwsInstance);
          }
          if (entityCase_ == EntityOneofCase.AzureResourceGroup) {
            output.WriteRawTag(194, 1);
            output.WriteMessage(AzureResourceGroup);
          }
          if (entityCase_ == EntityOneofCase.AzureVirtualMachine) {
            output.WriteRawTag(218, 1);
            output.WriteMessage(AzureVirtualMachine);
          }
          // Tag 154, 2 decodes as (154 − 128) + 2 × 128 = 282, so this is field 35.
          if (entityCase_ == EntityOneofCase.CitrixGuest) {
            output.WriteRawTag(154, 2);
            output.WriteMessage(CitrixGuest);
          }
          if (entityCase_ == EntityOneofCase.CitrixHost) {
            output.WriteRawTag(186, 2);
            output.WriteMessage(CitrixHost);
          }
          if (entityCase_ == EntityOneofCase.CitrixPhysicalBlockDevice) {
            output.WriteRawTag(250, 2);
            output.WriteMessage(CitrixPhysicalBlockDevice);
          }
          if (entityCase_ == EntityOneofCase.CitrixVirtualDiskImage) {
            output.WriteRawTag(130, 3);
            output.WriteMessage(CitrixVirtualDiskImage);
          }
          if (entityCase_ == EntityOneofCase.CitrixPool) {
            output.WriteRawTag(138, 3);
            output.WriteMessage(CitrixPool);
          }
          if (entityCase_ == EntityOneofCase.CitrixNetworkPhysicalInterface) {
            output.WriteRawTag(162, 3);
            output.WriteMessage(CitrixNetworkPhysicalInterface);
          }
          if (entityCase_ == EntityOneofCase.CitrixNetworkVirtualInterface) {
            output.WriteRawTag(170, 3);
            output.WriteMessage(CitrixNetworkVirtualInterface);
          }
          if (entityCase_ == EntityOneofCase.CitrixPhysicalInterface) {
            output.WriteRawTag(178, 3);
            output.WriteMessage(CitrixPhysicalInterface);
          }
          if (entityCase_ == EntityOneofCase.CitrixVirtualInterface) {
            output.WriteRawTag(226, 3);
            output.WriteMessage(CitrixVirtualInterface);
          }
          if (entityCase_ == EntityOneofCase.HyperVGuest) {
            output.WriteRawTag(242, 3);
            output.WriteMessage(HyperVGuest);
          }
          if (entityCase_ == EntityOneofCase.IntuneDevice) {
            output.WriteRawTag(130, 4);
            output.WriteMessage(IntuneDevice);
          }
          if (entityCase_ == EntityOneofCase.VmwareGuest) {
            output.WriteRawTag(154, 4);
            output.WriteMessage(VmwareGuest);
          }
          if (entityCase_ == EntityOneofCase.VmwareVCenter) {
            output.WriteRawTag(186, 4);
            output.WriteMessage(VmwareVCenter);
          }
          if (entityCase_ == EntityOneofCase.VmwareDataCenter) {
            output.WriteRawTag(194, 4);
            output.WriteMessage(VmwareDataCenter);
          }
          if (entityCase_ == EntityOneofCase.VmwareDatastoreCluster) {
            output.WriteRawTag(202, 4);
            output.WriteMessage(VmwareDatastoreCluster);
          }
          // Tag 218, 10 decodes as 90 + 10 × 128 = 1370. Then 1370 >> 3 gives field 171, a large
          // jump from field 73 in the block above.
          if (entityCase_ == EntityOneofCase.Sqlserver) {
            output.WriteRawTag(218, 10);
            output.WriteMessage(Sqlserver);
          }
          // Tag 218, 11 is 90 + 1408 = 1498, which is field 187.
          if (entityCase_ == EntityOneofCase.AssetRelation) {
            output.WriteRawTag(218, 11);
            output.WriteMessage(AssetRelation);
          }
          if (entityCase_ == EntityOneofCase.AssetRelationType) {
            output.WriteRawTag(226, 11);
            output.WriteMessage(AssetRelationType);
          }
          if (entityCase_ == EntityOneofCase.AssetUserRelation) {
            output.WriteRawTag(242, 11);
            output.WriteMessage(AssetUserRelation);
          }
          if (entityCase_ == EntityOneofCase.AwsAmi) {
            output.WriteRawTag(250, 11);
            output.WriteMessage(AwsAmi);
          }
          if (entityCase_ == EntityOneofCase.AwsHost) {
            output.WriteRawTag(130, 12);
            output.WriteMessage(AwsHost);
          }
          if (entityCase_ == EntityOneofCase.AwsSecurityGroup) {
            output.WriteRawTag(138, 12);
            output.WriteMessage(AwsSecurityGroup);
          }
          if (entityCase_ == EntityOneofCase.AwsSecurityGroupPermissionIpRange) {
            output.WriteRawTag(154, 12);
            output.WriteMessage(AwsSecurityGroupPermissionIpRange);
          }
          if (entityCase_ == EntityOneofCase.AzureDisk) {
            output.WriteRawTag(162, 12);
            output.WriteMessage(AzureDisk);
          }
          if (entityCase_ == EntityOneofCase.AzureNetwork) {
            output.WriteRawTag(178, 12);
            output.WriteMessage(AzureNetwork);
          }
          if (entityCase_ == EntityOneofCase.AzureSubnetIpConfiguration) {
            output.WriteRawTag(194, 12);
            output.WriteMessage(AzureSubnetIpConfiguration);
          }
          if (entityCase_ == EntityOneofCase.AzureNetworkInterface) {
            output.WriteRawTag(202, 12);
            output.WriteMessage(AzureNetworkInterface);
          }
          if (entityCase_ == EntityOneofCase.AzureIpConfiguration) {
            output.WriteRawTag(210, 12);
            output.WriteMessage(AzureIpConfiguration);
          }
          // Tag 242, 12 is 114 + 1536 = 1650, which is field 206.
          if (entityCase_ == EntityOneofCase.IntuneContainer) {
            output.WriteRawTag(242, 12);
            output.WriteMessage(IntuneContainer);
          }
          if (entityCase_ == EntityOneofCase.IpLocation) {
            output.WriteRawTag(250, 12);
            output.WriteMessage(IpLocation);
          }
          if (entityCase_ == EntityOneofCase.DalteLorAssetState) {
            output.WriteRawTag(130, 13);
            output.WriteMessage(DalteLorAssetState);
          }
          if (entityCase_ == EntityOneofCase.SnmpAssetMac) {
            output.WriteRawTag(146, 13);
            output.WriteMessage(SnmpAssetMac);
          }
          if (entityCase_ == EntityOneofCase.State) {
            output.WriteRawTag(154, 13);
            output.WriteMessage(State);
          }
          if (entityCase_ == EntityOneofCase.VmwareDatastore) {
            output.WriteRawTag(162, 13);
            output.WriteMessage(VmwareDatastore);
          }
          if (entityCase_ == EntityOneofCase.VmwareDatastoreClusterConfiguration) {
            output.WriteRawTag(170, 13);
            output.WriteMessage(VmwareDatastoreClusterConfiguration);
          }
          if (entityCase_ == EntityOneofCase.VmwareDatastoreClusterOverride) {
            output.WriteRawTag(178, 13);
            output.WriteMessage(VmwareDatastoreClusterOverride);
          }
          if (entityCase_ == EntityOneofCase.VmwareDisk) {
            output.WriteRawTag(186, 13);
            output.WriteMessage(VmwareDisk);
          }
          if (entityCase_ == EntityOneofCase.VmwareEsxiCluster) {
            output.WriteRawTag(194, 13);
            output.WriteMessage(VmwareEsxiCluster);
          }
          if (entityCase_ == EntityOneofCase.VmwareNetwork) {
            output.WriteRawTag(202, 13);
            output.WriteMessage(VmwareNetwork);
          }
          if (entityCase_ == EntityOneofCase.VmwareProductInfo) {
            output.WriteRawTag(218, 13);
            output.WriteMessage(VmwareProductInfo);
          }
          // Tag 226, 13 is 98 + 1664 = 1762, which is field 220. That is the highest oneof field
          // before Headers.
          if (entityCase_ == EntityOneofCase.Field) {
            output.WriteRawTag(226, 13);
            output.WriteMessage(Field);
          }
          // Headers is not part of the oneof. It is checked through its backing field headers_
          // being non-null rather than through entityCase_, so it is written alongside whichever
          // entity is set. A non-null but empty Headers message still produces its tag and a zero
          // length. Tag 234, 13 is 106 + 1664 = 1770, which is field 221. That puts it between
          // field 220 above and field 222 below and keeps the ascending order.
          if (headers_ != null) {
            output.WriteRawTag(234, 13);
            output.WriteMessage(Headers);
          }
          // The oneof checks resume after Headers. Tag 242, 13 is 1778, which is field 222.
          if (entityCase_ == EntityOneofCase.O365ActiveSyncDevice) {
            output.WriteRawTag(242, 13);
            output.WriteMessage(O365ActiveSyncDevice);
          }
          if (entityCase_ == EntityOneofCase.O365AssignedLicense) {
            output.WriteRawTag(250, 13);
            output.WriteMessage(O365AssignedLicense);
          }
          if (entityCase_ == EntityOneofCase.O365AssignedPlan) {
            // Tag 130, 14 is 2 + 14 × 128 = 1794, which is field 224.
            output.WriteRawTag(130, 14);
            output.WriteMessage(O365AssignedPlan);
          }
          if (entityCase_ == EntityOneofCase.O365Contact) {
            output.WriteRawTag(138, 14);
            output.WriteMessage(O365Contact);
          }
          if (entityCase_ == EntityOneofCase.O365Domain) {
            output.WriteRawTag(146, 14);
            output.WriteMessage(O365Domain);
          }
          if (entityCase_ == EntityOneofCase.O365Group) {
            output.WriteRawTag(154, 14);
            output.WriteMessage(O365Group);
          }
          if (entityCase_ == EntityOneofCase.O365Groupmember) {
            output.WriteRawTag(162, 14);
            output.WriteMessage(O365Groupmember);
          }
          if (entityCase_ == EntityOneofCase.O365License) {
            output.WriteRawTag(170, 14);
            output.WriteMessage(O365License);
          }
          if (entityCase_ == EntityOneofCase.O365Mailbox) {
            output.WriteRawTag(178, 14);
            output.WriteMessage(O365Mailbox);
          }
          if (entityCase_ == EntityOneofCase.O365Organization) {
            output.WriteRawTag(186, 14);
            output.WriteMessage(O365Organization);
          }
          if (entityCase_ == EntityOneofCase.O365ServicePlan) {
            output.WriteRawTag(194, 14);
            output.WriteMessage(O365ServicePlan);
          }
          if (entityCase_ == EntityOneofCase.O365Sku) {
            output.WriteRawTag(202, 14);
            output.WriteMessage(O365Sku);
          }
          if (entityCase_ == EntityOneofCase.O365User) {
            output.WriteRawTag(210, 14);
            output.WriteMessage(O365User);
          }
          if (entityCase_ == EntityOneofCase.SqlServerCluster) {
            output.WriteRawTag(218, 14);
            output.WriteMessage(SqlServerCluster);
          }
          if (entityCase_ == EntityOneofCase.ExchangeActiveSyncDevice) {
            output.WriteRawTag(226, 14);
            output.WriteMessage(ExchangeActiveSyncDevice);
          }
          if (entityCase_ == EntityOneofCase.ExchangeGroup) {
            output.WriteRawTag(234, 14);
            output.WriteMessage(ExchangeGroup);
          }
          if (entityCase_ == EntityOneofCase.ExchangeGroupMember) {
            output.WriteRawTag(242, 14);
            output.WriteMessage(ExchangeGroupMember);
          }
          if (entityCase_ == EntityOneofCase.ExchangeLicense) {
            output.WriteRawTag(250, 14);
            output.WriteMessage(ExchangeLicense);
          }
          if (entityCase_ == EntityOneofCase.ExchangeMailbox) {
            // Tag 130, 15 is 2 + 1920 = 1922, which is field 240.
            output.WriteRawTag(130, 15);
            output.WriteMessage(ExchangeMailbox);
          }
          if (entityCase_ == EntityOneofCase.ExchangeMailboxAddress) {
            output.WriteRawTag(138, 15);
            output.WriteMessage(ExchangeMailboxAddress);
          }
          if (entityCase_ == EntityOneofCase.ExchangeMailboxStatistics) {
            output.WriteRawTag(146, 15);
            output.WriteMessage(ExchangeMailboxStatistics);
          }
          if (entityCase_ == EntityOneofCase.ExchangeServer) {
            output.WriteRawTag(154, 15);
            output.WriteMessage(ExchangeServer);
          }
          if (entityCase_ == EntityOneofCase.ExchangeUser) {
            output.WriteRawTag(162, 15);
            output.WriteMessage(ExchangeUser);
          }
          if (entityCase_ == EntityOneofCase.ExchangeUserLicense) {
            output.WriteRawTag(170, 15);
            output.WriteMessage(ExchangeUserLicense);
          }
          if (entityCase_ == EntityOneofCase.OidLookUp) {
            output.WriteRawTag(178, 15);
            output.WriteMessage(OidLookUp);
          }
          if (entityCase_ == EntityOneofCase.WindowsCluster) {
            output.WriteRawTag(194, 15);
            output.WriteMessage(WindowsCluster);
          }
          if (entityCase_ == EntityOneofCase.SccmAsset) {
            output.WriteRawTag(202, 15);
            output.WriteMessage(SccmAsset);
          }
          if (entityCase_ == EntityOneofCase.SccmServer) {
            output.WriteRawTag(210, 15);
            output.WriteMessage(SccmServer);
          }
          if (entityCase_ == EntityOneofCase.SccmSite) {
            output.WriteRawTag(218, 15);
            output.WriteMessage(SccmSite);
          }
          // This is the last oneof case. Tag 226, 15 is 98 + 1920 = 2018, which is field 252, the
          // highest field number written here.
          if (entityCase_ == EntityOneofCase.OnpremUser) {
            output.WriteRawTag(226, 15);
            output.WriteMessage(OnpremUser);
          }
          // Unknown fields come last, after every known field, so that bytes for field numbers
          // this class has no member for are written back out. This applies when they were kept
          // from earlier parsing. When _unknownFields is null, nothing is appended and the message
          // ends after the last known field.
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }
    }
#endregion
}
#endregion
