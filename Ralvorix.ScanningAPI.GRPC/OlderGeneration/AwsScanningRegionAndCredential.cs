/*
 * Defines two protobuf message types, AwsScanningRegion with ten fields and
 * AwsScanningRegionCredential with six, and converts them to and from the protobuf wire format.
 * Plain values hold the int, bool and string fields. The NullableString fields are sub-message
 * references, where null means absent. Writing goes WriteTo → WriteRawMessage → InternalWriteTo,
 * and CalculateSize must give the exact byte count of that output. Reading goes through Parser or
 * MergeFrom(CodedInputStream) → InternalMergeFrom, which loops over tags and keeps any it does not
 * know in _unknownFields so they are written back unchanged.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {
  #region Messages

  /// <summary>
  /// Holds one scanning region: three integer ids, two flags, four optional NullableString
  /// sub-messages and a non-null string.
  /// </summary>
  public sealed class AwsScanningRegion : pb::IMessage<AwsScanningRegion>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared by all callers; its factory builds an empty instance that parsing then fills through
    /// InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<AwsScanningRegion> _parser = new pb::MessageParser<AwsScanningRegion>(() => new AwsScanningRegion());
    /// <summary>
    /// Stays null until an unrecognised tag is read or merged in. Its contents also count in
    /// Equals, GetHashCode, CalculateSize and InternalWriteTo.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AwsScanningRegion> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 14 picks this type from the message list of the reflection descriptor. It must match
      // this message's position in the schema, or reflection and JSON formatting would describe
      // the wrong type.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[14]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AwsScanningRegion() {
    }

    /// <summary>
    /// Deep copy: value fields are copied, each non-null sub-message is cloned and null stays null,
    /// so changes to the copy never reach the source.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AwsScanningRegion(AwsScanningRegion other) : this() {
      awsScanningRegionId_ = other.awsScanningRegionId_;
      awsRegionId_ = other.awsRegionId_;
      awsScheduleId_ = other.awsScheduleId_;
      enabled_ = other.enabled_;
      lastscanned_ = other.lastscanned_ != null ? other.lastscanned_.Clone() : null;
      scannow_ = other.scannow_;
      description_ = other.description_ != null ? other.description_.Clone() : null;
      errortext_ = other.errortext_ != null ? other.errortext_.Clone() : null;
      asserverid_ = other.asserverid_;
      cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AwsScanningRegion Clone() {
      return new AwsScanningRegion(this);
    }

    /// <summary>Field number for the "awsScanningRegionId" field.</summary>
    public const int AwsScanningRegionIdFieldNumber = 1;
    private int awsScanningRegionId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AwsScanningRegionId {
      get { return awsScanningRegionId_; }
      set {
        awsScanningRegionId_ = value;
      }
    }

    /// <summary>Field number for the "awsRegionId" field.</summary>
    public const int AwsRegionIdFieldNumber = 2;
    private int awsRegionId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AwsRegionId {
      get { return awsRegionId_; }
      set {
        awsRegionId_ = value;
      }
    }

    /// <summary>Field number for the "awsScheduleId" field.</summary>
    public const int AwsScheduleIdFieldNumber = 3;
    private int awsScheduleId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AwsScheduleId {
      get { return awsScheduleId_; }
      set {
        awsScheduleId_ = value;
      }
    }

    /// <summary>Field number for the "enabled" field.</summary>
    public const int EnabledFieldNumber = 4;
    private bool enabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Enabled {
      get { return enabled_; }
      set {
        enabled_ = value;
      }
    }

    /// <summary>Field number for the "lastscanned" field.</summary>
    public const int LastscannedFieldNumber = 5;
    /// <summary>
    /// Null means the field is absent and nothing is written for it. An empty NullableString
    /// instead writes tag 42 with a zero length, and Equals treats the two cases as different.
    /// </summary>
    private global::Ralvorix.ScanningAPI.GRPC.NullableString lastscanned_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString Lastscanned {
      get { return lastscanned_; }
      set {
        lastscanned_ = value;
      }
    }

    /// <summary>Field number for the "scannow" field.</summary>
    public const int ScannowFieldNumber = 6;
    private bool scannow_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Scannow {
      get { return scannow_; }
      set {
        scannow_ = value;
      }
    }

    /// <summary>Field number for the "description" field.</summary>
    public const int DescriptionFieldNumber = 7;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString description_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString Description {
      get { return description_; }
      set {
        description_ = value;
      }
    }

    /// <summary>Field number for the "errortext" field.</summary>
    public const int ErrortextFieldNumber = 8;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString errortext_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString Errortext {
      get { return errortext_; }
      set {
        errortext_ = value;
      }
    }

    /// <summary>Field number for the "asserverid" field.</summary>
    public const int AsserveridFieldNumber = 9;
    /// <summary>
    /// Starts as "" and the setter rejects null, so the Length checks in hashing, writing and
    /// merging never meet a null.
    /// </summary>
    private string asserverid_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Asserverid {
      get { return asserverid_; }
      set {
        // Assigning null throws ArgumentNullException rather than storing it.
        asserverid_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "cloudId" field.</summary>
    public const int CloudIdFieldNumber = 10;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString cloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString CloudId {
      get { return cloudId_; }
      set {
        cloudId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns any other type into null, and the typed overload then returns false.
      return Equals(other as AwsScanningRegion);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AwsScanningRegion other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Value fields are compared directly. object.Equals below handles a null on either side for
      // the sub-messages, and equal sub-messages are compared by their own Equals.
      if (AwsScanningRegionId != other.AwsScanningRegionId) return false;
      if (AwsRegionId != other.AwsRegionId) return false;
      if (AwsScheduleId != other.AwsScheduleId) return false;
      if (Enabled != other.Enabled) return false;
      if (!object.Equals(Lastscanned, other.Lastscanned)) return false;
      if (Scannow != other.Scannow) return false;
      if (!object.Equals(Description, other.Description)) return false;
      if (!object.Equals(Errortext, other.Errortext)) return false;
      if (Asserverid != other.Asserverid) return false;
      if (!object.Equals(CloudId, other.CloudId)) return false;
      // Messages with the same known fields but different unrecognised data are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that is not at its default. A field left at
      // 0, false or "" adds nothing, which agrees with Equals, where an unset field and an
      // explicit default compare equal.
      int hash = 1;
      if (AwsScanningRegionId != 0) hash ^= AwsScanningRegionId.GetHashCode();
      if (AwsRegionId != 0) hash ^= AwsRegionId.GetHashCode();
      if (AwsScheduleId != 0) hash ^= AwsScheduleId.GetHashCode();
      if (Enabled != false) hash ^= Enabled.GetHashCode();
      if (lastscanned_ != null) hash ^= Lastscanned.GetHashCode();
      if (Scannow != false) hash ^= Scannow.GetHashCode();
      if (description_ != null) hash ^= Description.GetHashCode();
      if (errortext_ != null) hash ^= Errortext.GetHashCode();
      if (Asserverid.Length != 0) hash ^= Asserverid.GetHashCode();
      if (cloudId_ != null) hash ^= CloudId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // The stream calls back into InternalWriteTo through IBufferMessage.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag is the field number shifted left by 3, ORed with the wire type. Field 1 as a
      // varint gives 1<<3|0 = 8. Field 5 as a length-delimited message gives 5<<3|2 = 42. Field 9
      // as a string gives 9<<3|2 = 74. Fields go out in ascending number order, and any field at
      // its default is skipped entirely.
      if (AwsScanningRegionId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(AwsScanningRegionId);
      }
      if (AwsRegionId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(AwsRegionId);
      }
      if (AwsScheduleId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(AwsScheduleId);
      }
      if (Enabled != false) {
        output.WriteRawTag(32);
        output.WriteBool(Enabled);
      }
      // Tests the backing field, so an absent sub-message writes nothing, while a present but
      // empty one writes its tag and a zero length.
      if (lastscanned_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Lastscanned);
      }
      if (Scannow != false) {
        output.WriteRawTag(48);
        output.WriteBool(Scannow);
      }
      if (description_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(Description);
      }
      if (errortext_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(Errortext);
      }
      if (Asserverid.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(Asserverid);
      }
      if (cloudId_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(CloudId);
      }
      // Unrecognised fields kept from parsing are written last, so a read-then-write round trip
      // keeps them.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must give exactly the byte count of InternalWriteTo, because enclosing messages use it for
      // length prefixes. Each present field costs 1 byte of tag, since every tag here is below
      // 128, plus its value. For example, an id of 300 needs a 2-byte varint and adds 3. A
      // negative int32 is sign-extended to 10 varint bytes.
      int size = 0;
      if (AwsScanningRegionId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AwsScanningRegionId);
      }
      if (AwsRegionId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AwsRegionId);
      }
      if (AwsScheduleId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AwsScheduleId);
      }
      if (Enabled != false) {
        // One tag byte plus one byte for the bool value.
        size += 1 + 1;
      }
      if (lastscanned_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Lastscanned);
      }
      if (Scannow != false) {
        size += 1 + 1;
      }
      if (description_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
      }
      if (errortext_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Errortext);
      }
      if (Asserverid.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Asserverid);
      }
      if (cloudId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CloudId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AwsScanningRegion other) {
      if (other == null) {
        return;
      }
      if (other.AwsScanningRegionId != 0) {
        AwsScanningRegionId = other.AwsScanningRegionId;
      }
      if (other.AwsRegionId != 0) {
        AwsRegionId = other.AwsRegionId;
      }
      if (other.AwsScheduleId != 0) {
        AwsScheduleId = other.AwsScheduleId;
      }
      if (other.Enabled != false) {
        Enabled = other.Enabled;
      }
      // A present source sub-message is merged field by field into this one, and an empty instance
      // is created first if this side has none. A shared reference is never taken.
      if (other.lastscanned_ != null) {
        if (lastscanned_ == null) {
          Lastscanned = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        Lastscanned.MergeFrom(other.Lastscanned);
      }
      if (other.Scannow != false) {
        Scannow = other.Scannow;
      }
      if (other.description_ != null) {
        if (description_ == null) {
          Description = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        Description.MergeFrom(other.Description);
      }
      if (other.errortext_ != null) {
        if (errortext_ == null) {
          Errortext = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        Errortext.MergeFrom(other.Errortext);
      }
      if (other.Asserverid.Length != 0) {
        Asserverid = other.Asserverid;
      }
      if (other.cloudId_ != null) {
        if (cloudId_ == null) {
          CloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        CloudId.MergeFrom(other.CloudId);
      }
      // Unknown fields from both messages are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // Parses into this existing instance, so fields already set remain unless the input
      // overrides them.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current nested message's length, which
      // ends the loop. When a value field's tag appears more than once, the last value wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed is kept, including a known field number sent with a different
            // wire type.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            AwsScanningRegionId = input.ReadInt32();
            break;
          }
          case 16: {
            AwsRegionId = input.ReadInt32();
            break;
          }
          case 24: {
            AwsScheduleId = input.ReadInt32();
            break;
          }
          case 32: {
            Enabled = input.ReadBool();
            break;
          }
          // An existing sub-message is reused, so repeated occurrences of tag 42 merge into it
          // instead of replacing it.
          case 42: {
            if (lastscanned_ == null) {
              Lastscanned = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(Lastscanned);
            break;
          }
          case 48: {
            Scannow = input.ReadBool();
            break;
          }
          case 58: {
            if (description_ == null) {
              Description = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(Description);
            break;
          }
          case 66: {
            if (errortext_ == null) {
              Errortext = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(Errortext);
            break;
          }
          case 74: {
            // Goes through the property's null check, and ReadString returns "" rather than null
            // for a zero-length string.
            Asserverid = input.ReadString();
            break;
          }
          case 82: {
            if (cloudId_ == null) {
              CloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(CloudId);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Links a credential to a scanning region with a priority, plus two optional NullableString
  /// sub-messages. Its serialisation rules match those of AwsScanningRegion.
  /// </summary>
  public sealed class AwsScanningRegionCredential : pb::IMessage<AwsScanningRegionCredential>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory creates the empty instance that parsing fills.
    /// </summary>
    private static readonly pb::MessageParser<AwsScanningRegionCredential> _parser = new pb::MessageParser<AwsScanningRegionCredential>(() => new AwsScanningRegionCredential());
    /// <summary>
    /// Null until an unrecognised tag is read or merged. Its contents count in equality, hashing,
    /// sizing and output.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AwsScanningRegionCredential> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 15 in the reflection descriptor's message list. It must follow the schema's message
      // order, just as index 14 does for the type above.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[15]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AwsScanningRegionCredential() {
    }

    /// <summary>
    /// Deep copy: the four ints are copied, and each non-null sub-message is cloned so the two
    /// instances share no mutable state.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AwsScanningRegionCredential(AwsScanningRegionCredential other) : this() {
      awsScanningRegionCredentialId_ = other.awsScanningRegionCredentialId_;
      awsScanningRegionId_ = other.awsScanningRegionId_;
      credentialId_ = other.credentialId_;
      priority_ = other.priority_;
      scanningTargetCloudId_ = other.scanningTargetCloudId_ != null ? other.scanningTargetCloudId_.Clone() : null;
      credentialCloudId_ = other.credentialCloudId_ != null ? other.credentialCloudId_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AwsScanningRegionCredential Clone() {
      return new AwsScanningRegionCredential(this);
    }

    /// <summary>Field number for the "awsScanningRegionCredentialId" field.</summary>
    public const int AwsScanningRegionCredentialIdFieldNumber = 1;
    private int awsScanningRegionCredentialId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AwsScanningRegionCredentialId {
      get { return awsScanningRegionCredentialId_; }
      set {
        awsScanningRegionCredentialId_ = value;
      }
    }

    /// <summary>Field number for the "awsScanningRegionId" field.</summary>
    public const int AwsScanningRegionIdFieldNumber = 2;
    private int awsScanningRegionId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AwsScanningRegionId {
      get { return awsScanningRegionId_; }
      set {
        awsScanningRegionId_ = value;
      }
    }

    /// <summary>Field number for the "credentialId" field.</summary>
    public const int CredentialIdFieldNumber = 3;
    private int credentialId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CredentialId {
      get { return credentialId_; }
      set {
        credentialId_ = value;
      }
    }

    /// <summary>Field number for the "priority" field.</summary>
    public const int PriorityFieldNumber = 4;
    /// <summary>
    /// No range is enforced. A negative priority is stored and sent, costing 10 bytes on the wire,
    /// and a priority of 0 is never written.
    /// </summary>
    private int priority_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Priority {
      get { return priority_; }
      set {
        priority_ = value;
      }
    }

    /// <summary>Field number for the "scanningTargetCloudId" field.</summary>
    public const int ScanningTargetCloudIdFieldNumber = 5;
    /// <summary>
    /// Null means absent. A non-null but empty instance is still written as tag 42 with a zero
    /// length.
    /// </summary>
    private global::Ralvorix.ScanningAPI.GRPC.NullableString scanningTargetCloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString ScanningTargetCloudId {
      get { return scanningTargetCloudId_; }
      set {
        scanningTargetCloudId_ = value;
      }
    }

    /// <summary>Field number for the "credentialCloudId" field.</summary>
    public const int CredentialCloudIdFieldNumber = 6;
    /// <summary>
    /// Same null-means-absent rule as above, written under tag 50.
    /// </summary>
    private global::Ralvorix.ScanningAPI.GRPC.NullableString credentialCloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString CredentialCloudId {
      get { return credentialCloudId_; }
      set {
        credentialCloudId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as AwsScanningRegionCredential);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AwsScanningRegionCredential other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Integers are compared directly, while object.Equals on the sub-messages copes with null on
      // either side.
      if (AwsScanningRegionCredentialId != other.AwsScanningRegionCredentialId) return false;
      if (AwsScanningRegionId != other.AwsScanningRegionId) return false;
      if (CredentialId != other.CredentialId) return false;
      if (Priority != other.Priority) return false;
      if (!object.Equals(ScanningTargetCloudId, other.ScanningTargetCloudId)) return false;
      if (!object.Equals(CredentialCloudId, other.CredentialCloudId)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each non-default field, matching the default-skipping in Equals
      // and the writer.
      int hash = 1;
      if (AwsScanningRegionCredentialId != 0) hash ^= AwsScanningRegionCredentialId.GetHashCode();
      if (AwsScanningRegionId != 0) hash ^= AwsScanningRegionId.GetHashCode();
      if (CredentialId != 0) hash ^= CredentialId.GetHashCode();
      if (Priority != 0) hash ^= Priority.GetHashCode();
      if (scanningTargetCloudId_ != null) hash ^= ScanningTargetCloudId.GetHashCode();
      if (credentialCloudId_ != null) hash ^= CredentialCloudId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Tags follow field number << 3 | wire type: fields 1–4 are varints giving 8, 16, 24 and 32,
      // and fields 5 and 6 are length-delimited giving 42 and 50.
      if (AwsScanningRegionCredentialId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(AwsScanningRegionCredentialId);
      }
      if (AwsScanningRegionId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(AwsScanningRegionId);
      }
      if (CredentialId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(CredentialId);
      }
      if (Priority != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Priority);
      }
      if (scanningTargetCloudId_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(ScanningTargetCloudId);
      }
      if (credentialCloudId_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(CredentialCloudId);
      }
      // Unrecognised fields from parsing go out last, so they survive a round trip.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must equal the bytes InternalWriteTo emits. Every tag here fits in one byte, so each
      // present field adds 1 plus its value size. For example, a CredentialId of 5 adds 1 + 1 = 2.
      int size = 0;
      if (AwsScanningRegionCredentialId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AwsScanningRegionCredentialId);
      }
      if (AwsScanningRegionId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AwsScanningRegionId);
      }
      if (CredentialId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CredentialId);
      }
      if (Priority != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Priority);
      }
      if (scanningTargetCloudId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ScanningTargetCloudId);
      }
      if (credentialCloudId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CredentialCloudId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AwsScanningRegionCredential other) {
      if (other == null) {
        return;
      }
      if (other.AwsScanningRegionCredentialId != 0) {
        AwsScanningRegionCredentialId = other.AwsScanningRegionCredentialId;
      }
      if (other.AwsScanningRegionId != 0) {
        AwsScanningRegionId = other.AwsScanningRegionId;
      }
      if (other.CredentialId != 0) {
        CredentialId = other.CredentialId;
      }
      if (other.Priority != 0) {
        Priority = other.Priority;
      }
      // A source sub-message is merged into the existing one, created empty if missing, rather
      // than assigned by reference.
      if (other.scanningTargetCloudId_ != null) {
        if (scanningTargetCloudId_ == null) {
          ScanningTargetCloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        ScanningTargetCloudId.MergeFrom(other.ScanningTargetCloudId);
      }
      if (other.credentialCloudId_ != null) {
        if (credentialCloudId_ == null) {
          CredentialCloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        CredentialCloudId.MergeFrom(other.CredentialCloudId);
      }
      // Combines both sets of unrecognised fields.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads into this instance through InternalMergeFrom, keeping any field the input does not
      // set.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Loops until ReadTag returns 0 at the end of input. A repeated integer tag keeps its last
      // value.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags, or known numbers with an unexpected wire type, are kept instead of
            // dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            AwsScanningRegionCredentialId = input.ReadInt32();
            break;
          }
          case 16: {
            AwsScanningRegionId = input.ReadInt32();
            break;
          }
          case 24: {
            CredentialId = input.ReadInt32();
            break;
          }
          case 32: {
            Priority = input.ReadInt32();
            break;
          }
          // The existing sub-message is reused, so a second tag 42 merges into it.
          case 42: {
            if (scanningTargetCloudId_ == null) {
              ScanningTargetCloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(ScanningTargetCloudId);
            break;
          }
          // Field 6 is length-delimited: 6<<3|2 = 50. As with tag 42, an existing instance is
          // merged into rather than replaced.
          case 50: {
            if (credentialCloudId_ == null) {
              CredentialCloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(CredentialCloudId);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
