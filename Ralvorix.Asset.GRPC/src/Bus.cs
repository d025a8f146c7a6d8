/*
 * Holds a protobuf message with five optional sub-message fields, two numeric wrappers and three
 * string wrappers, and implements its copy, equality, hashing, size, write and parse logic. A
 * field set to null is absent: it is skipped when comparing hashes, sizing and writing, and is
 * created on demand when merging or parsing. CalculateSize and InternalWriteTo walk the fields in
 * the same order with the same tag scheme, so the computed size matches the bytes written. Parsing
 * goes from MergeFrom(CodedInputStream) into InternalMergeFrom, which keeps unrecognised fields in
 * _unknownFields so they are written out again.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  /// <summary>
  /// Bus information.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class Bus : pb::IMessage<Bus>
      , pb::IBufferMessage {

    /// <summary>
    /// Fields read from input whose tag this class doesn't handle; null until the first such field
    /// is seen, then re-emitted by InternalWriteTo and counted by CalculateSize.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<Bus> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position in the reflection class's list of
      // message types.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[535]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public Bus() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public Bus(Bus other) : this() {
      // Calls Clone on each present sub-message rather than copying its reference; an absent field
      // stays null in the copy.
      busId_ = other.busId_ != null ? other.busId_.Clone() : null;
      busNum_ = other.busNum_ != null ? other.busNum_.Clone() : null;
      busType_ = other.busType_ != null ? other.busType_.Clone() : null;
      deviceId_ = other.deviceId_ != null ? other.deviceId_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      // Unknown fields are cloned as well, so the copy writes the same unrecognised data as the
      // original.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public Bus Clone() {
      return new Bus(this);
    }

    /// <summary>Field number for the "BusId" field.</summary>
    public const int BusIdFieldNumber = 1;
    private global::Ralvorix.Stream.GRPC.NullableString busId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString BusId {
      get { return busId_; }
      set {
        // There is no null check: assigning null makes the field absent, so it is left out of the
        // hash, the size and the output.
        busId_ = value;
      }
    }

    /// <summary>Field number for the "BusNum" field.</summary>
    public const int BusNumFieldNumber = 2;
    private global::Ralvorix.Asset.GRPC.NullableFloat busNum_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat BusNum {
      get { return busNum_; }
      set {
        busNum_ = value;
      }
    }

    /// <summary>Field number for the "BusType" field.</summary>
    public const int BusTypeFieldNumber = 3;
    private global::Ralvorix.Asset.GRPC.NullableFloat busType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat BusType {
      get { return busType_; }
      set {
        busType_ = value;
      }
    }

    /// <summary>Field number for the "DeviceId" field.</summary>
    public const int DeviceIdFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString deviceId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DeviceId {
      get { return deviceId_; }
      set {
        deviceId_ = value;
      }
    }

    /// <summary>Field number for the "LastChanged" field.</summary>
    public const int LastChangedFieldNumber = 5;
    private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
      get { return lastChanged_; }
      set {
        lastChanged_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // The as cast turns a non-Bus argument into null, which the typed overload reports as
      // unequal.
      return Equals(other as Bus);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(Bus other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared with object.Equals, so two nulls match, a null and a non-null differ,
      // and two non-null values defer to the sub-message's own Equals.
      if (!object.Equals(BusId, other.BusId)) return false;
      if (!object.Equals(BusNum, other.BusNum)) return false;
      if (!object.Equals(BusType, other.BusType)) return false;
      if (!object.Equals(DeviceId, other.DeviceId)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      // Unknown fields take part too, so two messages with the same known fields but different
      // unrecognised data are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field and of the unknown fields; absent
      // fields add nothing, so a message with no fields set hashes to 1.
      int hash = 1;
      if (busId_ != null) hash ^= BusId.GetHashCode();
      if (busNum_ != null) hash ^= BusNum.GetHashCode();
      if (busType_ != null) hash ^= BusType.GetHashCode();
      if (deviceId_ != null) hash ^= DeviceId.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Produces JSON text of the message for logs and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands the stream to the buffer-based writer, which ends up in InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag is the field number shifted left three bits, ORed with wire type 2
      // (length-delimited): field 1 gives 1<<3|2 = 10 and field 5 gives 5<<3|2 = 42. Fields are
      // written in number order and only when non-null.
      if (busId_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(BusId);
      }
      if (busNum_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(BusNum);
      }
      if (busType_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(BusType);
      }
      if (deviceId_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(DeviceId);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(LastChanged);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (busId_ != null) {
        // Every tag here is below 128 and so fits in one varint byte, hence the 1;
        // ComputeMessageSize counts the length prefix plus the sub-message's own size.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BusId);
      }
      if (busNum_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BusNum);
      }
      if (busType_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BusType);
      }
      if (deviceId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DeviceId);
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
    public void MergeFrom(Bus other) {
      // A null source is ignored rather than treated as an error.
      if (other == null) {
        return;
      }
      // A field present in other is merged into ours, first creating an empty instance when ours
      // is absent; a field absent in other leaves ours as it is, so merging never clears a field.
      if (other.busId_ != null) {
        if (busId_ == null) {
          BusId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        BusId.MergeFrom(other.BusId);
      }
      if (other.busNum_ != null) {
        if (busNum_ == null) {
          BusNum = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        BusNum.MergeFrom(other.BusNum);
      }
      if (other.busType_ != null) {
        if (busType_ == null) {
          BusType = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        BusType.MergeFrom(other.BusType);
      }
      if (other.deviceId_ != null) {
        if (deviceId_ == null) {
          DeviceId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DeviceId.MergeFrom(other.DeviceId);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      // Unknown fields from both messages are combined into this message's set.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads through the buffer-based parser, which calls InternalMergeFrom; values already
      // present are merged into, not reset, so parsing into a fresh instance gives a result from
      // the input alone.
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
            // Any tag not listed, including a known field number with another wire type, is stored
            // in _unknownFields instead of failing: field 1 sent as a varint has tag 1<<3|0 = 8,
            // not 10, so it lands here.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // When the field already exists, from an earlier occurrence or an earlier merge,
            // ReadMessage merges into that instance, so repeated occurrences of field 1 combine
            // instead of replacing one another.
            if (busId_ == null) {
              BusId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(BusId);
            break;
          }
          case 18: {
            if (busNum_ == null) {
              BusNum = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(BusNum);
            break;
          }
          case 26: {
            if (busType_ == null) {
              BusType = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(BusType);
            break;
          }
          case 34: {
            if (deviceId_ == null) {
              DeviceId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DeviceId);
            break;
          }
          case 42: {
            if (lastChanged_ == null) {
              LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastChanged);
            break;
          }
        }
      }
    }

    /// <summary>
    /// The parser creates an empty Bus with this factory and then merges the input into it.
    /// </summary>
    private static readonly pb::MessageParser<Bus> _parser = new pb::MessageParser<Bus>(() => new Bus());
  }

}

#endregion Designer generated code
