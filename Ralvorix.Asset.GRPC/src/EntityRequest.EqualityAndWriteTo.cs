/*
 * Gives EntityRequest typed accessors for several members of its entity oneof and for Headers,
 * plus equality, hashing, diagnostic text and the serialization entry point. The oneof lives in
 * two shared fields: entity_ holds the payload as an object and entityCase_ names which member it
 * is, so each getter checks entityCase_ before casting and each setter writes both fields
 * together. Equals and GetHashCode cover the same members, EntityName, Headers, the active case
 * and unknown fields, so messages that compare equal also hash alike. WriteTo passes the message
 * to the output stream's raw write path, which uses the IBufferMessage interface the class
 * declares.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC
{
#region Messages
public sealed partial class EntityRequest : pb::IMessage<EntityRequest>
    , pb::IBufferMessage
{
    #region Properties

    /// <summary>
    /// Oneof accessor for ExchangeUser; it shares entity_ and entityCase_ with every other oneof
    /// property, so setting it drops whatever member was held before.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ExchangeUser ExchangeUser
    {
        // Returns null whenever another case, or none, is active, so callers cannot tell "not this
        // member" from "no member" without reading EntityCase; the cast only runs when the case
        // matches, so it cannot hit a payload of another type.
        get { return entityCase_ == EntityOneofCase.ExchangeUser ? (ExchangeUser) entity_ : null; }
        set
        {
            // The payload is stored before the case is updated; both writes finish before the
            // setter returns, so getters always see a matching pair.
            entity_ = value;
            // Assigning null clears the whole oneof to None even when a different member was
            // active. For example, with OidLookUp set, ExchangeUser = null leaves OidLookUp
            // returning null as well.
            entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.ExchangeUser;
        }
    }

    /// <summary>
    /// Same single-slot pattern as ExchangeUser: a non-null value makes ExchangeUserLicense the
    /// active case and replaces any earlier member.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ExchangeUserLicense ExchangeUserLicense
    {
        get { return entityCase_ == EntityOneofCase.ExchangeUserLicense ? (ExchangeUserLicense) entity_ : null; }
        set
        {
            entity_ = value;
            entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.ExchangeUserLicense;
        }
    }

    /// <summary>
    /// Follows the shared oneof pattern; reading OidLookUp after another member was assigned yields
    /// null rather than throwing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public OidLookUp OidLookUp
    {
        get { return entityCase_ == EntityOneofCase.OidLookUp ? (OidLookUp) entity_ : null; }
        set
        {
            entity_ = value;
            entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.OidLookUp;
        }
    }

    /// <summary>
    /// Follows the shared oneof pattern for WindowsCluster, storing into entity_ and recording the
    /// case in entityCase_.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public WindowsCluster WindowsCluster
    {
        get { return entityCase_ == EntityOneofCase.WindowsCluster ? (WindowsCluster) entity_ : null; }
        set
        {
            entity_ = value;
            entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.WindowsCluster;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.ObsoleteAttribute]
    public SccmAsset SccmAsset
    {
        get { return entityCase_ == EntityOneofCase.SccmAsset ? (SccmAsset) entity_ : null; }
        set
        {
            entity_ = value;
            entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.SccmAsset;
        }
    }

    /// <summary>
    /// Obsolete oneof member handled exactly like the others; setting it still switches the active
    /// case to SccmServer.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.ObsoleteAttribute]
    public SccmServer SccmServer
    {
        get { return entityCase_ == EntityOneofCase.SccmServer ? (SccmServer) entity_ : null; }
        set
        {
            entity_ = value;
            entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.SccmServer;
        }
    }

    /// <summary>
    /// Obsolete oneof member; a null assignment resets the oneof to None like every other setter
    /// here.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.ObsoleteAttribute]
    public SccmSite SccmSite
    {
        get { return entityCase_ == EntityOneofCase.SccmSite ? (SccmSite) entity_ : null; }
        set
        {
            entity_ = value;
            entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.SccmSite;
        }
    }

    /// <summary>
    /// Oneof accessor for OnpremUser, the last member covered by Equals and GetHashCode.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public OnpremUser OnpremUser
    {
        get { return entityCase_ == EntityOneofCase.OnpremUser ? (OnpremUser) entity_ : null; }
        set
        {
            entity_ = value;
            entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.OnpremUser;
        }
    }

    /// <summary>
    /// Headers sits outside the oneof, in its own field headers_, so it can be set together with
    /// any entity member.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.Headers Headers
    {
        get { return headers_; }
        set
        {
            // Stored as given with no null check; GetHashCode guards headers_ for null, and Equals
            // compares it with object.Equals, which accepts null on either side.
            headers_ = value;
        }
    }

    /// <summary>Gets which field of the oneof "entity" is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public EntityOneofCase EntityCase
    {
        // Read-only here; only the oneof setters and ClearEntity change entityCase_, so it stays
        // in step with entity_.
        get { return entityCase_; }
    }
    #endregion

    #region Methods
    /// <summary>Clears the value of the oneof if it's currently set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearEntity()
    {
        // Both fields are reset; the getters test entityCase_ alone, so clearing the case is what
        // makes every oneof property return null afterwards.
        entityCase_ = EntityOneofCase.None;
        entity_ = null;
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other)
    {
        // The as cast turns a null or non-EntityRequest argument into null, which the typed
        // overload then rejects.
        return Equals(other as EntityRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(EntityRequest other)
    {
        // A null argument is never equal, which also covers the failed cast from the object
        // overload.
        if (ReferenceEquals(other, null))
        {
            return false;
        }
        // Same instance short-circuits to true without walking the member list.
        if (ReferenceEquals(other, this))
        {
            return true;
        }
        // EntityName is compared with string !=, so two empty names are equal; GetHashCode skips
        // an empty name, which keeps the two methods consistent.
        if (EntityName != other.EntityName) return false;
        // Each oneof getter yields null unless its case is active, so object.Equals sees null on
        // both sides for inactive members and only the active one is compared by value. When the
        // two messages hold different members, the getter for this message's member returns a
        // value on one side and null on the other, and the check fails.
        if (!object.Equals(AdMembership, other.AdMembership)) return false;
        if (!object.Equals(AdObject, other.AdObject)) return false;
        if (!object.Equals(AdGroup, other.AdGroup)) return false;
        if (!object.Equals(AdUser, other.AdUser)) return false;
        if (!object.Equals(AirWatchOrganizationGroup, other.AirWatchOrganizationGroup)) return false;
        if (!object.Equals(AirWatchUser, other.AirWatchUser)) return false;
        if (!object.Equals(AntiVirusSoftware, other.AntiVirusSoftware)) return false;
        if (!object.Equals(Asset, other.Asset)) return false;
        if (!object.Equals(AirWatchDevice, other.AirWatchDevice)) return false;
        if (!object.Equals(AwsSubnet, other.AwsSubnet)) return false;
        if (!object.Equals(AwsInstance, other.AwsInstance)) return false;
        if (!object.Equals(AzureResourceGroup, other.AzureResourceGroup)) return false;
        if (!object.Equals(AzureVirtualMachine, other.AzureVirtualMachine)) return false;
        if (!object.Equals(CitrixGuest, other.CitrixGuest)) return false;
        if (!object.Equals(CitrixHost, other.CitrixHost)) return false;
        if (!object.Equals(CitrixPhysicalBlockDevice, other.CitrixPhysicalBlockDevice)) return false;
        if (!object.Equals(CitrixVirtualDiskImage, other.CitrixVirtualDiskImage)) return false;
        if (!object.Equals(CitrixPool, other.CitrixPool)) return false;
        if (!object.Equals(CitrixNetworkPhysicalInterface, other.CitrixNetworkPhysicalInterface)) return false;
        if (!object.Equals(CitrixNetworkVirtualInterface, other.CitrixNetworkVirtualInterface)) return false;
        if (!object.Equals(CitrixPhysicalInterface, other.CitrixPhysicalInterface)) return false;
        if (!object.Equals(CitrixVirtualInterface, other.CitrixVirtualInterface)) return false;
        if (!object.Equals(HyperVGuest, other.HyperVGuest)) return false;
        if (!object.Equals(IntuneDevice, other.IntuneDevice)) return false;
        if (!object.Equals(VmwareGuest, other.VmwareGuest)) return false;
        if (!object.Equals(VmwareVCenter, other.VmwareVCenter)) return false;
        if (!object.Equals(VmwareDataCenter, other.VmwareDataCenter)) return false;
        if (!object.Equals(VmwareDatastoreCluster, other.VmwareDatastoreCluster)) return false;
        if (!object.Equals(Sqlserver, other.Sqlserver)) return false;
        if (!object.Equals(AssetRelation, other.AssetRelation)) return false;
        if (!object.Equals(AssetRelationType, other.AssetRelationType)) return false;
        if (!object.Equals(AssetUserRelation, other.AssetUserRelation)) return false;
        if (!object.Equals(AwsAmi, other.AwsAmi)) return false;
        if (!object.Equals(AwsHost, other.AwsHost)) return false;
        if (!object.Equals(AwsSecurityGroup, other.AwsSecurityGroup)) return false;
        if (!object.Equals(AwsSecurityGroupPermissionIpRange, other.AwsSecurityGroupPermissionIpRange)) return false;
        if (!object.Equals(AzureDisk, other.AzureDisk)) return false;
        if (!object.Equals(AzureNetwork, other.AzureNetwork)) return false;
        if (!object.Equals(AzureSubnetIpConfiguration, other.AzureSubnetIpConfiguration)) return false;
        if (!object.Equals(AzureNetworkInterface, other.AzureNetworkInterface)) return false;
        if (!object.Equals(AzureIpConfiguration, other.AzureIpConfiguration)) return false;
        if (!object.Equals(IntuneContainer, other.IntuneContainer)) return false;
        if (!object.Equals(IpLocation, other.IpLocation)) return false;
        if (!object.Equals(DalteLorAssetState, other.DalteLorAssetState)) return false;
        if (!object.Equals(SnmpAssetMac, other.SnmpAssetMac)) return false;
        if (!object.Equals(State, other.State)) return false;
        if (!object.Equals(VmwareDatastore, other.VmwareDatastore)) return false;
        if (!object.Equals(VmwareDatastoreClusterConfiguration, other.VmwareDatastoreClusterConfiguration)) return false;
        if (!object.Equals(VmwareDatastoreClusterOverride, other.VmwareDatastoreClusterOverride)) return false;
        if (!object.Equals(VmwareDisk, other.VmwareDisk)) return false;
        if (!object.Equals(VmwareEsxiCluster, other.VmwareEsxiCluster)) return false;
        if (!object.Equals(VmwareNetwork, other.VmwareNetwork)) return false;
        if (!object.Equals(VmwareProductInfo, other.VmwareProductInfo)) return false;
        if (!object.Equals(Field, other.Field)) return false;
        if (!object.Equals(O365ActiveSyncDevice, other.O365ActiveSyncDevice)) return false;
        if (!object.Equals(O365AssignedLicense, other.O365AssignedLicense)) return false;
        if (!object.Equals(O365AssignedPlan, other.O365AssignedPlan)) return false;
        if (!object.Equals(O365Contact, other.O365Contact)) return false;
        if (!object.Equals(O365Domain, other.O365Domain)) return false;
        if (!object.Equals(O365Group, other.O365Group)) return false;
        if (!object.Equals(O365Groupmember, other.O365Groupmember)) return false;
        if (!object.Equals(O365License, other.O365License)) return false;
        if (!object.Equals(O365Mailbox, other.O365Mailbox)) return false;
        if (!object.Equals(O365Organization, other.O365Organization)) return false;
        if (!object.Equals(O365ServicePlan, other.O365ServicePlan)) return false;
        if (!object.Equals(O365Sku, other.O365Sku)) return false;
        if (!object.Equals(O365User, other.O365User)) return false;
        if (!object.Equals(SqlServerCluster, other.SqlServerCluster)) return false;
        if (!object.Equals(ExchangeActiveSyncDevice, other.ExchangeActiveSyncDevice)) return false;
        if (!object.Equals(ExchangeGroup, other.ExchangeGroup)) return false;
        if (!object.Equals(ExchangeGroupMember, other.ExchangeGroupMember)) return false;
        if (!object.Equals(ExchangeLicense, other.ExchangeLicense)) return false;
        if (!object.Equals(ExchangeMailbox, other.ExchangeMailbox)) return false;
        if (!object.Equals(ExchangeMailboxAddress, other.ExchangeMailboxAddress)) return false;
        if (!object.Equals(ExchangeMailboxStatistics, other.ExchangeMailboxStatistics)) return false;
        if (!object.Equals(ExchangeServer, other.ExchangeServer)) return false;
        // object.Equals calls the payload's own Equals only when both sides are non-null, so a
        // null payload never causes an exception here.
        if (!object.Equals(ExchangeUser, other.ExchangeUser)) return false;
        if (!object.Equals(ExchangeUserLicense, other.ExchangeUserLicense)) return false;
        if (!object.Equals(OidLookUp, other.OidLookUp)) return false;
        if (!object.Equals(WindowsCluster, other.WindowsCluster)) return false;
        if (!object.Equals(SccmAsset, other.SccmAsset)) return false;
        if (!object.Equals(SccmServer, other.SccmServer)) return false;
        if (!object.Equals(SccmSite, other.SccmSite)) return false;
        if (!object.Equals(OnpremUser, other.OnpremUser)) return false;
        // Headers is compared whichever oneof member is active, so two requests with equal
        // entities but different headers are unequal.
        if (!object.Equals(Headers, other.Headers)) return false;
        // After all members match, the active case itself must also agree before unknown fields
        // are checked.
        if (EntityCase != other.EntityCase) return false;
        // This two-argument Equals is the static object.Equals, so two null unknown-field sets
        // count as equal and a null set never equals a non-null one.
        return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode()
    {
        // Starts from 1 and folds every part in with XOR, so the order in which parts are added
        // does not affect the result.
        int hash = 1;
        // Mirrors the EntityName check in Equals: an empty name adds nothing, so all requests with
        // empty names share this part of the hash.
        if (EntityName.Length != 0) hash ^= EntityName.GetHashCode();
        // Each oneof line checks entityCase_ directly, so at most one payload hash is mixed in and
        // the getter below it never returns null at that point.
        if (entityCase_ == EntityOneofCase.AdMembership) hash ^= AdMembership.GetHashCode();
        if (entityCase_ == EntityOneofCase.AdObject) hash ^= AdObject.GetHashCode();
        if (entityCase_ == EntityOneofCase.AdGroup) hash ^= AdGroup.GetHashCode();
        if (entityCase_ == EntityOneofCase.AdUser) hash ^= AdUser.GetHashCode();
        if (entityCase_ == EntityOneofCase.AirWatchOrganizationGroup) hash ^= AirWatchOrganizationGroup.GetHashCode();
        if (entityCase_ == EntityOneofCase.AirWatchUser) hash ^= AirWatchUser.GetHashCode();
        if (entityCase_ == EntityOneofCase.AntiVirusSoftware) hash ^= AntiVirusSoftware.GetHashCode();
        if (entityCase_ == EntityOneofCase.Asset) hash ^= Asset.GetHashCode();
        if (entityCase_ == EntityOneofCase.AirWatchDevice) hash ^= AirWatchDevice.GetHashCode();
        if (entityCase_ == EntityOneofCase.AwsSubnet) hash ^= AwsSubnet.GetHashCode();
        if (entityCase_ == EntityOneofCase.AwsInstance) hash ^= AwsInstance.GetHashCode();
        if (entityCase_ == EntityOneofCase.AzureResourceGroup) hash ^= AzureResourceGroup.GetHashCode();
        if (entityCase_ == EntityOneofCase.AzureVirtualMachine) hash ^= AzureVirtualMachine.GetHashCode();
        if (entityCase_ == EntityOneofCase.CitrixGuest) hash ^= CitrixGuest.GetHashCode();
        if (entityCase_ == EntityOneofCase.CitrixHost) hash ^= CitrixHost.GetHashCode();
        if (entityCase_ == EntityOneofCase.CitrixPhysicalBlockDevice) hash ^= CitrixPhysicalBlockDevice.GetHashCode();
        if (entityCase_ == EntityOneofCase.CitrixVirtualDiskImage) hash ^= CitrixVirtualDiskImage.GetHashCode();
        if (entityCase_ == EntityOneofCase.CitrixPool) hash ^= CitrixPool.GetHashCode();
        if (entityCase_ == EntityOneofCase.CitrixNetworkPhysicalInterface) hash ^= CitrixNetworkPhysicalInterface.GetHashCode();
        if (entityCase_ == EntityOneofCase.CitrixNetworkVirtualInterface) hash ^= CitrixNetworkVirtualInterface.GetHashCode();
        if (entityCase_ == EntityOneofCase.CitrixPhysicalInterface) hash ^= CitrixPhysicalInterface.GetHashCode();
        if (entityCase_ == EntityOneofCase.CitrixVirtualInterface) hash ^= CitrixVirtualInterface.GetHashCode();
        if (entityCase_ == EntityOneofCase.HyperVGuest) hash ^= HyperVGuest.GetHashCode();
        if (entityCase_ == EntityOneofCase.IntuneDevice) hash ^= IntuneDevice.GetHashCode();
        if (entityCase_ == EntityOneofCase.VmwareGuest) hash ^= VmwareGuest.GetHashCode();
        if (entityCase_ == EntityOneofCase.VmwareVCenter) hash ^= VmwareVCenter.GetHashCode();
        if (entityCase_ == EntityOneofCase.VmwareDataCenter) hash ^= VmwareDataCenter.GetHashCode();
        if (entityCase_ == EntityOneofCase.VmwareDatastoreCluster) hash ^= VmwareDatastoreCluster.GetHashCode();
        if (entityCase_ == EntityOneofCase.Sqlserver) hash ^= Sqlserver.GetHashCode();
        if (entityCase_ == EntityOneofCase.AssetRelation) hash ^= AssetRelation.GetHashCode();
        if (entityCase_ == EntityOneofCase.AssetRelationType) hash ^= AssetRelationType.GetHashCode();
        if (entityCase_ == EntityOneofCase.AssetUserRelation) hash ^= AssetUserRelation.GetHashCode();
        if (entityCase_ == EntityOneofCase.AwsAmi) hash ^= AwsAmi.GetHashCode();
        if (entityCase_ == EntityOneofCase.AwsHost) hash ^= AwsHost.GetHashCode();
        if (entityCase_ == EntityOneofCase.AwsSecurityGroup) hash ^= AwsSecurityGroup.GetHashCode();
        if (entityCase_ == EntityOneofCase.AwsSecurityGroupPermissionIpRange) hash ^= AwsSecurityGroupPermissionIpRange.GetHashCode();
        if (entityCase_ == EntityOneofCase.AzureDisk) hash ^= AzureDisk.GetHashCode();
        if (entityCase_ == EntityOneofCase.AzureNetwork) hash ^= AzureNetwork.GetHashCode();
        if (entityCase_ == EntityOneofCase.AzureSubnetIpConfiguration) hash ^= AzureSubnetIpConfiguration.GetHashCode();
        if (entityCase_ == EntityOneofCase.AzureNetworkInterface) hash ^= AzureNetworkInterface.GetHashCode();
        if (entityCase_ == EntityOneofCase.AzureIpConfiguration) hash ^= AzureIpConfiguration.GetHashCode();
        if (entityCase_ == EntityOneofCase.IntuneContainer) hash ^= IntuneContainer.GetHashCode();
        if (entityCase_ == EntityOneofCase.IpLocation) hash ^= IpLocation.GetHashCode();
        if (entityCase_ == EntityOneofCase.DalteLorAssetState) hash ^= DalteLorAssetState.GetHashCode();
        if (entityCase_ == EntityOneofCase.SnmpAssetMac) hash ^= SnmpAssetMac.GetHashCode();
        if (entityCase_ == EntityOneofCase.State) hash ^= State.GetHashCode();
        if (entityCase_ == EntityOneofCase.VmwareDatastore) hash ^= VmwareDatastore.GetHashCode();
        if (entityCase_ == EntityOneofCase.VmwareDatastoreClusterConfiguration) hash ^= VmwareDatastoreClusterConfiguration.GetHashCode();
        if (entityCase_ == EntityOneofCase.VmwareDatastoreClusterOverride) hash ^= VmwareDatastoreClusterOverride.GetHashCode();
        if (entityCase_ == EntityOneofCase.VmwareDisk) hash ^= VmwareDisk.GetHashCode();
        if (entityCase_ == EntityOneofCase.VmwareEsxiCluster) hash ^= VmwareEsxiCluster.GetHashCode();
        if (entityCase_ == EntityOneofCase.VmwareNetwork) hash ^= VmwareNetwork.GetHashCode();
        if (entityCase_ == EntityOneofCase.VmwareProductInfo) hash ^= VmwareProductInfo.GetHashCode();
        if (entityCase_ == EntityOneofCase.Field) hash ^= Field.GetHashCode();
        if (entityCase_ == EntityOneofCase.O365ActiveSyncDevice) hash ^= O365ActiveSyncDevice.GetHashCode();
        if (entityCase_ == EntityOneofCase.O365AssignedLicense) hash ^= O365AssignedLicense.GetHashCode();
        if (entityCase_ == EntityOneofCase.O365AssignedPlan) hash ^= O365AssignedPlan.GetHashCode();
        if (entityCase_ == EntityOneofCase.O365Contact) hash ^= O365Contact.GetHashCode();
        if (entityCase_ == EntityOneofCase.O365Domain) hash ^= O365Domain.GetHashCode();
        if (entityCase_ == EntityOneofCase.O365Group) hash ^= O365Group.GetHashCode();
        if (entityCase_ == EntityOneofCase.O365Groupmember) hash ^= O365Groupmember.GetHashCode();
        if (entityCase_ == EntityOneofCase.O365License) hash ^= O365License.GetHashCode();
        if (entityCase_ == EntityOneofCase.O365Mailbox) hash ^= O365Mailbox.GetHashCode();
        if (entityCase_ == EntityOneofCase.O365Organization) hash ^= O365Organization.GetHashCode();
        if (entityCase_ == EntityOneofCase.O365ServicePlan) hash ^= O365ServicePlan.GetHashCode();
        if (entityCase_ == EntityOneofCase.O365Sku) hash ^= O365Sku.GetHashCode();
        if (entityCase_ == EntityOneofCase.O365User) hash ^= O365User.GetHashCode();
        if (entityCase_ == EntityOneofCase.SqlServerCluster) hash ^= SqlServerCluster.GetHashCode();
        if (entityCase_ == EntityOneofCase.ExchangeActiveSyncDevice) hash ^= ExchangeActiveSyncDevice.GetHashCode();
        if (entityCase_ == EntityOneofCase.ExchangeGroup) hash ^= ExchangeGroup.GetHashCode();
        if (entityCase_ == EntityOneofCase.ExchangeGroupMember) hash ^= ExchangeGroupMember.GetHashCode();
        if (entityCase_ == EntityOneofCase.ExchangeLicense) hash ^= ExchangeLicense.GetHashCode();
        if (entityCase_ == EntityOneofCase.ExchangeMailbox) hash ^= ExchangeMailbox.GetHashCode();
        if (entityCase_ == EntityOneofCase.ExchangeMailboxAddress) hash ^= ExchangeMailboxAddress.GetHashCode();
        if (entityCase_ == EntityOneofCase.ExchangeMailboxStatistics) hash ^= ExchangeMailboxStatistics.GetHashCode();
        if (entityCase_ == EntityOneofCase.ExchangeServer) hash ^= ExchangeServer.GetHashCode();
        // Because XOR cancels equal values, a payload hash that matches another part's hash
        // removes both; equal messages still hash alike, only spread suffers.
        if (entityCase_ == EntityOneofCase.ExchangeUser) hash ^= ExchangeUser.GetHashCode();
        if (entityCase_ == EntityOneofCase.ExchangeUserLicense) hash ^= ExchangeUserLicense.GetHashCode();
        if (entityCase_ == EntityOneofCase.OidLookUp) hash ^= OidLookUp.GetHashCode();
        if (entityCase_ == EntityOneofCase.WindowsCluster) hash ^= WindowsCluster.GetHashCode();
        if (entityCase_ == EntityOneofCase.SccmAsset) hash ^= SccmAsset.GetHashCode();
        if (entityCase_ == EntityOneofCase.SccmServer) hash ^= SccmServer.GetHashCode();
        if (entityCase_ == EntityOneofCase.SccmSite) hash ^= SccmSite.GetHashCode();
        if (entityCase_ == EntityOneofCase.OnpremUser) hash ^= OnpremUser.GetHashCode();
        // Guards on the field because Headers may be null, unlike the oneof payloads above.
        if (headers_ != null) hash ^= Headers.GetHashCode();
        // The case value is mixed in even when no payload is set, so the hash still reflects which
        // member is active. For example, with an empty name, no headers and no unknown fields, the
        // result is 1 XOR the int value of entityCase_.
        hash ^= (int) entityCase_;
        // Unknown fields appear only when parsing met fields this message does not declare; a null
        // set adds nothing, matching the static Equals above.
        if (_unknownFields != null)
        {
            hash ^= _unknownFields.GetHashCode();
        }
        // The hash folds in only the fields Equals compares, so equal requests always produce the
        // same value.
        return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString()
    {
        // Produces the JSON diagnostic text from Google.Protobuf for logs and debugging; it is not
        // meant to be parsed back.
        return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output)
    {
        // Writes this message's fields straight into the stream without a length prefix, through
        // the buffer-based write path that IBufferMessage provides; callers embedding it in
        // another message must add any framing themselves.
        output.WriteRawMessage(this);
    }
    #endregion
}

#endregion

}

#endregion Designer generated code
