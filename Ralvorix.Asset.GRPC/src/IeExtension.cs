/*
 * Holds one message made of seven optional fields, numbered 1 to 7, each a NullableString
 * sub-message, and gives it copying, equality, hashing, sizing and the protobuf binary format.
 * Reading goes from Parser or MergeFrom(CodedInputStream) into InternalMergeFrom, which walks the
 * tags and fills fields. Writing goes from WriteTo into InternalWriteTo, and CalculateSize must
 * count exactly the bytes InternalWriteTo emits. A null field means "absent": it is skipped when
 * writing, sizing and hashing. Tags this type does not know are kept in _unknownFields on read and
 * written back out, so a parse-then-write round trip keeps them.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {
#region Messages
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
public sealed class IeExtension : pb::IMessage<IeExtension>, pb::IBufferMessage {
  /// <summary>
  /// Shared parser whose factory makes a fresh empty instance for each parse, which
  /// InternalMergeFrom then fills.
  /// </summary>
  private static readonly pb::MessageParser<IeExtension> _parser = new pb::MessageParser<IeExtension>(() => new IeExtension());
  /// <summary>
  /// Holds fields read from input whose tags match none of the seven known ones; stays null until
  /// the first such field arrives.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<IeExtension> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Takes the message type at this position in the reflection list for the asset file, so the
    // index must match where this message sits in that list.
    get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[568]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public IeExtension() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public IeExtension(IeExtension other) : this() {
    // Each sub-message is cloned rather than shared, so changing a field of the copy leaves the
    // source untouched; a null field stays null.
    ieExtensionId_ = other.ieExtensionId_ != null ? other.ieExtensionId_.Clone() : null;
    control_ = other.control_ != null ? other.control_.Clone() : null;
    buttonText_ = other.buttonText_ != null ? other.buttonText_.Clone() : null;
    clsid_ = other.clsid_ != null ? other.clsid_.Clone() : null;
    executable_ = other.executable_ != null ? other.executable_.Clone() : null;
    menutext_ = other.menutext_ != null ? other.menutext_.Clone() : null;
    lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
    // Unknown fields are copied too, so the clone writes the same bytes as the source.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public IeExtension Clone() {
    return new IeExtension(this);
  }

  /// <summary>Field number for the "ieExtensionId" field.</summary>
  public const int IeExtensionIdFieldNumber = 1;
  private global::Ralvorix.Stream.GRPC.NullableString ieExtensionId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString IeExtensionId {
    get { return ieExtensionId_; }
    set {
      ieExtensionId_ = value;
    }
  }

  /// <summary>Field number for the "control" field.</summary>
  public const int ControlFieldNumber = 2;
  private global::Ralvorix.Stream.GRPC.NullableString control_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Control {
    get { return control_; }
    set {
      control_ = value;
    }
  }

  /// <summary>Field number for the "buttonText" field.</summary>
  public const int ButtonTextFieldNumber = 3;
  private global::Ralvorix.Stream.GRPC.NullableString buttonText_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString ButtonText {
    get { return buttonText_; }
    set {
      buttonText_ = value;
    }
  }

  /// <summary>Field number for the "clsid" field.</summary>
  public const int ClsidFieldNumber = 4;
  private global::Ralvorix.Stream.GRPC.NullableString clsid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Clsid {
    get { return clsid_; }
    set {
      clsid_ = value;
    }
  }

  /// <summary>Field number for the "executable" field.</summary>
  public const int ExecutableFieldNumber = 5;
  private global::Ralvorix.Stream.GRPC.NullableString executable_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Executable {
    get { return executable_; }
    set {
      executable_ = value;
    }
  }

  /// <summary>Field number for the "menutext" field.</summary>
  public const int MenutextFieldNumber = 6;
  private global::Ralvorix.Stream.GRPC.NullableString menutext_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Menutext {
    get { return menutext_; }
    set {
      menutext_ = value;
    }
  }

  /// <summary>Field number for the "lastChanged" field.</summary>
  public const int LastChangedFieldNumber = 7;
  private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
    get { return lastChanged_; }
    set {
      lastChanged_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    // A non-IeExtension argument becomes null through the cast and so compares unequal in the
    // typed overload.
    return Equals(other as IeExtension);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(IeExtension other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two nulls as equal and one null as unequal, so an absent field only
    // matches another absent field.
    if (!object.Equals(IeExtensionId, other.IeExtensionId)) return false;
    if (!object.Equals(Control, other.Control)) return false;
    if (!object.Equals(ButtonText, other.ButtonText)) return false;
    if (!object.Equals(Clsid, other.Clsid)) return false;
    if (!object.Equals(Executable, other.Executable)) return false;
    if (!object.Equals(Menutext, other.Menutext)) return false;
    if (!object.Equals(LastChanged, other.LastChanged)) return false;
    // Unknown fields take part in equality, so two messages with the same known fields but
    // different unrecognised data are not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each present field; absent fields add nothing, so an
    // empty message hashes to 1.
    int hash = 1;
    if (ieExtensionId_ != null) hash ^= IeExtensionId.GetHashCode();
    if (control_ != null) hash ^= Control.GetHashCode();
    if (buttonText_ != null) hash ^= ButtonText.GetHashCode();
    if (clsid_ != null) hash ^= Clsid.GetHashCode();
    if (executable_ != null) hash ^= Executable.GetHashCode();
    if (menutext_ != null) hash ^= Menutext.GetHashCode();
    if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override string ToString() {
    // Gives a JSON-style text of the fields, meant for logging and debugging rather than for
    // exchanging data.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // Hands the buffer-based writer to InternalWriteTo below through the IBufferMessage interface.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Fields are written in field-number order, and only when non-null, so an empty message writes
    // zero bytes.
    if (ieExtensionId_ != null) {
      // Each tag is (field number << 3) | 2, where 2 is the length-delimited wire type: field 1
      // gives 10 and field 7 gives 7*8+2 = 58.
      output.WriteRawTag(10);
      output.WriteMessage(IeExtensionId);
    }
    if (control_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(Control);
    }
    if (buttonText_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(ButtonText);
    }
    if (clsid_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(Clsid);
    }
    if (executable_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(Executable);
    }
    if (menutext_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(Menutext);
    }
    if (lastChanged_ != null) {
      output.WriteRawTag(58);
      output.WriteMessage(LastChanged);
    }
    // Re-emits any unrecognised fields after the known ones, which is what preserves them across a
    // round trip.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    // Must match InternalWriteTo byte for byte, since callers use this size to allocate buffers
    // and to write length prefixes.
    int size = 0;
    if (ieExtensionId_ != null) {
      // The 1 is the tag byte: the tags 10 to 58 are below 128, so each fits in one varint byte;
      // ComputeMessageSize adds the length prefix and the sub-message body.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(IeExtensionId);
    }
    if (control_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Control);
    }
    if (buttonText_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ButtonText);
    }
    if (clsid_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Clsid);
    }
    if (executable_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Executable);
    }
    if (menutext_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Menutext);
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
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(IeExtension other) {
    // Merging from null is a no-op rather than an error.
    if (other == null) {
      return;
    }
    // A present sub-message is merged into the existing one, not swapped in, so the sub-message's
    // own merge rules decide which values win; an absent local field first gets an empty instance
    // to merge into.
    if (other.ieExtensionId_ != null) {
      if (ieExtensionId_ == null) {
        IeExtensionId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      IeExtensionId.MergeFrom(other.IeExtensionId);
    }
    if (other.control_ != null) {
      if (control_ == null) {
        Control = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Control.MergeFrom(other.Control);
    }
    if (other.buttonText_ != null) {
      if (buttonText_ == null) {
        ButtonText = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      ButtonText.MergeFrom(other.ButtonText);
    }
    if (other.clsid_ != null) {
      if (clsid_ == null) {
        Clsid = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Clsid.MergeFrom(other.Clsid);
    }
    if (other.executable_ != null) {
      if (executable_ == null) {
        Executable = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Executable.MergeFrom(other.Executable);
    }
    if (other.menutext_ != null) {
      if (menutext_ == null) {
        Menutext = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Menutext.MergeFrom(other.Menutext);
    }
    if (other.lastChanged_ != null) {
      if (lastChanged_ == null) {
        LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      LastChanged.MergeFrom(other.LastChanged);
    }
    // Unknown fields from both messages are combined, keeping the local ones and adding the
    // other's.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // Routes into InternalMergeFrom below through the IBufferMessage interface; existing field
    // values are merged with, not cleared.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 when the input is exhausted, which ends the loop; this is the only exit
    // apart from an exception from the stream.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag not listed below, including a known field number sent with a different wire
          // type, is stored as an unknown field instead of being dropped.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        // Case 10 is field 1 with wire type 2; the other cases follow the same (number << 3) | 2
        // rule, up to 58 for field 7.
        case 10: {
          if (ieExtensionId_ == null) {
            IeExtensionId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          // If a field appears more than once in the input, each occurrence is read into the same
          // instance, so later data merges over earlier data instead of replacing it.
          input.ReadMessage(IeExtensionId);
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
          if (buttonText_ == null) {
            ButtonText = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(ButtonText);
          break;
        }
        case 34: {
          if (clsid_ == null) {
            Clsid = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Clsid);
          break;
        }
        case 42: {
          if (executable_ == null) {
            Executable = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Executable);
          break;
        }
        case 50: {
          if (menutext_ == null) {
            Menutext = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Menutext);
          break;
        }
        case 58: {
          if (lastChanged_ == null) {
            LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          // As with the other cases, the sub-message is created on first sight so that ReadMessage
          // always has a non-null target.
          input.ReadMessage(LastChanged);
          break;
        }
      }
    }
  }

}

#endregion
}
