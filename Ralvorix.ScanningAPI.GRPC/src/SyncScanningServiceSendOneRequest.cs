/*
 * Models a request that holds at most one entity out of thirty-eight message kinds, plus an entity
 * name string and an optional Headers message, and moves it to and from the protocol buffers
 * binary format. The chosen entity lives in one object slot paired with an EntityOneofCase marker,
 * and every typed property reads or writes that pair, so setting one entity replaces whatever was
 * set before. CalculateSize, InternalWriteTo and InternalMergeFrom walk the same fields by field
 * number, so their tag bytes and size counts must stay in step. Equals, GetHashCode, the copy
 * constructor and MergeFrom also branch on the marker, and wire fields with unrecognized tags are
 * kept in _unknownFields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {

  /// <summary>SyncScanningServiceSendOne</summary>
  public sealed partial class SyncScanningServiceSendOneRequest : pb::IMessage<SyncScanningServiceSendOneRequest>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser built once; its factory lambda creates an empty instance for each parse, and
    /// every read through Parser goes through this one object.
    /// </summary>
    private static readonly pb::MessageParser<SyncScanningServiceSendOneRequest> _parser = new pb::MessageParser<SyncScanningServiceSendOneRequest>(() => new SyncScanningServiceSendOneRequest());
    /// <summary>
    /// Holds wire fields whose tags this type does not recognize. It stays null until one arrives,
    /// and it is then written back out, counted in the size, compared and hashed, so such data
    /// survives a read followed by a write.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Entry point for reading this message from bytes or streams; it always hands back the same
    /// static _parser instance.
    /// </summary>
    public static pb::MessageParser<SyncScanningServiceSendOneRequest> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Looks the message up by its position, 48, in the message list of the file descriptor held
      // by ScanningReflection. That position has to match the order in which the descriptor
      // declares its messages, or reflection would be handed a different message's descriptor.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[48]; }
    }

    /// <summary>
    /// Explicit interface member, so code that only knows IMessage gets the same static descriptor
    /// without a cast.
    /// </summary>
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Simply forwards to the static property, so both routes always agree.
      get { return Descriptor; }
    }

    #region Constructors
    /// <summary>
    /// Leaves every field at its default: empty name, null Headers, case None with no entity, and
    /// no unknown fields, then runs the OnConstruction hook.
    /// </summary>
    public SyncScanningServiceSendOneRequest() {
      // The copy constructor also reaches this call, because it chains to this constructor through
      // this().
      OnConstruction();
    }

    /// <summary>
    /// Partial method with no body in this part of the class; if no other part of the partial class
    /// implements it, the call in the constructor does nothing.
    /// </summary>
    partial void OnConstruction();

    /// <summary>
    /// Copy constructor: chains to the parameterless constructor first so defaults and the hook are
    /// in place, then copies each field. Headers, the active entity and the unknown field set each
    /// go through their own Clone call rather than being shared by reference.
    /// </summary>
    public SyncScanningServiceSendOneRequest(SyncScanningServiceSendOneRequest other) : this() {
      // Strings are immutable, so sharing the reference to the name is enough.
      entityName_ = other.entityName_;
      // A null Headers stays null in the copy instead of becoming an empty message, so the copy
      // still reports no headers to Equals, hashing and serialization.
      headers_ = other.headers_ != null ? other.headers_.Clone() : null;
      // Only the one active case is cloned. Going through the typed setter also sets entityCase_
      // on the copy, so no separate case assignment is needed; with case None no branch runs and
      // the copy keeps the None default from the constructor.
      switch (other.EntityCase) {
        case EntityOneofCase.AdsiSchedule:
          // other.AdsiSchedule cannot be null inside this branch: its getter returns the stored
          // object whenever the case matches, and the setter never records a real case for a null
          // value.
          AdsiSchedule = other.AdsiSchedule.Clone();
          break;
        case EntityOneofCase.AirWatchScanningTarget:
          AirWatchScanningTarget = other.AirWatchScanningTarget.Clone();
          break;
        case EntityOneofCase.AirWatchScanningTargetCredential:
          AirWatchScanningTargetCredential = other.AirWatchScanningTargetCredential.Clone();
          break;
        case EntityOneofCase.AsDomain:
          AsDomain = other.AsDomain.Clone();
          break;
        case EntityOneofCase.Asou:
          Asou = other.Asou.Clone();
          break;
        case EntityOneofCase.AssetExclusion:
          AssetExclusion = other.AssetExclusion.Clone();
          break;
        case EntityOneofCase.AssetTypeExclusion:
          AssetTypeExclusion = other.AssetTypeExclusion.Clone();
          break;
        case EntityOneofCase.AsSite:
          AsSite = other.AsSite.Clone();
          break;
        case EntityOneofCase.AsWorkGroup:
          AsWorkGroup = other.AsWorkGroup.Clone();
          break;
        case EntityOneofCase.AwsRegion:
          AwsRegion = other.AwsRegion.Clone();
          break;
        case EntityOneofCase.AwsScanningRegion:
          AwsScanningRegion = other.AwsScanningRegion.Clone();
          break;
        case EntityOneofCase.AwsScanningRegionCredential:
          AwsScanningRegionCredential = other.AwsScanningRegionCredential.Clone();
          break;
        case EntityOneofCase.AzureFilter:
          AzureFilter = other.AzureFilter.Clone();
          break;
        case EntityOneofCase.AzureScanningTarget:
          AzureScanningTarget = other.AzureScanningTarget.Clone();
          break;
        case EntityOneofCase.AzureScanningTargetCredential:
          AzureScanningTargetCredential = other.AzureScanningTargetCredential.Clone();
          break;
        case EntityOneofCase.ChromeOsScanningTarget:
          ChromeOsScanningTarget = other.ChromeOsScanningTarget.Clone();
          break;
        case EntityOneofCase.ChromeOsScanningTargetCredential:
          ChromeOsScanningTargetCredential = other.ChromeOsScanningTargetCredential.Clone();
          break;
        case EntityOneofCase.Credential:
          Credential = other.Credential.Clone();
          break;
        case EntityOneofCase.DomainCredential:
          DomainCredential = other.DomainCredential.Clone();
          break;
        case EntityOneofCase.DomainExclusion:
          DomainExclusion = other.DomainExclusion.Clone();
          break;
        case EntityOneofCase.InitialNetworkInterface:
          InitialNetworkInterface = other.InitialNetworkInterface.Clone();
          break;
        case EntityOneofCase.IntuneScanningTarget:
          IntuneScanningTarget = other.IntuneScanningTarget.Clone();
          break;
        case EntityOneofCase.IntuneScanningTargetCredential:
          IntuneScanningTargetCredential = other.IntuneScanningTargetCredential.Clone();
          break;
        case EntityOneofCase.IpExclusion:
          IpExclusion = other.IpExclusion.Clone();
          break;
        case EntityOneofCase.IpScanRange:
          IpScanRange = other.IpScanRange.Clone();
          break;
        case EntityOneofCase.IpScanRangeCredential:
          IpScanRangeCredential = other.IpScanRangeCredential.Clone();
          break;
        case EntityOneofCase.O365ScanningTarget:
          O365ScanningTarget = other.O365ScanningTarget.Clone();
          break;
        case EntityOneofCase.O365ScanningTargetCredential:
          O365ScanningTargetCredential = other.O365ScanningTargetCredential.Clone();
          break;
        case EntityOneofCase.ScanSchedule:
          ScanSchedule = other.ScanSchedule.Clone();
          break;
        case EntityOneofCase.SccmScanningTarget:
          SccmScanningTarget = other.SccmScanningTarget.Clone();
          break;
        case EntityOneofCase.SccmScanningTargetCredential:
          SccmScanningTargetCredential = other.SccmScanningTargetCredential.Clone();
          break;
        case EntityOneofCase.UniqueIpCredential:
          UniqueIpCredential = other.UniqueIpCredential.Clone();
          break;
        case EntityOneofCase.UniqueWindowsCredential:
          UniqueWindowsCredential = other.UniqueWindowsCredential.Clone();
          break;
        case EntityOneofCase.UserSchedule:
          UserSchedule = other.UserSchedule.Clone();
          break;
        case EntityOneofCase.O365V2ScanningTarget:
          O365V2ScanningTarget = other.O365V2ScanningTarget.Clone();
          break;
        case EntityOneofCase.O365V2ScanningTargetCredential:
          O365V2ScanningTargetCredential = other.O365V2ScanningTargetCredential.Clone();
          break;
        case EntityOneofCase.IntuneV2ScanningTarget:
          IntuneV2ScanningTarget = other.IntuneV2ScanningTarget.Clone();
          break;
        case EntityOneofCase.IntuneV2ScanningTargetCredential:
          IntuneV2ScanningTargetCredential = other.IntuneV2ScanningTargetCredential.Clone();
          break;
      }

      // The preserved unknown fields are copied last, so data this type could not interpret also
      // travels with the copy.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    #endregion

    /// <summary>
    /// Returns a new instance built by the copy constructor; see there for which parts are cloned
    /// and which are shared.
    /// </summary>
    public SyncScanningServiceSendOneRequest Clone() {
      return new SyncScanningServiceSendOneRequest(this);
    }

    /// <summary>Field number for the "AdsiSchedule" field.</summary>
    public const int AdsiScheduleFieldNumber = 1;
    /// <summary>
    ///AdsiSchedule
    /// </summary>
    public AdsiSchedule AdsiSchedule {
      // Returns the stored object only while the marker says this case is active; for any other
      // case, including None, it returns null instead of throwing, which is what lets Equals and
      // MergeFrom probe every entity property freely.
      get { return entityCase_ == EntityOneofCase.AdsiSchedule ? (AdsiSchedule) entity_ : null; }
      // Every entity setter writes the same shared slot. Assigning a non-null value replaces
      // whatever entity was there, and assigning null clears the whole oneof to None, even if a
      // different entity had been active.
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AdsiSchedule;
      }
    }

    /// <summary>Field number for the "AirWatchScanningTarget" field.</summary>
    public const int AirWatchScanningTargetFieldNumber = 2;
    /// <summary>
    ///AirWatchScanningTarget
    /// </summary>
    public AirWatchScanningTarget AirWatchScanningTarget {
      // The cast cannot fail while the marker matches, because only this property's setter records
      // the AirWatchScanningTarget case.
      get { return entityCase_ == EntityOneofCase.AirWatchScanningTarget ? (AirWatchScanningTarget) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AirWatchScanningTarget;
      }
    }

    /// <summary>Field number for the "AirWatchScanningTargetCredential" field.</summary>
    public const int AirWatchScanningTargetCredentialFieldNumber = 3;
    /// <summary>
    ///AirWatchScanningTargetCredential
    /// </summary>
    public AirWatchScanningTargetCredential AirWatchScanningTargetCredential {
      // As with every entity property, reading this while another case is active yields null, so
      // EntityCase is the way to tell "nothing set" from "another kind set".
      get { return entityCase_ == EntityOneofCase.AirWatchScanningTargetCredential ? (AirWatchScanningTargetCredential) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AirWatchScanningTargetCredential;
      }
    }

    /// <summary>Field number for the "AsDomain" field.</summary>
    public const int AsDomainFieldNumber = 4;
    /// <summary>
    ///AsDomain
    /// </summary>
    public AsDomain AsDomain {
      // For example, after AdsiSchedule has been set, assigning AsDomain makes AdsiSchedule return
      // null and EntityCase report AsDomain (4).
      get { return entityCase_ == EntityOneofCase.AsDomain ? (AsDomain) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AsDomain;
      }
    }

    /// <summary>Field number for the "Asou" field.</summary>
    public const int AsouFieldNumber = 5;
    /// <summary>
    ///Asou
    /// </summary>
    public Asou Asou {
      get { return entityCase_ == EntityOneofCase.Asou ? (Asou) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.Asou;
      }
    }

    /// <summary>Field number for the "AssetExclusion" field.</summary>
    public const int AssetExclusionFieldNumber = 6;
    /// <summary>
    ///AssetExclusion
    /// </summary>
    public AssetExclusion AssetExclusion {
      get { return entityCase_ == EntityOneofCase.AssetExclusion ? (AssetExclusion) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AssetExclusion;
      }
    }

    /// <summary>Field number for the "AssetTypeExclusion" field.</summary>
    public const int AssetTypeExclusionFieldNumber = 7;
    /// <summary>
    ///AssetTypeExclusion
    /// </summary>
    public AssetTypeExclusion AssetTypeExclusion {
      get { return entityCase_ == EntityOneofCase.AssetTypeExclusion ? (AssetTypeExclusion) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AssetTypeExclusion;
      }
    }

    /// <summary>Field number for the "AsSite" field.</summary>
    public const int AsSiteFieldNumber = 8;
    /// <summary>
    ///AsSite
    /// </summary>
    public AsSite AsSite {
      get { return entityCase_ == EntityOneofCase.AsSite ? (AsSite) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AsSite;
      }
    }

    /// <summary>Field number for the "AsWorkGroup" field.</summary>
    public const int AsWorkGroupFieldNumber = 9;
    /// <summary>
    ///AsWorkGroup
    /// </summary>
    public AsWorkGroup AsWorkGroup {
      get { return entityCase_ == EntityOneofCase.AsWorkGroup ? (AsWorkGroup) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AsWorkGroup;
      }
    }

    /// <summary>Field number for the "AwsRegion" field.</summary>
    public const int AwsRegionFieldNumber = 10;
    /// <summary>
    ///AwsRegion
    /// </summary>
    public AwsRegion AwsRegion {
      get { return entityCase_ == EntityOneofCase.AwsRegion ? (AwsRegion) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AwsRegion;
      }
    }

    /// <summary>Field number for the "AwsScanningRegion" field.</summary>
    public const int AwsScanningRegionFieldNumber = 11;
    /// <summary>
    ///AwsScanningRegion
    /// </summary>
    public AwsScanningRegion AwsScanningRegion {
      get { return entityCase_ == EntityOneofCase.AwsScanningRegion ? (AwsScanningRegion) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AwsScanningRegion;
      }
    }

    /// <summary>Field number for the "AwsScanningRegionCredential" field.</summary>
    public const int AwsScanningRegionCredentialFieldNumber = 12;
    /// <summary>
    ///AwsScanningRegionCredential
    /// </summary>
    public AwsScanningRegionCredential AwsScanningRegionCredential {
      get { return entityCase_ == EntityOneofCase.AwsScanningRegionCredential ? (AwsScanningRegionCredential) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AwsScanningRegionCredential;
      }
    }

    /// <summary>Field number for the "AzureFilter" field.</summary>
    public const int AzureFilterFieldNumber = 13;
    /// <summary>
    ///AzureFilter
    /// </summary>
    public AzureFilter AzureFilter {
      get { return entityCase_ == EntityOneofCase.AzureFilter ? (AzureFilter) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AzureFilter;
      }
    }

    /// <summary>Field number for the "AzureScanningTarget" field.</summary>
    public const int AzureScanningTargetFieldNumber = 14;
    /// <summary>
    ///AzureScanningTarget
    /// </summary>
    public AzureScanningTarget AzureScanningTarget {
      get { return entityCase_ == EntityOneofCase.AzureScanningTarget ? (AzureScanningTarget) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AzureScanningTarget;
      }
    }

    /// <summary>Field number for the "AzureScanningTargetCredential" field.</summary>
    public const int AzureScanningTargetCredentialFieldNumber = 15;
    /// <summary>
    ///AzureScanningTargetCredential
    /// </summary>
    public AzureScanningTargetCredential AzureScanningTargetCredential {
      get { return entityCase_ == EntityOneofCase.AzureScanningTargetCredential ? (AzureScanningTargetCredential) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AzureScanningTargetCredential;
      }
    }

    /// <summary>Field number for the "ChromeOsScanningTarget" field.</summary>
    public const int ChromeOsScanningTargetFieldNumber = 16;
    /// <summary>
    ///ChromeOsScanningTarget
    /// </summary>
    public ChromeOsScanningTarget ChromeOsScanningTarget {
      // Field 16 is the first entity whose tag needs two bytes on the wire; the accessor itself
      // behaves exactly like those for fields 1 to 15.
      get { return entityCase_ == EntityOneofCase.ChromeOsScanningTarget ? (ChromeOsScanningTarget) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.ChromeOsScanningTarget;
      }
    }

    /// <summary>Field number for the "ChromeOsScanningTargetCredential" field.</summary>
    public const int ChromeOsScanningTargetCredentialFieldNumber = 17;
    /// <summary>
    ///ChromeOsScanningTargetCredential
    /// </summary>
    public ChromeOsScanningTargetCredential ChromeOsScanningTargetCredential {
      get { return entityCase_ == EntityOneofCase.ChromeOsScanningTargetCredential ? (ChromeOsScanningTargetCredential) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.ChromeOsScanningTargetCredential;
      }
    }

    /// <summary>Field number for the "Credential" field.</summary>
    public const int CredentialFieldNumber = 18;
    /// <summary>
    ///Credential
    /// </summary>
    public Credential Credential {
      get { return entityCase_ == EntityOneofCase.Credential ? (Credential) entity_ : null; }
      set {
        entity_ = value;
        // Example: with AzureFilter active, assigning a non-null Credential leaves AzureFilter
        // returning null and EntityCase reporting Credential (18).
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.Credential;
      }
    }

    /// <summary>Field number for the "DomainCredential" field.</summary>
    public const int DomainCredentialFieldNumber = 19;
    /// <summary>
    ///DomainCredential
    /// </summary>
    public DomainCredential DomainCredential {
      get { return entityCase_ == EntityOneofCase.DomainCredential ? (DomainCredential) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.DomainCredential;
      }
    }

    /// <summary>Field number for the "DomainExclusion" field.</summary>
    public const int DomainExclusionFieldNumber = 20;
    /// <summary>
    ///DomainExclusion
    /// </summary>
    public DomainExclusion DomainExclusion {
      get { return entityCase_ == EntityOneofCase.DomainExclusion ? (DomainExclusion) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.DomainExclusion;
      }
    }

    /// <summary>Field number for the "InitialNetworkInterface" field.</summary>
    public const int InitialNetworkInterfaceFieldNumber = 21;
    /// <summary>
    ///InitialNetworkInterface
    /// </summary>
    public InitialNetworkInterface InitialNetworkInterface {
      get { return entityCase_ == EntityOneofCase.InitialNetworkInterface ? (InitialNetworkInterface) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.InitialNetworkInterface;
      }
    }

    /// <summary>Field number for the "IntuneScanningTarget" field.</summary>
    public const int IntuneScanningTargetFieldNumber = 22;
    /// <summary>
    ///IntuneScanningTarget
    /// </summary>
    public IntuneScanningTarget IntuneScanningTarget {
      get { return entityCase_ == EntityOneofCase.IntuneScanningTarget ? (IntuneScanningTarget) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.IntuneScanningTarget;
      }
    }

    /// <summary>Field number for the "IntuneScanningTargetCredential" field.</summary>
    public const int IntuneScanningTargetCredentialFieldNumber = 23;
    /// <summary>
    ///IntuneScanningTargetCredential
    /// </summary>
    public IntuneScanningTargetCredential IntuneScanningTargetCredential {
      get { return entityCase_ == EntityOneofCase.IntuneScanningTargetCredential ? (IntuneScanningTargetCredential) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.IntuneScanningTargetCredential;
      }
    }

    /// <summary>Field number for the "IpExclusion" field.</summary>
    public const int IpExclusionFieldNumber = 24;
    /// <summary>
    ///IpExclusion
    /// </summary>
    public IpExclusion IpExclusion {
      get { return entityCase_ == EntityOneofCase.IpExclusion ? (IpExclusion) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.IpExclusion;
      }
    }

    /// <summary>Field number for the "IpScanRange" field.</summary>
    public const int IpScanRangeFieldNumber = 25;
    /// <summary>
    ///IpScanRange
    /// </summary>
    public IpScanRange IpScanRange {
      get { return entityCase_ == EntityOneofCase.IpScanRange ? (IpScanRange) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.IpScanRange;
      }
    }

    /// <summary>Field number for the "IpScanRangeCredential" field.</summary>
    public const int IpScanRangeCredentialFieldNumber = 26;
    /// <summary>
    ///IpScanRangeCredential
    /// </summary>
    public IpScanRangeCredential IpScanRangeCredential {
      get { return entityCase_ == EntityOneofCase.IpScanRangeCredential ? (IpScanRangeCredential) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.IpScanRangeCredential;
      }
    }

    /// <summary>Field number for the "O365ScanningTarget" field.</summary>
    public const int O365ScanningTargetFieldNumber = 27;
    /// <summary>
    ///O365ScanningTarget
    /// </summary>
    public O365ScanningTarget O365ScanningTarget {
      get { return entityCase_ == EntityOneofCase.O365ScanningTarget ? (O365ScanningTarget) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.O365ScanningTarget;
      }
    }

    /// <summary>Field number for the "O365ScanningTargetCredential" field.</summary>
    public const int O365ScanningTargetCredentialFieldNumber = 28;
    /// <summary>
    ///O365ScanningTargetCredential
    /// </summary>
    public O365ScanningTargetCredential O365ScanningTargetCredential {
      get { return entityCase_ == EntityOneofCase.O365ScanningTargetCredential ? (O365ScanningTargetCredential) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.O365ScanningTargetCredential;
      }
    }

    /// <summary>Field number for the "ScanSchedule" field.</summary>
    public const int ScanScheduleFieldNumber = 29;
    /// <summary>
    ///ScanSchedule
    /// </summary>
    public ScanSchedule ScanSchedule {
      get { return entityCase_ == EntityOneofCase.ScanSchedule ? (ScanSchedule) entity_ : null; }
      set {
        entity_ = value;
        // Assigning null here clears the oneof whatever case was active: with IpExclusion set,
        // ScanSchedule = null makes IpExclusion return null too and EntityCase become None.
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.ScanSchedule;
      }
    }

    /// <summary>Field number for the "SccmScanningTarget" field.</summary>
    public const int SccmScanningTargetFieldNumber = 30;
    /// <summary>
    ///SccmScanningTarget
    /// </summary>
    public SccmScanningTarget SccmScanningTarget {
      get { return entityCase_ == EntityOneofCase.SccmScanningTarget ? (SccmScanningTarget) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.SccmScanningTarget;
      }
    }

    /// <summary>Field number for the "SccmScanningTargetCredential" field.</summary>
    public const int SccmScanningTargetCredentialFieldNumber = 31;
    /// <summary>
    ///SccmScanningTargetCredential
    /// </summary>
    public SccmScanningTargetCredential SccmScanningTargetCredential {
      get { return entityCase_ == EntityOneofCase.SccmScanningTargetCredential ? (SccmScanningTargetCredential) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.SccmScanningTargetCredential;
      }
    }

    /// <summary>Field number for the "UniqueIpCredential" field.</summary>
    public const int UniqueIpCredentialFieldNumber = 32;
    /// <summary>
    ///UniqueIpCredential
    /// </summary>
    public UniqueIpCredential UniqueIpCredential {
      // Field 32 gives tag 258, the first tag whose second varint byte is 2 rather than 1.
      get { return entityCase_ == EntityOneofCase.UniqueIpCredential ? (UniqueIpCredential) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.UniqueIpCredential;
      }
    }

    /// <summary>Field number for the "UniqueWindowsCredential" field.</summary>
    public const int UniqueWindowsCredentialFieldNumber = 33;
    /// <summary>
    ///UniqueWindowsCredential
    /// </summary>
    public UniqueWindowsCredential UniqueWindowsCredential {
      get { return entityCase_ == EntityOneofCase.UniqueWindowsCredential ? (UniqueWindowsCredential) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.UniqueWindowsCredential;
      }
    }

    /// <summary>Field number for the "UserSchedule" field.</summary>
    public const int UserScheduleFieldNumber = 34;
    /// <summary>
    ///UserSchedule
    /// </summary>
    public UserSchedule UserSchedule {
      // Field 34 closes the first run of entity fields; numbers 35 and 36 belong to EntityName and
      // Headers, which are outside the oneof.
      get { return entityCase_ == EntityOneofCase.UserSchedule ? (UserSchedule) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.UserSchedule;
      }
    }

    /// <summary>Field number for the "O365V2ScanningTarget" field.</summary>
    public const int O365V2ScanningTargetFieldNumber = 37;
    /// <summary>
    ///O365V2ScanningTarget
    /// </summary>
    public O365V2ScanningTarget O365V2ScanningTarget {
      // Field 37 starts the second run of entity fields after EntityName and Headers; its case
      // value, 37, equals its field number like every other case.
      get { return entityCase_ == EntityOneofCase.O365V2ScanningTarget ? (O365V2ScanningTarget) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.O365V2ScanningTarget;
      }
    }

    /// <summary>Field number for the "O365V2ScanningTargetCredential" field.</summary>
    public const int O365V2ScanningTargetCredentialFieldNumber = 38;
    /// <summary>
    ///O365V2ScanningTargetCredential
    /// </summary>
    public O365V2ScanningTargetCredential O365V2ScanningTargetCredential {
      get { return entityCase_ == EntityOneofCase.O365V2ScanningTargetCredential ? (O365V2ScanningTargetCredential) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.O365V2ScanningTargetCredential;
      }
    }

    /// <summary>Field number for the "IntuneV2ScanningTarget" field.</summary>
    public const int IntuneV2ScanningTargetFieldNumber = 39;
    /// <summary>
    ///IntuneV2ScanningTarget
    /// </summary>
    public IntuneV2ScanningTarget IntuneV2ScanningTarget {
      get { return entityCase_ == EntityOneofCase.IntuneV2ScanningTarget ? (IntuneV2ScanningTarget) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.IntuneV2ScanningTarget;
      }
    }

    /// <summary>Field number for the "IntuneV2ScanningTargetCredential" field.</summary>
    public const int IntuneV2ScanningTargetCredentialFieldNumber = 40;
    /// <summary>
    ///IntuneV2ScanningTargetCredential
    /// </summary>
    public IntuneV2ScanningTargetCredential IntuneV2ScanningTargetCredential {
      // Field 40 is the highest field number in this message, and its tag, 322, is the largest one
      // the reader below recognizes.
      get { return entityCase_ == EntityOneofCase.IntuneV2ScanningTargetCredential ? (IntuneV2ScanningTargetCredential) entity_ : null; }
      set {
        entity_ = value;
        entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.IntuneV2ScanningTargetCredential;
      }
    }

    /// <summary>Field number for the "EntityName" field.</summary>
    public const int EntityNameFieldNumber = 35;
    /// <summary>
    /// Starts as the empty string, and the setter refuses null, so EntityName.Length can be read
    /// without a null check everywhere below. An empty name counts as unset: it is not written, not
    /// sized, not hashed and not merged over an existing name.
    /// </summary>
    private string entityName_ = "";
    /// <summary>
    ///EntityName
    /// </summary>
    public string EntityName {
      get { return entityName_; }
      set {
        // ProtoPreconditions.CheckNotNull throws ArgumentNullException for null, so a caller who
        // wants to clear the name has to assign the empty string.
        entityName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Headers" field.</summary>
    public const int HeadersFieldNumber = 36;
    /// <summary>
    /// Unlike the entity properties, Headers is an ordinary message field outside the oneof; null
    /// means absent, and writing, sizing, hashing and merging all skip it while null.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.Headers headers_;
    /// <summary>
    ///Headers
    /// </summary>
    public global::Ralvorix.Stream.GRPC.Headers Headers {
      get { return headers_; }
      set {
        // Accepts null without a check, which simply removes the headers from the message.
        headers_ = value;
      }
    }

    /// <summary>
    /// Single slot shared by all thirty-eight entity kinds. Its meaning is fixed by entityCase_,
    /// and the two are only changed together, by the typed setters and ClearEntity.
    /// </summary>
    private object entity_;
    /// <summary>Enum of possible cases for the "Entity" oneof.</summary>
    public enum EntityOneofCase {
      /// <summary>
      /// None is zero, so a freshly built message reports no entity; every other value equals the
      /// field number of its property, and GetHashCode mixes this number into the hash.
      /// </summary>
      None = 0,
      AdsiSchedule = 1,
      AirWatchScanningTarget = 2,
      AirWatchScanningTargetCredential = 3,
      AsDomain = 4,
      Asou = 5,
      AssetExclusion = 6,
      AssetTypeExclusion = 7,
      AsSite = 8,
      AsWorkGroup = 9,
      AwsRegion = 10,
      AwsScanningRegion = 11,
      AwsScanningRegionCredential = 12,
      AzureFilter = 13,
      AzureScanningTarget = 14,
      AzureScanningTargetCredential = 15,
      ChromeOsScanningTarget = 16,
      ChromeOsScanningTargetCredential = 17,
      Credential = 18,
      DomainCredential = 19,
      DomainExclusion = 20,
      InitialNetworkInterface = 21,
      IntuneScanningTarget = 22,
      IntuneScanningTargetCredential = 23,
      IpExclusion = 24,
      IpScanRange = 25,
      IpScanRangeCredential = 26,
      O365ScanningTarget = 27,
      O365ScanningTargetCredential = 28,
      ScanSchedule = 29,
      SccmScanningTarget = 30,
      SccmScanningTargetCredential = 31,
      UniqueIpCredential = 32,
      UniqueWindowsCredential = 33,
      UserSchedule = 34,
      /// <summary>
      /// Values jump from 34 to 37 because field numbers 35 and 36 are taken by EntityName and
      /// Headers.
      /// </summary>
      O365V2ScanningTarget = 37,
      O365V2ScanningTargetCredential = 38,
      IntuneV2ScanningTarget = 39,
      IntuneV2ScanningTargetCredential = 40,
    }
    /// <summary>
    /// Begins at None; only the typed setters and ClearEntity change it afterwards.
    /// </summary>
    private EntityOneofCase entityCase_ = EntityOneofCase.None;

    /// <summary>
    /// Read-only view of the marker; from outside the class it changes only through a typed setter
    /// or ClearEntity.
    /// </summary>
    public EntityOneofCase EntityCase {
      get { return entityCase_; }
    }

    /// <summary>
    /// Resets both halves of the oneof together; EntityName, Headers and unknown fields are left as
    /// they are.
    /// </summary>
    public void ClearEntity() {
      entityCase_ = EntityOneofCase.None;
      entity_ = null;
    }

    #region Equals
    /// <summary>
    /// The as cast turns an object of any other type into null, which the typed overload then
    /// answers with false.
    /// </summary>
    public override bool Equals(object other) {
      return Equals(other as SyncScanningServiceSendOneRequest);
    }

    /// <summary>
    /// Value equality over every field, including the active case and the unknown fields; the
    /// reference checks come first.
    /// </summary>
    public bool Equals(SyncScanningServiceSendOneRequest other) {
      // A null argument is never equal to an instance.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same reference is trivially equal, which skips the field-by-field comparison.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Every entity property is compared even though at most one per side is non-null. Because
      // inactive getters return null, two messages holding different cases differ on the first
      // property that only one of them has; object.Equals handles null on either side and
      // otherwise calls the entity's own Equals.
      if (!object.Equals(AdsiSchedule, other.AdsiSchedule)) return false;
      if (!object.Equals(AirWatchScanningTarget, other.AirWatchScanningTarget)) return false;
      if (!object.Equals(AirWatchScanningTargetCredential, other.AirWatchScanningTargetCredential)) return false;
      if (!object.Equals(AsDomain, other.AsDomain)) return false;
      if (!object.Equals(Asou, other.Asou)) return false;
      if (!object.Equals(AssetExclusion, other.AssetExclusion)) return false;
      if (!object.Equals(AssetTypeExclusion, other.AssetTypeExclusion)) return false;
      if (!object.Equals(AsSite, other.AsSite)) return false;
      if (!object.Equals(AsWorkGroup, other.AsWorkGroup)) return false;
      if (!object.Equals(AwsRegion, other.AwsRegion)) return false;
      if (!object.Equals(AwsScanningRegion, other.AwsScanningRegion)) return false;
      if (!object.Equals(AwsScanningRegionCredential, other.AwsScanningRegionCredential)) return false;
      if (!object.Equals(AzureFilter, other.AzureFilter)) return false;
      if (!object.Equals(AzureScanningTarget, other.AzureScanningTarget)) return false;
      if (!object.Equals(AzureScanningTargetCredential, other.AzureScanningTargetCredential)) return false;
      if (!object.Equals(ChromeOsScanningTarget, other.ChromeOsScanningTarget)) return false;
      if (!object.Equals(ChromeOsScanningTargetCredential, other.ChromeOsScanningTargetCredential)) return false;
      if (!object.Equals(Credential, other.Credential)) return false;
      if (!object.Equals(DomainCredential, other.DomainCredential)) return false;
      if (!object.Equals(DomainExclusion, other.DomainExclusion)) return false;
      if (!object.Equals(InitialNetworkInterface, other.InitialNetworkInterface)) return false;
      if (!object.Equals(IntuneScanningTarget, other.IntuneScanningTarget)) return false;
      if (!object.Equals(IntuneScanningTargetCredential, other.IntuneScanningTargetCredential)) return false;
      if (!object.Equals(IpExclusion, other.IpExclusion)) return false;
      if (!object.Equals(IpScanRange, other.IpScanRange)) return false;
      if (!object.Equals(IpScanRangeCredential, other.IpScanRangeCredential)) return false;
      if (!object.Equals(O365ScanningTarget, other.O365ScanningTarget)) return false;
      if (!object.Equals(O365ScanningTargetCredential, other.O365ScanningTargetCredential)) return false;
      if (!object.Equals(ScanSchedule, other.ScanSchedule)) return false;
      if (!object.Equals(SccmScanningTarget, other.SccmScanningTarget)) return false;
      if (!object.Equals(SccmScanningTargetCredential, other.SccmScanningTargetCredential)) return false;
      if (!object.Equals(UniqueIpCredential, other.UniqueIpCredential)) return false;
      if (!object.Equals(UniqueWindowsCredential, other.UniqueWindowsCredential)) return false;
      if (!object.Equals(UserSchedule, other.UserSchedule)) return false;
      if (!object.Equals(O365V2ScanningTarget, other.O365V2ScanningTarget)) return false;
      if (!object.Equals(O365V2ScanningTargetCredential, other.O365V2ScanningTargetCredential)) return false;
      if (!object.Equals(IntuneV2ScanningTarget, other.IntuneV2ScanningTarget)) return false;
      if (!object.Equals(IntuneV2ScanningTargetCredential, other.IntuneV2ScanningTargetCredential)) return false;
      // The == operator compares the strings by value, so two empty names match.
      if (EntityName != other.EntityName) return false;
      if (!object.Equals(Headers, other.Headers)) return false;
      // Compares the active case directly as well as through the entity properties.
      if (EntityCase != other.EntityCase) return false;
      // Unknown fields take part in equality, so two messages differing only in fields this type
      // cannot read are not equal. With two arguments this call resolves to the static
      // object.Equals, which treats two null sets as equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Combines per-field hashes with XOR, starting from 1. Parts that are absent (no entity, empty
    /// name, null Headers, null unknown fields) add nothing, which matches how Equals treats them,
    /// so equal messages get equal hashes.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      // Only the active case's entity is hashed, and its getter is non-null here because the case
      // matches.
      if (entityCase_ == EntityOneofCase.AdsiSchedule) hash ^= AdsiSchedule.GetHashCode();
      if (entityCase_ == EntityOneofCase.AirWatchScanningTarget) hash ^= AirWatchScanningTarget.GetHashCode();
      if (entityCase_ == EntityOneofCase.AirWatchScanningTargetCredential) hash ^= AirWatchScanningTargetCredential.GetHashCode();
      if (entityCase_ == EntityOneofCase.AsDomain) hash ^= AsDomain.GetHashCode();
      if (entityCase_ == EntityOneofCase.Asou) hash ^= Asou.GetHashCode();
      if (entityCase_ == EntityOneofCase.AssetExclusion) hash ^= AssetExclusion.GetHashCode();
      if (entityCase_ == EntityOneofCase.AssetTypeExclusion) hash ^= AssetTypeExclusion.GetHashCode();
      if (entityCase_ == EntityOneofCase.AsSite) hash ^= AsSite.GetHashCode();
      if (entityCase_ == EntityOneofCase.AsWorkGroup) hash ^= AsWorkGroup.GetHashCode();
      if (entityCase_ == EntityOneofCase.AwsRegion) hash ^= AwsRegion.GetHashCode();
      if (entityCase_ == EntityOneofCase.AwsScanningRegion) hash ^= AwsScanningRegion.GetHashCode();
      if (entityCase_ == EntityOneofCase.AwsScanningRegionCredential) hash ^= AwsScanningRegionCredential.GetHashCode();
      if (entityCase_ == EntityOneofCase.AzureFilter) hash ^= AzureFilter.GetHashCode();
      if (entityCase_ == EntityOneofCase.AzureScanningTarget) hash ^= AzureScanningTarget.GetHashCode();
      if (entityCase_ == EntityOneofCase.AzureScanningTargetCredential) hash ^= AzureScanningTargetCredential.GetHashCode();
      if (entityCase_ == EntityOneofCase.ChromeOsScanningTarget) hash ^= ChromeOsScanningTarget.GetHashCode();
      if (entityCase_ == EntityOneofCase.ChromeOsScanningTargetCredential) hash ^= ChromeOsScanningTargetCredential.GetHashCode();
      if (entityCase_ == EntityOneofCase.Credential) hash ^= Credential.GetHashCode();
      if (entityCase_ == EntityOneofCase.DomainCredential) hash ^= DomainCredential.GetHashCode();
      if (entityCase_ == EntityOneofCase.DomainExclusion) hash ^= DomainExclusion.GetHashCode();
      if (entityCase_ == EntityOneofCase.InitialNetworkInterface) hash ^= InitialNetworkInterface.GetHashCode();
      if (entityCase_ == EntityOneofCase.IntuneScanningTarget) hash ^= IntuneScanningTarget.GetHashCode();
      if (entityCase_ == EntityOneofCase.IntuneScanningTargetCredential) hash ^= IntuneScanningTargetCredential.GetHashCode();
      if (entityCase_ == EntityOneofCase.IpExclusion) hash ^= IpExclusion.GetHashCode();
      if (entityCase_ == EntityOneofCase.IpScanRange) hash ^= IpScanRange.GetHashCode();
      if (entityCase_ == EntityOneofCase.IpScanRangeCredential) hash ^= IpScanRangeCredential.GetHashCode();
      if (entityCase_ == EntityOneofCase.O365ScanningTarget) hash ^= O365ScanningTarget.GetHashCode();
      if (entityCase_ == EntityOneofCase.O365ScanningTargetCredential) hash ^= O365ScanningTargetCredential.GetHashCode();
      if (entityCase_ == EntityOneofCase.ScanSchedule) hash ^= ScanSchedule.GetHashCode();
      if (entityCase_ == EntityOneofCase.SccmScanningTarget) hash ^= SccmScanningTarget.GetHashCode();
      if (entityCase_ == EntityOneofCase.SccmScanningTargetCredential) hash ^= SccmScanningTargetCredential.GetHashCode();
      if (entityCase_ == EntityOneofCase.UniqueIpCredential) hash ^= UniqueIpCredential.GetHashCode();
      if (entityCase_ == EntityOneofCase.UniqueWindowsCredential) hash ^= UniqueWindowsCredential.GetHashCode();
      if (entityCase_ == EntityOneofCase.UserSchedule) hash ^= UserSchedule.GetHashCode();
      if (entityCase_ == EntityOneofCase.O365V2ScanningTarget) hash ^= O365V2ScanningTarget.GetHashCode();
      if (entityCase_ == EntityOneofCase.O365V2ScanningTargetCredential) hash ^= O365V2ScanningTargetCredential.GetHashCode();
      if (entityCase_ == EntityOneofCase.IntuneV2ScanningTarget) hash ^= IntuneV2ScanningTarget.GetHashCode();
      if (entityCase_ == EntityOneofCase.IntuneV2ScanningTargetCredential) hash ^= IntuneV2ScanningTargetCredential.GetHashCode();
      // An empty name is skipped, consistent with it counting as unset.
      if (EntityName.Length != 0) hash ^= EntityName.GetHashCode();
      // Tested on the field, then hashed through the property, which returns that same field.
      if (headers_ != null) hash ^= Headers.GetHashCode();
      // The case number itself is mixed in, so two messages whose entities happen to hash alike
      // under different cases can still hash differently; with no entity this XORs 0 and changes
      // nothing.
      hash ^= (int) entityCase_;
      // Unknown fields also feed the hash, matching their role in Equals.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }
    #endregion

    /// <summary>
    /// The text is JSON produced by the library's diagnostic formatter, not the binary format that
    /// WriteTo produces.
    /// </summary>
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Hands the whole message to the stream's raw writer, which calls back into InternalWriteTo
    /// below through the IBufferMessage interface.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    /// <summary>
    /// Writes each present field as a tag followed by its length-prefixed body, in ascending
    /// field-number order; since only one branch can match entityCase_, at most one entity is
    /// written. Every tag here is the field number shifted left three bits with wire type 2,
    /// length-delimited, in the low bits.
    /// </summary>
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (entityCase_ == EntityOneofCase.AdsiSchedule) {
        // Tag 10 = (1 << 3) | 2 for field 1; fields up to 15 give tags up to 122, which fit in a
        // single varint byte.
        output.WriteRawTag(10);
        output.WriteMessage(AdsiSchedule);
      }
      if (entityCase_ == EntityOneofCase.AirWatchScanningTarget) {
        output.WriteRawTag(18);
        output.WriteMessage(AirWatchScanningTarget);
      }
      if (entityCase_ == EntityOneofCase.AirWatchScanningTargetCredential) {
        output.WriteRawTag(26);
        output.WriteMessage(AirWatchScanningTargetCredential);
      }
      if (entityCase_ == EntityOneofCase.AsDomain) {
        output.WriteRawTag(34);
        output.WriteMessage(AsDomain);
      }
      if (entityCase_ == EntityOneofCase.Asou) {
        output.WriteRawTag(42);
        output.WriteMessage(Asou);
      }
      if (entityCase_ == EntityOneofCase.AssetExclusion) {
        output.WriteRawTag(50);
        output.WriteMessage(AssetExclusion);
      }
      if (entityCase_ == EntityOneofCase.AssetTypeExclusion) {
        output.WriteRawTag(58);
        output.WriteMessage(AssetTypeExclusion);
      }
      if (entityCase_ == EntityOneofCase.AsSite) {
        output.WriteRawTag(66);
        output.WriteMessage(AsSite);
      }
      if (entityCase_ == EntityOneofCase.AsWorkGroup) {
        output.WriteRawTag(74);
        output.WriteMessage(AsWorkGroup);
      }
      if (entityCase_ == EntityOneofCase.AwsRegion) {
        output.WriteRawTag(82);
        output.WriteMessage(AwsRegion);
      }
      if (entityCase_ == EntityOneofCase.AwsScanningRegion) {
        output.WriteRawTag(90);
        output.WriteMessage(AwsScanningRegion);
      }
      if (entityCase_ == EntityOneofCase.AwsScanningRegionCredential) {
        output.WriteRawTag(98);
        output.WriteMessage(AwsScanningRegionCredential);
      }
      if (entityCase_ == EntityOneofCase.AzureFilter) {
        output.WriteRawTag(106);
        output.WriteMessage(AzureFilter);
      }
      if (entityCase_ == EntityOneofCase.AzureScanningTarget) {
        output.WriteRawTag(114);
        output.WriteMessage(AzureScanningTarget);
      }
      if (entityCase_ == EntityOneofCase.AzureScanningTargetCredential) {
        output.WriteRawTag(122);
        output.WriteMessage(AzureScanningTargetCredential);
      }
      if (entityCase_ == EntityOneofCase.ChromeOsScanningTarget) {
        // Field 16 gives tag (16 << 3) | 2 = 130, which no longer fits in one varint byte: the low
        // seven bits, 2, plus the continuation bit make 130, and 130 >> 7 = 1 follows, hence the
        // two-byte tags from here on.
        output.WriteRawTag(130, 1);
        output.WriteMessage(ChromeOsScanningTarget);
      }
      if (entityCase_ == EntityOneofCase.ChromeOsScanningTargetCredential) {
        output.WriteRawTag(138, 1);
        output.WriteMessage(ChromeOsScanningTargetCredential);
      }
      if (entityCase_ == EntityOneofCase.Credential) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(Credential);
      }
      if (entityCase_ == EntityOneofCase.DomainCredential) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(DomainCredential);
      }
      if (entityCase_ == EntityOneofCase.DomainExclusion) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(DomainExclusion);
      }
      if (entityCase_ == EntityOneofCase.InitialNetworkInterface) {
        output.WriteRawTag(170, 1);
        output.WriteMessage(InitialNetworkInterface);
      }
      if (entityCase_ == EntityOneofCase.IntuneScanningTarget) {
        output.WriteRawTag(178, 1);
        output.WriteMessage(IntuneScanningTarget);
      }
      if (entityCase_ == EntityOneofCase.IntuneScanningTargetCredential) {
        output.WriteRawTag(186, 1);
        output.WriteMessage(IntuneScanningTargetCredential);
      }
      if (entityCase_ == EntityOneofCase.IpExclusion) {
        output.WriteRawTag(194, 1);
        output.WriteMessage(IpExclusion);
      }
      if (entityCase_ == EntityOneofCase.IpScanRange) {
        output.WriteRawTag(202, 1);
        output.WriteMessage(IpScanRange);
      }
      if (entityCase_ == EntityOneofCase.IpScanRangeCredential) {
        output.WriteRawTag(210, 1);
        output.WriteMessage(IpScanRangeCredential);
      }
      if (entityCase_ == EntityOneofCase.O365ScanningTarget) {
        output.WriteRawTag(218, 1);
        output.WriteMessage(O365ScanningTarget);
      }
      if (entityCase_ == EntityOneofCase.O365ScanningTargetCredential) {
        output.WriteRawTag(226, 1);
        output.WriteMessage(O365ScanningTargetCredential);
      }
      if (entityCase_ == EntityOneofCase.ScanSchedule) {
        output.WriteRawTag(234, 1);
        output.WriteMessage(ScanSchedule);
      }
      if (entityCase_ == EntityOneofCase.SccmScanningTarget) {
        output.WriteRawTag(242, 1);
        output.WriteMessage(SccmScanningTarget);
      }
      if (entityCase_ == EntityOneofCase.SccmScanningTargetCredential) {
        output.WriteRawTag(250, 1);
        output.WriteMessage(SccmScanningTargetCredential);
      }
      if (entityCase_ == EntityOneofCase.UniqueIpCredential) {
        // Field 32 gives tag 258; its low seven bits are 2, so the first byte is 2 | 128 = 130,
        // and 258 >> 7 = 2 is the second byte.
        output.WriteRawTag(130, 2);
        output.WriteMessage(UniqueIpCredential);
      }
      if (entityCase_ == EntityOneofCase.UniqueWindowsCredential) {
        output.WriteRawTag(138, 2);
        output.WriteMessage(UniqueWindowsCredential);
      }
      if (entityCase_ == EntityOneofCase.UserSchedule) {
        output.WriteRawTag(146, 2);
        output.WriteMessage(UserSchedule);
      }
      // The name comes between UserSchedule (34) and the second run of entities because its field
      // number, 35, falls there; tag 282 encodes as 154, 2. An empty name writes nothing at all.
      if (EntityName.Length != 0) {
        output.WriteRawTag(154, 2);
        output.WriteString(EntityName);
      }
      // Headers, field 36, tag 290 encoded as 162, 2, is written only while non-null.
      if (headers_ != null) {
        output.WriteRawTag(162, 2);
        output.WriteMessage(Headers);
      }
      // The oneof resumes with fields 37 to 40; field 37 gives tag 298, encoded as 170, 2.
      if (entityCase_ == EntityOneofCase.O365V2ScanningTarget) {
        output.WriteRawTag(170, 2);
        output.WriteMessage(O365V2ScanningTarget);
      }
      if (entityCase_ == EntityOneofCase.O365V2ScanningTargetCredential) {
        output.WriteRawTag(178, 2);
        output.WriteMessage(O365V2ScanningTargetCredential);
      }
      if (entityCase_ == EntityOneofCase.IntuneV2ScanningTarget) {
        output.WriteRawTag(186, 2);
        output.WriteMessage(IntuneV2ScanningTarget);
      }
      if (entityCase_ == EntityOneofCase.IntuneV2ScanningTargetCredential) {
        output.WriteRawTag(194, 2);
        output.WriteMessage(IntuneV2ScanningTargetCredential);
      }
      // Unknown fields are appended after every known field.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    /// <summary>
    /// Must add up exactly the bytes InternalWriteTo emits: for each present field, the tag length
    /// plus the length prefix and body that ComputeMessageSize or ComputeStringSize returns. If a
    /// field were added to or removed from only one of the two methods, the computed size would
    /// disagree with the bytes written.
    /// </summary>
    public int CalculateSize() {
      // A message with no entity, an empty name, no Headers and no unknown fields adds nothing
      // here and so has size 0.
      int size = 0;
      if (entityCase_ == EntityOneofCase.AdsiSchedule) {
        // Tags for fields 1 to 15 are at most 122 and take one byte, hence the 1.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AdsiSchedule);
      }
      if (entityCase_ == EntityOneofCase.AirWatchScanningTarget) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AirWatchScanningTarget);
      }
      if (entityCase_ == EntityOneofCase.AirWatchScanningTargetCredential) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AirWatchScanningTargetCredential);
      }
      if (entityCase_ == EntityOneofCase.AsDomain) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AsDomain);
      }
      if (entityCase_ == EntityOneofCase.Asou) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Asou);
      }
      if (entityCase_ == EntityOneofCase.AssetExclusion) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AssetExclusion);
      }
      if (entityCase_ == EntityOneofCase.AssetTypeExclusion) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AssetTypeExclusion);
      }
      if (entityCase_ == EntityOneofCase.AsSite) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AsSite);
      }
      if (entityCase_ == EntityOneofCase.AsWorkGroup) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AsWorkGroup);
      }
      if (entityCase_ == EntityOneofCase.AwsRegion) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AwsRegion);
      }
      if (entityCase_ == EntityOneofCase.AwsScanningRegion) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AwsScanningRegion);
      }
      if (entityCase_ == EntityOneofCase.AwsScanningRegionCredential) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AwsScanningRegionCredential);
      }
      if (entityCase_ == EntityOneofCase.AzureFilter) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AzureFilter);
      }
      if (entityCase_ == EntityOneofCase.AzureScanningTarget) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AzureScanningTarget);
      }
      if (entityCase_ == EntityOneofCase.AzureScanningTargetCredential) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AzureScanningTargetCredential);
      }
      if (entityCase_ == EntityOneofCase.ChromeOsScanningTarget) {
        // From field 16 on, tags are 130 or more and take two bytes, hence the 2; two varint bytes
        // hold values up to 16383, so every field up to 40 (tag 322) stays within two.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ChromeOsScanningTarget);
      }
      if (entityCase_ == EntityOneofCase.ChromeOsScanningTargetCredential) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ChromeOsScanningTargetCredential);
      }
      if (entityCase_ == EntityOneofCase.Credential) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Credential);
      }
      if (entityCase_ == EntityOneofCase.DomainCredential) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DomainCredential);
      }
      if (entityCase_ == EntityOneofCase.DomainExclusion) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DomainExclusion);
      }
      if (entityCase_ == EntityOneofCase.InitialNetworkInterface) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(InitialNetworkInterface);
      }
      if (entityCase_ == EntityOneofCase.IntuneScanningTarget) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IntuneScanningTarget);
      }
      if (entityCase_ == EntityOneofCase.IntuneScanningTargetCredential) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IntuneScanningTargetCredential);
      }
      if (entityCase_ == EntityOneofCase.IpExclusion) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IpExclusion);
      }
      if (entityCase_ == EntityOneofCase.IpScanRange) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IpScanRange);
      }
      if (entityCase_ == EntityOneofCase.IpScanRangeCredential) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IpScanRangeCredential);
      }
      if (entityCase_ == EntityOneofCase.O365ScanningTarget) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(O365ScanningTarget);
      }
      if (entityCase_ == EntityOneofCase.O365ScanningTargetCredential) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(O365ScanningTargetCredential);
      }
      if (entityCase_ == EntityOneofCase.ScanSchedule) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ScanSchedule);
      }
      if (entityCase_ == EntityOneofCase.SccmScanningTarget) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SccmScanningTarget);
      }
      if (entityCase_ == EntityOneofCase.SccmScanningTargetCredential) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SccmScanningTargetCredential);
      }
      if (entityCase_ == EntityOneofCase.UniqueIpCredential) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(UniqueIpCredential);
      }
      if (entityCase_ == EntityOneofCase.UniqueWindowsCredential) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(UniqueWindowsCredential);
      }
      if (entityCase_ == EntityOneofCase.UserSchedule) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(UserSchedule);
      }
      if (entityCase_ == EntityOneofCase.O365V2ScanningTarget) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(O365V2ScanningTarget);
      }
      if (entityCase_ == EntityOneofCase.O365V2ScanningTargetCredential) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(O365V2ScanningTargetCredential);
      }
      if (entityCase_ == EntityOneofCase.IntuneV2ScanningTarget) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IntuneV2ScanningTarget);
      }
      if (entityCase_ == EntityOneofCase.IntuneV2ScanningTargetCredential) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IntuneV2ScanningTargetCredential);
      }
      if (EntityName.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes. For example, a
        // five-character ASCII name costs 2 for the tag, 1 for the length and 5 for the text, 8
        // bytes in all.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(EntityName);
      }
      if (headers_ != null) {
        // Counted only while Headers is non-null, matching the write side: 2 for tag 290 plus the
        // length-prefixed size of the headers message.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Headers);
      }
      if (_unknownFields != null) {
        // The preserved unknown fields report their own encoded size.
        size += _unknownFields.CalculateSize();
      }
      // The total is the byte length of the encoded message.
      return size;
    }

    /// <summary>
    /// Folds other into this message: a non-empty name overwrites, Headers merges field by field,
    /// and the entity either merges into the same case or replaces a different one. A null other is
    /// ignored.
    /// </summary>
    public void MergeFrom(SyncScanningServiceSendOneRequest other) {
      if (other == null) {
        return;
      }
      // An empty name in other counts as unset, so it never clears a name already set here.
      if (other.EntityName.Length != 0) {
        EntityName = other.EntityName;
      }
      if (other.headers_ != null) {
        // When this side has no Headers, an empty one is created first and merged into, rather
        // than taking other's Headers object by reference.
        if (headers_ == null) {
          Headers = new global::Ralvorix.Stream.GRPC.Headers();
        }
        Headers.MergeFrom(other.Headers);
      }
      // Dispatches on other's case; when other has no entity no branch runs and this message's
      // entity stays as it is.
      switch (other.EntityCase) {
        case EntityOneofCase.AdsiSchedule:
          // The getter returns null both when no entity is set and when a different case is
          // active, so in either situation a fresh instance is assigned, which switches
          // entityCase_ and drops the previous entity. When the same case is already active, the
          // existing entity is merged into in place.
          if (AdsiSchedule == null) {
            AdsiSchedule = new global::Ralvorix.ScanningAPI.GRPC.AdsiSchedule();
          }
          // The entity's own MergeFrom then folds other's fields into the existing or newly
          // created instance.
          AdsiSchedule.MergeFrom(other.AdsiSchedule);
          break;
        case EntityOneofCase.AirWatchScanningTarget:
          if (AirWatchScanningTarget == null) {
            AirWatchScanningTarget = new global::Ralvorix.ScanningAPI.GRPC.AirWatchScanningTarget();
          }
          AirWatchScanningTarget.MergeFrom(other.AirWatchScanningTarget);
          break;
        case EntityOneofCase.AirWatchScanningTargetCredential:
          if (AirWatchScanningTargetCredential == null) {
            AirWatchScanningTargetCredential = new global::Ralvorix.ScanningAPI.GRPC.AirWatchScanningTargetCredential();
          }
          AirWatchScanningTargetCredential.MergeFrom(other.AirWatchScanningTargetCredential);
          break;
        case EntityOneofCase.AsDomain:
          if (AsDomain == null) {
            AsDomain = new global::Ralvorix.ScanningAPI.GRPC.AsDomain();
          }
          AsDomain.MergeFrom(other.AsDomain);
          break;
        case EntityOneofCase.Asou:
          if (Asou == null) {
            Asou = new global::Ralvorix.ScanningAPI.GRPC.Asou();
          }
          Asou.MergeFrom(other.Asou);
          break;
        case EntityOneofCase.AssetExclusion:
          if (AssetExclusion == null) {
            AssetExclusion = new global::Ralvorix.ScanningAPI.GRPC.AssetExclusion();
          }
          AssetExclusion.MergeFrom(other.AssetExclusion);
          break;
        case EntityOneofCase.AssetTypeExclusion:
          if (AssetTypeExclusion == null) {
            AssetTypeExclusion = new global::Ralvorix.ScanningAPI.GRPC.AssetTypeExclusion();
          }
          AssetTypeExclusion.MergeFrom(other.AssetTypeExclusion);
          break;
        case EntityOneofCase.AsSite:
          if (AsSite == null) {
            AsSite = new global::Ralvorix.ScanningAPI.GRPC.AsSite();
          }
          AsSite.MergeFrom(other.AsSite);
          break;
        case EntityOneofCase.AsWorkGroup:
          if (AsWorkGroup == null) {
            AsWorkGroup = new global::Ralvorix.ScanningAPI.GRPC.AsWorkGroup();
          }
          AsWorkGroup.MergeFrom(other.AsWorkGroup);
          break;
        case EntityOneofCase.AwsRegion:
          if (AwsRegion == null) {
            AwsRegion = new global::Ralvorix.ScanningAPI.GRPC.AwsRegion();
          }
          AwsRegion.MergeFrom(other.AwsRegion);
          break;
        case EntityOneofCase.AwsScanningRegion:
          if (AwsScanningRegion == null) {
            AwsScanningRegion = new global::Ralvorix.ScanningAPI.GRPC.AwsScanningRegion();
          }
          AwsScanningRegion.MergeFrom(other.AwsScanningRegion);
          break;
        case EntityOneofCase.AwsScanningRegionCredential:
          if (AwsScanningRegionCredential == null) {
            AwsScanningRegionCredential = new global::Ralvorix.ScanningAPI.GRPC.AwsScanningRegionCredential();
          }
          AwsScanningRegionCredential.MergeFrom(other.AwsScanningRegionCredential);
          break;
        case EntityOneofCase.AzureFilter:
          if (AzureFilter == null) {
            AzureFilter = new global::Ralvorix.ScanningAPI.GRPC.AzureFilter();
          }
          AzureFilter.MergeFrom(other.AzureFilter);
          break;
        case EntityOneofCase.AzureScanningTarget:
          if (AzureScanningTarget == null) {
            AzureScanningTarget = new global::Ralvorix.ScanningAPI.GRPC.AzureScanningTarget();
          }
          AzureScanningTarget.MergeFrom(other.AzureScanningTarget);
          break;
        case EntityOneofCase.AzureScanningTargetCredential:
          if (AzureScanningTargetCredential == null) {
            AzureScanningTargetCredential = new global::Ralvorix.ScanningAPI.GRPC.AzureScanningTargetCredential();
          }
          AzureScanningTargetCredential.MergeFrom(other.AzureScanningTargetCredential);
          break;
        case EntityOneofCase.ChromeOsScanningTarget:
          if (ChromeOsScanningTarget == null) {
            ChromeOsScanningTarget = new global::Ralvorix.ScanningAPI.GRPC.ChromeOsScanningTarget();
          }
          ChromeOsScanningTarget.MergeFrom(other.ChromeOsScanningTarget);
          break;
        case EntityOneofCase.ChromeOsScanningTargetCredential:
          if (ChromeOsScanningTargetCredential == null) {
            ChromeOsScanningTargetCredential = new global::Ralvorix.ScanningAPI.GRPC.ChromeOsScanningTargetCredential();
          }
          ChromeOsScanningTargetCredential.MergeFrom(other.ChromeOsScanningTargetCredential);
          break;
        case EntityOneofCase.Credential:
          // Example: if both sides hold a Credential, fields set in other's Credential are merged
          // into this one; if this side held a DomainCredential instead, a new Credential replaces
          // it and EntityCase becomes Credential.
          if (Credential == null) {
            Credential = new global::Ralvorix.ScanningAPI.GRPC.Credential();
          }
          Credential.MergeFrom(other.Credential);
          break;
        case EntityOneofCase.DomainCredential:
          if (DomainCredential == null) {
            DomainCredential = new global::Ralvorix.ScanningAPI.GRPC.DomainCredential();
          }
          DomainCredential.MergeFrom(other.DomainCredential);
          break;
        case EntityOneofCase.DomainExclusion:
          if (DomainExclusion == null) {
            DomainExclusion = new global::Ralvorix.ScanningAPI.GRPC.DomainExclusion();
          }
          DomainExclusion.MergeFrom(other.DomainExclusion);
          break;
        case EntityOneofCase.InitialNetworkInterface:
          if (InitialNetworkInterface == null) {
            InitialNetworkInterface = new global::Ralvorix.ScanningAPI.GRPC.InitialNetworkInterface();
          }
          InitialNetworkInterface.MergeFrom(other.InitialNetworkInterface);
          break;
        case EntityOneofCase.IntuneScanningTarget:
          if (IntuneScanningTarget == null) {
            IntuneScanningTarget = new global::Ralvorix.ScanningAPI.GRPC.IntuneScanningTarget();
          }
          IntuneScanningTarget.MergeFrom(other.IntuneScanningTarget);
          break;
        case EntityOneofCase.IntuneScanningTargetCredential:
          if (IntuneScanningTargetCredential == null) {
            IntuneScanningTargetCredential = new global::Ralvorix.ScanningAPI.GRPC.IntuneScanningTargetCredential();
          }
          IntuneScanningTargetCredential.MergeFrom(other.IntuneScanningTargetCredential);
          break;
        case EntityOneofCase.IpExclusion:
          if (IpExclusion == null) {
            IpExclusion = new global::Ralvorix.ScanningAPI.GRPC.IpExclusion();
          }
          IpExclusion.MergeFrom(other.IpExclusion);
          break;
        case EntityOneofCase.IpScanRange:
          if (IpScanRange == null) {
            IpScanRange = new global::Ralvorix.ScanningAPI.GRPC.IpScanRange();
          }
          IpScanRange.MergeFrom(other.IpScanRange);
          break;
        case EntityOneofCase.IpScanRangeCredential:
          if (IpScanRangeCredential == null) {
            IpScanRangeCredential = new global::Ralvorix.ScanningAPI.GRPC.IpScanRangeCredential();
          }
          IpScanRangeCredential.MergeFrom(other.IpScanRangeCredential);
          break;
        case EntityOneofCase.O365ScanningTarget:
          if (O365ScanningTarget == null) {
            O365ScanningTarget = new global::Ralvorix.ScanningAPI.GRPC.O365ScanningTarget();
          }
          O365ScanningTarget.MergeFrom(other.O365ScanningTarget);
          break;
        case EntityOneofCase.O365ScanningTargetCredential:
          if (O365ScanningTargetCredential == null) {
            O365ScanningTargetCredential = new global::Ralvorix.ScanningAPI.GRPC.O365ScanningTargetCredential();
          }
          O365ScanningTargetCredential.MergeFrom(other.O365ScanningTargetCredential);
          break;
        case EntityOneofCase.ScanSchedule:
          if (ScanSchedule == null) {
            ScanSchedule = new global::Ralvorix.ScanningAPI.GRPC.ScanSchedule();
          }
          ScanSchedule.MergeFrom(other.ScanSchedule);
          break;
        case EntityOneofCase.SccmScanningTarget:
          if (SccmScanningTarget == null) {
            SccmScanningTarget = new global::Ralvorix.ScanningAPI.GRPC.SccmScanningTarget();
          }
          SccmScanningTarget.MergeFrom(other.SccmScanningTarget);
          break;
        case EntityOneofCase.SccmScanningTargetCredential:
          if (SccmScanningTargetCredential == null) {
            SccmScanningTargetCredential = new global::Ralvorix.ScanningAPI.GRPC.SccmScanningTargetCredential();
          }
          SccmScanningTargetCredential.MergeFrom(other.SccmScanningTargetCredential);
          break;
        case EntityOneofCase.UniqueIpCredential:
          if (UniqueIpCredential == null) {
            UniqueIpCredential = new global::Ralvorix.ScanningAPI.GRPC.UniqueIpCredential();
          }
          UniqueIpCredential.MergeFrom(other.UniqueIpCredential);
          break;
        case EntityOneofCase.UniqueWindowsCredential:
          if (UniqueWindowsCredential == null) {
            UniqueWindowsCredential = new global::Ralvorix.ScanningAPI.GRPC.UniqueWindowsCredential();
          }
          UniqueWindowsCredential.MergeFrom(other.UniqueWindowsCredential);
          break;
        case EntityOneofCase.UserSchedule:
          if (UserSchedule == null) {
            UserSchedule = new global::Ralvorix.ScanningAPI.GRPC.UserSchedule();
          }
          UserSchedule.MergeFrom(other.UserSchedule);
          break;
        case EntityOneofCase.O365V2ScanningTarget:
          if (O365V2ScanningTarget == null) {
            O365V2ScanningTarget = new global::Ralvorix.ScanningAPI.GRPC.O365V2ScanningTarget();
          }
          O365V2ScanningTarget.MergeFrom(other.O365V2ScanningTarget);
          break;
        case EntityOneofCase.O365V2ScanningTargetCredential:
          if (O365V2ScanningTargetCredential == null) {
            O365V2ScanningTargetCredential = new global::Ralvorix.ScanningAPI.GRPC.O365V2ScanningTargetCredential();
          }
          O365V2ScanningTargetCredential.MergeFrom(other.O365V2ScanningTargetCredential);
          break;
        case EntityOneofCase.IntuneV2ScanningTarget:
          if (IntuneV2ScanningTarget == null) {
            IntuneV2ScanningTarget = new global::Ralvorix.ScanningAPI.GRPC.IntuneV2ScanningTarget();
          }
          IntuneV2ScanningTarget.MergeFrom(other.IntuneV2ScanningTarget);
          break;
        case EntityOneofCase.IntuneV2ScanningTargetCredential:
          if (IntuneV2ScanningTargetCredential == null) {
            IntuneV2ScanningTargetCredential = new global::Ralvorix.ScanningAPI.GRPC.IntuneV2ScanningTargetCredential();
          }
          IntuneV2ScanningTargetCredential.MergeFrom(other.IntuneV2ScanningTargetCredential);
          break;
      }

      // Unknown fields from both sides are combined into this message's set.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads a serialized message from the stream into this instance; the stream's raw reader calls
    /// back into InternalMergeFrom below.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    /// <summary>
    /// Reads tag after tag and lets each tag pick the field to fill. Fields whose tags do not
    /// appear keep their current values, so reading into a non-empty instance merges rather than
    /// resets.
    /// </summary>
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 when no more input remains for this message, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed below, including a known field number sent with a different wire
            // type, which gives a different tag value, is stored in _unknownFields instead of
            // being dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // Reads into a new instance. When the same case is already active, the current entity
            // is copied in first, so repeated occurrences of the field on the wire merge; any
            // other active case is replaced once the setter runs.
            AdsiSchedule subBuilder = new AdsiSchedule();
            if (entityCase_ == EntityOneofCase.AdsiSchedule) {
              subBuilder.MergeFrom(AdsiSchedule);
            }
            // ReadMessage reads the length prefix and then the nested fields into subBuilder,
            // limited to that many bytes.
            input.ReadMessage(subBuilder);
            // The setter stores the built entity and switches entityCase_, discarding any other
            // entity read earlier.
            AdsiSchedule = subBuilder;
            break;
          }
          case 18: {
            AirWatchScanningTarget subBuilder = new AirWatchScanningTarget();
            if (entityCase_ == EntityOneofCase.AirWatchScanningTarget) {
              subBuilder.MergeFrom(AirWatchScanningTarget);
            }
            input.ReadMessage(subBuilder);
            AirWatchScanningTarget = subBuilder;
            break;
          }
          case 26: {
            AirWatchScanningTargetCredential subBuilder = new AirWatchScanningTargetCredential();
            if (entityCase_ == EntityOneofCase.AirWatchScanningTargetCredential) {
              subBuilder.MergeFrom(AirWatchScanningTargetCredential);
            }
            input.ReadMessage(subBuilder);
            AirWatchScanningTargetCredential = subBuilder;
            break;
          }
          case 34: {
            AsDomain subBuilder = new AsDomain();
            if (entityCase_ == EntityOneofCase.AsDomain) {
              subBuilder.MergeFrom(AsDomain);
            }
            input.ReadMessage(subBuilder);
            AsDomain = subBuilder;
            break;
          }
          case 42: {
            Asou subBuilder = new Asou();
            if (entityCase_ == EntityOneofCase.Asou) {
              subBuilder.MergeFrom(Asou);
            }
            input.ReadMessage(subBuilder);
            Asou = subBuilder;
            break;
          }
          case 50: {
            AssetExclusion subBuilder = new AssetExclusion();
            if (entityCase_ == EntityOneofCase.AssetExclusion) {
              subBuilder.MergeFrom(AssetExclusion);
            }
            input.ReadMessage(subBuilder);
            AssetExclusion = subBuilder;
            break;
          }
          case 58: {
            AssetTypeExclusion subBuilder = new AssetTypeExclusion();
            if (entityCase_ == EntityOneofCase.AssetTypeExclusion) {
              subBuilder.MergeFrom(AssetTypeExclusion);
            }
            input.ReadMessage(subBuilder);
            AssetTypeExclusion = subBuilder;
            break;
          }
          case 66: {
            AsSite subBuilder = new AsSite();
            if (entityCase_ == EntityOneofCase.AsSite) {
              subBuilder.MergeFrom(AsSite);
            }
            input.ReadMessage(subBuilder);
            AsSite = subBuilder;
            break;
          }
          case 74: {
            AsWorkGroup subBuilder = new AsWorkGroup();
            if (entityCase_ == EntityOneofCase.AsWorkGroup) {
              subBuilder.MergeFrom(AsWorkGroup);
            }
            input.ReadMessage(subBuilder);
            AsWorkGroup = subBuilder;
            break;
          }
          case 82: {
            AwsRegion subBuilder = new AwsRegion();
            if (entityCase_ == EntityOneofCase.AwsRegion) {
              subBuilder.MergeFrom(AwsRegion);
            }
            input.ReadMessage(subBuilder);
            AwsRegion = subBuilder;
            break;
          }
          case 90: {
            AwsScanningRegion subBuilder = new AwsScanningRegion();
            if (entityCase_ == EntityOneofCase.AwsScanningRegion) {
              subBuilder.MergeFrom(AwsScanningRegion);
            }
            input.ReadMessage(subBuilder);
            AwsScanningRegion = subBuilder;
            break;
          }
          case 98: {
            AwsScanningRegionCredential subBuilder = new AwsScanningRegionCredential();
            if (entityCase_ == EntityOneofCase.AwsScanningRegionCredential) {
              subBuilder.MergeFrom(AwsScanningRegionCredential);
            }
            input.ReadMessage(subBuilder);
            AwsScanningRegionCredential = subBuilder;
            break;
          }
          case 106: {
            AzureFilter subBuilder = new AzureFilter();
            if (entityCase_ == EntityOneofCase.AzureFilter) {
              subBuilder.MergeFrom(AzureFilter);
            }
            input.ReadMessage(subBuilder);
            AzureFilter = subBuilder;
            break;
          }
          case 114: {
            AzureScanningTarget subBuilder = new AzureScanningTarget();
            if (entityCase_ == EntityOneofCase.AzureScanningTarget) {
              subBuilder.MergeFrom(AzureScanningTarget);
            }
            input.ReadMessage(subBuilder);
            AzureScanningTarget = subBuilder;
            break;
          }
          case 122: {
            AzureScanningTargetCredential subBuilder = new AzureScanningTargetCredential();
            if (entityCase_ == EntityOneofCase.AzureScanningTargetCredential) {
              subBuilder.MergeFrom(AzureScanningTargetCredential);
            }
            input.ReadMessage(subBuilder);
            AzureScanningTargetCredential = subBuilder;
            break;
          }
          // Tag 130 is the value of the two bytes 130, 1 that InternalWriteTo emits for field 16;
          // ReadTag has already combined the varint bytes into one number.
          case 130: {
            ChromeOsScanningTarget subBuilder = new ChromeOsScanningTarget();
            if (entityCase_ == EntityOneofCase.ChromeOsScanningTarget) {
              subBuilder.MergeFrom(ChromeOsScanningTarget);
            }
            input.ReadMessage(subBuilder);
            ChromeOsScanningTarget = subBuilder;
            break;
          }
          case 138: {
            ChromeOsScanningTargetCredential subBuilder = new ChromeOsScanningTargetCredential();
            if (entityCase_ == EntityOneofCase.ChromeOsScanningTargetCredential) {
              subBuilder.MergeFrom(ChromeOsScanningTargetCredential);
            }
            input.ReadMessage(subBuilder);
            ChromeOsScanningTargetCredential = subBuilder;
            break;
          }
          // Tag 146 = (18 << 3) | 2; the same merge-or-replace pattern applies as for every entity
          // case.
          case 146: {
            Credential subBuilder = new Credential();
            if (entityCase_ == EntityOneofCase.Credential) {
              subBuilder.MergeFrom(Credential);
            }
            input.ReadMessage(subBuilder);
            Credential = subBuilder;
            break;
          }
          case 154: {
            DomainCredential subBuilder = new DomainCredential();
            if (entityCase_ == EntityOneofCase.DomainCredential) {
              subBuilder.MergeFrom(DomainCredential);
            }
            input.ReadMessage(subBuilder);
            DomainCredential = subBuilder;
            break;
          }
          case 162: {
            DomainExclusion subBuilder = new DomainExclusion();
            if (entityCase_ == EntityOneofCase.DomainExclusion) {
              subBuilder.MergeFrom(DomainExclusion);
            }
            input.ReadMessage(subBuilder);
            DomainExclusion = subBuilder;
            break;
          }
          case 170: {
            InitialNetworkInterface subBuilder = new InitialNetworkInterface();
            if (entityCase_ == EntityOneofCase.InitialNetworkInterface) {
              subBuilder.MergeFrom(InitialNetworkInterface);
            }
            input.ReadMessage(subBuilder);
            InitialNetworkInterface = subBuilder;
            break;
          }
          case 178: {
            IntuneScanningTarget subBuilder = new IntuneScanningTarget();
            if (entityCase_ == EntityOneofCase.IntuneScanningTarget) {
              subBuilder.MergeFrom(IntuneScanningTarget);
            }
            input.ReadMessage(subBuilder);
            IntuneScanningTarget = subBuilder;
            break;
          }
          case 186: {
            IntuneScanningTargetCredential subBuilder = new IntuneScanningTargetCredential();
            if (entityCase_ == EntityOneofCase.IntuneScanningTargetCredential) {
              subBuilder.MergeFrom(IntuneScanningTargetCredential);
            }
            input.ReadMessage(subBuilder);
            IntuneScanningTargetCredential = subBuilder;
            break;
          }
          case 194: {
            IpExclusion subBuilder = new IpExclusion();
            if (entityCase_ == EntityOneofCase.IpExclusion) {
              subBuilder.MergeFrom(IpExclusion);
            }
            input.ReadMessage(subBuilder);
            IpExclusion = subBuilder;
            break;
          }
          case 202: {
            IpScanRange subBuilder = new IpScanRange();
            if (entityCase_ == EntityOneofCase.IpScanRange) {
              subBuilder.MergeFrom(IpScanRange);
            }
            input.ReadMessage(subBuilder);
            IpScanRange = subBuilder;
            break;
          }
          case 210: {
            IpScanRangeCredential subBuilder = new IpScanRangeCredential();
            if (entityCase_ == EntityOneofCase.IpScanRangeCredential) {
              subBuilder.MergeFrom(IpScanRangeCredential);
            }
            input.ReadMessage(subBuilder);
            IpScanRangeCredential = subBuilder;
            break;
          }
          case 218: {
            O365ScanningTarget subBuilder = new O365ScanningTarget();
            if (entityCase_ == EntityOneofCase.O365ScanningTarget) {
              subBuilder.MergeFrom(O365ScanningTarget);
            }
            input.ReadMessage(subBuilder);
            O365ScanningTarget = subBuilder;
            break;
          }
          case 226: {
            O365ScanningTargetCredential subBuilder = new O365ScanningTargetCredential();
            if (entityCase_ == EntityOneofCase.O365ScanningTargetCredential) {
              subBuilder.MergeFrom(O365ScanningTargetCredential);
            }
            input.ReadMessage(subBuilder);
            O365ScanningTargetCredential = subBuilder;
            break;
          }
          case 234: {
            ScanSchedule subBuilder = new ScanSchedule();
            if (entityCase_ == EntityOneofCase.ScanSchedule) {
              subBuilder.MergeFrom(ScanSchedule);
            }
            input.ReadMessage(subBuilder);
            ScanSchedule = subBuilder;
            break;
          }
          case 242: {
            SccmScanningTarget subBuilder = new SccmScanningTarget();
            if (entityCase_ == EntityOneofCase.SccmScanningTarget) {
              subBuilder.MergeFrom(SccmScanningTarget);
            }
            input.ReadMessage(subBuilder);
            SccmScanningTarget = subBuilder;
            break;
          }
          case 250: {
            SccmScanningTargetCredential subBuilder = new SccmScanningTargetCredential();
            if (entityCase_ == EntityOneofCase.SccmScanningTargetCredential) {
              subBuilder.MergeFrom(SccmScanningTargetCredential);
            }
            input.ReadMessage(subBuilder);
            SccmScanningTargetCredential = subBuilder;
            break;
          }
          // Tag 258 = (32 << 3) | 2, written on the wire as the bytes 130, 2.
          case 258: {
            UniqueIpCredential subBuilder = new UniqueIpCredential();
            if (entityCase_ == EntityOneofCase.UniqueIpCredential) {
              subBuilder.MergeFrom(UniqueIpCredential);
            }
            input.ReadMessage(subBuilder);
            UniqueIpCredential = subBuilder;
            break;
          }
          case 266: {
            UniqueWindowsCredential subBuilder = new UniqueWindowsCredential();
            if (entityCase_ == EntityOneofCase.UniqueWindowsCredential) {
              subBuilder.MergeFrom(UniqueWindowsCredential);
            }
            input.ReadMessage(subBuilder);
            UniqueWindowsCredential = subBuilder;
            break;
          }
          case 274: {
            UserSchedule subBuilder = new UserSchedule();
            if (entityCase_ == EntityOneofCase.UserSchedule) {
              subBuilder.MergeFrom(UserSchedule);
            }
            input.ReadMessage(subBuilder);
            UserSchedule = subBuilder;
            break;
          }
          case 282: {
            // Each occurrence overwrites the name, so when the field repeats the last one read
            // wins.
            EntityName = input.ReadString();
            break;
          }
          case 290: {
            // Headers is read into the existing instance when there is one, so repeated Headers
            // fields on the wire merge into a single message.
            if (headers_ == null) {
              Headers = new global::Ralvorix.Stream.GRPC.Headers();
            }
            input.ReadMessage(Headers);
            break;
          }
          // Tag 298 = (37 << 3) | 2, where the second run of entity fields begins after the name
          // (282) and Headers (290).
          case 298: {
            O365V2ScanningTarget subBuilder = new O365V2ScanningTarget();
            if (entityCase_ == EntityOneofCase.O365V2ScanningTarget) {
              subBuilder.MergeFrom(O365V2ScanningTarget);
            }
            input.ReadMessage(subBuilder);
            O365V2ScanningTarget = subBuilder;
            break;
          }
          case 306: {
            O365V2ScanningTargetCredential subBuilder = new O365V2ScanningTargetCredential();
            if (entityCase_ == EntityOneofCase.O365V2ScanningTargetCredential) {
              subBuilder.MergeFrom(O365V2ScanningTargetCredential);
            }
            input.ReadMessage(subBuilder);
            O365V2ScanningTargetCredential = subBuilder;
            break;
          }
          case 314: {
            IntuneV2ScanningTarget subBuilder = new IntuneV2ScanningTarget();
            if (entityCase_ == EntityOneofCase.IntuneV2ScanningTarget) {
              subBuilder.MergeFrom(IntuneV2ScanningTarget);
            }
            input.ReadMessage(subBuilder);
            IntuneV2ScanningTarget = subBuilder;
            break;
          }
          // Tag 322 = (40 << 3) | 2, the largest tag listed here; any tag above it goes to the
          // default branch.
          case 322: {
            IntuneV2ScanningTargetCredential subBuilder = new IntuneV2ScanningTargetCredential();
            if (entityCase_ == EntityOneofCase.IntuneV2ScanningTargetCredential) {
              subBuilder.MergeFrom(IntuneV2ScanningTargetCredential);
            }
            input.ReadMessage(subBuilder);
            IntuneV2ScanningTargetCredential = subBuilder;
            break;
          }
        }
      }
    }
  }

}
#endregion
