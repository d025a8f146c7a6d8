/*
 * Computes how many bytes EntityRequest takes in protobuf wire format by adding up the encoded
 * size of each field that will be written. The string field counts only when it is non-empty. The
 * entity oneof adds at most one member, picked by the current entityCase_ value. Headers counts
 * when its backing field is set, and unknown fields kept from parsing are added last. Each counted
 * field adds its tag length plus the size of its value as computed by the library. The protobuf
 * runtime uses this total to size output buffers and the length prefixes of enclosing messages, so
 * the fields counted here must match what gets serialized.
 */
#pragma warning disable 1591, 0612, 3021, 8981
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
    /// Gets the size of the message in bytes, when written to a stream.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Starts at zero, so a message with an empty name, no oneof member, no headers and no
      // unknown fields reports a size of 0, which is the proto3 encoding of an all-default
      // message.
      int size = 0;
      // Proto3 does not write a string that holds its default value, so an empty EntityName adds
      // nothing. Because the test is on Length, a name made of a single space still counts.
      if (EntityName.Length != 0) {
        // The leading 1 is the one-byte tag. ComputeStringSize returns the varint length prefix
        // plus the UTF-8 byte count. For "abc" the total is 1 + (1 + 3) = 5 bytes; a 200-byte name
        // needs a two-byte prefix and totals 1 + (2 + 200) = 203.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EntityName);
      }
      // Every branch below compares the same entityCase_ field, which holds one enum value at a
      // time, so at most one oneof member is added. When the case is None, no branch matches and
      // the oneof contributes nothing. The order of these checks does not change the total.
      if (entityCase_ == EntityOneofCase.AdMembership) {
        // ComputeMessageSize adds the varint length prefix to the nested message's own computed
        // size. An empty nested message therefore still costs 1 + 1 = 2 bytes here, because its
        // presence is encoded even when it has no content.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AdMembership);
      }
      if (entityCase_ == EntityOneofCase.AdObject) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AdObject);
      }
      if (entityCase_ == EntityOneofCase.AdGroup) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AdGroup);
      }
      if (entityCase_ == EntityOneofCase.AdUser) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AdUser);
      }
      if (entityCase_ == EntityOneofCase.AirWatchOrganizationGroup) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AirWatchOrganizationGroup);
      }
      if (entityCase_ == EntityOneofCase.AirWatchUser) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AirWatchUser);
      }
      if (entityCase_ == EntityOneofCase.AntiVirusSoftware) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AntiVirusSoftware);
      }
      if (entityCase_ == EntityOneofCase.Asset) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Asset);
      }
      if (entityCase_ == EntityOneofCase.AirWatchDevice) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AirWatchDevice);
      }
      // This is the last branch with a one-byte tag. Together with EntityName, it makes eleven
      // fields whose numbers fall between 1 and 15.
      if (entityCase_ == EntityOneofCase.AwsSubnet) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AwsSubnet);
      }
      // From here on the tag takes two bytes instead of one. A tag is the field number shifted
      // left three bits and combined with the wire type, so field numbers up to 15 fit in one
      // varint byte while numbers from 16 to 2047 need two. The remaining oneof members are in
      // that second range.
      if (entityCase_ == EntityOneofCase.AwsInstance) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AwsInstance);
      }
      if (entityCase_ == EntityOneofCase.AzureResourceGroup) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AzureResourceGroup);
      }
      if (entityCase_ == EntityOneofCase.AzureVirtualMachine) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AzureVirtualMachine);
      }
      if (entityCase_ == EntityOneofCase.CitrixGuest) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CitrixGuest);
      }
      if (entityCase_ == EntityOneofCase.CitrixHost) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CitrixHost);
      }
      if (entityCase_ == EntityOneofCase.CitrixPhysicalBlockDevice) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CitrixPhysicalBlockDevice);
      }
      if (entityCase_ == EntityOneofCase.CitrixVirtualDiskImage) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CitrixVirtualDiskImage);
      }
      if (entityCase_ == EntityOneofCase.CitrixPool) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CitrixPool);
      }
      if (entityCase_ == EntityOneofCase.CitrixNetworkPhysicalInterface) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CitrixNetworkPhysicalInterface);
      }
      if (entityCase_ == EntityOneofCase.CitrixNetworkVirtualInterface) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CitrixNetworkVirtualInterface);
      }
      if (entityCase_ == EntityOneofCase.CitrixPhysicalInterface) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CitrixPhysicalInterface);
      }
      if (entityCase_ == EntityOneofCase.CitrixVirtualInterface) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CitrixVirtualInterface);
      }
      if (entityCase_ == EntityOneofCase.HyperVGuest) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(HyperVGuest);
      }
      if (entityCase_ == EntityOneofCase.IntuneDevice) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IntuneDevice);
      }
      if (entityCase_ == EntityOneofCase.VmwareGuest) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(VmwareGuest);
      }
      if (entityCase_ == EntityOneofCase.VmwareVCenter) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(VmwareVCenter);
      }
      if (entityCase_ == EntityOneofCase.VmwareDataCenter) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(VmwareDataCenter);
      }
      if (entityCase_ == EntityOneofCase.VmwareDatastoreCluster) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(VmwareDatastoreCluster);
      }
      // In every two-byte branch, a set member with a 300-byte body adds 2 + (2 + 300) = 304
      // bytes, because a length of 128 or more needs a second varint byte in its prefix.
      if (entityCase_ == EntityOneofCase.Sqlserver) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Sqlserver);
      }
      if (entityCase_ == EntityOneofCase.AssetRelation) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AssetRelation);
      }
      if (entityCase_ == EntityOneofCase.AssetRelationType) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AssetRelationType);
      }
      if (entityCase_ == EntityOneofCase.AssetUserRelation) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AssetUserRelation);
      }
      if (entityCase_ == EntityOneofCase.AwsAmi) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AwsAmi);
      }
      if (entityCase_ == EntityOneofCase.AwsHost) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AwsHost);
      }
      if (entityCase_ == EntityOneofCase.AwsSecurityGroup) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AwsSecurityGroup);
      }
      if (entityCase_ == EntityOneofCase.AwsSecurityGroupPermissionIpRange) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AwsSecurityGroupPermissionIpRange);
      }
      if (entityCase_ == EntityOneofCase.AzureDisk) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AzureDisk);
      }
      if (entityCase_ == EntityOneofCase.AzureNetwork) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AzureNetwork);
      }
      if (entityCase_ == EntityOneofCase.AzureSubnetIpConfiguration) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AzureSubnetIpConfiguration);
      }
      if (entityCase_ == EntityOneofCase.AzureNetworkInterface) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AzureNetworkInterface);
      }
      if (entityCase_ == EntityOneofCase.AzureIpConfiguration) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AzureIpConfiguration);
      }
      if (entityCase_ == EntityOneofCase.IntuneContainer) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IntuneContainer);
      }
      if (entityCase_ == EntityOneofCase.IpLocation) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IpLocation);
      }
      if (entityCase_ == EntityOneofCase.DalteLorAssetState) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DalteLorAssetState);
      }
      if (entityCase_ == EntityOneofCase.SnmpAssetMac) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SnmpAssetMac);
      }
      // Like the other members, this property is only read when the case matches. A call with any
      // other case never reads it, so its getter plays no part in the total.
      if (entityCase_ == EntityOneofCase.State) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(State);
      }
      if (entityCase_ == EntityOneofCase.VmwareDatastore) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(VmwareDatastore);
      }
      if (entityCase_ == EntityOneofCase.VmwareDatastoreClusterConfiguration) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(VmwareDatastoreClusterConfiguration);
      }
      if (entityCase_ == EntityOneofCase.VmwareDatastoreClusterOverride) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(VmwareDatastoreClusterOverride);
      }
      if (entityCase_ == EntityOneofCase.VmwareDisk) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(VmwareDisk);
      }
      if (entityCase_ == EntityOneofCase.VmwareEsxiCluster) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(VmwareEsxiCluster);
      }
      if (entityCase_ == EntityOneofCase.VmwareNetwork) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(VmwareNetwork);
      }
      if (entityCase_ == EntityOneofCase.VmwareProductInfo) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(VmwareProductInfo);
      }
      if (entityCase_ == EntityOneofCase.Field) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Field);
      }
      if (entityCase_ == EntityOneofCase.O365ActiveSyncDevice) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(O365ActiveSyncDevice);
      }
      if (entityCase_ == EntityOneofCase.O365AssignedLicense) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(O365AssignedLicense);
      }
      if (entityCase_ == EntityOneofCase.O365AssignedPlan) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(O365AssignedPlan);
      }
      if (entityCase_ == EntityOneofCase.O365Contact) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(O365Contact);
      }
      if (entityCase_ == EntityOneofCase.O365Domain) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(O365Domain);
      }
      if (entityCase_ == EntityOneofCase.O365Group) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(O365Group);
      }
      if (entityCase_ == EntityOneofCase.O365Groupmember) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(O365Groupmember);
      }
      if (entityCase_ == EntityOneofCase.O365License) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(O365License);
      }
      if (entityCase_ == EntityOneofCase.O365Mailbox) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(O365Mailbox);
      }
      if (entityCase_ == EntityOneofCase.O365Organization) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(O365Organization);
      }
      if (entityCase_ == EntityOneofCase.O365ServicePlan) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(O365ServicePlan);
      }
      if (entityCase_ == EntityOneofCase.O365Sku) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(O365Sku);
      }
      if (entityCase_ == EntityOneofCase.O365User) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(O365User);
      }
      if (entityCase_ == EntityOneofCase.SqlServerCluster) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SqlServerCluster);
      }
      if (entityCase_ == EntityOneofCase.ExchangeActiveSyncDevice) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExchangeActiveSyncDevice);
      }
      if (entityCase_ == EntityOneofCase.ExchangeGroup) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExchangeGroup);
      }
      if (entityCase_ == EntityOneofCase.ExchangeGroupMember) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExchangeGroupMember);
      }
      if (entityCase_ == EntityOneofCase.ExchangeLicense) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExchangeLicense);
      }
      if (entityCase_ == EntityOneofCase.ExchangeMailbox) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExchangeMailbox);
      }
      if (entityCase_ == EntityOneofCase.ExchangeMailboxAddress) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExchangeMailboxAddress);
      }
      if (entityCase_ == EntityOneofCase.ExchangeMailboxStatistics) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExchangeMailboxStatistics);
      }
      if (entityCase_ == EntityOneofCase.ExchangeServer) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExchangeServer);
      }
      if (entityCase_ == EntityOneofCase.ExchangeUser) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExchangeUser);
      }
      if (entityCase_ == EntityOneofCase.ExchangeUserLicense) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExchangeUserLicense);
      }
      if (entityCase_ == EntityOneofCase.OidLookUp) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(OidLookUp);
      }
      if (entityCase_ == EntityOneofCase.WindowsCluster) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(WindowsCluster);
      }
      if (entityCase_ == EntityOneofCase.SccmAsset) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SccmAsset);
      }
      if (entityCase_ == EntityOneofCase.SccmServer) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SccmServer);
      }
      if (entityCase_ == EntityOneofCase.SccmSite) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SccmSite);
      }
      // This is the last oneof member. After this check, the oneof has added exactly one member's
      // size or nothing.
      if (entityCase_ == EntityOneofCase.OnpremUser) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(OnpremUser);
      }
      // Headers is outside the oneof, so it is counted on top of whichever entity member is set.
      // The test is on the backing field headers_ rather than the property: an unset header adds
      // nothing, while a header that is set but empty still costs 2 + 1 = 3 bytes.
      if (headers_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Headers);
      }
      // _unknownFields stays null when parsing found no unrecognized fields. When it is present,
      // its own CalculateSize already includes each stored field's tag and payload, so no tag
      // length is added here. Counting it keeps the total right when a parsed message that carries
      // fields from a newer schema is written back out.
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      // Nothing is cached. Each call walks all the fields again, so a change to any field shows up
      // the next time the size is computed.
      return size;
    }
  }

  #endregion

}

#endregion Designer generated code
