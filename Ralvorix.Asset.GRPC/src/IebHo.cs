/*
 * Holds a protobuf message made of three optional NullableString submessages, numbered 1 to 3,
 * together with any wire fields the type does not recognise. Reads go through Parser or
 * MergeFrom(CodedInputStream) into InternalMergeFrom. Writes go through WriteTo into
 * InternalWriteTo, and the byte count from CalculateSize has to match what InternalWriteTo
 * produces. Presence is signalled only by a non-null backing reference, and writing, merging,
 * copying, equality and hashing each test that reference.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
namespace Ralvorix.Asset.GRPC {
  public sealed class IebHo : pb::IMessage<IebHo>, pb::IBufferMessage
      {

    /// <summary>Field number for the "iebHoId" field.</summary>
    public const int IebHoIdFieldNumber = 1;
    /// <summary>
    /// A null reference marks field 1 as absent; such a field is skipped on write, in size and in
    /// the hash.
    /// </summary>
    private Ralvorix.Stream.GRPC.NullableString iebHoId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public Ralvorix.Stream.GRPC.NullableString IebHoId {
      get { return iebHoId_; }
      // The assigned object is kept as is, not copied, so merging or parsing into this message
      // later also mutates the instance the caller passed in.
      set {
        iebHoId_ = value;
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
    /// Collects fields with tags other than 10, 18 and 26 so they are written back out unchanged;
    /// null until one is read or merged.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<IebHo> Parser { get { return _parser; } }
    /// <summary>
    /// A single parser serves every parse of this type, and its factory supplies a new empty
    /// message each time.
    /// </summary>
    private static readonly pb::MessageParser<IebHo> _parser = new pb::MessageParser<IebHo>(() => new IebHo());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Reads this type from the asset descriptor's message list by index, so the index has to
      // follow that list's order.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[567]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public IebHo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public IebHo(IebHo other) : this() {
      // Present submessages are cloned, giving the copy its own field objects; fields absent in
      // the source remain null.
      iebHoId_ = other.iebHoId_ != null ? other.iebHoId_.Clone() : null;
      control_ = other.control_ != null ? other.control_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      // The unknown field set is copied too, so the copy keeps the unrecognised extras its source
      // would write.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public IebHo Clone() {
      return new IebHo(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as IebHo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(IebHo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // With object.Equals a null pair matches and a null against a set value does not, so an
      // absent field equals only another absent field.
      if (!object.Equals(IebHoId, other.IebHoId)) return false;
      if (!object.Equals(Control, other.Control)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      // Unrecognised fields take part in the comparison, so messages that differ only in those
      // extras are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Seeds with 1 and XORs in each present field's hash; absent fields leave the value
      // untouched.
      int hash = 1;
      if (iebHoId_ != null) hash ^= IebHoId.GetHashCode();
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
      // Hands off to the buffer-based writer, which runs InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (iebHoId_ != null) {
        // Tag = (field number << 3) | wire type; with wire type 2 for length-delimited data, field
        // 1 gives 10, field 2 gives 18 and field 3 gives 26.
        output.WriteRawTag(10);
        // The submessage is written as a varint length followed by its bytes.
        output.WriteMessage(IebHoId);
      }
      if (control_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Control);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(LastChanged);
      }
      // Unrecognised fields follow the three known ones, so output order is field 1, 2, 3, then
      // extras.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (iebHoId_ != null) {
        // Each present field costs one tag byte plus ComputeMessageSize, which counts the length
        // prefix and the body: a 20-byte body gives 1 + 1 + 20 = 22.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IebHoId);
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
    public void MergeFrom(IebHo other) {
      // A null source is a no-op.
      if (other == null) {
        return;
      }
      if (other.iebHoId_ != null) {
        // An empty target is created when missing, so the values from other are merged into an
        // instance this message owns instead of sharing other's object.
        if (iebHoId_ == null) {
          IebHoId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        IebHoId.MergeFrom(other.IebHoId);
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
      // Unknown fields from other are folded into this message's set, which is created if it was
      // null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Hands off to the buffer-based parser, which runs InternalMergeFrom below.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // A zero tag from ReadTag signals the end of the input or of the current length limit and
      // stops the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unmatched tags are kept here, including a known field sent with the wrong wire type,
            // such as tag 16 (field 2 as a varint).
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // Repeated occurrences of field 1 merge into the existing instance, so each later
          // occurrence replaces only the subfields it contains.
          case 10: {
            if (iebHoId_ == null) {
              IebHoId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(IebHoId);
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
