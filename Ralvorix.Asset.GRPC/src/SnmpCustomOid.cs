/*
 * Holds three optional NullableString sub-messages (object id, label, value) as a protocol buffer
 * message, and keeps any unrecognized fields so they survive a parse-and-write round trip. Parsing
 * goes through Parser or MergeFrom(CodedInputStream), which both hand off to InternalMergeFrom.
 * Writing goes through WriteTo, which hands off to InternalWriteTo, and CalculateSize must count
 * exactly the bytes InternalWriteTo emits. A null field means the field is absent: it is skipped
 * on write, adds nothing to the hash, and is created on demand when a merge or parse supplies it.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  #region Messages
  public sealed class SnmpCustomOid : pb::IMessage<SnmpCustomOid>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One shared parser whose factory returns an empty instance, which parsing then fills through
    /// MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<SnmpCustomOid> _parser = new pb::MessageParser<SnmpCustomOid>(() => new SnmpCustomOid());
    /// <summary>
    /// Stays null until an unrecognized tag is read or merged in, so a message with only known
    /// fields carries no unknown-field set.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "object_id" field.</summary>
    public const int ObjectIdFieldNumber = 1;
    /// <summary>
    /// Null means the field is absent, and that case is tested throughout write, size, hash and
    /// merge.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString objectId_;

    /// <summary>Field number for the "label" field.</summary>
    public const int LabelFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString label_;

    /// <summary>Field number for the "value" field.</summary>
    public const int ValueFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString value_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<SnmpCustomOid> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by a fixed position in the reflection descriptor's
      // message list, so that position must point at this message's entry.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[659]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public SnmpCustomOid() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public SnmpCustomOid(SnmpCustomOid other) : this() {
      // Each present sub-message is cloned, so the copy and the source share no sub-message
      // instance and editing one does not change the other.
      objectId_ = other.objectId_ != null ? other.objectId_.Clone() : null;
      label_ = other.label_ != null ? other.label_.Clone() : null;
      value_ = other.value_ != null ? other.value_.Clone() : null;
      // Also copes with a source whose unknown-field set is still null.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public SnmpCustomOid Clone() {
      return new SnmpCustomOid(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ObjectId {
      get { return objectId_; }
      set {
        // Stores the given reference as is, null included, so the caller and this message then
        // share the same NullableString instance.
        objectId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Label {
      get { return label_; }
      set {
        label_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Value {
      get { return value_; }
      set {
        value_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, and the typed Equals returns false for null.
      return Equals(other as SnmpCustomOid);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(SnmpCustomOid other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals counts two absent fields as equal and one absent, one present as unequal;
      // otherwise it defers to NullableString's own Equals.
      if (!object.Equals(ObjectId, other.ObjectId)) return false;
      if (!object.Equals(Label, other.Label)) return false;
      if (!object.Equals(Value, other.Value)) return false;
      // Unknown fields take part in equality, so two messages that agree on every known field but
      // carry different unrecognized data are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field, so absent fields leave the hash
      // unchanged.
      int hash = 1;
      if (objectId_ != null) hash ^= ObjectId.GetHashCode();
      if (label_ != null) hash ^= Label.GetHashCode();
      if (value_ != null) hash ^= Value.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage routes back into InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (objectId_ != null) {
        // Tag 10 is (1 << 3) | 2, meaning field 1 with the length-delimited wire type;
        // WriteMessage then writes the length prefix and the body.
        output.WriteRawTag(10);
        output.WriteMessage(ObjectId);
      }
      if (label_ != null) {
        // 18 is (2 << 3) | 2, field 2 as length-delimited.
        output.WriteRawTag(18);
        output.WriteMessage(Label);
      }
      if (value_ != null) {
        // 26 is (3 << 3) | 2, field 3 as length-delimited.
        output.WriteRawTag(26);
        output.WriteMessage(Value);
      }
      if (_unknownFields != null) {
        // Unknown fields are written after all known fields, in the form they were read.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (objectId_ != null) {
        // The 1 is the single tag byte, since 10 fits in one varint byte, and ComputeMessageSize
        // adds the length prefix and the body. For example, a 5-byte sub-message costs 1 + 1 + 5 =
        // 7 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ObjectId);
      }
      if (label_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Label);
      }
      if (value_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Value);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(SnmpCustomOid other) {
      // Merging null leaves this message unchanged.
      if (other == null) {
        return;
      }
      if (other.objectId_ != null) {
        // The existing sub-message is merged into rather than replaced, so its values that the
        // other message does not set are kept.
        if (objectId_ == null) {
          ObjectId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ObjectId.MergeFrom(other.ObjectId);
      }
      if (other.label_ != null) {
        if (label_ == null) {
          Label = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Label.MergeFrom(other.Label);
      }
      if (other.value_ != null) {
        if (value_ == null) {
          Value = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Value.MergeFrom(other.Value);
      }
      // Combines both unknown-field sets, keeping this message's set null if both are null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage routes back into InternalMergeFrom below.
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
            // Any other tag is kept rather than dropped, including a known field number sent with
            // a different wire type, such as tag 8 for field 1 as a varint.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // A second occurrence of tag 10 merges into the sub-message already read instead of
            // replacing it, following the protobuf rule for repeated singular message fields.
            if (objectId_ == null) {
              ObjectId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ObjectId);
            break;
          }
          case 18: {
            if (label_ == null) {
              Label = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Label);
            break;
          }
          case 26: {
            if (value_ == null) {
              Value = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Value);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
