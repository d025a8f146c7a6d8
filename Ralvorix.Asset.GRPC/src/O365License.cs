#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

#region Messages
/// <summary>
/// Sealed message type. A field counts as unset whenever its reference is null, and every method
/// below tests the backing field for null rather than looking at any inner value.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
[global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
public sealed class O365License : pb::IMessage<O365License>
    , pb::IBufferMessage
{
  /// <summary>
  /// Shared parser. Its factory hands out a fresh empty instance, which parsing then fills through
  /// InternalMergeFrom.
  /// </summary>
  private static readonly pb::MessageParser<O365License> _parser = new pb::MessageParser<O365License>(() => new O365License());
  /// <summary>
  /// Holds fields read from the wire whose tags this type does not handle. It stays null until the
  /// first such field arrives, so every use checks for null first.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  public static pb::MessageParser<O365License> Parser { get { return _parser; } }

  /// <summary>
  /// Finds this message's descriptor by its position in the list of messages declared in the same
  /// file, so the index must match this message's place in that list.
  /// </summary>
  public static pbr::MessageDescriptor Descriptor {
    get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[716]; }
  }

  /// <summary>
  /// The explicit interface member returns the same static descriptor, so reflection through
  /// IMessage and through the type itself agree.
  /// </summary>
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  /// <summary>
  /// Codec for the repeated field. 114 is field 14 with wire type 2 (length-delimited): 14 &lt;&lt;
  /// 3 | 2 = 112 + 2. Each list entry is written and read with that tag and parsed with the service
  /// plan parser.
  /// </summary>
  private static readonly pb::FieldCodec<global::Ralvorix.Asset.GRPC.O365ServicePlan> _repeated_servicePlans_codec
      = pb::FieldCodec.ForMessage(114, global::Ralvorix.Asset.GRPC.O365ServicePlan.Parser);
  /// <summary>
  /// Created here, so the list is never null. Callers change its contents through ServicePlans but
  /// cannot swap in another list; only the copy constructor assigns it, which a readonly field
  /// allows inside a constructor.
  /// </summary>
  private readonly pbc::RepeatedField<global::Ralvorix.Asset.GRPC.O365ServicePlan> servicePlans_ = new pbc::RepeatedField<global::Ralvorix.Asset.GRPC.O365ServicePlan>();

  public O365License() {
  }

  /// <summary>
  /// Deep copy. Each set sub-message is cloned, so changing the copy leaves the source alone; unset
  /// ones stay null, and the list and unknown fields are copied as well.
  /// </summary>
  public O365License(O365License other) : this() {
    o365LicenseId_ = other.o365LicenseId_ != null ? other.o365LicenseId_.Clone() : null;
    o365OrganizationId_ = other.o365OrganizationId_ != null ? other.o365OrganizationId_.Clone() : null;
    o365Skuid_ = other.o365Skuid_ != null ? other.o365Skuid_.Clone() : null;
    capabilityStatus_ = other.capabilityStatus_ != null ? other.capabilityStatus_.Clone() : null;
    consumedUnits_ = other.consumedUnits_ != null ? other.consumedUnits_.Clone() : null;
    prepaidUnitsEnabled_ = other.prepaidUnitsEnabled_ != null ? other.prepaidUnitsEnabled_.Clone() : null;
    prepaidUnitsSuspended_ = other.prepaidUnitsSuspended_ != null ? other.prepaidUnitsSuspended_.Clone() : null;
    prepaidUnitWarning_ = other.prepaidUnitWarning_ != null ? other.prepaidUnitWarning_.Clone() : null;
    skuPartNumber_ = other.skuPartNumber_ != null ? other.skuPartNumber_.Clone() : null;
    appliesTo_ = other.appliesTo_ != null ? other.appliesTo_.Clone() : null;
    o365LicenseKey_ = other.o365LicenseKey_ != null ? other.o365LicenseKey_.Clone() : null;
    o365OrganizationKey_ = other.o365OrganizationKey_ != null ? other.o365OrganizationKey_.Clone() : null;
    name_ = other.name_ != null ? other.name_.Clone() : null;
    // Replaces the empty list from the field initializer with a clone of the source's list.
    servicePlans_ = other.servicePlans_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  /// <summary>
  /// Returns an independent copy built by the copy constructor.
  /// </summary>
  public O365License Clone() {
    return new O365License(this);
  }

  /// <summary>Field number for the "o365LicenseId" field.</summary>
  public const int O365LicenseIdFieldNumber = 1;
  /// <summary>
  /// Null means the field is absent: it is not written, not counted in the size and not mixed into
  /// the hash.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString o365LicenseId_;
  /// <summary>
  /// Marked obsolete, so callers outside this class get a compiler warning. The property still
  /// reads and writes normally, and the field is still serialised and parsed.
  /// </summary>
  [global::System.ObsoleteAttribute]
  public global::Ralvorix.Stream.GRPC.NullableString O365LicenseId {
    get { return o365LicenseId_; }
    set {
      o365LicenseId_ = value;
    }
  }

  /// <summary>Field number for the "o365OrganizationId" field.</summary>
  public const int O365OrganizationIdFieldNumber = 2;
  private global::Ralvorix.Stream.GRPC.NullableString o365OrganizationId_;
  [global::System.ObsoleteAttribute]
  public global::Ralvorix.Stream.GRPC.NullableString O365OrganizationId {
    get { return o365OrganizationId_; }
    set {
      o365OrganizationId_ = value;
    }
  }

  /// <summary>Field number for the "o365Skuid" field.</summary>
  public const int O365SkuidFieldNumber = 3;
  private global::Ralvorix.Stream.GRPC.NullableString o365Skuid_;
  public global::Ralvorix.Stream.GRPC.NullableString O365Skuid {
    get { return o365Skuid_; }
    set {
      o365Skuid_ = value;
    }
  }

  /// <summary>Field number for the "capabilityStatus" field.</summary>
  public const int CapabilityStatusFieldNumber = 4;
  private global::Ralvorix.Stream.GRPC.NullableString capabilityStatus_;
  public global::Ralvorix.Stream.GRPC.NullableString CapabilityStatus {
    get { return capabilityStatus_; }
    set {
      capabilityStatus_ = value;
    }
  }

  /// <summary>Field number for the "consumedUnits" field.</summary>
  public const int ConsumedUnitsFieldNumber = 5;
  /// <summary>
  /// The unit counts use the NullableInt64 type from this namespace instead of the NullableString
  /// type from the Stream namespace. MergeFrom and parsing create that type when the field is first
  /// filled.
  /// </summary>
  private global::Ralvorix.Asset.GRPC.NullableInt64 consumedUnits_;
  public global::Ralvorix.Asset.GRPC.NullableInt64 ConsumedUnits {
    get { return consumedUnits_; }
    set {
      consumedUnits_ = value;
    }
  }

  /// <summary>Field number for the "prepaidUnitsEnabled" field.</summary>
  public const int PrepaidUnitsEnabledFieldNumber = 6;
  private global::Ralvorix.Asset.GRPC.NullableInt64 prepaidUnitsEnabled_;
  public global::Ralvorix.Asset.GRPC.NullableInt64 PrepaidUnitsEnabled {
    get { return prepaidUnitsEnabled_; }
    set {
      prepaidUnitsEnabled_ = value;
    }
  }

  /// <summary>Field number for the "prepaidUnitsSuspended" field.</summary>
  public const int PrepaidUnitsSuspendedFieldNumber = 7;
  private global::Ralvorix.Asset.GRPC.NullableInt64 prepaidUnitsSuspended_;
  public global::Ralvorix.Asset.GRPC.NullableInt64 PrepaidUnitsSuspended {
    get { return prepaidUnitsSuspended_; }
    set {
      prepaidUnitsSuspended_ = value;
    }
  }

  /// <summary>Field number for the "prepaidUnitWarning" field.</summary>
  public const int PrepaidUnitWarningFieldNumber = 8;
  private global::Ralvorix.Asset.GRPC.NullableInt64 prepaidUnitWarning_;
  public global::Ralvorix.Asset.GRPC.NullableInt64 PrepaidUnitWarning {
    get { return prepaidUnitWarning_; }
    set {
      prepaidUnitWarning_ = value;
    }
  }

  /// <summary>Field number for the "skuPartNumber" field.</summary>
  public const int SkuPartNumberFieldNumber = 9;
  private global::Ralvorix.Stream.GRPC.NullableString skuPartNumber_;
  public global::Ralvorix.Stream.GRPC.NullableString SkuPartNumber {
    get { return skuPartNumber_; }
    set {
      skuPartNumber_ = value;
    }
  }

  /// <summary>Field number for the "appliesTo" field.</summary>
  public const int AppliesToFieldNumber = 10;
  private global::Ralvorix.Stream.GRPC.NullableString appliesTo_;
  public global::Ralvorix.Stream.GRPC.NullableString AppliesTo {
    get { return appliesTo_; }
    set {
      appliesTo_ = value;
    }
  }

  /// <summary>Field number for the "o365LicenseKey" field.</summary>
  public const int O365LicenseKeyFieldNumber = 11;
  private global::Ralvorix.Stream.GRPC.NullableString o365LicenseKey_;
  [global::System.ObsoleteAttribute]
  public global::Ralvorix.Stream.GRPC.NullableString O365LicenseKey {
    get { return o365LicenseKey_; }
    set {
      o365LicenseKey_ = value;
    }
  }

  /// <summary>Field number for the "o365OrganizationKey" field.</summary>
  public const int O365OrganizationKeyFieldNumber = 12;
  private global::Ralvorix.Stream.GRPC.NullableString o365OrganizationKey_;
  [global::System.ObsoleteAttribute]
  public global::Ralvorix.Stream.GRPC.NullableString O365OrganizationKey {
    get { return o365OrganizationKey_; }
    set {
      o365OrganizationKey_ = value;
    }
  }

  /// <summary>Field number for the "name" field.</summary>
  public const int NameFieldNumber = 13;
  private global::Ralvorix.Stream.GRPC.NullableString name_;
  public global::Ralvorix.Stream.GRPC.NullableString Name {
    get { return name_; }
    set {
      name_ = value;
    }
  }

  /// <summary>Field number for the "servicePlans" field.</summary>
  public const int ServicePlansFieldNumber = 14;
  /// <summary>
  /// Get-only: the list is changed in place. With no setter, a caller cannot assign a different
  /// list.
  /// </summary>
  public pbc::RepeatedField<global::Ralvorix.Asset.GRPC.O365ServicePlan> ServicePlans {
    get { return servicePlans_; }
  }

  /// <summary>
  /// Falls through to the typed overload. Any object of another type becomes null after the as cast
  /// and so compares unequal.
  /// </summary>
  public override bool Equals(object other) {
    return Equals(other as O365License);
  }

  /// <summary>
  /// Compares field by field. The same reference returns true at once, and null returns false.
  /// </summary>
  public bool Equals(O365License other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two nulls as equal and a single null as unequal, and otherwise defers
    // to the sub-message's own Equals. So an unset field and a set but empty one are not equal.
    if (!object.Equals(O365LicenseId, other.O365LicenseId)) return false;
    if (!object.Equals(O365OrganizationId, other.O365OrganizationId)) return false;
    if (!object.Equals(O365Skuid, other.O365Skuid)) return false;
    if (!object.Equals(CapabilityStatus, other.CapabilityStatus)) return false;
    if (!object.Equals(ConsumedUnits, other.ConsumedUnits)) return false;
    if (!object.Equals(PrepaidUnitsEnabled, other.PrepaidUnitsEnabled)) return false;
    if (!object.Equals(PrepaidUnitsSuspended, other.PrepaidUnitsSuspended)) return false;
    if (!object.Equals(PrepaidUnitWarning, other.PrepaidUnitWarning)) return false;
    if (!object.Equals(SkuPartNumber, other.SkuPartNumber)) return false;
    if (!object.Equals(AppliesTo, other.AppliesTo)) return false;
    if (!object.Equals(O365LicenseKey, other.O365LicenseKey)) return false;
    if (!object.Equals(O365OrganizationKey, other.O365OrganizationKey)) return false;
    if (!object.Equals(Name, other.Name)) return false;
    // List equality compares the entries pairwise, so the same plans in a different order compare
    // unequal.
    if(!servicePlans_.Equals(other.servicePlans_)) return false;
    // Unknown fields count too. Two messages with equal known values but different unrecognised
    // tags are unequal.
    return Equals(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// XORs the hash of each set field into a seed of 1, and unset fields add nothing. Equal messages
  /// have the same fields set with equal values, so they get equal hashes.
  /// </summary>
  public override int GetHashCode() {
    int hash = 1;
    if (o365LicenseId_ != null) hash ^= O365LicenseId.GetHashCode();
    if (o365OrganizationId_ != null) hash ^= O365OrganizationId.GetHashCode();
    if (o365Skuid_ != null) hash ^= O365Skuid.GetHashCode();
    if (capabilityStatus_ != null) hash ^= CapabilityStatus.GetHashCode();
    if (consumedUnits_ != null) hash ^= ConsumedUnits.GetHashCode();
    if (prepaidUnitsEnabled_ != null) hash ^= PrepaidUnitsEnabled.GetHashCode();
    if (prepaidUnitsSuspended_ != null) hash ^= PrepaidUnitsSuspended.GetHashCode();
    if (prepaidUnitWarning_ != null) hash ^= PrepaidUnitWarning.GetHashCode();
    if (skuPartNumber_ != null) hash ^= SkuPartNumber.GetHashCode();
    if (appliesTo_ != null) hash ^= AppliesTo.GetHashCode();
    if (o365LicenseKey_ != null) hash ^= O365LicenseKey.GetHashCode();
    if (o365OrganizationKey_ != null) hash ^= O365OrganizationKey.GetHashCode();
    if (name_ != null) hash ^= Name.GetHashCode();
    // The list's hash is always mixed in, even when the list is empty.
    hash ^= servicePlans_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  /// <summary>
  /// Renders the message as JSON for logs and debugging, not in the wire format.
  /// </summary>
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Entry point for writing to a stream; the library routes it on to InternalWriteTo below.
  /// </summary>
  public void WriteTo(pb::CodedOutputStream output) {
    output.WriteRawMessage(this);
  }

  /// <summary>
  /// Writes each set field as a one-byte tag followed by the length-prefixed sub-message, in
  /// ascending field number. The list entries come next, then any unknown fields last.
  /// </summary>
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (o365LicenseId_ != null) {
      // Tag 10 is field 1 with wire type 2: 1 << 3 | 2. Each later field adds 8, so field 5 gives
      // 42 and field 13 gives 106.
      output.WriteRawTag(10);
      output.WriteMessage(O365LicenseId);
    }
    if (o365OrganizationId_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(O365OrganizationId);
    }
    if (o365Skuid_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(O365Skuid);
    }
    if (capabilityStatus_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(CapabilityStatus);
    }
    if (consumedUnits_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(ConsumedUnits);
    }
    if (prepaidUnitsEnabled_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(PrepaidUnitsEnabled);
    }
    if (prepaidUnitsSuspended_ != null) {
      output.WriteRawTag(58);
      output.WriteMessage(PrepaidUnitsSuspended);
    }
    if (prepaidUnitWarning_ != null) {
      output.WriteRawTag(66);
      output.WriteMessage(PrepaidUnitWarning);
    }
    if (skuPartNumber_ != null) {
      output.WriteRawTag(74);
      output.WriteMessage(SkuPartNumber);
    }
    if (appliesTo_ != null) {
      output.WriteRawTag(82);
      output.WriteMessage(AppliesTo);
    }
    if (o365LicenseKey_ != null) {
      output.WriteRawTag(90);
      output.WriteMessage(O365LicenseKey);
    }
    if (o365OrganizationKey_ != null) {
      output.WriteRawTag(98);
      output.WriteMessage(O365OrganizationKey);
    }
    if (name_ != null) {
      output.WriteRawTag(106);
      output.WriteMessage(Name);
    }
    // Writes one tagged, length-prefixed entry per plan; an empty list writes nothing.
    servicePlans_.WriteTo(ref output, _repeated_servicePlans_codec);
    // Re-emits the unrecognised fields as they were read, so fields this type does not know are
    // passed on instead of being dropped.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  /// <summary>
  /// Must match InternalWriteTo byte for byte. An enclosing message writes this value as the length
  /// prefix, so a field added to one method but not the other corrupts the output.
  /// </summary>
  public int CalculateSize() {
    int size = 0;
    if (o365LicenseId_ != null) {
      // Adds one byte for the tag, since every tag here is below 128, plus what ComputeMessageSize
      // returns: the sub-message's length as a varint and then its body.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(O365LicenseId);
    }
    if (o365OrganizationId_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(O365OrganizationId);
    }
    if (o365Skuid_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(O365Skuid);
    }
    if (capabilityStatus_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(CapabilityStatus);
    }
    if (consumedUnits_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ConsumedUnits);
    }
    if (prepaidUnitsEnabled_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(PrepaidUnitsEnabled);
    }
    if (prepaidUnitsSuspended_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(PrepaidUnitsSuspended);
    }
    if (prepaidUnitWarning_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(PrepaidUnitWarning);
    }
    if (skuPartNumber_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SkuPartNumber);
    }
    if (appliesTo_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(AppliesTo);
    }
    if (o365LicenseKey_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(O365LicenseKey);
    }
    if (o365OrganizationKey_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(O365OrganizationKey);
    }
    if (name_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Name);
    }
    // The codec already counts the tag and length prefix of every entry, so the list needs nothing
    // extra added here.
    size += servicePlans_.CalculateSize(_repeated_servicePlans_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// Merges another message into this one. Set sub-messages are merged recursively rather than
  /// replaced, unset ones leave this side untouched, list entries are appended and unknown fields
  /// are combined. A null argument does nothing.
  /// </summary>
  public void MergeFrom(O365License other) {
    if (other == null) {
      return;
    }
    if (other.o365LicenseId_ != null) {
      // Creates an empty target first so the merge below has something to merge into; the source's
      // object is never stored here itself.
      if (o365LicenseId_ == null) {
        O365LicenseId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      O365LicenseId.MergeFrom(other.O365LicenseId);
    }
    if (other.o365OrganizationId_ != null) {
      if (o365OrganizationId_ == null) {
        O365OrganizationId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      O365OrganizationId.MergeFrom(other.O365OrganizationId);
    }
    if (other.o365Skuid_ != null) {
      if (o365Skuid_ == null) {
        O365Skuid = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      O365Skuid.MergeFrom(other.O365Skuid);
    }
    if (other.capabilityStatus_ != null) {
      if (capabilityStatus_ == null) {
        CapabilityStatus = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      CapabilityStatus.MergeFrom(other.CapabilityStatus);
    }
    if (other.consumedUnits_ != null) {
      if (consumedUnits_ == null) {
        ConsumedUnits = new global::Ralvorix.Asset.GRPC.NullableInt64();
      }
      ConsumedUnits.MergeFrom(other.ConsumedUnits);
    }
    if (other.prepaidUnitsEnabled_ != null) {
      if (prepaidUnitsEnabled_ == null) {
        PrepaidUnitsEnabled = new global::Ralvorix.Asset.GRPC.NullableInt64();
      }
      PrepaidUnitsEnabled.MergeFrom(other.PrepaidUnitsEnabled);
    }
    if (other.prepaidUnitsSuspended_ != null) {
      if (prepaidUnitsSuspended_ == null) {
        PrepaidUnitsSuspended = new global::Ralvorix.Asset.GRPC.NullableInt64();
      }
      PrepaidUnitsSuspended.MergeFrom(other.PrepaidUnitsSuspended);
    }
    if (other.prepaidUnitWarning_ != null) {
      if (prepaidUnitWarning_ == null) {
        PrepaidUnitWarning = new global::Ralvorix.Asset.GRPC.NullableInt64();
      }
      PrepaidUnitWarning.MergeFrom(other.PrepaidUnitWarning);
    }
    if (other.skuPartNumber_ != null) {
      if (skuPartNumber_ == null) {
        SkuPartNumber = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      SkuPartNumber.MergeFrom(other.SkuPartNumber);
    }
    if (other.appliesTo_ != null) {
      if (appliesTo_ == null) {
        AppliesTo = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      AppliesTo.MergeFrom(other.AppliesTo);
    }
    if (other.o365LicenseKey_ != null) {
      if (o365LicenseKey_ == null) {
        O365LicenseKey = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      O365LicenseKey.MergeFrom(other.O365LicenseKey);
    }
    if (other.o365OrganizationKey_ != null) {
      if (o365OrganizationKey_ == null) {
        O365OrganizationKey = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      O365OrganizationKey.MergeFrom(other.O365OrganizationKey);
    }
    if (other.name_ != null) {
      if (name_ == null) {
        Name = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Name.MergeFrom(other.Name);
    }
    // Appends rather than replaces: merging a source with two plans into a message that already
    // holds three leaves five.
    servicePlans_.Add(other.servicePlans_);
    // Combines both unknown field sets; the result stays null if neither side had any.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Parses from a stream through the library's buffer path, which calls InternalMergeFrom. Fields
  /// that are already set get merged with what is read; they are not cleared first.
  /// </summary>
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }

  /// <summary>
  /// Reads tags until ReadTag returns 0, which marks the end of this message's data, and sends each
  /// tag to its field.
  /// </summary>
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Any tag not listed below is kept as an unknown field. That includes a known field number
        // sent with a different wire type, since that changes the tag value.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        // If the field repeats in the input, the existing sub-message is reused. The second
        // occurrence is then merged into the first rather than replacing it.
        case 10: {
          if (o365LicenseId_ == null) {
            O365LicenseId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(O365LicenseId);
          break;
        }
        case 18: {
          if (o365OrganizationId_ == null) {
            O365OrganizationId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(O365OrganizationId);
          break;
        }
        case 26: {
          if (o365Skuid_ == null) {
            O365Skuid = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(O365Skuid);
          break;
        }
        case 34: {
          if (capabilityStatus_ == null) {
            CapabilityStatus = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(CapabilityStatus);
          break;
        }
        // Same pattern for the NullableInt64 fields. Tag 42 is field 5: 5 << 3 | 2.
        case 42: {
          if (consumedUnits_ == null) {
            ConsumedUnits = new global::Ralvorix.Asset.GRPC.NullableInt64();
          }
          input.ReadMessage(ConsumedUnits);
          break;
        }
        case 50: {
          if (prepaidUnitsEnabled_ == null) {
            PrepaidUnitsEnabled = new global::Ralvorix.Asset.GRPC.NullableInt64();
          }
          input.ReadMessage(PrepaidUnitsEnabled);
          break;
        }
        case 58: {
          if (prepaidUnitsSuspended_ == null) {
            PrepaidUnitsSuspended = new global::Ralvorix.Asset.GRPC.NullableInt64();
          }
          input.ReadMessage(PrepaidUnitsSuspended);
          break;
        }
        case 66: {
          if (prepaidUnitWarning_ == null) {
            PrepaidUnitWarning = new global::Ralvorix.Asset.GRPC.NullableInt64();
          }
          input.ReadMessage(PrepaidUnitWarning);
          break;
        }
        case 74: {
          if (skuPartNumber_ == null) {
            SkuPartNumber = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(SkuPartNumber);
          break;
        }
        case 82: {
          if (appliesTo_ == null) {
            AppliesTo = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(AppliesTo);
          break;
        }
        case 90: {
          if (o365LicenseKey_ == null) {
            O365LicenseKey = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(O365LicenseKey);
          break;
        }
        case 98: {
          if (o365OrganizationKey_ == null) {
            O365OrganizationKey = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(O365OrganizationKey);
          break;
        }
        case 106: {
          if (name_ == null) {
            Name = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Name);
          break;
        }
        // Each occurrence of tag 114 appends one service plan to the end of the list and is never
        // merged with an existing entry.
        case 114: {
          servicePlans_.AddEntriesFrom(ref input, _repeated_servicePlans_codec);
          break;
        }
      }
    }
  }

}
#endregion

}

#endregion Designer generated code
