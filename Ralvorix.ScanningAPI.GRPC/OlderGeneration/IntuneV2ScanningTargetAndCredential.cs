/*
 * Defines two protocol-buffer messages: one describing a scan target (ids, server name, name, two
 * flags and four optional text fields) and one linking a target to a credential by ids with a
 * priority and two optional cloud ids. Both serialize through the buffer interface: WriteTo and
 * MergeFrom(CodedInputStream) hand the message to the stream, which calls back into
 * InternalWriteTo or InternalMergeFrom. Scalar fields holding their default (0, false, "") are
 * neither written nor merged, so a default value and an absent one look the same. Optional text
 * uses NullableString wrappers, where null means absent. Unrecognized tags are kept in
 * _unknownFields and written back out.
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
  /// Scan-target message; the debugger display shows ToString output, which is diagnostic JSON,
  /// without surrounding quotes.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class IntuneV2ScanningTarget : pb::IMessage<IntuneV2ScanningTarget>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser whose factory makes an empty instance; parsing creates a fresh message and
    /// merges the input bytes into it.
    /// </summary>
    private static readonly pb::MessageParser<IntuneV2ScanningTarget> _parser = new pb::MessageParser<IntuneV2ScanningTarget>(() => new IntuneV2ScanningTarget());
    /// <summary>
    /// Stays null until an unrecognized tag is read or merged in; Equals, GetHashCode, writing and
    /// sizing all check for null before use.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Each field number is combined with a wire type to form the tag used in InternalWriteTo and
    /// InternalMergeFrom: tag = number * 8 + type, so field 1 as a varint (type 0) gives tag 8.
    /// </summary>
    public const int ScanningTargetIdFieldNumber = 1;
    private int scanningTargetId_;

    public const int ScheduleIdFieldNumber = 2;
    private int scheduleId_;

    public const int ServerNameFieldNumber = 3;
    /// <summary>
    /// Strings start as "" rather than null, and their setters reject null, so the Length checks in
    /// hashing, writing, sizing and merging never see null.
    /// </summary>
    private string serverName_ = "";

    public const int NameFieldNumber = 4;
    private string name_ = "";

    public const int EnabledFieldNumber = 5;
    private bool enabled_;

    public const int LastScannedFieldNumber = 6;
    /// <summary>
    /// Null means the field is absent and is not written; an empty wrapper is not null, so it is
    /// still written and its presence survives a round trip.
    /// </summary>
    private global::Ralvorix.ScanningAPI.GRPC.NullableString lastScanned_;

    public const int ScanNowFieldNumber = 7;
    private bool scanNow_;

    public const int DescriptionFieldNumber = 8;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString description_;

    public const int ErrorTextFieldNumber = 9;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString errorText_;

    public const int CloudIdFieldNumber = 10;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString cloudId_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<IntuneV2ScanningTarget> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looked up by position in the descriptor's message list, so the index must match this
      // message's place in the schema file.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[37]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IntuneV2ScanningTarget() {
    }

    /// <summary>
    /// Copy constructor: ints, bools and immutable strings are copied directly, while each wrapper
    /// is cloned so later edits through the copy leave the source unchanged; unknown fields are
    /// cloned too.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IntuneV2ScanningTarget(IntuneV2ScanningTarget other) : this() {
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IntuneV2ScanningTarget Clone() {
      return new IntuneV2ScanningTarget(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ScanningTargetId {
      get { return scanningTargetId_; }
      set {
        scanningTargetId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ScheduleId {
      get { return scheduleId_; }
      set {
        scheduleId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ServerName {
      get { return serverName_; }
      set {
        // CheckNotNull throws on null, which keeps the "" invariant for ServerName.
        serverName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Enabled {
      get { return enabled_; }
      set {
        enabled_ = value;
      }
    }

    /// <summary>
    /// Accepts null, which removes the field from the serialized output.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString LastScanned {
      get { return lastScanned_; }
      set {
        lastScanned_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ScanNow {
      get { return scanNow_; }
      set {
        scanNow_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString Description {
      get { return description_; }
      set {
        description_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString ErrorText {
      get { return errorText_; }
      set {
        errorText_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString CloudId {
      get { return cloudId_; }
      set {
        cloudId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as-cast yields null for any other type, and the typed overload returns false for null.
      return Equals(other as IntuneV2ScanningTarget);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(IntuneV2ScanningTarget other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Strings compare by value with ==; wrappers go through object.Equals, which treats two
      // nulls as equal and one null as unequal. Unknown fields are compared last, so messages
      // differing only in unrecognized data are not equal.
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
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, the same conditions used for writing.
      // Int32 hashes to its own value, so ScanningTargetId 5 and ScheduleId 5 give 1 ^ 5 ^ 5 = 1,
      // the same hash as an empty message; such collisions are allowed because Equals decides.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage calls back into InternalWriteTo through the buffer interface.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields go out in field-number order. Ints and bools are varints (type 0), giving tags 8,
      // 16, 40 and 56; strings and messages are length-delimited (type 2), giving 26, 34, 50, 66,
      // 74 and 82, for example 3 * 8 + 2 = 26.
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
      // A wrapper is written whenever it is non-null, even if empty, unlike the scalar fields that
      // are skipped at their defaults.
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
      // Unknown fields are appended after all known ones.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must apply the same conditions as InternalWriteTo, field by field, or the size will not
      // match the bytes written. Each tag is one byte, hence the "1 +"; ScanningTargetId 300 needs
      // a 2-byte varint, adding 1 + 2 = 3, while a negative int32 takes 10 varint bytes.
      int size = 0;
      if (ScanningTargetId != 0) {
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
        // A true bool is a single varint byte, so tag plus value is 2 bytes.
        size += 1 + 1;
      }
      if (lastScanned_ != null) {
        // ComputeMessageSize counts the wrapper's length prefix as well as its body.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(IntuneV2ScanningTarget other) {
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
        if (lastScanned_ == null) {
          LastScanned = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        LastScanned.MergeFrom(other.LastScanned);
      }
      if (other.ScanNow != false) {
        ScanNow = other.ScanNow;
      }
      if (other.description_ != null) {
        if (description_ == null) {
          Description = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        Description.MergeFrom(other.Description);
      }
      if (other.errorText_ != null) {
        if (errorText_ == null) {
          ErrorText = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        ErrorText.MergeFrom(other.ErrorText);
      }
      if (other.cloudId_ != null) {
        if (cloudId_ == null) {
          CloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        CloudId.MergeFrom(other.CloudId);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage calls back into InternalMergeFrom, which fills this instance in place.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, ending the loop. The switch matches the whole
      // tag, wire type included, so a known field number arriving with another wire type falls
      // into default. A repeated scalar tag keeps the last value read.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
          // Unrecognized tags are stored rather than dropped, so writing the message out again
          // keeps them.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
          case 8: {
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
            // The existing wrapper is reused, so when the same tag appears twice the second
            // occurrence merges into the first instead of replacing it.
            if (lastScanned_ == null) {
              LastScanned = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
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
              Description = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(Description);
            break;
          }
          case 74: {
            if (errorText_ == null) {
              ErrorText = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(ErrorText);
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
  /// Message tying a scanning target id to a credential id with a priority and two optional cloud
  /// ids; it follows the same serialization, merge and equality rules as the target message.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class IntuneV2ScanningTargetCredential : pb::IMessage<IntuneV2ScanningTargetCredential>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser whose factory makes an empty credential link to merge input into.
    /// </summary>
    private static readonly pb::MessageParser<IntuneV2ScanningTargetCredential> _parser = new pb::MessageParser<IntuneV2ScanningTargetCredential>(() => new IntuneV2ScanningTargetCredential());
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Tags follow number * 8 + type: the four int fields are varints, giving 8, 16, 24 and 32, and
    /// the two wrappers are length-delimited, giving 5 * 8 + 2 = 42 and 50.
    /// </summary>
    public const int ScanningTargetCredentialIdFieldNumber = 1;
    private int scanningTargetCredentialId_;

    public const int ScanningTargetIdFieldNumber = 2;
    private int scanningTargetId_;

    public const int CredIdFieldNumber = 3;
    private int credId_;

    public const int PriorityFieldNumber = 4;
    private int priority_;

    public const int ScanningTargetCloudIdFieldNumber = 5;
    /// <summary>
    /// Null means absent; a non-null wrapper is written even when its content is empty.
    /// </summary>
    private global::Ralvorix.ScanningAPI.GRPC.NullableString scanningTargetCloudId_;

    public const int CredentialCloudIdFieldNumber = 6;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString credentialCloudId_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<IntuneV2ScanningTargetCredential> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index into the descriptor's message list; it must match this message's position in the
      // schema file.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[38]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IntuneV2ScanningTargetCredential() {
    }

    /// <summary>
    /// Ints are copied directly and both wrappers are cloned, so the copy's wrappers do not share
    /// objects with the source.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IntuneV2ScanningTargetCredential(IntuneV2ScanningTargetCredential other) : this() {
      scanningTargetCredentialId_ = other.scanningTargetCredentialId_;
      scanningTargetId_ = other.scanningTargetId_;
      credId_ = other.credId_;
      priority_ = other.priority_;
      scanningTargetCloudId_ = other.scanningTargetCloudId_ != null ? other.scanningTargetCloudId_.Clone() : null;
      credentialCloudId_ = other.credentialCloudId_ != null ? other.credentialCloudId_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IntuneV2ScanningTargetCredential Clone() {
      return new IntuneV2ScanningTargetCredential(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ScanningTargetCredentialId {
      get { return scanningTargetCredentialId_; }
      set {
        scanningTargetCredentialId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ScanningTargetId {
      get { return scanningTargetId_; }
      set {
        scanningTargetId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CredId {
      get { return credId_; }
      set {
        credId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Priority {
      get { return priority_; }
      set {
        priority_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString ScanningTargetCloudId {
      get { return scanningTargetCloudId_; }
      set {
        scanningTargetCloudId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString CredentialCloudId {
      get { return credentialCloudId_; }
      set {
        credentialCloudId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as IntuneV2ScanningTargetCredential);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(IntuneV2ScanningTargetCredential other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The four ints compare by value, the wrappers by object.Equals, which accepts null on
      // either side, and then the unknown fields.
      if (ScanningTargetCredentialId != other.ScanningTargetCredentialId) return false;
      if (ScanningTargetId != other.ScanningTargetId) return false;
      if (CredId != other.CredId) return false;
      if (Priority != other.Priority) return false;
      if (!object.Equals(ScanningTargetCloudId, other.ScanningTargetCloudId)) return false;
      if (!object.Equals(CredentialCloudId, other.CredentialCloudId)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Only non-default fields feed the XOR, matching the write conditions; CredId 2 and Priority
      // 2 give 1 ^ 2 ^ 2 = 1, the same hash as an empty message, which is allowed because Equals
      // decides equality.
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
      // Delegates to InternalWriteTo through WriteRawMessage.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // A Priority or id of 0 is never written, so a reader sees it as absent and gets 0 back.
      if (ScanningTargetCredentialId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ScanningTargetCredentialId);
      }
      if (ScanningTargetId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ScanningTargetId);
      }
      if (CredId != 0) {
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
      // Mirrors InternalWriteTo condition by condition; CredId 1 adds 1 + 1 = 2 bytes, and a
      // wrapper adds a tag byte plus its length-prefixed size.
      int size = 0;
      if (ScanningTargetCredentialId != 0) {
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
    public void MergeFrom(IntuneV2ScanningTargetCredential other) {
      if (other == null) {
        return;
      }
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
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // Parses into this instance via InternalMergeFrom.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Loops until ReadTag returns 0; any tag not listed, including a known number with an
      // unexpected wire type, is kept as an unknown field.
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
            // Reuses an existing wrapper so repeated occurrences of tag 42 merge rather than
            // replace.
            if (scanningTargetCloudId_ == null) {
              ScanningTargetCloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(ScanningTargetCloudId);
            break;
          }
          case 50: {
            // Same reuse for tag 50, the credential cloud id.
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
