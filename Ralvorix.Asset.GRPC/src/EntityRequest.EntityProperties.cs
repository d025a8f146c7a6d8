/*
 * Presents the single entity slot of EntityRequest as one typed property per entity kind. Each
 * property reads and writes the same two fields: entity_ holds the object and entityCase_ records
 * which kind it is. A getter returns entity_ cast to its own type only when entityCase_ names that
 * kind, and null otherwise. A setter overwrites entity_ and sets entityCase_ to its own kind, or
 * to None when given null. So at most one kind is held at a time, no call order is needed, and the
 * last assignment to any of these properties wins.
 */
using Google.Protobuf;
using System;
namespace Ralvorix.Asset.GRPC
{
    public sealed partial class EntityRequest : IMessage<EntityRequest>, IMessage, IEquatable<EntityRequest>, IDeepCloneable<EntityRequest>, IBufferMessage
    {
        /// <summary>
        /// Marked obsolete: reading and writing still behave exactly like the unmarked properties,
        /// but callers get an obsolete warning at build time. The debugger attribute lets a
        /// debugger step over these accessors when it is set to skip non-user code.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public CitrixVirtualInterface CitrixVirtualInterface
        {
            // The case is checked before the cast, so when another kind is held this returns null
            // instead of throwing an InvalidCastException. Example: after AwsHost is assigned,
            // entityCase_ is AwsHost, so this getter yields null.
            get { return entityCase_ == EntityOneofCase.CitrixVirtualInterface ? (CitrixVirtualInterface) entity_ : null; }
            // Assigning here replaces whatever entity_ held before, no matter which property
            // stored it. The old object is not touched by this setter; this request simply stops
            // referring to it.
            set
            {
                // entity_ is shared by every kind in this file, so the kind has to be tracked
                // separately in entityCase_. The two writes in each setter belong together;
                // changing one without the other would let a getter cast entity_ under the wrong
                // kind.
                entity_ = value;
                // Null maps to None rather than to this kind, so no case is ever left pointing at
                // a null object. Example: setting CitrixVirtualInterface to null while a
                // HyperVGuest is held clears the HyperVGuest too, because both share entity_.
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.CitrixVirtualInterface;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public HyperVGuest HyperVGuest
        {
            // Null comes back in two different situations: nothing is stored, or a different kind
            // is stored. Only entityCase_ tells these apart; the getter alone cannot.
            get { return entityCase_ == EntityOneofCase.HyperVGuest ? (HyperVGuest) entity_ : null; }
            set
            {
                entity_ = value;
                // Same pairing as the other setters: a non-null value selects HyperVGuest, while
                // null selects None whatever kind was held before.
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.HyperVGuest;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public IntuneDevice IntuneDevice
        {
            // Example trace: IntuneDevice is set to d, then VmwareGuest is set to g. entityCase_
            // is now VmwareGuest, so this getter returns null, VmwareGuest returns g, and d is no
            // longer held.
            get { return entityCase_ == EntityOneofCase.IntuneDevice ? (IntuneDevice) entity_ : null; }
            set
            {
                entity_ = value;
                // Assigning the same instance twice leaves the same state, because the second call
                // writes the same reference and the same case again.
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.IntuneDevice;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public VmwareGuest VmwareGuest
        {
            // The cast succeeds when entity_ and entityCase_ were written by the matching setter,
            // since each setter here pairs its case only with a value of its own declared type.
            get { return entityCase_ == EntityOneofCase.VmwareGuest ? (VmwareGuest) entity_ : null; }
            set
            {
                entity_ = value;
                // A non-null value always sets the case to VmwareGuest, even if the same object
                // was held under another kind a moment before.
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.VmwareGuest;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public VmwareVCenter VmwareVCenter
        {
            // Reading never changes state. A getter does not reset entityCase_, so asking for the
            // wrong kind leaves the held value in place for its own property.
            get { return entityCase_ == EntityOneofCase.VmwareVCenter ? (VmwareVCenter) entity_ : null; }
            set
            {
                entity_ = value;
                // Clearing through this property works even when VmwareVCenter is not the current
                // kind. The shared slot is emptied whichever kind it held.
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.VmwareVCenter;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public VmwareDataCenter VmwareDataCenter
        {
            // Like each getter here, this one is a plain field read and a comparison, so it is
            // cheap to call repeatedly.
            get { return entityCase_ == EntityOneofCase.VmwareDataCenter ? (VmwareDataCenter) entity_ : null; }
            set
            {
                entity_ = value;
                // After this line, VmwareDataCenter is the only property among these that returns
                // non-null, as long as value was non-null.
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.VmwareDataCenter;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public VmwareDatastoreCluster VmwareDatastoreCluster
        {
            // The comparison is against a single enum value, so two distinct kinds never share a
            // case even when their names overlap, as VmwareDatastore, VmwareDatastoreCluster and
            // the two cluster configuration kinds do.
            get { return entityCase_ == EntityOneofCase.VmwareDatastoreCluster ? (VmwareDatastoreCluster) entity_ : null; }
            set
            {
                entity_ = value;
                // Setting null here resets entityCase_ to None, so every getter in this file then
                // returns null until some setter receives a non-null value.
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.VmwareDatastoreCluster;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public Sqlserver Sqlserver
        {
            // Sqlserver and SqlServerCluster are separate cases. Storing one makes the other's
            // getter return null, even though their names are alike.
            get { return entityCase_ == EntityOneofCase.Sqlserver ? (Sqlserver) entity_ : null; }
            set
            {
                entity_ = value;
                // The case is chosen from value alone. The kind that was previously held plays no
                // part in what is written.
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.Sqlserver;
            }
        }

        /// <summary>
        /// No obsolete marker here, so this property and the others without one can be used with no
        /// build-time warning. The storage rules are the same as for the marked ones.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AssetRelation AssetRelation
        {
            get { return entityCase_ == EntityOneofCase.AssetRelation ? (AssetRelation) entity_ : null; }
            set
            {
                entity_ = value;
                // AssetRelation and AssetRelationType are distinct cases. Setting a relation
                // replaces a stored relation type, and the reverse also holds.
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AssetRelation;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AssetRelationType AssetRelationType
        {
            get { return entityCase_ == EntityOneofCase.AssetRelationType ? (AssetRelationType) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AssetRelationType;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AssetUserRelation AssetUserRelation
        {
            // Returns the stored AssetUserRelation only when it was the last non-null value
            // assigned through any of these properties.
            get { return entityCase_ == EntityOneofCase.AssetUserRelation ? (AssetUserRelation) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AssetUserRelation;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AwsAmi AwsAmi
        {
            // The AWS kinds each have their own case. An AwsAmi and an AwsHost cannot be held by
            // one request at the same time.
            get { return entityCase_ == EntityOneofCase.AwsAmi ? (AwsAmi) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AwsAmi;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AwsHost AwsHost
        {
            get { return entityCase_ == EntityOneofCase.AwsHost ? (AwsHost) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AwsHost;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AwsSecurityGroup AwsSecurityGroup
        {
            get { return entityCase_ == EntityOneofCase.AwsSecurityGroup ? (AwsSecurityGroup) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AwsSecurityGroup;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AwsSecurityGroupPermissionIpRange AwsSecurityGroupPermissionIpRange
        {
            // Returns null unless the last non-null assignment went through this property.
            // Example: setting AwsSecurityGroup afterwards makes this getter return null.
            get { return entityCase_ == EntityOneofCase.AwsSecurityGroupPermissionIpRange ? (AwsSecurityGroupPermissionIpRange) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AwsSecurityGroupPermissionIpRange;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AzureDisk AzureDisk
        {
            // Same rule as the other getters: the cast is only reached when entityCase_ equals
            // AzureDisk.
            get { return entityCase_ == EntityOneofCase.AzureDisk ? (AzureDisk) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AzureDisk;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AzureNetwork AzureNetwork
        {
            get { return entityCase_ == EntityOneofCase.AzureNetwork ? (AzureNetwork) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AzureNetwork;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AzureSubnetIpConfiguration AzureSubnetIpConfiguration
        {
            // AzureSubnetIpConfiguration and AzureIpConfiguration are separate kinds with separate
            // cases, so each getter recognises only values stored through its own setter.
            get { return entityCase_ == EntityOneofCase.AzureSubnetIpConfiguration ? (AzureSubnetIpConfiguration) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AzureSubnetIpConfiguration;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AzureNetworkInterface AzureNetworkInterface
        {
            get { return entityCase_ == EntityOneofCase.AzureNetworkInterface ? (AzureNetworkInterface) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AzureNetworkInterface;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AzureIpConfiguration AzureIpConfiguration
        {
            get { return entityCase_ == EntityOneofCase.AzureIpConfiguration ? (AzureIpConfiguration) entity_ : null; }
            set
            {
                entity_ = value;
                // A non-null value selects AzureIpConfiguration and drops whatever Azure or other
                // kind was held before.
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AzureIpConfiguration;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public IntuneContainer IntuneContainer
        {
            // Still readable despite the obsolete marker. It returns the stored IntuneContainer
            // only while entityCase_ is IntuneContainer.
            get { return entityCase_ == EntityOneofCase.IntuneContainer ? (IntuneContainer) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.IntuneContainer;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public IpLocation IpLocation
        {
            get { return entityCase_ == EntityOneofCase.IpLocation ? (IpLocation) entity_ : null; }
            set
            {
                entity_ = value;
                // Setting null through IpLocation leaves no kind selected, even if IpLocation was
                // never set before.
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.IpLocation;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public DalteLorAssetState DalteLorAssetState
        {
            // DalteLorAssetState is checked like every other kind: its own case value guards the
            // cast.
            get { return entityCase_ == EntityOneofCase.DalteLorAssetState ? (DalteLorAssetState) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.DalteLorAssetState;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SnmpAssetMac SnmpAssetMac
        {
            get { return entityCase_ == EntityOneofCase.SnmpAssetMac ? (SnmpAssetMac) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.SnmpAssetMac;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public State State
        {
            // The property and its type share the name State, which C# allows. The cast here
            // resolves to the type, and the compared case is EntityOneofCase.State.
            get { return entityCase_ == EntityOneofCase.State ? (State) entity_ : null; }
            set
            {
                entity_ = value;
                // Assigning a State replaces any held kind, so it cannot be combined with another
                // entity in the same request.
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.State;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public VmwareDatastore VmwareDatastore
        {
            get { return entityCase_ == EntityOneofCase.VmwareDatastore ? (VmwareDatastore) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.VmwareDatastore;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public VmwareDatastoreClusterConfiguration VmwareDatastoreClusterConfiguration
        {
            get { return entityCase_ == EntityOneofCase.VmwareDatastoreClusterConfiguration ? (VmwareDatastoreClusterConfiguration) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.VmwareDatastoreClusterConfiguration;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public VmwareDatastoreClusterOverride VmwareDatastoreClusterOverride
        {
            get { return entityCase_ == EntityOneofCase.VmwareDatastoreClusterOverride ? (VmwareDatastoreClusterOverride) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.VmwareDatastoreClusterOverride;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public VmwareDisk VmwareDisk
        {
            // VmwareDisk follows the shared-slot rule: storing one clears any VMware or other kind
            // held before.
            get { return entityCase_ == EntityOneofCase.VmwareDisk ? (VmwareDisk) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.VmwareDisk;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public VmwareEsxiCluster VmwareEsxiCluster
        {
            get { return entityCase_ == EntityOneofCase.VmwareEsxiCluster ? (VmwareEsxiCluster) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.VmwareEsxiCluster;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public VmwareNetwork VmwareNetwork
        {
            get { return entityCase_ == EntityOneofCase.VmwareNetwork ? (VmwareNetwork) entity_ : null; }
            set
            {
                entity_ = value;
                // Null selects None here as well, so clearing VmwareNetwork also clears any other
                // kind that happened to be held.
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.VmwareNetwork;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public VmwareProductInfo VmwareProductInfo
        {
            get { return entityCase_ == EntityOneofCase.VmwareProductInfo ? (VmwareProductInfo) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.VmwareProductInfo;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public Field Field
        {
            // The Field property has the same name as its type; the cast and the case comparison
            // both name the Field kind.
            get { return entityCase_ == EntityOneofCase.Field ? (Field) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.Field;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public O365ActiveSyncDevice O365ActiveSyncDevice
        {
            // O365ActiveSyncDevice and ExchangeActiveSyncDevice are separate cases. A value set
            // through one is never returned by the other.
            get { return entityCase_ == EntityOneofCase.O365ActiveSyncDevice ? (O365ActiveSyncDevice) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.O365ActiveSyncDevice;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public O365AssignedLicense O365AssignedLicense
        {
            get { return entityCase_ == EntityOneofCase.O365AssignedLicense ? (O365AssignedLicense) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.O365AssignedLicense;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public O365AssignedPlan O365AssignedPlan
        {
            get { return entityCase_ == EntityOneofCase.O365AssignedPlan ? (O365AssignedPlan) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.O365AssignedPlan;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public O365Contact O365Contact
        {
            // Returns the O365Contact only while entityCase_ is O365Contact. Any later non-null
            // assignment to another property makes this return null.
            get { return entityCase_ == EntityOneofCase.O365Contact ? (O365Contact) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.O365Contact;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public O365Domain O365Domain
        {
            get { return entityCase_ == EntityOneofCase.O365Domain ? (O365Domain) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.O365Domain;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public O365Group O365Group
        {
            // O365Group and O365Groupmember are distinct kinds, so storing a group member makes
            // this getter return null.
            get { return entityCase_ == EntityOneofCase.O365Group ? (O365Group) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.O365Group;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public O365Groupmember O365Groupmember
        {
            get { return entityCase_ == EntityOneofCase.O365Groupmember ? (O365Groupmember) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.O365Groupmember;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public O365License O365License
        {
            get { return entityCase_ == EntityOneofCase.O365License ? (O365License) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.O365License;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public O365Mailbox O365Mailbox
        {
            get { return entityCase_ == EntityOneofCase.O365Mailbox ? (O365Mailbox) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.O365Mailbox;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public O365Organization O365Organization
        {
            // No obsolete marker, unlike most O365 properties here, so using it raises no
            // build-time warning. Reads follow the same case check.
            get { return entityCase_ == EntityOneofCase.O365Organization ? (O365Organization) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.O365Organization;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public O365ServicePlan O365ServicePlan
        {
            get { return entityCase_ == EntityOneofCase.O365ServicePlan ? (O365ServicePlan) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.O365ServicePlan;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public O365Sku O365Sku
        {
            get { return entityCase_ == EntityOneofCase.O365Sku ? (O365Sku) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.O365Sku;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public O365User O365User
        {
            get { return entityCase_ == EntityOneofCase.O365User ? (O365User) entity_ : null; }
            set
            {
                entity_ = value;
                // After a non-null assignment, only O365User returns a value; every other getter
                // in this file returns null.
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.O365User;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        [global::System.ObsoleteAttribute]
        public SqlServerCluster SqlServerCluster
        {
            get { return entityCase_ == EntityOneofCase.SqlServerCluster ? (SqlServerCluster) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.SqlServerCluster;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ExchangeActiveSyncDevice ExchangeActiveSyncDevice
        {
            // An ExchangeActiveSyncDevice is matched only by its own case, separate from the O365
            // variant further up.
            get { return entityCase_ == EntityOneofCase.ExchangeActiveSyncDevice ? (ExchangeActiveSyncDevice) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.ExchangeActiveSyncDevice;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ExchangeGroup ExchangeGroup
        {
            get { return entityCase_ == EntityOneofCase.ExchangeGroup ? (ExchangeGroup) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.ExchangeGroup;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ExchangeGroupMember ExchangeGroupMember
        {
            get { return entityCase_ == EntityOneofCase.ExchangeGroupMember ? (ExchangeGroupMember) entity_ : null; }
            set
            {
                entity_ = value;
                // Setting null clears the slot even when an Exchange mailbox or another kind, not
                // a group member, was held.
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.ExchangeGroupMember;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ExchangeLicense ExchangeLicense
        {
            get { return entityCase_ == EntityOneofCase.ExchangeLicense ? (ExchangeLicense) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.ExchangeLicense;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ExchangeMailbox ExchangeMailbox
        {
            // ExchangeMailbox, ExchangeMailboxAddress and ExchangeMailboxStatistics each have
            // their own case. One request carries only one of them at a time.
            get { return entityCase_ == EntityOneofCase.ExchangeMailbox ? (ExchangeMailbox) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.ExchangeMailbox;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ExchangeMailboxAddress ExchangeMailboxAddress
        {
            get { return entityCase_ == EntityOneofCase.ExchangeMailboxAddress ? (ExchangeMailboxAddress) entity_ : null; }
            set
            {
                entity_ = value;
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.ExchangeMailboxAddress;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ExchangeMailboxStatistics ExchangeMailboxStatistics
        {
            get { return entityCase_ == EntityOneofCase.ExchangeMailboxStatistics ? (ExchangeMailboxStatistics) entity_ : null; }
            set
            {
                entity_ = value;
                // A non-null statistics value selects its own case, so the mailbox itself, if held
                // before, is no longer returned.
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.ExchangeMailboxStatistics;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ExchangeServer ExchangeServer
        {
            // Each getter compares against its own EntityOneofCase value, so any further kind
            // would need its own value in that enum to be told apart from the rest.
            get { return entityCase_ == EntityOneofCase.ExchangeServer ? (ExchangeServer) entity_ : null; }
            set
            {
                entity_ = value;
                // Last of the setters, with the same rule: this value replaces whatever was held,
                // and null leaves the request with no entity.
                entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.ExchangeServer;
            }
        }
    }
}
