/*
 * Holds one scanning-target record as a protobuf message and converts it to and from the protobuf
 * wire format. It has ten fields: two int32 ids, two bools, two strings and four optional
 * NullableString submessages. Parsing in InternalMergeFrom maps each wire tag to a backing field.
 * InternalWriteTo writes the non-default fields in field-number order, and CalculateSize must
 * predict that output byte for byte. Clone, MergeFrom, Equals and GetHashCode all walk the same
 * backing fields plus _unknownFields, so tags that no case recognises survive a parse and
 * re-write.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class AzureScanningTarget : pb::IMessage<AzureScanningTarget>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory supplies an empty instance that parsing then fills through
    /// MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<AzureScanningTarget> _parser = new pb::MessageParser<AzureScanningTarget>(() => new AzureScanningTarget());
    /// <summary>
    /// Stays null until an unrecognised tag is read or merged in. Writing, sizing, equality and
    /// hashing all include it, so foreign data is carried along rather than dropped.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<AzureScanningTarget> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Picks this message by its position in the scanning descriptor's list of message types, so
      // the index has to match that list's order.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[22]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AzureScanningTarget() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AzureScanningTarget(AzureScanningTarget other) : this() {
      // Ints, bools and strings are copied by value or by immutable reference. The four
      // submessages are cloned so the copy shares no mutable state with the source, and a null
      // submessage stays null.
      azureScanningTargetId_ = other.azureScanningTargetId_;
      scheduleId_ = other.scheduleId_;
      enabled_ = other.enabled_;
      lastScanned_ = other.lastScanned_ != null ? other.lastScanned_.Clone() : null;
      scanNow_ = other.scanNow_;
      description_ = other.description_ != null ? other.description_.Clone() : null;
      errorText_ = other.errorText_ != null ? other.errorText_.Clone() : null;
      asServerId_ = other.asServerId_;
      name_ = other.name_;
      cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AzureScanningTarget Clone() {
      // Deep copy made through the copy constructor above.
      return new AzureScanningTarget(this);
    }

    /// <summary>Field number for the "azureScanningTargetId" field.</summary>
    public const int AzureScanningTargetIdFieldNumber = 1;
    private int azureScanningTargetId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int AzureScanningTargetId {
      get { return azureScanningTargetId_; }
      set {
        azureScanningTargetId_ = value;
      }
    }

    /// <summary>Field number for the "scheduleId" field.</summary>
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

    /// <summary>Field number for the "enabled" field.</summary>
    public const int EnabledFieldNumber = 3;
    private bool enabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Enabled {
      get { return enabled_; }
      set {
        enabled_ = value;
      }
    }

    /// <summary>Field number for the "lastScanned" field.</summary>
    public const int LastScannedFieldNumber = 4;
    /// <summary>
    /// A null reference means the field is absent, which differs from a present but empty
    /// NullableString. Write, size, equality and hash all test this reference, not the property.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString lastScanned_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastScanned {
      get { return lastScanned_; }
      set {
        lastScanned_ = value;
      }
    }

    /// <summary>Field number for the "scanNow" field.</summary>
    public const int ScanNowFieldNumber = 5;
    private bool scanNow_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool ScanNow {
      get { return scanNow_; }
      set {
        scanNow_ = value;
      }
    }

    /// <summary>Field number for the "description" field.</summary>
    public const int DescriptionFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString description_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Description {
      get { return description_; }
      set {
        description_ = value;
      }
    }

    /// <summary>Field number for the "errorText" field.</summary>
    public const int ErrorTextFieldNumber = 7;
    private global::Ralvorix.Stream.GRPC.NullableString errorText_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ErrorText {
      get { return errorText_; }
      set {
        errorText_ = value;
      }
    }

    /// <summary>Field number for the "asServerId" field.</summary>
    public const int AsServerIdFieldNumber = 8;
    /// <summary>
    /// Starts as "" rather than null. The setter uses ProtoPreconditions.CheckNotNull, so assigning
    /// null throws ArgumentNullException, and an empty value is simply not written to the wire.
    /// </summary>
    private string asServerId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string AsServerId {
      get { return asServerId_; }
      set {
        asServerId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 9;
    private string name_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "cloudId" field.</summary>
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
      // A null argument or one of another type becomes null through the as cast, so the typed
      // overload returns false.
      return Equals(other as AzureScanningTarget);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(AzureScanningTarget other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (AzureScanningTargetId != other.AzureScanningTargetId) return false;
      if (ScheduleId != other.ScheduleId) return false;
      if (Enabled != other.Enabled) return false;
      // object.Equals treats two null submessages as equal. Null against an empty NullableString
      // is unequal, matching the presence rule used when writing.
      if (!object.Equals(LastScanned, other.LastScanned)) return false;
      if (ScanNow != other.ScanNow) return false;
      if (!object.Equals(Description, other.Description)) return false;
      if (!object.Equals(ErrorText, other.ErrorText)) return false;
      if (AsServerId != other.AsServerId) return false;
      if (Name != other.Name) return false;
      if (!object.Equals(CloudId, other.CloudId)) return false;
      // Unknown fields count too, so two messages that differ only in unrecognised data are not
      // equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each field that differs from its default. Equal messages therefore
      // hash alike, though different messages may collide: ids 5 and 5 give 1 ^ 5 ^ 5 = 1, the
      // same as all defaults.
      int hash = 1;
      if (AzureScanningTargetId != 0) hash ^= AzureScanningTargetId.GetHashCode();
      if (ScheduleId != 0) hash ^= ScheduleId.GetHashCode();
      if (Enabled != false) hash ^= Enabled.GetHashCode();
      if (lastScanned_ != null) hash ^= LastScanned.GetHashCode();
      if (ScanNow != false) hash ^= ScanNow.GetHashCode();
      if (description_ != null) hash ^= Description.GetHashCode();
      if (errorText_ != null) hash ^= ErrorText.GetHashCode();
      if (AsServerId.Length != 0) hash ^= AsServerId.GetHashCode();
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (cloudId_ != null) hash ^= CloudId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Returns the message as diagnostic JSON text through the protobuf JsonFormatter.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage routes the work to InternalWriteTo below.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // A tag is field number shifted left 3, ORed with the wire type: 8 = 1<<3|0, a varint for
      // field 1. Fields holding 0, false, "" or null are skipped entirely, and a reader rebuilds
      // them as those same defaults.
      if (AzureScanningTargetId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(AzureScanningTargetId);
      }
      if (ScheduleId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ScheduleId);
      }
      if (Enabled != false) {
        output.WriteRawTag(24);
        output.WriteBool(Enabled);
      }
      if (lastScanned_ != null) {
        // 34 = 4<<3|2, a length-delimited field. WriteMessage writes the submessage's length and
        // then its bytes.
        output.WriteRawTag(34);
        output.WriteMessage(LastScanned);
      }
      if (ScanNow != false) {
        output.WriteRawTag(40);
        output.WriteBool(ScanNow);
      }
      if (description_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(Description);
      }
      if (errorText_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(ErrorText);
      }
      if (AsServerId.Length != 0) {
        // 66 = 8<<3|2; strings are length-delimited and encoded as UTF-8.
        output.WriteRawTag(66);
        output.WriteString(AsServerId);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(Name);
      }
      if (cloudId_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(CloudId);
      }
      if (_unknownFields != null) {
        // Unknown fields go after all known ones, so a parse and re-write keeps them.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Each condition mirrors one in InternalWriteTo; if the two drift apart, length prefixes
      // computed from this size will not match the bytes written. The leading 1 is the tag byte,
      // since every field number here is at most 15.
      int size = 0;
      if (AzureScanningTargetId != 0) {
        // A varint id of 300 needs 2 bytes, so the field costs 1 + 2 = 3. A negative int32 is
        // sign-extended and costs 1 + 10.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AzureScanningTargetId);
      }
      if (ScheduleId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScheduleId);
      }
      if (Enabled != false) {
        // A bool always takes one tag byte plus one value byte.
        size += 1 + 1;
      }
      if (lastScanned_ != null) {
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
      if (AsServerId.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 byte count, not the character
        // count.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AsServerId);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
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
    public void MergeFrom(AzureScanningTarget other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      // A scalar overwrites only when the source holds a non-default value, so a merge can never
      // reset a field. For example, Enabled true merged with Enabled false stays true, and an id
      // of 0 in the source keeps the current id.
      if (other.AzureScanningTargetId != 0) {
        AzureScanningTargetId = other.AzureScanningTargetId;
      }
      if (other.ScheduleId != 0) {
        ScheduleId = other.ScheduleId;
      }
      if (other.Enabled != false) {
        Enabled = other.Enabled;
      }
      // A present submessage is merged field by field into the existing one, created empty first
      // if absent, instead of replacing it. The source's instance is never stored here, so later
      // edits to either side stay separate.
      if (other.lastScanned_ != null) {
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
      if (other.AsServerId.Length != 0) {
        // An empty source string is ignored, like a zero scalar.
        AsServerId = other.AsServerId;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.cloudId_ != null) {
        if (cloudId_ == null) {
          CloudId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CloudId.MergeFrom(other.CloudId);
      }
      // Combines both unknown-field sets, keeping this message's entries and adding the source's.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage drives InternalMergeFrom below. Parsing merges into whatever this instance
      // already holds.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. A scalar tag seen twice
      // keeps the last value, while a repeated submessage tag merges into the one already read.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed, including a known field sent with an unexpected wire type, is
            // stored in _unknownFields. For example, 10 = 1<<3|2 is field 1 as length-delimited
            // data.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // Plain assignment, so a zero that is explicitly present on the wire still sets the
            // field to 0.
            AzureScanningTargetId = input.ReadInt32();
            break;
          }
          case 16: {
            ScheduleId = input.ReadInt32();
            break;
          }
          case 24: {
            Enabled = input.ReadBool();
            break;
          }
          case 34: {
            // Creates the submessage only on first sight, so a second occurrence of tag 34 merges
            // into the first rather than replacing it.
            if (lastScanned_ == null) {
              LastScanned = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastScanned);
            break;
          }
          case 40: {
            ScanNow = input.ReadBool();
            break;
          }
          case 50: {
            if (description_ == null) {
              Description = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Description);
            break;
          }
          case 58: {
            if (errorText_ == null) {
              ErrorText = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ErrorText);
            break;
          }
          case 66: {
            // Goes through the property setter, whose null check passes because ReadString returns
            // a string, possibly empty.
            AsServerId = input.ReadString();
            break;
          }
          case 74: {
            Name = input.ReadString();
            break;
          }
          case 82: {
            if (cloudId_ == null) {
              CloudId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            // ReadMessage reads the length prefix and parses exactly that many bytes into CloudId.
            input.ReadMessage(CloudId);
            break;
          }
        }
      }
    }
  }
  #endregion
}
