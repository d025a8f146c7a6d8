/*
 * Defines two protobuf message classes for the scanning API. One describes a scanning target: ids,
 * server name, name, two flags and four optional NullableString fields. The other links a scanning
 * target to a credential with a priority. In each class the private backing fields are read and
 * written directly by the properties, equality, hashing, size calculation, binary writing and both
 * merge routines. Parsing runs through the static Parser into InternalMergeFrom, and writing runs
 * through WriteTo into InternalWriteTo, whose byte count must equal CalculateSize. Fields at their
 * default value are left off the wire, and unrecognized tags are kept so they survive a
 * read-then-write round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {
#region Messages
public sealed partial class O365V2ScanningTarget : pb::IMessage<O365V2ScanningTarget>
    , pb::IBufferMessage
{
  /// <summary>
  /// The factory lambda gives the shared parser a fresh empty instance for each parse, so parsed
  /// messages do not share state with one another.
  /// </summary>
  private static readonly pb::MessageParser<O365V2ScanningTarget> _parser = new pb::MessageParser<O365V2ScanningTarget>(() => new O365V2ScanningTarget());
  /// <summary>
  /// Holds fields whose tags this class does not recognize; it stays null until such a field is
  /// read or merged, and it is copied, compared, hashed, sized and written alongside the known
  /// fields.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<O365V2ScanningTarget> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 40 is this message's position in ScanningReflection's message list. It must match the
    // declaration order there, or reflection and JSON formatting use the wrong descriptor.
    get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[40]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public O365V2ScanningTarget() {
    // OnConstruction is a partial hook; when no other part of the class implements it, the call
    // has no effect.
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public O365V2ScanningTarget(O365V2ScanningTarget other) : this() {
    // Ints, bools and strings are assigned directly, which is enough because .NET strings are
    // immutable, while each NullableString is cloned so that later merges into the copy do not
    // change the source.
    scanningTargetId_ = other.scanningTargetId_;
    scheduleId_ = other.scheduleId_;
    serverName_ = other.serverName_;
    name_ = other.name_;
    enabled_ = other.enabled_;
    lastScanned_ = other.lastScanned_ != null ? other.lastScanned_.Clone() : null;
    scanNow_ = other.scanNow_;
    description_ = other.description_ != null ? other.description_.Clone() : null;
    errorText_ = other.errorText_ != null ? other.errorText_.Clone() : null;
    cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
    // Unknown fields are cloned too, so a copy writes out the same unrecognized data as its
    // source.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public O365V2ScanningTarget Clone() {
    return new O365V2ScanningTarget(this);
  }

  /// <summary>Field number for the "ScanningTargetId" field.</summary>
  public const int ScanningTargetIdFieldNumber = 1;
  private int scanningTargetId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ScanningTargetId {
    get { return scanningTargetId_; }
    set {
      scanningTargetId_ = value;
    }
  }

  /// <summary>Field number for the "ScheduleId" field.</summary>
  public const int ScheduleIdFieldNumber = 2;
  private int scheduleId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ScheduleId {
    get { return scheduleId_; }
    set {
      scheduleId_ = value;
    }
  }

  /// <summary>Field number for the "ServerName" field.</summary>
  public const int ServerNameFieldNumber = 3;
  private string serverName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ServerName {
    get { return serverName_; }
    set {
      // CheckNotNull throws ArgumentNullException for null, so ServerName is never null and the
      // Length checks in hashing, sizing, writing and merging rely on that; clear the field with
      // an empty string instead.
      serverName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Name" field.</summary>
  public const int NameFieldNumber = 4;
  private string name_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Name {
    get { return name_; }
    set {
      name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Enabled" field.</summary>
  public const int EnabledFieldNumber = 5;
  private bool enabled_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Enabled {
    get { return enabled_; }
    set {
      enabled_ = value;
    }
  }

  /// <summary>Field number for the "LastScanned" field.</summary>
  public const int LastScannedFieldNumber = 6;
  /// <summary>
  /// A null reference means the field is absent: it is not written, hashed or sized, whereas any
  /// non-null instance, even an empty one, is written with tag 50.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString lastScanned_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Ralvorix.Stream.GRPC.NullableString LastScanned {
    get { return lastScanned_; }
    set {
      lastScanned_ = value;
    }
  }

  /// <summary>Field number for the "ScanNow" field.</summary>
  public const int ScanNowFieldNumber = 7;
  private bool scanNow_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool ScanNow {
    get { return scanNow_; }
    set {
      scanNow_ = value;
    }
  }

  /// <summary>Field number for the "Description" field.</summary>
  public const int DescriptionFieldNumber = 8;
  private global::Ralvorix.Stream.GRPC.NullableString description_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Ralvorix.Stream.GRPC.NullableString Description {
    get { return description_; }
    set {
      description_ = value;
    }
  }

  /// <summary>Field number for the "ErrorText" field.</summary>
  public const int ErrorTextFieldNumber = 9;
  private global::Ralvorix.Stream.GRPC.NullableString errorText_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Ralvorix.Stream.GRPC.NullableString ErrorText {
    get { return errorText_; }
    set {
      errorText_ = value;
    }
  }

  /// <summary>Field number for the "CloudId" field.</summary>
  public const int CloudIdFieldNumber = 10;
  private global::Ralvorix.Stream.GRPC.NullableString cloudId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Ralvorix.Stream.GRPC.NullableString CloudId {
    get { return cloudId_; }
    set {
      cloudId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The 'as' cast turns an object of any other type into null, which the typed overload reports
    // as unequal.
    return Equals(other as O365V2ScanningTarget);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(O365V2ScanningTarget other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ScanningTargetId != other.ScanningTargetId) return false;
    if (ScheduleId != other.ScheduleId) return false;
    // String != compares contents ordinally, so equal names held in different string instances
    // compare equal.
    if (ServerName != other.ServerName) return false;
    if (Name != other.Name) return false;
    if (Enabled != other.Enabled) return false;
    // object.Equals treats two null NullableStrings as equal and a null versus an empty instance
    // as different, matching the way the writer tells absent from present.
    if (!object.Equals(LastScanned, other.LastScanned)) return false;
    if (ScanNow != other.ScanNow) return false;
    if (!object.Equals(Description, other.Description)) return false;
    if (!object.Equals(ErrorText, other.ErrorText)) return false;
    if (!object.Equals(CloudId, other.CloudId)) return false;
    // Unknown fields take part in equality, so two messages with the same known fields still
    // differ if only one carried extra unrecognized data.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Field hashes are combined with XOR starting from 1, and fields at their default add nothing;
    // since an int hashes to its own value, ScanningTargetId 5 and ScheduleId 5 cancel out to 1,
    // like an empty message, which Equals still tells apart.
    int hash = 1;
    if (ScanningTargetId != 0) hash ^= ScanningTargetId.GetHashCode();
    if (ScheduleId != 0) hash ^= ScheduleId.GetHashCode();
    if (ServerName.Length != 0) hash ^= ServerName.GetHashCode();
    if (Name.Length != 0) hash ^= Name.GetHashCode();
    if (Enabled != false) hash ^= Enabled.GetHashCode();
    // A present but empty NullableString still adds its hash, mirroring how the writer treats it
    // as present.
    if (lastScanned_ != null) hash ^= LastScanned.GetHashCode();
    if (ScanNow != false) hash ^= ScanNow.GetHashCode();
    if (description_ != null) hash ^= Description.GetHashCode();
    if (errorText_ != null) hash ^= ErrorText.GetHashCode();
    if (cloudId_ != null) hash ^= CloudId.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Produces a JSON rendering through the descriptor for logs and debugging; it is not the
    // binary wire form.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage wraps the stream in a WriteContext and calls InternalWriteTo, so stream and
    // buffer writes share one field-writing routine.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Each raw tag is the field number shifted left three bits plus the wire type; for
    // ScanningTargetId, 1 << 3 | 0 (varint) gives 8. Fields go out in field-number order and only
    // when they differ from 0, an empty string or false.
    if (ScanningTargetId != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(ScanningTargetId);
    }
    if (ScheduleId != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(ScheduleId);
    }
    if (ServerName.Length != 0) {
      // 26 is 3 << 3 | 2, the length-delimited wire type, which WriteString follows with the UTF-8
      // byte length and then the bytes.
      output.WriteRawTag(26);
      output.WriteString(ServerName);
    }
    if (Name.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(Name);
    }
    if (Enabled != false) {
      output.WriteRawTag(40);
      output.WriteBool(Enabled);
    }
    if (lastScanned_ != null) {
      // 50 is 6 << 3 | 2; WriteMessage writes the nested message's size as a length prefix before
      // its bytes, so that size must agree with what the nested message actually writes.
      output.WriteRawTag(50);
      output.WriteMessage(LastScanned);
    }
    if (ScanNow != false) {
      output.WriteRawTag(56);
      output.WriteBool(ScanNow);
    }
    if (description_ != null) {
      output.WriteRawTag(66);
      output.WriteMessage(Description);
    }
    if (errorText_ != null) {
      output.WriteRawTag(74);
      output.WriteMessage(ErrorText);
    }
    if (cloudId_ != null) {
      output.WriteRawTag(82);
      output.WriteMessage(CloudId);
    }
    // Unrecognized fields are appended after all known fields, so their original position relative
    // to known fields is not kept.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must add up exactly the bytes InternalWriteTo emits, under the same presence checks; a field
    // handled in one method but not the other makes the length prefixes of enclosing messages
    // wrong.
    int size = 0;
    if (ScanningTargetId != 0) {
      // The leading 1 is the one-byte tag, which holds because every field number here is below
      // 16; ComputeInt32Size gives the varint length, so 300 takes 2 bytes and the field costs 3,
      // while a negative value takes 10 bytes because int32 is sign-extended to 64 bits.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScanningTargetId);
    }
    if (ScheduleId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScheduleId);
    }
    if (ServerName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ServerName);
    }
    if (Name.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
    }
    if (Enabled != false) {
      // A true bool costs one tag byte plus one varint byte.
      size += 1 + 1;
    }
    if (lastScanned_ != null) {
      // ComputeMessageSize counts both the nested message's length prefix and its body.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastScanned);
    }
    if (ScanNow != false) {
      size += 1 + 1;
    }
    if (description_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
    }
    if (errorText_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ErrorText);
    }
    if (cloudId_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(CloudId);
    }
    // Unknown fields are sized last, matching their position in the written output.
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(O365V2ScanningTarget other) {
    // Merging null leaves this instance unchanged.
    if (other == null) {
      return;
    }
    // Only non-default scalars overwrite this instance, so a merge cannot reset a value back to 0,
    // an empty string or false; assign the property directly for that.
    if (other.ScanningTargetId != 0) {
      ScanningTargetId = other.ScanningTargetId;
    }
    if (other.ScheduleId != 0) {
      ScheduleId = other.ScheduleId;
    }
    if (other.ServerName.Length != 0) {
      ServerName = other.ServerName;
    }
    if (other.Name.Length != 0) {
      Name = other.Name;
    }
    if (other.Enabled != false) {
      Enabled = other.Enabled;
    }
    if (other.lastScanned_ != null) {
      // A present NullableString is merged into this side's instance rather than replacing it,
      // with an empty one created first when this side has none, so other's instance is never
      // shared.
      if (lastScanned_ == null) {
        LastScanned = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      LastScanned.MergeFrom(other.LastScanned);
    }
    if (other.ScanNow != false) {
      ScanNow = other.ScanNow;
    }
    if (other.description_ != null) {
      if (description_ == null) {
        Description = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Description.MergeFrom(other.Description);
    }
    if (other.errorText_ != null) {
      if (errorText_ == null) {
        ErrorText = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      ErrorText.MergeFrom(other.ErrorText);
    }
    if (other.cloudId_ != null) {
      if (cloudId_ == null) {
        CloudId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      CloudId.MergeFrom(other.CloudId);
    }
    // UnknownFieldSet.MergeFrom returns the combined set, which must be assigned back because this
    // field may have started as null.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    // ReadRawMessage sets up a ParseContext and runs InternalMergeFrom, so reading merges into the
    // current values rather than clearing them first.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, ending the loop; each case matches field number
    // and wire type together, so a known field number arriving with another wire type falls to
    // default.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Tags not listed below are stored as unknown fields rather than dropped, and
          // InternalWriteTo writes them back out.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 8: {
          // A later occurrence of a scalar field overwrites the earlier value, so the last one on
          // the wire wins.
          ScanningTargetId = input.ReadInt32();
          break;
        }
        case 16: {
          ScheduleId = input.ReadInt32();
          break;
        }
        case 26: {
          ServerName = input.ReadString();
          break;
        }
        case 34: {
          Name = input.ReadString();
          break;
        }
        case 40: {
          Enabled = input.ReadBool();
          break;
        }
        case 50: {
          // Later occurrences of a nested message merge into the same instance rather than
          // replacing it, just as MergeFrom does.
          if (lastScanned_ == null) {
            LastScanned = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          // ReadMessage reads the length prefix and merges exactly that many bytes into
          // LastScanned.
          input.ReadMessage(LastScanned);
          break;
        }
        case 56: {
          ScanNow = input.ReadBool();
          break;
        }
        case 66: {
          if (description_ == null) {
            Description = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Description);
          break;
        }
        case 74: {
          if (errorText_ == null) {
            ErrorText = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(ErrorText);
          break;
        }
        case 82: {
          if (cloudId_ == null) {
            CloudId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(CloudId);
          break;
        }
      }
    }
  }

}

public sealed partial class O365V2ScanningTargetCredential : pb::IMessage<O365V2ScanningTargetCredential>
    , pb::IBufferMessage
{
  /// <summary>
  /// A new empty credential link is created for each parse, as with the target message.
  /// </summary>
  private static readonly pb::MessageParser<O365V2ScanningTargetCredential> _parser = new pb::MessageParser<O365V2ScanningTargetCredential>(() => new O365V2ScanningTargetCredential());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<O365V2ScanningTargetCredential> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 41 is this message's position in ScanningReflection's message list and must match the
    // declaration order there.
    get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[41]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public O365V2ScanningTargetCredential() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public O365V2ScanningTargetCredential(O365V2ScanningTargetCredential other) : this() {
    // Integer ids are copied by value and both NullableString fields are cloned, so the copy can
    // be merged or changed without touching the source.
    scanningTargetCredentialId_ = other.scanningTargetCredentialId_;
    scanningTargetId_ = other.scanningTargetId_;
    credId_ = other.credId_;
    priority_ = other.priority_;
    scanningTargetCloudId_ = other.scanningTargetCloudId_ != null ? other.scanningTargetCloudId_.Clone() : null;
    credentialCloudId_ = other.credentialCloudId_ != null ? other.credentialCloudId_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public O365V2ScanningTargetCredential Clone() {
    return new O365V2ScanningTargetCredential(this);
  }

  /// <summary>Field number for the "ScanningTargetCredentialId" field.</summary>
  public const int ScanningTargetCredentialIdFieldNumber = 1;
  private int scanningTargetCredentialId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ScanningTargetCredentialId {
    get { return scanningTargetCredentialId_; }
    set {
      scanningTargetCredentialId_ = value;
    }
  }

  /// <summary>Field number for the "ScanningTargetId" field.</summary>
  public const int ScanningTargetIdFieldNumber = 2;
  private int scanningTargetId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ScanningTargetId {
    get { return scanningTargetId_; }
    set {
      scanningTargetId_ = value;
    }
  }

  /// <summary>Field number for the "CredId" field.</summary>
  public const int CredIdFieldNumber = 3;
  private int credId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CredId {
    get { return credId_; }
    set {
      credId_ = value;
    }
  }

  /// <summary>Field number for the "Priority" field.</summary>
  public const int PriorityFieldNumber = 4;
  private int priority_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Priority {
    get { return priority_; }
    set {
      priority_ = value;
    }
  }

  /// <summary>Field number for the "ScanningTargetCloudId" field.</summary>
  public const int ScanningTargetCloudIdFieldNumber = 5;
  private global::Ralvorix.Stream.GRPC.NullableString scanningTargetCloudId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Ralvorix.Stream.GRPC.NullableString ScanningTargetCloudId {
    get { return scanningTargetCloudId_; }
    set {
      scanningTargetCloudId_ = value;
    }
  }

  /// <summary>Field number for the "CredentialCloudId" field.</summary>
  public const int CredentialCloudIdFieldNumber = 6;
  private global::Ralvorix.Stream.GRPC.NullableString credentialCloudId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Ralvorix.Stream.GRPC.NullableString CredentialCloudId {
    get { return credentialCloudId_; }
    set {
      credentialCloudId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as O365V2ScanningTargetCredential);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(O365V2ScanningTargetCredential other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ScanningTargetCredentialId != other.ScanningTargetCredentialId) return false;
    if (ScanningTargetId != other.ScanningTargetId) return false;
    if (CredId != other.CredId) return false;
    // Priority takes part in equality, so two links between the same target and credential with
    // different priorities are unequal.
    if (Priority != other.Priority) return false;
    if (!object.Equals(ScanningTargetCloudId, other.ScanningTargetCloudId)) return false;
    if (!object.Equals(CredentialCloudId, other.CredentialCloudId)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Uses the same XOR scheme as the target message; a zero Priority or zero id adds nothing to
    // the hash.
    int hash = 1;
    if (ScanningTargetCredentialId != 0) hash ^= ScanningTargetCredentialId.GetHashCode();
    if (ScanningTargetId != 0) hash ^= ScanningTargetId.GetHashCode();
    if (CredId != 0) hash ^= CredId.GetHashCode();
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
    // Tags 8, 16, 24 and 32 are field numbers 1 to 4 with wire type 0 (varint); the two
    // NullableString fields use 42 and 50, that is 5 << 3 | 2 and 6 << 3 | 2.
    if (ScanningTargetCredentialId != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(ScanningTargetCredentialId);
    }
    if (ScanningTargetId != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(ScanningTargetId);
    }
    if (CredId != 0) {
      // A CredId or Priority of 0 is not written, so a reader cannot tell it from an unset field.
      output.WriteRawTag(24);
      output.WriteInt32(CredId);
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
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (ScanningTargetCredentialId != 0) {
      // Each int field costs one tag byte plus its varint length, so Priority 1 costs 2 bytes and
      // Priority -1 costs 11.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScanningTargetCredentialId);
    }
    if (ScanningTargetId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScanningTargetId);
    }
    if (CredId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CredId);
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
  public void MergeFrom(O365V2ScanningTargetCredential other) {
    if (other == null) {
      return;
    }
    // Zero values in other leave the current ids and priority unchanged, as in the target message.
    if (other.ScanningTargetCredentialId != 0) {
      ScanningTargetCredentialId = other.ScanningTargetCredentialId;
    }
    if (other.ScanningTargetId != 0) {
      ScanningTargetId = other.ScanningTargetId;
    }
    if (other.CredId != 0) {
      CredId = other.CredId;
    }
    if (other.Priority != 0) {
      Priority = other.Priority;
    }
    if (other.scanningTargetCloudId_ != null) {
      if (scanningTargetCloudId_ == null) {
        ScanningTargetCloudId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      ScanningTargetCloudId.MergeFrom(other.ScanningTargetCloudId);
    }
    // CredentialCloudId is merged into an existing instance, or into a new empty one when this
    // side has none.
    if (other.credentialCloudId_ != null) {
      if (credentialCloudId_ == null) {
        CredentialCloudId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      CredentialCloudId.MergeFrom(other.CredentialCloudId);
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // End of input yields tag 0, unlisted tags go to the unknown set, and the last occurrence of
    // each int field wins.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 8: {
          ScanningTargetCredentialId = input.ReadInt32();
          break;
        }
        case 16: {
          ScanningTargetId = input.ReadInt32();
          break;
        }
        case 24: {
          CredId = input.ReadInt32();
          break;
        }
        case 32: {
          Priority = input.ReadInt32();
          break;
        }
        case 42: {
          // The ScanningTargetCloudId instance is created on its first occurrence and reused for
          // any later one, so repeated occurrences merge.
          if (scanningTargetCloudId_ == null) {
            ScanningTargetCloudId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(ScanningTargetCloudId);
          break;
        }
        // 50 here is CredentialCloudId, field 6 with the length-delimited wire type; the same tag
        // value means LastScanned in the target message.
        case 50: {
          if (credentialCloudId_ == null) {
            CredentialCloudId = new global::Ralvorix.Stream.GRPC.NullableString();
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
