/*
 * Holds one protobuf message with two int ids, two bools, a string and four optional
 * NullableString sub-messages, and converts it to and from the binary wire format. Parser and
 * MergeFrom(CodedInputStream) lead into InternalMergeFrom, WriteTo leads into InternalWriteTo, and
 * CalculateSize has to count exactly what InternalWriteTo emits. Zero ints, false bools, an empty
 * AsServerId and null sub-messages are skipped when writing, sizing, hashing and merging, so they
 * cannot be told apart from fields never set. Tags not recognised on reading are kept in
 * _unknownFields and written back, so a round trip keeps them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {

[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
public sealed partial class O365ScanningTarget : Google.Protobuf.IMessage<O365ScanningTarget>, pb::IBufferMessage {
  /// <summary>
  /// Shared, stateless factory: each parse builds a fresh instance with the lambda and fills it
  /// through InternalMergeFrom.
  /// </summary>
  private static readonly pb::MessageParser<O365ScanningTarget> _parser = new pb::MessageParser<O365ScanningTarget>(() => new O365ScanningTarget());
  /// <summary>
  /// Stays null until a field with an unhandled tag is read; every method below that touches it
  /// checks for null first.
  /// </summary>
  private Google.Protobuf.UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<O365ScanningTarget> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Picks the descriptor by position in ScanningReflection's message list, so the index is tied
    // to this message's place in that list; JsonFormatter in ToString relies on it for field names
    // and types.
    get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[35]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public O365ScanningTarget() {
    // Starts as the empty string, never null: the Length checks in GetHashCode, InternalWriteTo,
    // CalculateSize and MergeFrom rely on this, and the setter keeps it so.
    asServerId_ = "";
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public O365ScanningTarget(O365ScanningTarget other) : this() {
    // Ints and bools are copied by value and the string is shared, which is harmless because
    // strings are immutable; the four NullableString fields are cloned so the copy can be changed
    // without touching the source.
    o365Scanningtargetid_ = other.o365Scanningtargetid_;
    scheduleid_ = other.scheduleid_;
    enabled_ = other.enabled_;
    lastScanned_ = other.lastScanned_ != null ? other.lastScanned_.Clone() : null;
    scanNow_ = other.scanNow_;
    description_ = other.description_ != null ? other.description_.Clone() : null;
    errorText_ = other.errorText_ != null ? other.errorText_.Clone() : null;
    asServerId_ = other.asServerId_;
    cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
    // Unknown fields are cloned too, so the copy writes the same bytes as the source.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public O365ScanningTarget Clone() {
    return new O365ScanningTarget(this);
  }

  /// <summary>Field number for the "o365scanningtargetid" field.</summary>
  public const int O365ScanningtargetidFieldNumber = 1;
  private int o365Scanningtargetid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int O365Scanningtargetid {
    get { return o365Scanningtargetid_; }
    set {
      o365Scanningtargetid_ = value;
    }
  }

  /// <summary>Field number for the "scheduleid" field.</summary>
  public const int ScheduleidFieldNumber = 2;
  private int scheduleid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int Scheduleid {
    get { return scheduleid_; }
    set {
      scheduleid_ = value;
    }
  }

  /// <summary>Field number for the "enabled" field.</summary>
  public const int EnabledFieldNumber = 3;
  /// <summary>
  /// False is the default and is never written, so a message with Enabled false carries no bytes
  /// for this field.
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

  /// <summary>Field number for the "last_scanned" field.</summary>
  public const int LastScannedFieldNumber = 4;
  /// <summary>
  /// Null means absent; an empty NullableString instance is still written as a tag plus a zero
  /// length byte and compares unequal to null.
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

  /// <summary>Field number for the "scan_now" field.</summary>
  public const int ScanNowFieldNumber = 5;
  /// <summary>
  /// Handled like Enabled: only true is written, read back under tag 40.
  /// </summary>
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

  /// <summary>Field number for the "error_text" field.</summary>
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

  /// <summary>Field number for the "as_server_id" field.</summary>
  public const int AsServerIdFieldNumber = 8;
  private string asServerId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string AsServerId {
    get { return asServerId_; }
    set {
      // CheckNotNull throws ArgumentNullException on null, so this field can only hold a string;
      // assign an empty string to clear it.
      asServerId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "cloud_id" field.</summary>
  public const int CloudIdFieldNumber = 9;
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
    return Equals(other as O365ScanningTarget);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(O365ScanningTarget other) {
    // Null is never equal and the same reference always is; otherwise the fields are compared in
    // field-number order.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (O365Scanningtargetid != other.O365Scanningtargetid) return false;
    if (Scheduleid != other.Scheduleid) return false;
    if (Enabled != other.Enabled) return false;
    // object.Equals is true when both are null, false when only one is, and otherwise defers to
    // NullableString's own Equals.
    if (!object.Equals(LastScanned, other.LastScanned)) return false;
    if (ScanNow != other.ScanNow) return false;
    if (!object.Equals(Description, other.Description)) return false;
    if (!object.Equals(ErrorText, other.ErrorText)) return false;
    // The string == operator compares by value, ordinally, so two distinct but identical strings
    // count as equal.
    if (AsServerId != other.AsServerId) return false;
    if (!object.Equals(CloudId, other.CloudId)) return false;
    // Messages that match on every known field still differ if their unknown fields differ.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    // Defaults add nothing, which keeps the hash in line with Equals. Example: only Enabled true
    // gives 1 ^ 1 = 0, since true's hash code is 1; only Scheduleid 7 gives 1 ^ 7 = 6.
    int hash = 1;
    if (O365Scanningtargetid != 0) hash ^= O365Scanningtargetid.GetHashCode();
    if (Scheduleid != 0) hash ^= Scheduleid.GetHashCode();
    if (Enabled != false) hash ^= Enabled.GetHashCode();
    if (lastScanned_ != null) hash ^= LastScanned.GetHashCode();
    if (ScanNow != false) hash ^= ScanNow.GetHashCode();
    if (description_ != null) hash ^= Description.GetHashCode();
    if (errorText_ != null) hash ^= ErrorText.GetHashCode();
    if (AsServerId.Length != 0) hash ^= AsServerId.GetHashCode();
    if (cloudId_ != null) hash ^= CloudId.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override string ToString() {
    // JSON text for logs and debugging, not meant to be parsed back.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // Hands the stream's buffer over to InternalWriteTo below.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Each field is a one-byte tag, (field number << 3) | wire type, then its value, written in
    // ascending field order. Tag 8 is field 1 as a varint.
    if (O365Scanningtargetid != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(O365Scanningtargetid);
    }
    if (Scheduleid != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(Scheduleid);
    }
    if (Enabled != false) {
      // Bools go as a varint: tag 24 is field 3, wire type 0, followed by the single byte 1.
      output.WriteRawTag(24);
      output.WriteBool(Enabled);
    }
    if (lastScanned_ != null) {
      // 34 is field 4 with wire type 2, 4 << 3 | 2: a length-prefixed sub-message.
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
      // Tag 66 is field 8, length-delimited; WriteString puts the UTF-8 byte count before the
      // bytes.
      output.WriteRawTag(66);
      output.WriteString(AsServerId);
    }
    if (cloudId_ != null) {
      output.WriteRawTag(74);
      output.WriteMessage(CloudId);
    }
    if (_unknownFields != null) {
      // Unknown fields are written last, after every known field.
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    // Mirrors InternalWriteTo field for field, since the library uses this total for length
    // prefixes. The leading 1 is the tag byte, enough for field numbers up to 15. Example:
    // O365Scanningtargetid = 300 is a 2-byte varint, so it adds 3.
    int size = 0;
    if (O365Scanningtargetid != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(O365Scanningtargetid);
    }
    if (Scheduleid != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Scheduleid);
    }
    if (Enabled != false) {
      // A true bool always costs one tag byte plus one value byte.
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
      // ComputeStringSize counts the UTF-8 bytes plus their length prefix; "abc" gives 1 + 3 = 4,
      // and the tag brings it to 5.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(AsServerId);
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
  public void MergeFrom(O365ScanningTarget other) {
    // Merging null changes nothing.
    if (other == null) {
      return;
    }
    // Ints are overwritten only when the source is non-zero, so a merge never resets a value to
    // zero.
    if (other.O365Scanningtargetid != 0) {
      O365Scanningtargetid = other.O365Scanningtargetid;
    }
    if (other.Scheduleid != 0) {
      Scheduleid = other.Scheduleid;
    }
    // A true in the source sets true here, but a false in the source never clears a true this
    // message already holds.
    if (other.Enabled != false) {
      Enabled = other.Enabled;
    }
    if (other.lastScanned_ != null) {
      // Sub-messages merge field by field into the existing instance; an empty one is created
      // first when this side is null.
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
    // An empty source string leaves the current AsServerId in place.
    if (other.AsServerId.Length != 0) {
      AsServerId = other.AsServerId;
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

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // Reads to the end of the stream, merging into the current values without clearing them first.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, ending the loop. A scalar seen twice keeps its
    // last value, and a sub-message seen twice is merged into one instance.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag not matched below, including a known field number with an unexpected wire
          // type, is stored here rather than dropped.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 8: {
          O365Scanningtargetid = input.ReadInt32();
          break;
        }
        case 16: {
          Scheduleid = input.ReadInt32();
          break;
        }
        case 24: {
          Enabled = input.ReadBool();
          break;
        }
        case 34: {
          // Created on first sight so ReadMessage has an instance to fill; later occurrences of
          // tag 34 merge into it.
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
          // ReadString decodes the UTF-8 bytes into a string, never null, so the setter's null
          // check always passes here.
          AsServerId = input.ReadString();
          break;
        }
        case 74: {
          // Same create-then-fill step as the other sub-messages, for field 9 under tag 74, 9 << 3
          // | 2.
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


#pragma warning restore 1591, 0612, 3021
