/*
 * Defines a protocol buffers message that holds four optional NullableString sub-messages (field
 * numbers 1 to 4) plus any fields it does not recognise, and implements copying, equality,
 * hashing, size calculation, binary writing and binary reading for it. WriteTo and
 * MergeFrom(CodedInputStream) hand off to the library, which calls back into InternalWriteTo and
 * InternalMergeFrom. CalculateSize must agree byte for byte with what InternalWriteTo emits. A
 * null field means the field is absent: it is skipped on write, ignored by merge, and stays null
 * until a matching tag is read.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

namespace Ralvorix.Asset.GRPC {

#region Messages
/// <summary>
/// Sealed message type whose fields are references that may be null; no setter rejects null, so
/// assigning null clears a field.
/// </summary>
public sealed class MacFirewire : pb::IMessage<MacFirewire>
	, pb::IBufferMessage
{
    /// <summary>
    /// A single parser is shared by all callers, and its factory creates an empty instance for each
    /// parse.
    /// </summary>
    private static readonly pb::MessageParser<MacFirewire> _parser = new pb::MessageParser<MacFirewire>(() => new MacFirewire());
    /// <summary>
    /// Holds tags other than 10, 18, 26 and 34 seen while parsing; it stays null until one arrives,
    /// so every use checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<MacFirewire> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Finds the descriptor by its position in the file's list of message types, so the index
      // must match the order in which the schema declares its messages.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[601]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public MacFirewire() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public MacFirewire(MacFirewire other) : this() {
      // Each non-null field gets its own Clone() instead of being shared with other, so later
      // edits to the copy's sub-messages do not reach other; a null field stays null.
      macFirewireId_ = other.macFirewireId_ != null ? other.macFirewireId_.Clone() : null;
      name_ = other.name_ != null ? other.name_.Clone() : null;
      maxSpeed_ = other.maxSpeed_ != null ? other.maxSpeed_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public MacFirewire Clone() {
      return new MacFirewire(this);
    }

    /// <summary>Field number for the "mac_firewire_id" field.</summary>
    public const int MacFirewireIdFieldNumber = 1;
    private global::Ralvorix.Stream.GRPC.NullableString macFirewireId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString MacFirewireId {
      get { return macFirewireId_; }
      set {
        macFirewireId_ = value;
      }
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString name_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Name {
      get { return name_; }
      set {
        name_ = value;
      }
    }

    /// <summary>Field number for the "max_speed" field.</summary>
    public const int MaxSpeedFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString maxSpeed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString MaxSpeed {
      get { return maxSpeed_; }
      set {
        maxSpeed_ = value;
      }
    }

    /// <summary>Field number for the "last_changed" field.</summary>
    public const int LastChangedFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
      get { return lastChanged_; }
      set {
        lastChanged_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as MacFirewire);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(MacFirewire other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a null against a set field as unequal, and
      // otherwise defers to NullableString's own Equals.
      if (!object.Equals(MacFirewireId, other.MacFirewireId)) return false;
      if (!object.Equals(Name, other.Name)) return false;
      if (!object.Equals(MaxSpeed, other.MaxSpeed)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      // Unknown fields count too: two messages with the same known fields but different
      // unrecognised data are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Absent fields add nothing and present ones are XORed into a start value of 1, so equal
      // messages hash alike as long as NullableString hashes consistently with its Equals.
      if (macFirewireId_ != null) hash ^= MacFirewireId.GetHashCode();
      if (name_ != null) hash ^= Name.GetHashCode();
      if (maxSpeed_ != null) hash ^= MaxSpeed.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Tag 10 is field 1 with wire type 2 (1 << 3 | 2 = 10), a length-delimited embedded message;
      // 18, 26 and 34 follow the same rule for fields 2, 3 and 4. Fields are written in number
      // order, and absent fields are left out entirely.
      if (macFirewireId_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(MacFirewireId);
      }
      if (name_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Name);
      }
      if (maxSpeed_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(MaxSpeed);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(LastChanged);
      }
      // Unknown fields are appended after the known ones, as they were read.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (macFirewireId_ != null) {
        // One byte for the tag, because field numbers below 16 fit a one-byte varint, plus
        // ComputeMessageSize, which counts the length prefix and the body; a 5-byte body gives 1 +
        // 1 + 5 = 7. This must stay in step with InternalWriteTo.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MacFirewireId);
      }
      if (name_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Name);
      }
      if (maxSpeed_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MaxSpeed);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(MacFirewire other) {
      // Merging from null changes nothing.
      if (other == null) {
        return;
      }
      if (other.macFirewireId_ != null) {
        // A missing target field is first created empty, so the merge below fills a new object of
        // this message's own rather than taking over other's instance.
        if (macFirewireId_ == null) {
          MacFirewireId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        // Merges into the existing sub-message instead of replacing it; how the inner values
        // combine depends on NullableString.MergeFrom.
        MacFirewireId.MergeFrom(other.MacFirewireId);
      }
      if (other.name_ != null) {
        if (name_ == null) {
          Name = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Name.MergeFrom(other.Name);
      }
      if (other.maxSpeed_ != null) {
        if (maxSpeed_ == null) {
          MaxSpeed = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        MaxSpeed.MergeFrom(other.MaxSpeed);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      // Adds other's unknown fields to this message's set.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // The library drives InternalMergeFrom below, and the values it reads are merged into the
      // current ones without clearing them first.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags, including a known field number sent with an unexpected wire type,
            // are kept in _unknownFields rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If field 1 occurs more than once in the input, later occurrences merge into the same
            // object instead of replacing it, as protobuf does for embedded messages; cases 18, 26
            // and 34 do the same for their fields.
            if (macFirewireId_ == null) {
              MacFirewireId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(MacFirewireId);
            break;
          }
          case 18: {
            if (name_ == null) {
              Name = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Name);
            break;
          }
          case 26: {
            if (maxSpeed_ == null) {
              MaxSpeed = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(MaxSpeed);
            break;
          }
          case 34: {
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
