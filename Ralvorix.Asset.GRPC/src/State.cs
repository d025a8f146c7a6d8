/*
 * Holds one status record as a protobuf message and converts it between objects and wire bytes.
 * Writing runs from WriteTo into InternalWriteTo, which emits each present nested field with its
 * tag, then Origin only when it is not Onprem, then any unknown fields. CalculateSize repeats the
 * same presence tests so that the size it reports matches the bytes written. Reading runs from
 * MergeFrom(CodedInputStream) into InternalMergeFrom, which loops over tags and merges into
 * existing nested objects rather than replacing them. MergeFrom(State) applies the same merge
 * rules to an in-memory source, and unrecognised fields are kept, written back out and counted by
 * Equals and GetHashCode.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  /// <summary>
  /// Wire message for one status entry. Fields 1 to 4 are optional nested messages that stay null
  /// when absent, and field 5 is an enum that defaults to Onprem (zero).
  /// </summary>
  public sealed class State : pb::IMessage<State>
      , pb::IBufferMessage
      {
    /// <summary>
    /// A single shared parser creates each new instance with the parameterless constructor and then
    /// fills it by merging input into it.
    /// </summary>
    private static readonly pb::MessageParser<State> _parser = new pb::MessageParser<State>(() => new State());
    /// <summary>
    /// Keeps fields whose tags this type does not recognise. It stays null until one is read or
    /// merged in.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<State> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the descriptor up by position in the assembly-wide message list, so the index must
      // match this message's place in that list.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[729]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public State() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public State(State other) : this() {
      // Each nested message is cloned, so later edits to the copy never reach the original; a null
      // field stays null in the copy.
      stateId_ = other.stateId_ != null ? other.stateId_.Clone() : null;
      stateName_ = other.stateName_ != null ? other.stateName_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      stateKey_ = other.stateKey_ != null ? other.stateKey_.Clone() : null;
      // The enum is a value, so plain assignment is already an independent copy.
      origin_ = other.origin_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public State Clone() {
      // Goes through the copy constructor, so the result shares no nested message objects with
      // this instance.
      return new State(this);
    }

    /// <summary>Field number for the "StateId" field.</summary>
    public const int StateIdFieldNumber = 1;
    /// <summary>
    /// Null means field 1 is absent. A non-null but empty message still counts as present and is
    /// written as tag 10 with a length of 0.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString stateId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString StateId {
      get { return stateId_; }
      set {
        // The setter accepts null, which makes the field absent again and drops it from output,
        // size, equality and hash.
        stateId_ = value;
      }
    }

    /// <summary>Field number for the "StateName" field.</summary>
    public const int StateNameFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString stateName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString StateName {
      get { return stateName_; }
      set {
        stateName_ = value;
      }
    }

    /// <summary>Field number for the "LastChanged" field.</summary>
    public const int LastChangedFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
      get { return lastChanged_; }
      set {
        lastChanged_ = value;
      }
    }

    /// <summary>Field number for the "StateKey" field.</summary>
    public const int StateKeyFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString stateKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString StateKey {
      get { return stateKey_; }
      set {
        stateKey_ = value;
      }
    }

    /// <summary>Field number for the "Origin" field.</summary>
    public const int OriginFieldNumber = 5;
    /// <summary>
    /// Starting at Onprem means a new instance and one read from bytes without field 5 compare
    /// equal.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.Origin origin_ = global::Ralvorix.Stream.GRPC.Origin.Onprem;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.Origin Origin {
      get { return origin_; }
      set {
        origin_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // Any object that is not a State, including null, becomes null here and so compares unequal.
      return Equals(other as State);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(State other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a null against a non-null as unequal, so an
      // absent field never matches a present empty one.
      if (!object.Equals(StateId, other.StateId)) return false;
      if (!object.Equals(StateName, other.StateName)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      if (!object.Equals(StateKey, other.StateKey)) return false;
      if (Origin != other.Origin) return false;
      // Unknown fields count as well, so two messages with the same known fields but different
      // unread extras are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // XORs the hash of each present field onto a seed of 1. Absent fields and an Onprem origin
      // add nothing, which keeps the hash in step with Equals.
      int hash = 1;
      if (stateId_ != null) hash ^= StateId.GetHashCode();
      if (stateName_ != null) hash ^= StateName.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      if (stateKey_ != null) hash ^= StateKey.GetHashCode();
      if (Origin != global::Ralvorix.Stream.GRPC.Origin.Onprem) hash ^= Origin.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Produces JSON text for logs and debugging. It is not meant to be parsed back.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Passes the stream to InternalWriteTo through the buffer-based write path.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (stateId_ != null) {
        // A tag is the field number shifted left by three, ORed with the wire type: 1<<3 | 2
        // (length-delimited) = 10. Fields 2 to 4 give 18, 26 and 34 the same way.
        output.WriteRawTag(10);
        output.WriteMessage(StateId);
      }
      if (stateName_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(StateName);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(LastChanged);
      }
      if (stateKey_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(StateKey);
      }
      // Onprem is the zero default and is never written. A reader that finds no field 5 gets
      // Onprem back, so the round trip still holds.
      if (Origin != global::Ralvorix.Stream.GRPC.Origin.Onprem) {
        // 5<<3 | 0 (varint) = 40, so the enum is written as a plain integer.
        output.WriteRawTag(40);
        output.WriteEnum((int) Origin);
      }
      if (_unknownFields != null) {
        // Unknown fields are written after all known fields, in the form they were read.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Must use the same presence tests as InternalWriteTo. If one writes a field that the other
      // skips, the length prefix a parent writes for this message will not match its bytes.
      int size = 0;
      if (stateId_ != null) {
        // The 1 is the single tag byte, which covers any field number up to 15. ComputeMessageSize
        // adds the length prefix to the size of the nested body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StateId);
      }
      if (stateName_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StateName);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      if (stateKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StateKey);
      }
      if (Origin != global::Ralvorix.Stream.GRPC.Origin.Onprem) {
        // The tag takes one byte and the enum takes its varint length, so an Origin value of 1
        // costs 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Origin);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(State other) {
      // A null source does nothing; it does not throw.
      if (other == null) {
        return;
      }
      if (other.stateId_ != null) {
        // An empty target is created only when this side has none, and the source is then merged
        // into it. Sub-fields that the source leaves unset are kept rather than wiped.
        if (stateId_ == null) {
          StateId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        StateId.MergeFrom(other.StateId);
      }
      if (other.stateName_ != null) {
        if (stateName_ == null) {
          StateName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        StateName.MergeFrom(other.StateName);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      if (other.stateKey_ != null) {
        if (stateKey_ == null) {
          StateKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        StateKey.MergeFrom(other.StateKey);
      }
      // An Onprem (zero) source cannot be told apart from an absent field, so it never clears a
      // value already set here.
      if (other.Origin != global::Ralvorix.Stream.GRPC.Origin.Onprem) {
        Origin = other.Origin;
      }
      // Combines both unknown-field sets; this side may be null beforehand.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads until the end of the input and layers the values onto current ones without clearing
      // anything first.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any other tag, including a known field number with an unexpected wire type, is
            // stored raw in _unknownFields so it can be written back unchanged.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // A repeated field 1 in the input merges into the same object instead of replacing it,
            // which matches MergeFrom(State).
            if (stateId_ == null) {
              StateId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(StateId);
            break;
          }
          case 18: {
            if (stateName_ == null) {
              StateName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(StateName);
            break;
          }
          case 26: {
            if (lastChanged_ == null) {
              LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastChanged);
            break;
          }
          case 34: {
            if (stateKey_ == null) {
              StateKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(StateKey);
            break;
          }
          case 40: {
            // The integer is cast directly to Origin, so a number with no named enum value is
            // stored as it is. A later field 5 overwrites an earlier one, and an explicit 0 sets
            // Onprem here, unlike in MergeFrom(State).
            Origin = (global::Ralvorix.Stream.GRPC.Origin) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

}
#endregion Designer generated code
