/*
 * Defines LinuxMemoryModule, a Protocol Buffers message with nine fields numbered 1 through 9,
 * each holding a NullableString sub-message, plus a set of unknown fields kept from parsing. Data
 * enters through the property setters, through MergeFrom with another instance, or through the
 * shared Parser, which drives InternalMergeFrom over a CodedInputStream. It leaves through
 * WriteTo, which drives InternalWriteTo, and CalculateSize gives the byte count of that write. A
 * null field means the field is absent: it is skipped when writing, sizing and hashing, and it is
 * created on demand when merged or read. Copying, equality, hashing, sizing, writing and both
 * merges walk the same nine fields, so a new field must be added to each of these members.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

#region Messages
/// <summary>
/// Sealed message type implementing IMessage for the general Protobuf API and IBufferMessage, whose
/// InternalWriteTo and InternalMergeFrom are called by the span-based write and parse contexts.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
[global::System.Runtime.CompilerServices.CompilerGenerated]
[global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
public sealed class LinuxMemoryModule : pb::IMessage<LinuxMemoryModule>
    , pb::IBufferMessage
{
  /// <summary>
  /// One parser instance is shared by all callers; its factory builds an empty message that parsing
  /// then fills through InternalMergeFrom.
  /// </summary>
  private static readonly pb::MessageParser<LinuxMemoryModule> _parser = new pb::MessageParser<LinuxMemoryModule>(() => new LinuxMemoryModule());
  /// <summary>
  /// Holds fields read from input whose tags this type does not list; it stays null until the first
  /// such field arrives and is written back after the known fields, so they survive a parse and
  /// re-serialise round trip.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<LinuxMemoryModule> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Looks the descriptor up by position in the message type list of the AssetReflection file
    // descriptor, so the index must stay in step with where this message sits in that list.
    get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[584]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Lets code that holds only an IMessage reach the same static descriptor.
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public LinuxMemoryModule() {
  }

  /// <summary>
  /// Copy constructor behind Clone: each set sub-message is copied through its own Clone instead of
  /// having its reference assigned, and an absent one stays null.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public LinuxMemoryModule(LinuxMemoryModule other) : this() {
    linuxMemoryModuleId_ = other.linuxMemoryModuleId_ != null ? other.linuxMemoryModuleId_.Clone() : null;
    socket_ = other.socket_ != null ? other.socket_.Clone() : null;
    bankConnections_ = other.bankConnections_ != null ? other.bankConnections_.Clone() : null;
    currentSpeed_ = other.currentSpeed_ != null ? other.currentSpeed_.Clone() : null;
    type_ = other.type_ != null ? other.type_.Clone() : null;
    installedsize_ = other.installedsize_ != null ? other.installedsize_.Clone() : null;
    enabledsize_ = other.enabledsize_ != null ? other.enabledsize_.Clone() : null;
    errorStatus_ = other.errorStatus_ != null ? other.errorStatus_.Clone() : null;
    lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
    // Unknown fields are copied through the static helper, which takes the null set held when
    // nothing unknown was read.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public LinuxMemoryModule Clone() {
    // Returns a new instance built by the copy constructor, so the result has the same field
    // values and unknown fields as this one.
    return new LinuxMemoryModule(this);
  }

  /// <summary>Field number for the "linux_memory_module_id" field.</summary>
  public const int LinuxMemoryModuleIdFieldNumber = 1;
  /// <summary>
  /// Field 1; null means absent, and the wire tag is (1 &lt;&lt; 3) | 2 = 10, the field number
  /// shifted left three bits plus wire type 2, length-delimited.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString linuxMemoryModuleId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString LinuxMemoryModuleId {
    get { return linuxMemoryModuleId_; }
    set {
      // No null check: assigning null clears the field, which then drops out of writing, sizing,
      // hashing and equality.
      linuxMemoryModuleId_ = value;
    }
  }

  /// <summary>Field number for the "socket" field.</summary>
  public const int SocketFieldNumber = 2;
  /// <summary>
  /// Field 2, with tag (2 &lt;&lt; 3) | 2 = 18; the same rule gives 26, 34, 42, 50, 58, 66 and 74
  /// for fields 3 to 9.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString socket_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Socket {
    get { return socket_; }
    set {
      socket_ = value;
    }
  }

  /// <summary>Field number for the "bank_connections" field.</summary>
  public const int BankConnectionsFieldNumber = 3;
  private global::Ralvorix.Stream.GRPC.NullableString bankConnections_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString BankConnections {
    get { return bankConnections_; }
    set {
      bankConnections_ = value;
    }
  }

  /// <summary>Field number for the "current_speed" field.</summary>
  public const int CurrentSpeedFieldNumber = 4;
  private global::Ralvorix.Stream.GRPC.NullableString currentSpeed_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString CurrentSpeed {
    get { return currentSpeed_; }
    set {
      currentSpeed_ = value;
    }
  }

  /// <summary>Field number for the "type" field.</summary>
  public const int TypeFieldNumber = 5;
  private global::Ralvorix.Stream.GRPC.NullableString type_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Type {
    get { return type_; }
    set {
      type_ = value;
    }
  }

  /// <summary>Field number for the "installedsize" field.</summary>
  public const int InstalledsizeFieldNumber = 6;
  private global::Ralvorix.Stream.GRPC.NullableString installedsize_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Installedsize {
    get { return installedsize_; }
    set {
      installedsize_ = value;
    }
  }

  /// <summary>Field number for the "enabledsize" field.</summary>
  public const int EnabledsizeFieldNumber = 7;
  private global::Ralvorix.Stream.GRPC.NullableString enabledsize_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Enabledsize {
    get { return enabledsize_; }
    set {
      enabledsize_ = value;
    }
  }

  /// <summary>Field number for the "errorStatus" field.</summary>
  public const int ErrorStatusFieldNumber = 8;
  private global::Ralvorix.Stream.GRPC.NullableString errorStatus_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString ErrorStatus {
    get { return errorStatus_; }
    set {
      errorStatus_ = value;
    }
  }

  /// <summary>Field number for the "lastChanged" field.</summary>
  public const int LastChangedFieldNumber = 9;
  private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
    get { return lastChanged_; }
    set {
      lastChanged_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    // Casting with as turns any object that is not a LinuxMemoryModule into null, which the typed
    // overload then answers with false.
    return Equals(other as LinuxMemoryModule);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(LinuxMemoryModule other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    // Same instance is equal to itself, so the field-by-field comparison below can be skipped.
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two nulls as equal and a null against a set field as unequal; when both
    // are set it defers to the sub-message's own Equals.
    if (!object.Equals(LinuxMemoryModuleId, other.LinuxMemoryModuleId)) return false;
    if (!object.Equals(Socket, other.Socket)) return false;
    if (!object.Equals(BankConnections, other.BankConnections)) return false;
    if (!object.Equals(CurrentSpeed, other.CurrentSpeed)) return false;
    if (!object.Equals(Type, other.Type)) return false;
    if (!object.Equals(Installedsize, other.Installedsize)) return false;
    if (!object.Equals(Enabledsize, other.Enabledsize)) return false;
    if (!object.Equals(ErrorStatus, other.ErrorStatus)) return false;
    if (!object.Equals(LastChanged, other.LastChanged)) return false;
    // Unknown fields must match as well, so two messages with equal known fields but different
    // unrecognised input are not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each set field; absent fields add nothing, which matches
    // Equals treating two absent fields as equal.
    int hash = 1;
    if (linuxMemoryModuleId_ != null) hash ^= LinuxMemoryModuleId.GetHashCode();
    if (socket_ != null) hash ^= Socket.GetHashCode();
    if (bankConnections_ != null) hash ^= BankConnections.GetHashCode();
    if (currentSpeed_ != null) hash ^= CurrentSpeed.GetHashCode();
    if (type_ != null) hash ^= Type.GetHashCode();
    if (installedsize_ != null) hash ^= Installedsize.GetHashCode();
    if (enabledsize_ != null) hash ^= Enabledsize.GetHashCode();
    if (errorStatus_ != null) hash ^= ErrorStatus.GetHashCode();
    if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
    // Unknown fields take part in the hash because Equals also compares them.
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override string ToString() {
    // Renders the message as JSON text in the library's diagnostic form.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // Hands the message to the stream, which calls InternalWriteTo below through IBufferMessage.
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Fields are written in ascending field-number order, each only when non-null: the tag byte
    // first, then WriteMessage writes the length prefix and the sub-message body.
    if (linuxMemoryModuleId_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(LinuxMemoryModuleId);
    }
    if (socket_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(Socket);
    }
    if (bankConnections_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(BankConnections);
    }
    if (currentSpeed_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(CurrentSpeed);
    }
    if (type_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(Type);
    }
    if (installedsize_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(Installedsize);
    }
    if (enabledsize_ != null) {
      output.WriteRawTag(58);
      output.WriteMessage(Enabledsize);
    }
    if (errorStatus_ != null) {
      output.WriteRawTag(66);
      output.WriteMessage(ErrorStatus);
    }
    if (lastChanged_ != null) {
      output.WriteRawTag(74);
      output.WriteMessage(LastChanged);
    }
    if (_unknownFields != null) {
      // Unknown fields are written last, after all known fields.
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    // Mirrors InternalWriteTo field for field, so the count matches the bytes that write produces.
    int size = 0;
    if (linuxMemoryModuleId_ != null) {
      // The 1 is the tag byte, since each of tags 10 through 74 is below 128 and fits in one
      // varint byte; ComputeMessageSize adds the length prefix and body, so a sub-message encoding
      // to 5 bytes costs 1 + 1 + 5 = 7.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(LinuxMemoryModuleId);
    }
    if (socket_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Socket);
    }
    if (bankConnections_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(BankConnections);
    }
    if (currentSpeed_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(CurrentSpeed);
    }
    if (type_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Type);
    }
    if (installedsize_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Installedsize);
    }
    if (enabledsize_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Enabledsize);
    }
    if (errorStatus_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ErrorStatus);
    }
    if (lastChanged_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
    }
    if (_unknownFields != null) {
      // Unknown fields report their own size, tags included.
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(LinuxMemoryModule other) {
    // Merging from null is a no-op.
    if (other == null) {
      return;
    }
    // A set field in other is merged into the existing sub-message rather than replacing it, with
    // an empty one created first if this field is absent; absent fields in other leave this one
    // unchanged.
    if (other.linuxMemoryModuleId_ != null) {
      if (linuxMemoryModuleId_ == null) {
        LinuxMemoryModuleId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      LinuxMemoryModuleId.MergeFrom(other.LinuxMemoryModuleId);
    }
    if (other.socket_ != null) {
      if (socket_ == null) {
        Socket = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Socket.MergeFrom(other.Socket);
    }
    if (other.bankConnections_ != null) {
      if (bankConnections_ == null) {
        BankConnections = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      BankConnections.MergeFrom(other.BankConnections);
    }
    if (other.currentSpeed_ != null) {
      if (currentSpeed_ == null) {
        CurrentSpeed = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      CurrentSpeed.MergeFrom(other.CurrentSpeed);
    }
    if (other.type_ != null) {
      if (type_ == null) {
        Type = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Type.MergeFrom(other.Type);
    }
    if (other.installedsize_ != null) {
      if (installedsize_ == null) {
        Installedsize = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Installedsize.MergeFrom(other.Installedsize);
    }
    if (other.enabledsize_ != null) {
      if (enabledsize_ == null) {
        Enabledsize = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Enabledsize.MergeFrom(other.Enabledsize);
    }
    if (other.errorStatus_ != null) {
      if (errorStatus_ == null) {
        ErrorStatus = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      ErrorStatus.MergeFrom(other.ErrorStatus);
    }
    if (other.lastChanged_ != null) {
      if (lastChanged_ == null) {
        LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      LastChanged.MergeFrom(other.LastChanged);
    }
    // The helper combines both unknown-field sets and its result is stored back, since this set
    // may start out null.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // Hands this message to the stream, which calls InternalMergeFrom below; fields read are
    // merged into the current values, not reset first.
    input.ReadRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
    // loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Any tag not listed, including a known field number sent with another wire type (field 1
        // as a varint arrives as tag 8), goes to the unknown-field set instead of failing.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          // A field appearing more than once in the input is merged into the instance built by its
          // earlier occurrence, since a new one is created only when the field is null.
          if (linuxMemoryModuleId_ == null) {
            LinuxMemoryModuleId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          // ReadMessage reads the length prefix and then parses exactly that many bytes into the
          // sub-message.
          input.ReadMessage(LinuxMemoryModuleId);
          break;
        }
        case 18: {
          if (socket_ == null) {
            Socket = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Socket);
          break;
        }
        case 26: {
          if (bankConnections_ == null) {
            BankConnections = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(BankConnections);
          break;
        }
        case 34: {
          if (currentSpeed_ == null) {
            CurrentSpeed = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(CurrentSpeed);
          break;
        }
        case 42: {
          // Field 5 follows the same create-if-null, then read pattern, so a prior value set by
          // the caller is merged with, not replaced.
          if (type_ == null) {
            Type = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Type);
          break;
        }
        case 50: {
          if (installedsize_ == null) {
            Installedsize = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Installedsize);
          break;
        }
        case 58: {
          if (enabledsize_ == null) {
            Enabledsize = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Enabledsize);
          break;
        }
        case 66: {
          if (errorStatus_ == null) {
            ErrorStatus = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(ErrorStatus);
          break;
        }
        case 74: {
          // Field 9, tag 74, is the highest listed here; any higher field number falls through to
          // the default branch.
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

#endregion

}

#endregion
