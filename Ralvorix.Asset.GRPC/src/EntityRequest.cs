/*
 * Holds one request that names an entity and carries at most one payload chosen from many message
 * types, plus an optional Headers message. All payload properties share the single entity_ slot,
 * and entityCase_ records which one is filled. Setting one payload replaces whatever was there,
 * and reading any other payload returns null. The EntityOneofCase values equal the field-number
 * constants, which ties the in-memory case to the field number. The copy constructor, which Clone
 * calls, copies the name and clones the headers, the active payload and the unknown-field set.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

#region Designer generated code
namespace Ralvorix.Asset.GRPC {
  public sealed partial class EntityRequest : pb::IMessage<EntityRequest>
      , pb::IBufferMessage {
    /// <summary>
    /// Holds fields whose numbers this message does not declare, as the protobuf library keeps
    /// them. The copy constructor clones this set, so those fields survive Clone() along with the
    /// declared ones.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "entity_name" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int EntityNameFieldNumber = 1;

    /// <summary>Field number for the "ad_membership" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AdMembershipFieldNumber = 2;

    /// <summary>Field number for the "ad_object" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AdObjectFieldNumber = 3;

    /// <summary>Field number for the "ad_group" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AdGroupFieldNumber = 4;

    /// <summary>Field number for the "ad_user" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AdUserFieldNumber = 6;

    /// <summary>Field number for the "air_watch_organization_group" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AirWatchOrganizationGroupFieldNumber = 7;

    /// <summary>Field number for the "air_watch_user" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AirWatchUserFieldNumber = 8;

    /// <summary>Field number for the "anti_virus_software" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AntiVirusSoftwareFieldNumber = 9;

    /// <summary>Field number for the "asset" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AssetFieldNumber = 10;

    /// <summary>Field number for the "air_watch_device" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AirWatchDeviceFieldNumber = 11;

    /// <summary>Field number for the "aws_subnet" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AwsSubnetFieldNumber = 14;

    /// <summary>Field number for the "aws_instance" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AwsInstanceFieldNumber = 16;

    /// <summary>Field number for the "azure_resource_group" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AzureResourceGroupFieldNumber = 24;

    /// <summary>Field number for the "azure_virtual_machine" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AzureVirtualMachineFieldNumber = 27;

    /// <summary>Field number for the "citrix_guest" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int CitrixGuestFieldNumber = 35;

    /// <summary>Field number for the "citrix_host" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int CitrixHostFieldNumber = 39;

    /// <summary>Field number for the "citrix_physical_block_device" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int CitrixPhysicalBlockDeviceFieldNumber = 47;

    /// <summary>Field number for the "citrix_virtual_disk_image" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int CitrixVirtualDiskImageFieldNumber = 48;

    /// <summary>Field number for the "citrix_pool" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int CitrixPoolFieldNumber = 49;

    /// <summary>Field number for the "citrix_network_physical_interface" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int CitrixNetworkPhysicalInterfaceFieldNumber = 52;

    /// <summary>Field number for the "citrix_network_virtual_interface" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int CitrixNetworkVirtualInterfaceFieldNumber = 53;

    /// <summary>Field number for the "citrix_physical_interface" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int CitrixPhysicalInterfaceFieldNumber = 54;

    /// <summary>Field number for the "citrix_virtual_interface" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int CitrixVirtualInterfaceFieldNumber = 60;

    /// <summary>Field number for the "hyper_v_guest" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int HyperVGuestFieldNumber = 62;

    /// <summary>Field number for the "intune_device" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int IntuneDeviceFieldNumber = 64;

    /// <summary>Field number for the "vmware_guest" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int VmwareGuestFieldNumber = 67;

    /// <summary>Field number for the "vmware_v_center" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int VmwareVCenterFieldNumber = 71;

    /// <summary>Field number for the "vmware_data_center" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int VmwareDataCenterFieldNumber = 72;

    /// <summary>Field number for the "vmware_datastore_cluster" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int VmwareDatastoreClusterFieldNumber = 73;

    /// <summary>Field number for the "sqlserver" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int SqlserverFieldNumber = 171;

    /// <summary>Field number for the "asset_relation" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AssetRelationFieldNumber = 187;

    /// <summary>Field number for the "asset_relation_type" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AssetRelationTypeFieldNumber = 188;

    /// <summary>Field number for the "asset_user_relation" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AssetUserRelationFieldNumber = 190;

    /// <summary>Field number for the "aws_ami" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AwsAmiFieldNumber = 191;

    /// <summary>Field number for the "aws_host" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AwsHostFieldNumber = 192;

    /// <summary>Field number for the "aws_security_group" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AwsSecurityGroupFieldNumber = 193;

    /// <summary>Field number for the "aws_security_group_permission_ip_range" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AwsSecurityGroupPermissionIpRangeFieldNumber = 195;

    /// <summary>Field number for the "azure_disk" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AzureDiskFieldNumber = 196;

    /// <summary>Field number for the "azure_network" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AzureNetworkFieldNumber = 198;

    /// <summary>Field number for the "azure_subnet_ip_configuration" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AzureSubnetIpConfigurationFieldNumber = 200;

    /// <summary>Field number for the "azure_network_interface" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AzureNetworkInterfaceFieldNumber = 201;

    /// <summary>Field number for the "azure_ip_configuration" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int AzureIpConfigurationFieldNumber = 202;

    /// <summary>Field number for the "intune_container" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int IntuneContainerFieldNumber = 206;

    /// <summary>Field number for the "ip_location" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int IpLocationFieldNumber = 207;

    /// <summary>Field number for the "ls_agent_asset_state" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int DalteLorAssetStateFieldNumber = 208;

    /// <summary>Field number for the "snmp_asset_mac" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int SnmpAssetMacFieldNumber = 210;

    /// <summary>Field number for the "state" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int StateFieldNumber = 211;

    /// <summary>Field number for the "vmware_datastore" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int VmwareDatastoreFieldNumber = 212;

    /// <summary>Field number for the "vmware_datastore_cluster_configuration" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int VmwareDatastoreClusterConfigurationFieldNumber = 213;

    /// <summary>Field number for the "vmware_datastore_cluster_override" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int VmwareDatastoreClusterOverrideFieldNumber = 214;

    /// <summary>Field number for the "vmware_disk" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int VmwareDiskFieldNumber = 215;

    /// <summary>Field number for the "vmware_esxi_cluster" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int VmwareEsxiClusterFieldNumber = 216;

    /// <summary>Field number for the "vmware_network" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int VmwareNetworkFieldNumber = 217;

    /// <summary>Field number for the "vmware_product_info" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int VmwareProductInfoFieldNumber = 219;

    /// <summary>Field number for the "field" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int FieldFieldNumber = 220;

    /// <summary>Field number for the "o365_active_sync_device" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int O365ActiveSyncDeviceFieldNumber = 222;

    /// <summary>Field number for the "o365_assigned_license" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int O365AssignedLicenseFieldNumber = 223;

    /// <summary>Field number for the "o365_assigned_plan" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int O365AssignedPlanFieldNumber = 224;

    /// <summary>Field number for the "o365_contact" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int O365ContactFieldNumber = 225;

    /// <summary>Field number for the "o365_domain" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int O365DomainFieldNumber = 226;

    /// <summary>Field number for the "o365_group" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int O365GroupFieldNumber = 227;

    /// <summary>Field number for the "o365_groupmember" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int O365GroupmemberFieldNumber = 228;

    /// <summary>Field number for the "o365_license" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int O365LicenseFieldNumber = 229;

    /// <summary>Field number for the "o365_mailbox" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int O365MailboxFieldNumber = 230;

    /// <summary>Field number for the "o365_organization" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int O365OrganizationFieldNumber = 231;

    /// <summary>Field number for the "o365_service_plan" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int O365ServicePlanFieldNumber = 232;

    /// <summary>Field number for the "o365_sku" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int O365SkuFieldNumber = 233;

    /// <summary>Field number for the "o365_user" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int O365UserFieldNumber = 234;

    /// <summary>Field number for the "sql_server_cluster" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int SqlServerClusterFieldNumber = 235;

    /// <summary>Field number for the "exchange_active_sync_device" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int ExchangeActiveSyncDeviceFieldNumber = 236;

    /// <summary>Field number for the "exchange_group" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int ExchangeGroupFieldNumber = 237;

    /// <summary>Field number for the "exchange_group_member" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int ExchangeGroupMemberFieldNumber = 238;

    /// <summary>Field number for the "exchange_license" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int ExchangeLicenseFieldNumber = 239;

    /// <summary>Field number for the "exchange_mailbox" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int ExchangeMailboxFieldNumber = 240;

    /// <summary>Field number for the "exchange_mailbox_address" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int ExchangeMailboxAddressFieldNumber = 241;

    /// <summary>Field number for the "exchange_mailbox_statistics" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int ExchangeMailboxStatisticsFieldNumber = 242;

    /// <summary>Field number for the "exchange_server" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int ExchangeServerFieldNumber = 243;

    /// <summary>Field number for the "exchange_user" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int ExchangeUserFieldNumber = 244;

    /// <summary>Field number for the "exchange_user_license" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int ExchangeUserLicenseFieldNumber = 245;

    /// <summary>Field number for the "oid_look_up" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int OidLookUpFieldNumber = 246;

    /// <summary>Field number for the "windows_cluster" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int WindowsClusterFieldNumber = 248;

    /// <summary>Field number for the "sccm_asset" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int SccmAssetFieldNumber = 249;

    /// <summary>Field number for the "sccm_server" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int SccmServerFieldNumber = 250;

    /// <summary>Field number for the "sccm_site" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int SccmSiteFieldNumber = 251;

    /// <summary>Field number for the "onprem_user" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int OnpremUserFieldNumber = 252;

    /// <summary>Field number for the "headers" field.</summary>
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public const int HeadersFieldNumber = 221;

    /// <summary>
    /// Optional headers message for field 221. It sits outside the entity oneof, so it can be set
    /// alongside any payload. Null means unset. The copy constructor calls Clone only when it is
    /// not null, so a copy of a request without headers keeps null here.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.Headers headers_;

    /// <summary>
    /// Single storage slot for every member of the entity oneof. It is typed as object because the
    /// members have different message types. Its meaning depends on entityCase_: the shown getters
    /// cast it only after checking the case, and the shown setters write it and the case together,
    /// which keeps the two in step.
    /// </summary>
    private object entity_;
    /// <summary>Enum of possible cases for the "entity" oneof.</summary>
    public enum EntityOneofCase {
      /// <summary>
      /// None (0) means no payload is set. It is the starting case and the case each shown setter
      /// falls back to when given null. Protobuf field numbers start at 1, so zero never clashes
      /// with a member's number.
      /// </summary>
      None = 0,
      /// <summary>
      /// Each case value equals the matching field-number constant, for example AdMembership = 2
      /// and AdMembershipFieldNumber = 2. Number 1 is absent because entity_name is a plain field
      /// outside the oneof.
      /// </summary>
      AdMembership = 2,
      AdObject = 3,
      AdGroup = 4,
      /// <summary>
      /// AdUser jumps from 4 to 6. No field in this message uses number 5, so the gap is not a case
      /// left out of the enum.
      /// </summary>
      AdUser = 6,
      AirWatchOrganizationGroup = 7,
      AirWatchUser = 8,
      AntiVirusSoftware = 9,
      Asset = 10,
      AirWatchDevice = 11,
      AwsSubnet = 14,
      AwsInstance = 16,
      AzureResourceGroup = 24,
      AzureVirtualMachine = 27,
      CitrixGuest = 35,
      CitrixHost = 39,
      CitrixPhysicalBlockDevice = 47,
      CitrixVirtualDiskImage = 48,
      CitrixPool = 49,
      CitrixNetworkPhysicalInterface = 52,
      CitrixNetworkVirtualInterface = 53,
      CitrixPhysicalInterface = 54,
      CitrixVirtualInterface = 60,
      HyperVGuest = 62,
      IntuneDevice = 64,
      VmwareGuest = 67,
      VmwareVCenter = 71,
      VmwareDataCenter = 72,
      VmwareDatastoreCluster = 73,
      /// <summary>
      /// Sqlserver = 171 matches SqlserverFieldNumber. No field in this message uses a number
      /// between 73 and 171, so the enum skips straight from VmwareDatastoreCluster to here.
      /// </summary>
      Sqlserver = 171,
      AssetRelation = 187,
      AssetRelationType = 188,
      AssetUserRelation = 190,
      AwsAmi = 191,
      AwsHost = 192,
      AwsSecurityGroup = 193,
      AwsSecurityGroupPermissionIpRange = 195,
      AzureDisk = 196,
      AzureNetwork = 198,
      AzureSubnetIpConfiguration = 200,
      AzureNetworkInterface = 201,
      AzureIpConfiguration = 202,
      IntuneContainer = 206,
      IpLocation = 207,
      /// <summary>
      /// DalteLorAssetState = 208 matches DalteLorAssetStateFieldNumber. The constant and the case
      /// carry the same name and number, like every other pair in this enum.
      /// </summary>
      DalteLorAssetState = 208,
      SnmpAssetMac = 210,
      State = 211,
      VmwareDatastore = 212,
      VmwareDatastoreClusterConfiguration = 213,
      VmwareDatastoreClusterOverride = 214,
      VmwareDisk = 215,
      VmwareEsxiCluster = 216,
      VmwareNetwork = 217,
      VmwareProductInfo = 219,
      /// <summary>
      /// Field = 220 and the next case is 222. Number 221 belongs to headers, a plain field outside
      /// the oneof. It therefore has no case here, even though it falls inside the oneof's numeric
      /// range.
      /// </summary>
      Field = 220,
      O365ActiveSyncDevice = 222,
      O365AssignedLicense = 223,
      O365AssignedPlan = 224,
      O365Contact = 225,
      O365Domain = 226,
      O365Group = 227,
      O365Groupmember = 228,
      O365License = 229,
      O365Mailbox = 230,
      O365Organization = 231,
      O365ServicePlan = 232,
      O365Sku = 233,
      O365User = 234,
      SqlServerCluster = 235,
      ExchangeActiveSyncDevice = 236,
      ExchangeGroup = 237,
      ExchangeGroupMember = 238,
      ExchangeLicense = 239,
      ExchangeMailbox = 240,
      ExchangeMailboxAddress = 241,
      ExchangeMailboxStatistics = 242,
      ExchangeServer = 243,
      ExchangeUser = 244,
      ExchangeUserLicense = 245,
      OidLookUp = 246,
      WindowsCluster = 248,
      SccmAsset = 249,
      SccmServer = 250,
      SccmSite = 251,
      /// <summary>
      /// OnpremUser = 252 is the highest field number in this message. A new member needs a case
      /// here, a field-number constant with the same number, a property, and a branch in the copy
      /// constructor. Without that branch, Clone() would produce a copy with no payload for that
      /// member.
      /// </summary>
      OnpremUser = 252,
    }
    /// <summary>
    /// Starts at None, so on a fresh instance the payload getters return null and no member counts
    /// as set.
    /// </summary>
    private EntityOneofCase entityCase_ = EntityOneofCase.None;

    /// <summary>
    /// Static access to the protobuf MessageParser&lt;EntityRequest&gt; for this type. Callers read
    /// a request from bytes or a stream through it, for example
    /// EntityRequest.Parser.ParseFrom(bytes), without needing an instance first.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<EntityRequest> Parser { get { return _parser; } }

    /// <summary>
    /// Static schema description of this message, used by the protobuf runtime for reflection, such
    /// as looking up a field by name or number.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Fetched by position from the shared reflection descriptor's list of message types. The
      // index must match this message's place in that list; otherwise reflection would describe a
      // different message.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[438]; }
    }

    /// <summary>
    /// Explicit IMessage member, so code that holds only the interface reaches the same descriptor
    /// as the static property.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Forwards to the static Descriptor rather than storing a second copy, so both routes always
      // agree.
      get { return Descriptor; }
    }

    /// <summary>
    /// Starts as the empty string, not null, and the setter rejects null. EntityName therefore
    /// never returns null, and an unset name reads the same as an empty one.
    /// </summary>
    private string entityName_ = "";

    /// <summary>
    /// Leaves each field at its default: an empty name, null headers, entityCase_ None and no
    /// unknown fields.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public EntityRequest() {
    }

    /// <summary>
    /// Copy constructor behind Clone(). It reads other's fields at once, so other must not be null.
    /// Plain fields are copied first, then the one active payload, then the unknown fields.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public EntityRequest(EntityRequest other) : this() {
      // .NET strings are immutable, so sharing the reference still gives the copy a value that
      // cannot change under it.
      entityName_ = other.entityName_;
      // Headers is a message object, so it is cloned rather than shared. Without Clone, editing
      // the copy's headers would also edit the source's. A null source stays null instead of
      // raising an error.
      headers_ = other.headers_ != null ? other.headers_.Clone() : null;
      // Only the active member is copied. When other.EntityCase is None, no branch matches, so the
      // copy keeps entity_ null and entityCase_ None.
      switch (other.EntityCase) {
        // Each branch assigns through the property, not through entity_, because the setter also
        // sets entityCase_. Writing entity_ alone would leave the case at None, and every getter
        // would still return null.
        case EntityOneofCase.AdMembership:
          AdMembership = other.AdMembership.Clone();
          break;
        // AdObject, like AdMembership, is marked obsolete, yet it is still copied here. A request
        // carrying an old payload therefore keeps it through Clone().
        case EntityOneofCase.AdObject:
          AdObject = other.AdObject.Clone();
          break;
        case EntityOneofCase.AdGroup:
          AdGroup = other.AdGroup.Clone();
          break;
        case EntityOneofCase.AdUser:
          AdUser = other.AdUser.Clone();
          break;
        case EntityOneofCase.AirWatchOrganizationGroup:
          AirWatchOrganizationGroup = other.AirWatchOrganizationGroup.Clone();
          break;
        case EntityOneofCase.AirWatchUser:
          AirWatchUser = other.AirWatchUser.Clone();
          break;
        case EntityOneofCase.AntiVirusSoftware:
          AntiVirusSoftware = other.AntiVirusSoftware.Clone();
          break;
        // Worked case: if other holds an Asset, other.Asset returns it because the case matches.
        // Clone makes a new Asset, and the Asset setter stores it and sets entityCase_ to Asset.
        case EntityOneofCase.Asset:
          Asset = other.Asset.Clone();
          break;
        case EntityOneofCase.AirWatchDevice:
          AirWatchDevice = other.AirWatchDevice.Clone();
          break;
        case EntityOneofCase.AwsSubnet:
          AwsSubnet = other.AwsSubnet.Clone();
          break;
        case EntityOneofCase.AwsInstance:
          AwsInstance = other.AwsInstance.Clone();
          break;
        case EntityOneofCase.AzureResourceGroup:
          AzureResourceGroup = other.AzureResourceGroup.Clone();
          break;
        case EntityOneofCase.AzureVirtualMachine:
          AzureVirtualMachine = other.AzureVirtualMachine.Clone();
          break;
        // The Citrix members from here on are obsolete, but their branches stay in the switch.
        // Otherwise cloning a request that carries one of them would silently drop its payload.
        case EntityOneofCase.CitrixGuest:
          CitrixGuest = other.CitrixGuest.Clone();
          break;
        case EntityOneofCase.CitrixHost:
          CitrixHost = other.CitrixHost.Clone();
          break;
        case EntityOneofCase.CitrixPhysicalBlockDevice:
          CitrixPhysicalBlockDevice = other.CitrixPhysicalBlockDevice.Clone();
          break;
        case EntityOneofCase.CitrixVirtualDiskImage:
          CitrixVirtualDiskImage = other.CitrixVirtualDiskImage.Clone();
          break;
        case EntityOneofCase.CitrixPool:
          CitrixPool = other.CitrixPool.Clone();
          break;
        case EntityOneofCase.CitrixNetworkPhysicalInterface:
          CitrixNetworkPhysicalInterface = other.CitrixNetworkPhysicalInterface.Clone();
          break;
        case EntityOneofCase.CitrixNetworkVirtualInterface:
          CitrixNetworkVirtualInterface = other.CitrixNetworkVirtualInterface.Clone();
          break;
        case EntityOneofCase.CitrixPhysicalInterface:
          CitrixPhysicalInterface = other.CitrixPhysicalInterface.Clone();
          break;
        case EntityOneofCase.CitrixVirtualInterface:
          CitrixVirtualInterface = other.CitrixVirtualInterface.Clone();
          break;
        case EntityOneofCase.HyperVGuest:
          HyperVGuest = other.HyperVGuest.Clone();
          break;
        case EntityOneofCase.IntuneDevice:
          IntuneDevice = other.IntuneDevice.Clone();
          break;
        case EntityOneofCase.VmwareGuest:
          VmwareGuest = other.VmwareGuest.Clone();
          break;
        case EntityOneofCase.VmwareVCenter:
          VmwareVCenter = other.VmwareVCenter.Clone();
          break;
        case EntityOneofCase.VmwareDataCenter:
          VmwareDataCenter = other.VmwareDataCenter.Clone();
          break;
        case EntityOneofCase.VmwareDatastoreCluster:
          VmwareDatastoreCluster = other.VmwareDatastoreCluster.Clone();
          break;
        // Sqlserver copies the same way as the other branches. The case label and the property
        // name must name the same member, or the wrong getter would return null and Clone would be
        // called on null.
        case EntityOneofCase.Sqlserver:
          Sqlserver = other.Sqlserver.Clone();
          break;
        case EntityOneofCase.AssetRelation:
          AssetRelation = other.AssetRelation.Clone();
          break;
        case EntityOneofCase.AssetRelationType:
          AssetRelationType = other.AssetRelationType.Clone();
          break;
        case EntityOneofCase.AssetUserRelation:
          AssetUserRelation = other.AssetUserRelation.Clone();
          break;
        case EntityOneofCase.AwsAmi:
          AwsAmi = other.AwsAmi.Clone();
          break;
        case EntityOneofCase.AwsHost:
          AwsHost = other.AwsHost.Clone();
          break;
        case EntityOneofCase.AwsSecurityGroup:
          AwsSecurityGroup = other.AwsSecurityGroup.Clone();
          break;
        case EntityOneofCase.AwsSecurityGroupPermissionIpRange:
          AwsSecurityGroupPermissionIpRange = other.AwsSecurityGroupPermissionIpRange.Clone();
          break;
        case EntityOneofCase.AzureDisk:
          AzureDisk = other.AzureDisk.Clone();
          break;
        case EntityOneofCase.AzureNetwork:
          AzureNetwork = other.AzureNetwork.Clone();
          break;
        case EntityOneofCase.AzureSubnetIpConfiguration:
          AzureSubnetIpConfiguration = other.AzureSubnetIpConfiguration.Clone();
          break;
        case EntityOneofCase.AzureNetworkInterface:
          AzureNetworkInterface = other.AzureNetworkInterface.Clone();
          break;
        case EntityOneofCase.AzureIpConfiguration:
          AzureIpConfiguration = other.AzureIpConfiguration.Clone();
          break;
        case EntityOneofCase.IntuneContainer:
          IntuneContainer = other.IntuneContainer.Clone();
          break;
        case EntityOneofCase.IpLocation:
          IpLocation = other.IpLocation.Clone();
          break;
        case EntityOneofCase.DalteLorAssetState:
          DalteLorAssetState = other.DalteLorAssetState.Clone();
          break;
        case EntityOneofCase.SnmpAssetMac:
          SnmpAssetMac = other.SnmpAssetMac.Clone();
          break;
        // The State property here is this message's oneof member, read through other.State. Its
        // getter returns the stored object only while other's case is State, which this branch
        // guarantees.
        case EntityOneofCase.State:
          State = other.State.Clone();
          break;
        case EntityOneofCase.VmwareDatastore:
          VmwareDatastore = other.VmwareDatastore.Clone();
          break;
        case EntityOneofCase.VmwareDatastoreClusterConfiguration:
          VmwareDatastoreClusterConfiguration = other.VmwareDatastoreClusterConfiguration.Clone();
          break;
        case EntityOneofCase.VmwareDatastoreClusterOverride:
          VmwareDatastoreClusterOverride = other.VmwareDatastoreClusterOverride.Clone();
          break;
        case EntityOneofCase.VmwareDisk:
          VmwareDisk = other.VmwareDisk.Clone();
          break;
        case EntityOneofCase.VmwareEsxiCluster:
          VmwareEsxiCluster = other.VmwareEsxiCluster.Clone();
          break;
        case EntityOneofCase.VmwareNetwork:
          VmwareNetwork = other.VmwareNetwork.Clone();
          break;
        case EntityOneofCase.VmwareProductInfo:
          VmwareProductInfo = other.VmwareProductInfo.Clone();
          break;
        // Field is the member for number 220. Its property name matches the case name, so this
        // branch follows the same pattern as the others.
        case EntityOneofCase.Field:
          Field = other.Field.Clone();
          break;
        case EntityOneofCase.O365ActiveSyncDevice:
          O365ActiveSyncDevice = other.O365ActiveSyncDevice.Clone();
          break;
        case EntityOneofCase.O365AssignedLicense:
          O365AssignedLicense = other.O365AssignedLicense.Clone();
          break;
        case EntityOneofCase.O365AssignedPlan:
          O365AssignedPlan = other.O365AssignedPlan.Clone();
          break;
        case EntityOneofCase.O365Contact:
          O365Contact = other.O365Contact.Clone();
          break;
        case EntityOneofCase.O365Domain:
          O365Domain = other.O365Domain.Clone();
          break;
        case EntityOneofCase.O365Group:
          O365Group = other.O365Group.Clone();
          break;
        case EntityOneofCase.O365Groupmember:
          O365Groupmember = other.O365Groupmember.Clone();
          break;
        case EntityOneofCase.O365License:
          O365License = other.O365License.Clone();
          break;
        case EntityOneofCase.O365Mailbox:
          O365Mailbox = other.O365Mailbox.Clone();
          break;
        case EntityOneofCase.O365Organization:
          O365Organization = other.O365Organization.Clone();
          break;
        case EntityOneofCase.O365ServicePlan:
          O365ServicePlan = other.O365ServicePlan.Clone();
          break;
        case EntityOneofCase.O365Sku:
          O365Sku = other.O365Sku.Clone();
          break;
        case EntityOneofCase.O365User:
          O365User = other.O365User.Clone();
          break;
        case EntityOneofCase.SqlServerCluster:
          SqlServerCluster = other.SqlServerCluster.Clone();
          break;
        case EntityOneofCase.ExchangeActiveSyncDevice:
          ExchangeActiveSyncDevice = other.ExchangeActiveSyncDevice.Clone();
          break;
        case EntityOneofCase.ExchangeGroup:
          ExchangeGroup = other.ExchangeGroup.Clone();
          break;
        case EntityOneofCase.ExchangeGroupMember:
          ExchangeGroupMember = other.ExchangeGroupMember.Clone();
          break;
        case EntityOneofCase.ExchangeLicense:
          ExchangeLicense = other.ExchangeLicense.Clone();
          break;
        case EntityOneofCase.ExchangeMailbox:
          ExchangeMailbox = other.ExchangeMailbox.Clone();
          break;
        case EntityOneofCase.ExchangeMailboxAddress:
          ExchangeMailboxAddress = other.ExchangeMailboxAddress.Clone();
          break;
        case EntityOneofCase.ExchangeMailboxStatistics:
          ExchangeMailboxStatistics = other.ExchangeMailboxStatistics.Clone();
          break;
        case EntityOneofCase.ExchangeServer:
          ExchangeServer = other.ExchangeServer.Clone();
          break;
        case EntityOneofCase.ExchangeUser:
          ExchangeUser = other.ExchangeUser.Clone();
          break;
        case EntityOneofCase.ExchangeUserLicense:
          ExchangeUserLicense = other.ExchangeUserLicense.Clone();
          break;
        case EntityOneofCase.OidLookUp:
          OidLookUp = other.OidLookUp.Clone();
          break;
        case EntityOneofCase.WindowsCluster:
          WindowsCluster = other.WindowsCluster.Clone();
          break;
        case EntityOneofCase.SccmAsset:
          SccmAsset = other.SccmAsset.Clone();
          break;
        case EntityOneofCase.SccmServer:
          SccmServer = other.SccmServer.Clone();
          break;
        case EntityOneofCase.SccmSite:
          SccmSite = other.SccmSite.Clone();
          break;
        // Last branch of the switch. A case that is added to EntityOneofCase without a branch here
        // would fall through, and the copy would come out with no payload.
        case EntityOneofCase.OnpremUser:
          OnpremUser = other.OnpremUser.Clone();
          break;
      }

      // Unknown fields are cloned rather than shared, so adding to the copy's set leaves the
      // source's set as it was. This set is independent of the oneof, so its place after the
      // switch does not change the result.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Returns a new, separate instance through the copy constructor. For example, calling
    /// r.Clone() and then setting AdUser = null on the clone clears the payload on the clone only;
    /// r keeps its AdUser.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public EntityRequest Clone() {
      return new EntityRequest(this);
    }

    /// <summary>
    /// Value of field 1, entity_name. It is a plain field outside the oneof, so changing the
    /// payload never touches it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string EntityName {
      get { return entityName_; }
      set {
        // ProtoPreconditions.CheckNotNull throws ArgumentNullException when the value is null. To
        // clear the name, callers must assign the empty string.
        entityName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Member of the entity oneof marked with ObsoleteAttribute, so callers get an obsolete
    /// warning. Reading and writing it still work exactly as for the unmarked members.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.ObsoleteAttribute]
    public global::Ralvorix.Asset.GRPC.AdMembership AdMembership {
      // Returns null unless AdMembership is the active case, so reading it never throws when
      // another member holds entity_. The cast holds because the setter stores an AdMembership
      // whenever it sets this case.
      get { return entityCase_ == EntityOneofCase.AdMembership ? (global::Ralvorix.Asset.GRPC.AdMembership) entity_ : null; }
      set {
        // Storing into the shared slot drops whatever member was there before. For example,
        // setting AdMembership while AdGroup is set makes AdGroup return null afterwards.
        entity_ = value;
        // A null value clears the whole oneof, not just this member. For example, with AdUser set,
        // assigning AdMembership = null stores null and sets the case to None, so AdUser then
        // returns null too.
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AdMembership;
      }
    }

    /// <summary>
    /// Obsolete as well. It follows the same rules as AdMembership, with case AdObject, whose value
    /// is 3.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.ObsoleteAttribute]
    public global::Ralvorix.Asset.GRPC.AdObject AdObject {
      // The cast to AdObject is reached only while entityCase_ is AdObject. For any other case,
      // including None, the getter returns null.
      get { return entityCase_ == EntityOneofCase.AdObject ? (global::Ralvorix.Asset.GRPC.AdObject) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AdObject;
      }
    }

    /// <summary>
    /// First unmarked member. It shares entity_ with the rest, so setting it replaces an
    /// AdMembership, AdObject or any other payload.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.AdGroup AdGroup {
      get { return entityCase_ == EntityOneofCase.AdGroup ? (global::Ralvorix.Asset.GRPC.AdGroup) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AdGroup;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.AdUser AdUser {
      // Worked case: after AdGroup = g, entityCase_ is AdGroup. This getter then returns null
      // while AdGroup returns g.
      get { return entityCase_ == EntityOneofCase.AdUser ? (global::Ralvorix.Asset.GRPC.AdUser) entity_ : null; }
      set {
        entity_ = value;
        // Setting a non-null AdUser moves the case to AdUser (6). A later read of AdGroup then
        // returns null even though nothing cleared it directly.
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AdUser;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.AirWatchOrganizationGroup AirWatchOrganizationGroup {
      // Same check-then-cast pattern. With case AirWatchOrganizationGroup (7), this returns the
      // stored object; with any other case, it returns null.
      get { return entityCase_ == EntityOneofCase.AirWatchOrganizationGroup ? (global::Ralvorix.Asset.GRPC.AirWatchOrganizationGroup) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AirWatchOrganizationGroup;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.AirWatchUser AirWatchUser {
      // Returns null unless the case is AirWatchUser (8).
      get { return entityCase_ == EntityOneofCase.AirWatchUser ? (global::Ralvorix.Asset.GRPC.AirWatchUser) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AirWatchUser;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.AntiVirusSoftware AntiVirusSoftware {
      // Returns the stored AntiVirusSoftware only while the case is AntiVirusSoftware (9).
      get { return entityCase_ == EntityOneofCase.AntiVirusSoftware ? (global::Ralvorix.Asset.GRPC.AntiVirusSoftware) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AntiVirusSoftware;
      }
    }

    /// <summary>
    /// The fully qualified type name is needed because, inside this class, the bare name Asset
    /// would bind to this property rather than to the message type.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.Asset Asset {
      get { return entityCase_ == EntityOneofCase.Asset ? (global::Ralvorix.Asset.GRPC.Asset) entity_ : null; }
      set {
        entity_ = value;
        // Assigning null here clears the oneof just as the other setters do, leaving entityCase_
        // at None.
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.Asset;
      }
    }

    /// <summary>
    /// Obsolete member. Its setter still replaces any current payload, so writing it can discard a
    /// non-obsolete member that was set before.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.ObsoleteAttribute]
    public global::Ralvorix.Asset.GRPC.AirWatchDevice AirWatchDevice {
      get { return entityCase_ == EntityOneofCase.AirWatchDevice ? (global::Ralvorix.Asset.GRPC.AirWatchDevice) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AirWatchDevice;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.AwsSubnet AwsSubnet {
      // Returns null unless the case is AwsSubnet (14).
      get { return entityCase_ == EntityOneofCase.AwsSubnet ? (global::Ralvorix.Asset.GRPC.AwsSubnet) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AwsSubnet;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.AwsInstance AwsInstance {
      get { return entityCase_ == EntityOneofCase.AwsInstance ? (global::Ralvorix.Asset.GRPC.AwsInstance) entity_ : null; }
      // Setting AwsInstance stores it in entity_ and moves the case to AwsInstance (16). Whatever
      // payload was there before is discarded.
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AwsInstance;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.AzureResourceGroup AzureResourceGroup {
      // Returns null unless the case is AzureResourceGroup (24).
      get { return entityCase_ == EntityOneofCase.AzureResourceGroup ? (global::Ralvorix.Asset.GRPC.AzureResourceGroup) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AzureResourceGroup;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.AzureVirtualMachine AzureVirtualMachine {
      get { return entityCase_ == EntityOneofCase.AzureVirtualMachine ? (global::Ralvorix.Asset.GRPC.AzureVirtualMachine) entity_ : null; }
      // Setting AzureVirtualMachine moves the case to AzureVirtualMachine (27). Setting null
      // resets it to None.
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AzureVirtualMachine;
      }
    }

    /// <summary>
    /// First of the obsolete Citrix members. Its getter and setter still follow the shared-slot
    /// rules, so it can replace and be replaced by any other member.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.ObsoleteAttribute]
    public global::Ralvorix.Asset.GRPC.CitrixGuest CitrixGuest {
      get { return entityCase_ == EntityOneofCase.CitrixGuest ? (global::Ralvorix.Asset.GRPC.CitrixGuest) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.CitrixGuest;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.ObsoleteAttribute]
    public global::Ralvorix.Asset.GRPC.CitrixHost CitrixHost {
      // Returns null unless the case is CitrixHost (39).
      get { return entityCase_ == EntityOneofCase.CitrixHost ? (global::Ralvorix.Asset.GRPC.CitrixHost) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.CitrixHost;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.ObsoleteAttribute]
    public global::Ralvorix.Asset.GRPC.CitrixPhysicalBlockDevice CitrixPhysicalBlockDevice {
      // Returns null unless the case is CitrixPhysicalBlockDevice (47).
      get { return entityCase_ == EntityOneofCase.CitrixPhysicalBlockDevice ? (global::Ralvorix.Asset.GRPC.CitrixPhysicalBlockDevice) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.CitrixPhysicalBlockDevice;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.ObsoleteAttribute]
    public global::Ralvorix.Asset.GRPC.CitrixVirtualDiskImage CitrixVirtualDiskImage {
      // Returns null unless the case is CitrixVirtualDiskImage (48).
      get { return entityCase_ == EntityOneofCase.CitrixVirtualDiskImage ? (global::Ralvorix.Asset.GRPC.CitrixVirtualDiskImage) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.CitrixVirtualDiskImage;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.ObsoleteAttribute]
    public global::Ralvorix.Asset.GRPC.CitrixPool CitrixPool {
      // Returns null unless the case is CitrixPool (49).
      get { return entityCase_ == EntityOneofCase.CitrixPool ? (global::Ralvorix.Asset.GRPC.CitrixPool) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.CitrixPool;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.ObsoleteAttribute]
    public global::Ralvorix.Asset.GRPC.CitrixNetworkPhysicalInterface CitrixNetworkPhysicalInterface {
      // Returns null unless the case is CitrixNetworkPhysicalInterface (52).
      get { return entityCase_ == EntityOneofCase.CitrixNetworkPhysicalInterface ? (global::Ralvorix.Asset.GRPC.CitrixNetworkPhysicalInterface) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.CitrixNetworkPhysicalInterface;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.ObsoleteAttribute]
    public global::Ralvorix.Asset.GRPC.CitrixNetworkVirtualInterface CitrixNetworkVirtualInterface {
      // Returns null unless the case is CitrixNetworkVirtualInterface (53).
      get { return entityCase_ == EntityOneofCase.CitrixNetworkVirtualInterface ? (global::Ralvorix.Asset.GRPC.CitrixNetworkVirtualInterface) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.CitrixNetworkVirtualInterface;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.ObsoleteAttribute]
    public global::Ralvorix.Asset.GRPC.CitrixPhysicalInterface CitrixPhysicalInterface {
      // Returns null unless the case is CitrixPhysicalInterface (54).
      get { return entityCase_ == EntityOneofCase.CitrixPhysicalInterface ? (global::Ralvorix.Asset.GRPC.CitrixPhysicalInterface) entity_ : null; }
      set {
        entity_ = value;
        // Setting a non-null value moves the case to CitrixPhysicalInterface. For example, a
        // request that held a CitrixPool then reports CitrixPool as null.
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.CitrixPhysicalInterface;
      }
    }
  }

}
#endregion Designer generated code
