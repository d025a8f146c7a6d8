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
    /// The factory hands the parser a new, empty message each time, so every parse starts from
    /// default values.
    /// </summary>
    private static readonly pb::MessageParser<EntityRequest> _parser = new pb::MessageParser<EntityRequest>(() => new EntityRequest());

    /// <summary>
    /// Each member's number is the protobuf field number of the matching oneof field, so it must
    /// stay equal to its tag on the wire. Renumbering one makes messages from other peers land in
    /// the wrong case. Gaps in the numbering are tags that this oneof does not use.
    /// </summary>
    public enum EntityOneofCase {
        /// <summary>
        /// Zero means no entity is set. A message in which none of the oneof fields appeared
        /// reports this case.
        /// </summary>
        None = 0,
        AdMembership = 2,
        AdObject = 3,
        AdGroup = 4,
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
        OnpremUser = 252,
    }
}
#endregion
}
#endregion Designer generated code
