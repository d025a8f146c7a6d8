/*
 * Defines a protobuf message with ten fields: two int32 ids, two strings, two bools and four
 * NullableString sub-messages. It also holds the code that copies, compares, hashes, sizes, writes
 * and reads the message. Writing goes from WriteTo into InternalWriteTo, which emits a field only
 * when it differs from its default, and CalculateSize applies the same conditions so the computed
 * length matches the bytes written. Reading goes from MergeFrom(CodedInputStream) into
 * InternalMergeFrom, which dispatches on wire tags and keeps unrecognised fields in _unknownFields
 * so they survive a round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {

  public sealed class IntuneV2ScanningTarget : pb::IMessage<IntuneV2ScanningTarget>
      , pb::IBufferMessage
  {
    /// <summary>
    /// The factory creates an empty instance, which parsing then fills through InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<IntuneV2ScanningTarget> _parser = new pb::MessageParser<IntuneV2ScanningTarget>(() => new IntuneV2ScanningTarget());
    /// <summary>
    /// Holds input fields whose tags this class does not match; it stays null until such a field
    /// arrives, and is then written, sized, hashed and compared along with the known fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<IntuneV2ScanningTarget> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the message up by its position in ScanningReflection's list of message types, so
      // this index must agree with that list's order.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[42]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public IntuneV2ScanningTarget() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public IntuneV2ScanningTarget(IntuneV2ScanningTarget other) : this() {
      // Ints, bools and strings are assigned directly because strings are immutable; the
      // NullableString fields are cloned so copy and source share no mutable sub-message, and a
      // null source field stays null.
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
      // Unknown fields are cloned as well, so bytes this class does not recognise survive the
      // copy.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public IntuneV2ScanningTarget Clone() {
      // Returns a deep copy through the copy constructor; changing the clone's sub-messages leaves
      // this instance untouched.
      return new IntuneV2ScanningTarget(this);
    }

    /// <summary>Field number for the "ScanningTargetId" field.</summary>
    public const int ScanningTargetIdFieldNumber = 1;
    /// <summary>
    /// The proto3 default is 0, and a 0 is never written, so a receiver cannot tell an explicit 0
    /// from an absent field.
    /// </summary>
    private int scanningTargetId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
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
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int ScheduleId {
      get { return scheduleId_; }
      set {
        scheduleId_ = value;
      }
    }

    /// <summary>Field number for the "ServerName" field.</summary>
    public const int ServerNameFieldNumber = 3;
    /// <summary>
    /// Starts as the empty string instead of null, and the setter rejects null, so the Length
    /// checks in the write, size, hash and merge paths never meet a null.
    /// </summary>
    private string serverName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string ServerName {
      get { return serverName_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so callers must pass "" to clear the
        // field.
        serverName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Name" field.</summary>
    public const int NameFieldNumber = 4;
    private string name_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Enabled" field.</summary>
    public const int EnabledFieldNumber = 5;
    /// <summary>
    /// False is the default and is never written, like 0 for the ints.
    /// </summary>
    private bool enabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Enabled {
      get { return enabled_; }
      set {
        enabled_ = value;
      }
    }

    /// <summary>Field number for the "LastScanned" field.</summary>
    public const int LastScannedFieldNumber = 6;
    /// <summary>
    /// Unlike the scalars, presence is kept here: null means absent, while a non-null but empty
    /// NullableString is still written under tag 50.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString lastScanned_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastScanned {
      get { return lastScanned_; }
      set {
        // There is no null check, so assigning null clears the field and it is skipped on write.
        lastScanned_ = value;
      }
    }

    /// <summary>Field number for the "ScanNow" field.</summary>
    public const int ScanNowFieldNumber = 7;
    private bool scanNow_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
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
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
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
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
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
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CloudId {
      get { return cloudId_; }
      set {
        cloudId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, which the typed overload treats as not equal.
      return Equals(other as IntuneV2ScanningTarget);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(IntuneV2ScanningTarget other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ScanningTargetId != other.ScanningTargetId) return false;
      if (ScheduleId != other.ScheduleId) return false;
      // String inequality compares by value, not by reference.
      if (ServerName != other.ServerName) return false;
      if (Name != other.Name) return false;
      if (Enabled != other.Enabled) return false;
      // object.Equals handles null on either side: two nulls are equal, and one null with one
      // instance is not.
      if (!object.Equals(LastScanned, other.LastScanned)) return false;
      if (ScanNow != other.ScanNow) return false;
      if (!object.Equals(Description, other.Description)) return false;
      if (!object.Equals(ErrorText, other.ErrorText)) return false;
      if (!object.Equals(CloudId, other.CloudId)) return false;
      // Unknown fields take part too, so two messages with equal known fields but different
      // unrecognised bytes are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields. For example, with only ScanningTargetId =
      // 5 set, the hash is 1 ^ 5 = 4, because an int hashes to its own value.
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
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Renders the message as JSON for diagnostics; this output is not the binary wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands the stream to the buffer-based writer, which ends up in InternalWriteTo.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // A tag is the field number shifted left three bits, OR'd with the wire type: field 1 as a
      // varint gives 1<<3|0 = 8. Fields are written in field-number order.
      if (ScanningTargetId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ScanningTargetId);
      }
      if (ScheduleId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ScheduleId);
      }
      if (ServerName.Length != 0) {
        // 26 = 3<<3|2. Wire type 2 is length-delimited, so the string goes out as a byte length
        // followed by its UTF-8 bytes.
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
        // 50 = 6<<3|2. A sub-message is also length-delimited, so its encoded size is written
        // ahead of its body.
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
      if (_unknownFields != null) {
        // Unrecognised fields are appended after the known ones so a message passed through this
        // class keeps them.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Each present field costs one tag byte, since every tag here is below 128 and fits in a
      // one-byte varint, plus its value size. This must stay in step with InternalWriteTo, or the
      // length prefixes of enclosing messages will be wrong.
      int size = 0;
      if (ScanningTargetId != 0) {
        // For example, 300 needs a 2-byte varint and so adds 3, while a negative int32 is encoded
        // in 10 bytes and so adds 11.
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
        // One tag byte plus one byte for the bool value.
        size += 1 + 1;
      }
      if (lastScanned_ != null) {
        // ComputeMessageSize counts the nested length prefix as well as the body.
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
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(IntuneV2ScanningTarget other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge can never reset a field to 0, empty or
      // false.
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
        // An empty sub-message is created first and the source is merged into it, so an existing
        // sub-message here is combined with the source, not replaced.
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
      // Unrecognised fields from both messages are combined instead of one set replacing the
      // other.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Routes through the buffer-based reader into InternalMergeFrom; existing values are merged
      // with the input, not cleared first.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not matched below is kept, including a known field number with an unexpected
            // wire type. For example, field 1 sent as tag 9 (1<<3|1) lands here, not in
            // ScanningTargetId.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // If a scalar field appears more than once, the last value read wins.
            ScanningTargetId = input.ReadInt32();
            break;
          }
          case 16: {
            ScheduleId = input.ReadInt32();
            break;
          }
          case 26: {
            // The string setter's null check never fires here, because ReadString returns a string
            // for valid input.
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
            // A second occurrence of the field merges into the existing sub-message instead of
            // replacing it, as the protobuf rules for sub-messages require.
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
            // The same create-then-read pattern applies, so CloudId is non-null after parsing
            // whenever tag 82 appeared, even if it was empty.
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

#endregion
