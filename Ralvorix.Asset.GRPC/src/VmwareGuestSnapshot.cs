/*
 * Defines a protobuf message that holds five optional NullableString sub-messages, numbered 1 to
 * 5. It implements copying, equality, hashing, sizing, serialization and parsing for them. Writing
 * goes from WriteTo into InternalWriteTo, and parsing goes from the shared Parser or
 * MergeFrom(CodedInputStream) into InternalMergeFrom; both handle the fields in ascending number
 * order with matching tags. CalculateSize must agree byte for byte with what InternalWriteTo
 * emits. Tags that parsing does not recognize are kept in _unknownFields and written back after
 * the known fields, so that data survives a read-modify-write round trip.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

#region Messages
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
public sealed partial class VmwareGuestSnapshot : pb::IMessage<VmwareGuestSnapshot>
    , pb::IBufferMessage
{
  /// <summary>
  /// Shared parser whose factory yields an empty instance that parsing then fills through
  /// InternalMergeFrom, so parsing zero bytes gives a message with all five fields null.
  /// </summary>
  private static readonly pb::MessageParser<VmwareGuestSnapshot> _parser = new pb::MessageParser<VmwareGuestSnapshot>(() => new VmwareGuestSnapshot());
  /// <summary>
  /// Holds wire data whose tags this type does not match; it stays null until the first such field
  /// arrives, and every method here treats null as empty.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<VmwareGuestSnapshot> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // The descriptor is found by position in the file-level list of message types, so this index
    // must stay in step with the order in which messages are declared in the schema.
    get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[519]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public VmwareGuestSnapshot() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public VmwareGuestSnapshot(VmwareGuestSnapshot other) : this() {
    // Each present sub-message is cloned rather than shared, so the copy holds its own sub-message
    // instances; an absent field stays null instead of becoming an empty message, which keeps
    // presence intact.
    vmwareGuestsnapshotId_ = other.vmwareGuestsnapshotId_ != null ? other.vmwareGuestsnapshotId_.Clone() : null;
    internalKey_ = other.internalKey_ != null ? other.internalKey_.Clone() : null;
    guestId_ = other.guestId_ != null ? other.guestId_.Clone() : null;
    name_ = other.name_ != null ? other.name_.Clone() : null;
    createTime_ = other.createTime_ != null ? other.createTime_.Clone() : null;
    // Unrecognized wire data is carried into the copy too, so it is written out again when the
    // copy is serialized.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public VmwareGuestSnapshot Clone() {
    return new VmwareGuestSnapshot(this);
  }

  /// <summary>Field number for the "vmware_guestsnapshot_id" field.</summary>
  public const int VmwareGuestsnapshotIdFieldNumber = 1;
  /// <summary>
  /// A null reference means the field is absent; an absent field is then left out of the hash, the
  /// size and the output, and only matches another null in Equals.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString vmwareGuestsnapshotId_;
  /// <summary>
  /// Marked obsolete, as is GuestId; the attribute only affects callers, and serialization, merging
  /// and equality treat this field like the others.
  /// </summary>
  [global::System.ObsoleteAttribute]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString VmwareGuestsnapshotId {
    get { return vmwareGuestsnapshotId_; }
    set {
      // Setters store the reference as given, with no copy and no null check, so assigning null
      // clears the field and an instance assigned from elsewhere stays shared.
      vmwareGuestsnapshotId_ = value;
    }
  }

  /// <summary>Field number for the "internal_key" field.</summary>
  public const int InternalKeyFieldNumber = 2;
  private global::Ralvorix.Stream.GRPC.NullableString internalKey_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString InternalKey {
    get { return internalKey_; }
    set {
      internalKey_ = value;
    }
  }

  /// <summary>Field number for the "guest_id" field.</summary>
  public const int GuestIdFieldNumber = 3;
  private global::Ralvorix.Stream.GRPC.NullableString guestId_;
  [global::System.ObsoleteAttribute]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString GuestId {
    get { return guestId_; }
    set {
      guestId_ = value;
    }
  }

  /// <summary>Field number for the "name" field.</summary>
  public const int NameFieldNumber = 4;
  private global::Ralvorix.Stream.GRPC.NullableString name_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Name {
    get { return name_; }
    set {
      name_ = value;
    }
  }

  /// <summary>Field number for the "create_time" field.</summary>
  public const int CreateTimeFieldNumber = 5;
  private global::Ralvorix.Stream.GRPC.NullableString createTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString CreateTime {
    get { return createTime_; }
    set {
      createTime_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    // The as cast turns null and any object of another type into null, which the typed overload
    // reports as unequal.
    return Equals(other as VmwareGuestSnapshot);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(VmwareGuestSnapshot other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Fields are compared with object.Equals, so two null fields are equal while a null field
    // against an empty NullableString is not; presence matters.
    if (!object.Equals(VmwareGuestsnapshotId, other.VmwareGuestsnapshotId)) return false;
    if (!object.Equals(InternalKey, other.InternalKey)) return false;
    if (!object.Equals(GuestId, other.GuestId)) return false;
    if (!object.Equals(Name, other.Name)) return false;
    if (!object.Equals(CreateTime, other.CreateTime)) return false;
    // Unknown fields take part too, so two messages with the same known values but different
    // unrecognized data compare unequal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each present field, covering the same members that
    // Equals compares, so equal messages hash alike; absent fields contribute nothing.
    int hash = 1;
    if (vmwareGuestsnapshotId_ != null) hash ^= VmwareGuestsnapshotId.GetHashCode();
    if (internalKey_ != null) hash ^= InternalKey.GetHashCode();
    if (guestId_ != null) hash ^= GuestId.GetHashCode();
    if (name_ != null) hash ^= Name.GetHashCode();
    if (createTime_ != null) hash ^= CreateTime.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override string ToString() {
    // Renders the message as JSON for diagnostics such as logging.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // Hands the stream to the buffer-based writer, which calls InternalWriteTo below.
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (vmwareGuestsnapshotId_ != null) {
      // Each tag is the field number shifted left three bits and ORed with wire type 2 for
      // length-delimited data: field 1 gives 1*8+2 = 10, field 2 gives 18, and so on up to 42 for
      // field 5. WriteMessage then emits a length prefix followed by the sub-message body.
      output.WriteRawTag(10);
      output.WriteMessage(VmwareGuestsnapshotId);
    }
    if (internalKey_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(InternalKey);
    }
    if (guestId_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(GuestId);
    }
    if (name_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(Name);
    }
    if (createTime_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(CreateTime);
    }
    if (_unknownFields != null) {
      // Unrecognized data is appended after all known fields.
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    int size = 0;
    if (vmwareGuestsnapshotId_ != null) {
      // One byte for the tag, since every tag here is below 128 and fits in a single varint byte,
      // plus ComputeMessageSize, which counts the length prefix and the body; a 5-byte body gives
      // 1 + 1 + 5 = 7.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(VmwareGuestsnapshotId);
    }
    if (internalKey_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(InternalKey);
    }
    if (guestId_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(GuestId);
    }
    if (name_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Name);
    }
    if (createTime_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(CreateTime);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(VmwareGuestSnapshot other) {
    // A null source is ignored rather than raising an exception.
    if (other == null) {
      return;
    }
    // A present sub-message is merged into the existing one rather than replacing it, with an
    // empty target created first when this side is absent; fields absent in the source leave this
    // side untouched.
    if (other.vmwareGuestsnapshotId_ != null) {
      if (vmwareGuestsnapshotId_ == null) {
        VmwareGuestsnapshotId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      VmwareGuestsnapshotId.MergeFrom(other.VmwareGuestsnapshotId);
    }
    if (other.internalKey_ != null) {
      if (internalKey_ == null) {
        InternalKey = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      InternalKey.MergeFrom(other.InternalKey);
    }
    if (other.guestId_ != null) {
      if (guestId_ == null) {
        GuestId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      GuestId.MergeFrom(other.GuestId);
    }
    if (other.name_ != null) {
      if (name_ == null) {
        Name = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Name.MergeFrom(other.Name);
    }
    if (other.createTime_ != null) {
      if (createTime_ == null) {
        CreateTime = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      CreateTime.MergeFrom(other.CreateTime);
    }
    // Unknown fields from both sides are combined, and the result can still be null when neither
    // side has any.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // Reads through the buffer-based parser, which calls InternalMergeFrom; existing field values
    // are merged with the incoming data, not cleared first.
    input.ReadRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop, so empty input leaves the
    // instance unchanged.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag not matched below is stored in _unknownFields rather than dropped. This
          // includes a known field number sent with another wire type, such as tag 8 for field 1.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          // If the same field appears more than once, the later occurrence is merged into the
          // instance created by the first, as protobuf requires for embedded messages.
          if (vmwareGuestsnapshotId_ == null) {
            VmwareGuestsnapshotId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(VmwareGuestsnapshotId);
          break;
        }
        case 18: {
          if (internalKey_ == null) {
            InternalKey = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(InternalKey);
          break;
        }
        case 26: {
          if (guestId_ == null) {
            GuestId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(GuestId);
          break;
        }
        case 34: {
          if (name_ == null) {
            Name = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Name);
          break;
        }
        case 42: {
          if (createTime_ == null) {
            CreateTime = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(CreateTime);
          break;
        }
      }
    }
  }
}
#endregion

}
#endregion Designer generated code
