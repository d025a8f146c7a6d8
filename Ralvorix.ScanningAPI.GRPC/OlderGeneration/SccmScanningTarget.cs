/*
 * Holds one SCCM scanning target as a protobuf message and converts it to and from the binary wire
 * format. Equals, GetHashCode, CalculateSize, InternalWriteTo, MergeFrom and InternalMergeFrom
 * each walk the ten fields in field-number order, so all of them must change together when a field
 * is added, renumbered or retyped. A scalar at its default (0, empty string or false) counts as
 * absent, and so does a null nested NullableString. An absent field is not written, not sized, not
 * hashed, and does not overwrite on merge. Bytes with unrecognised tags are kept in _unknownFields
 * and written back out after the known fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {

  /// <summary>Describes a Scanning Target used for a SCCM scan</summary>
  public sealed class SccmScanningTarget : pb::IMessage<SccmScanningTarget>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser whose factory makes a fresh empty instance for each parse, which
    /// InternalMergeFrom then fills.
    /// </summary>
    private static readonly pb::MessageParser<SccmScanningTarget> _parser = new pb::MessageParser<SccmScanningTarget>(() => new SccmScanningTarget());
    /// <summary>
    /// Stays null until a parse or merge meets an unrecognised field; every member that reads it
    /// treats null as having no unknown fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<SccmScanningTarget> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 38 is this message's position in the message list of the scanning file descriptor,
      // so it must change if messages there are reordered.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[38]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SccmScanningTarget() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SccmScanningTarget(SccmScanningTarget other) : this() {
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
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SccmScanningTarget Clone() {
      // Goes through the copy constructor, so the result holds separate nested NullableString and
      // unknown-field objects.
      return new SccmScanningTarget(this);
    }

    /// <summary>Field number for the "scanning_target_id" field.</summary>
    public const int ScanningTargetIdFieldNumber = 1;
    /// <summary>
    /// Zero is the proto3 default and means not set, so a target with id 0 sends no field 1 at all.
    /// </summary>
    private int scanningTargetId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int ScanningTargetId {
      get { return scanningTargetId_; }
      set {
        scanningTargetId_ = value;
      }
    }

    /// <summary>Field number for the "schedule_id" field.</summary>
    public const int ScheduleIdFieldNumber = 2;
    private int scheduleId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int ScheduleId {
      get { return scheduleId_; }
      set {
        scheduleId_ = value;
      }
    }

    /// <summary>Field number for the "server_name" field.</summary>
    public const int ServerNameFieldNumber = 3;
    private string serverName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string ServerName {
      get { return serverName_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, so the Length checks in the other
        // members never meet a null string; an empty string is how the field is cleared.
        serverName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 4;
    private string name_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Name {
      get { return name_; }
      set {
        // Same null rule as ServerName; an empty Name is neither written nor hashed.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "enabled" field.</summary>
    public const int EnabledFieldNumber = 5;
    private bool enabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Enabled {
      get { return enabled_; }
      set {
        enabled_ = value;
      }
    }

    /// <summary>Field number for the "last_scanned" field.</summary>
    public const int LastScannedFieldNumber = 6;
    /// <summary>
    /// Nested message field where null means absent. A present but empty NullableString is
    /// different: it is still written as tag 50 with a zero length prefix.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString lastScanned_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Ralvorix.Stream.GRPC.NullableString LastScanned {
      get { return lastScanned_; }
      set {
        // There is no null check, so assigning null drops the field from output, equality and
        // hash.
        lastScanned_ = value;
      }
    }

    /// <summary>Field number for the "scan_now" field.</summary>
    public const int ScanNowFieldNumber = 7;
    private bool scanNow_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool ScanNow {
      get { return scanNow_; }
      set {
        scanNow_ = value;
      }
    }

    /// <summary>Field number for the "description" field.</summary>
    public const int DescriptionFieldNumber = 8;
    private global::Ralvorix.Stream.GRPC.NullableString description_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Ralvorix.Stream.GRPC.NullableString Description {
      get { return description_; }
      set {
        description_ = value;
      }
    }

    /// <summary>Field number for the "error_text" field.</summary>
    public const int ErrorTextFieldNumber = 9;
    private global::Ralvorix.Stream.GRPC.NullableString errorText_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Ralvorix.Stream.GRPC.NullableString ErrorText {
      get { return errorText_; }
      set {
        errorText_ = value;
      }
    }

    /// <summary>Field number for the "cloud_id" field.</summary>
    public const int CloudIdFieldNumber = 10;
    private global::Ralvorix.Stream.GRPC.NullableString cloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Ralvorix.Stream.GRPC.NullableString CloudId {
      get { return cloudId_; }
      set {
        cloudId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // An argument of any other type becomes null through 'as' and so compares unequal.
      return Equals(other as SccmScanningTarget);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(SccmScanningTarget other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Strings compare ordinally through the == operator. Nested fields defer to NullableString's
      // own Equals through object.Equals, which also treats two nulls as equal.
      if (ScanningTargetId != other.ScanningTargetId) return false;
      if (ScheduleId != other.ScheduleId) return false;
      if (ServerName != other.ServerName) return false;
      if (Name != other.Name) return false;
      if (Enabled != other.Enabled) return false;
      if (!object.Equals(LastScanned, other.LastScanned)) return false;
      if (ScanNow != other.ScanNow) return false;
      if (!object.Equals(Description, other.Description)) return false;
      if (!object.Equals(ErrorText, other.ErrorText)) return false;
      if (!object.Equals(CloudId, other.CloudId)) return false;
      // Unknown fields take part, so two messages with equal known fields still differ if only one
      // carried an unrecognised tag.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each non-default field. Int32 hashes to its own value, so
      // ScanningTargetId 5 alone gives 1 ^ 5 = 4. Skipping defaults keeps the hash equal for
      // messages Equals calls equal.
      int hash = 1;
      if (ScanningTargetId != 0) hash ^= ScanningTargetId.GetHashCode();
      if (ScheduleId != 0) hash ^= ScheduleId.GetHashCode();
      if (ServerName.Length != 0) hash ^= ServerName.GetHashCode();
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (Enabled != false) hash ^= Enabled.GetHashCode();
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Produces JSON text for logging and debugging, not a wire encoding.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands off to InternalWriteTo below through the library's WriteContext.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each raw tag is (field number << 3) | wire type. For example, 8 is field 1 as a varint and
      // 26 is field 3 length-delimited (3 << 3 | 2). Fields go out in ascending number, and the
      // guards must match CalculateSize or the precomputed length will disagree with the bytes
      // written.
      if (ScanningTargetId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ScanningTargetId);
      }
      if (ScheduleId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ScheduleId);
      }
      if (ServerName.Length != 0) {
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
      // Unknown fields go last, so a message that is parsed and written again keeps bytes from
      // fields this class does not define.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Mirrors InternalWriteTo guard for guard. Every field number here is at most 15, so each
      // tag takes one byte, which is the leading 1.
      int size = 0;
      if (ScanningTargetId != 0) {
        // Adds the varint size of the value. A value of 300 takes 2 bytes, so the field costs 3; a
        // negative int32 is sign-extended to 10 bytes, so the field costs 11.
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
        // One tag byte plus one byte for the encoded true.
        size += 1 + 1;
      }
      if (lastScanned_ != null) {
        // ComputeMessageSize counts the length prefix as well as the nested body.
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
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(SccmScanningTarget other) {
      if (other == null) {
        return;
      }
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
        // An absent nested value is created empty first, so the incoming one is merged into it
        // rather than assigned, and this instance never takes other's nested object.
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
      // Unknown fields from both sides are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads through the library's ParseContext into InternalMergeFrom; existing values are
      // merged into, not cleared first.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length-limited nested message,
      // which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not matched below goes here instead of failing, including a known field
            // number that arrives with a different wire type. For example, tag 24 (field 3 as a
            // varint) lands in _unknownFields, not in ServerName.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // A repeated scalar tag overwrites, so the last occurrence wins.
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
            // Repeated occurrences of a nested field are merged into the same object, as in
            // MergeFrom(SccmScanningTarget).
            if (lastScanned_ == null) {
              LastScanned = new global::Ralvorix.Stream.GRPC.NullableString();
            }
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

}

#endregion Designer generated code
