/*
 * Holds a protobuf message with three optional NullableString submessage fields, numbered 1 to 3,
 * plus any wire fields this type does not recognise. Parsing enters through Parser or
 * MergeFrom(CodedInputStream), which hand off to InternalMergeFrom. Writing enters through
 * WriteTo, which hands off to InternalWriteTo, and CalculateSize must agree byte for byte with
 * what InternalWriteTo emits. A field counts as present only when its backing reference is
 * non-null, and serialization, merging, copying, equality and hashing all key off that test.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
namespace Ralvorix.Asset.GRPC {
  public sealed class IeBar : pb::IMessage<IeBar>, pb::IBufferMessage
      {

    /// <summary>Field number for the "ieBarId" field.</summary>
    public const int IeBarIdFieldNumber = 1;
    /// <summary>
    /// Null means field 1 is absent: nothing is written for it and it adds nothing to the hash.
    /// </summary>
    private Ralvorix.Stream.GRPC.NullableString ieBarId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public Ralvorix.Stream.GRPC.NullableString IeBarId {
      get { return ieBarId_; }
      // The setter stores the caller's instance without copying it, so a later MergeFrom or parse
      // into this message alters that same object the caller still holds.
      set {
        ieBarId_ = value;
      }
    }

    /// <summary>Field number for the "control" field.</summary>
    public const int ControlFieldNumber = 2;
    private Ralvorix.Stream.GRPC.NullableString control_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public Ralvorix.Stream.GRPC.NullableString Control {
      get { return control_; }
      set {
        control_ = value;
      }
    }

    /// <summary>Field number for the "lastChanged" field.</summary>
    public const int LastChangedFieldNumber = 3;
    private Ralvorix.Stream.GRPC.NullableString lastChanged_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public Ralvorix.Stream.GRPC.NullableString LastChanged {
      get { return lastChanged_; }
      set {
        lastChanged_ = value;
      }
    }

    /// <summary>
    /// Holds fields whose tags are not 10, 18 or 26, so they survive a parse-and-write round trip;
    /// it stays null until such a field is read or merged.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<IeBar> Parser { get { return _parser; } }
    /// <summary>
    /// One parser is shared by the whole type, and its factory supplies a fresh empty message for
    /// each parse.
    /// </summary>
    private static readonly pb::MessageParser<IeBar> _parser = new pb::MessageParser<IeBar>(() => new IeBar());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Finds this type by its position in the asset descriptor's message list, so the index has
      // to match that list's order.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[566]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public IeBar() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public IeBar(IeBar other) : this() {
      // Each present submessage is cloned, so the copy and the source share no field objects; an
      // absent field stays null in the copy.
      ieBarId_ = other.ieBarId_ != null ? other.ieBarId_.Clone() : null;
      control_ = other.control_ != null ? other.control_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      // Unknown fields are copied as well, so the clone keeps the extras its source would write.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public IeBar Clone() {
      return new IeBar(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as IeBar);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(IeBar other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and null against a set field as unequal, so an
      // empty but present submessage does not equal an absent one.
      if (!object.Equals(IeBarId, other.IeBarId)) return false;
      if (!object.Equals(Control, other.Control)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      // Unknown fields count too, so two messages with identical known fields but different
      // unrecognised extras compare unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field, so the order in which fields are
      // combined does not change the result; absent fields contribute nothing.
      int hash = 1;
      if (ieBarId_ != null) hash ^= IeBarId.GetHashCode();
      if (control_ != null) hash ^= Control.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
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
      // Goes through the buffer-based writer, which calls InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (ieBarId_ != null) {
        // The tag packs field number and wire type: (1 << 3) | 2 = 10 marks field 1 as
        // length-delimited, and the same rule gives 18 for field 2 and 26 for field 3.
        output.WriteRawTag(10);
        // WriteMessage emits the submessage's length as a varint followed by its bytes.
        output.WriteMessage(IeBarId);
      }
      if (control_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Control);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(LastChanged);
      }
      // Unknown fields are written last, after the known fields in ascending field order.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (ieBarId_ != null) {
        // The leading 1 is the one-byte tag, since field numbers below 16 fit in one tag byte;
        // ComputeMessageSize adds the length prefix to the body, so a 5-byte submessage costs 1 +
        // 1 + 5 = 7 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IeBarId);
      }
      if (control_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Control);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(IeBar other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      if (other.ieBarId_ != null) {
        // A missing target is created empty first, so the incoming value is merged into it rather
        // than assigned, and this message never takes over other's instance.
        if (ieBarId_ == null) {
          IeBarId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        IeBarId.MergeFrom(other.IeBarId);
      }
      if (other.control_ != null) {
        if (control_ == null) {
          Control = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Control.MergeFrom(other.Control);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      // Unknown fields from other are merged into this message's set, which is created if it was
      // null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Goes through the buffer-based parser, which calls InternalMergeFrom below.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 once the input or the current length limit is used up, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not matched below lands here, including a known field number sent with
            // another wire type, such as tag 8 (field 1 as a varint).
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // If field 1 appears more than once, every occurrence is merged into the same instance
          // instead of replacing it, so a later occurrence overwrites only the subfields it
          // carries.
          case 10: {
            if (ieBarId_ == null) {
              IeBarId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(IeBarId);
            break;
          }
          case 18: {
            if (control_ == null) {
              Control = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Control);
            break;
          }
          case 26: {
            if (lastChanged_ == null) {
              LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastChanged);
            break;
          }
        }
      }
    }

  }
}

#endregion Designer generated code
