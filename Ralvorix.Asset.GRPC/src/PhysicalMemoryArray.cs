/*
 * Defines a protobuf message for a physical memory array with eight optional nested-message
 * fields: PhysicalMemoryArrayId, Tag and LastChanged as NullableString, and Location, MaxCapacity,
 * MemoryDevices, MemoryErrorCorrectIon and Use as NullableFloat. A null field means the field is
 * absent, and equality, hashing, sizing, writing and merging all skip null fields, so each of
 * these methods must be updated together when a field is added. Bytes come in through Parser or
 * MergeFrom(CodedInputStream), which route into InternalMergeFrom, and go out through WriteTo,
 * which routes into InternalWriteTo. CalculateSize must give exactly the byte count
 * InternalWriteTo emits. Fields this class does not recognise are kept in _unknownFields and
 * written back out after the known ones.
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
  /// Information about the physical memory array
  /// </summary>
  public sealed class PhysicalMemoryArray : pb::IMessage<PhysicalMemoryArray>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One parser is shared by all callers, and its factory lambda gives each parse a fresh empty
    /// instance, so parsing never changes an existing message.
    /// </summary>
    private static readonly pb::MessageParser<PhysicalMemoryArray> _parser = new pb::MessageParser<PhysicalMemoryArray>(() => new PhysicalMemoryArray());
    /// <summary>
    /// Holds fields whose tags match no case in InternalMergeFrom. It stays null until such a field
    /// is read or merged, and the copy constructor, equality, hashing, sizing and writing all take
    /// it into account.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<PhysicalMemoryArray> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position in the message list of the reflection
      // descriptor. The index must match that position, or reflection-based code such as the JSON
      // formatter would describe a different message.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[636]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor => Descriptor;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public PhysicalMemoryArray() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public PhysicalMemoryArray(PhysicalMemoryArray other) : this() {
      // Makes a deep copy: each present nested message is cloned, so later changes to the copy do
      // not reach the source, and a null field stays null so its absence is kept.
      physicalMemoryArrayId_ = other.physicalMemoryArrayId_ != null ? other.physicalMemoryArrayId_.Clone() : null;
      location_ = other.location_ != null ? other.location_.Clone() : null;
      maxCapacity_ = other.maxCapacity_ != null ? other.maxCapacity_.Clone() : null;
      memoryDevices_ = other.memoryDevices_ != null ? other.memoryDevices_.Clone() : null;
      memoryErrorCorrectIon_ = other.memoryErrorCorrectIon_ != null ? other.memoryErrorCorrectIon_.Clone() : null;
      tag_ = other.tag_ != null ? other.tag_.Clone() : null;
      use_ = other.use_ != null ? other.use_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      // Unknown fields are copied as well, and a null set stays null.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public PhysicalMemoryArray Clone() {
      // Clone relies on the copy constructor, so it inherits the deep-copy and null-preserving
      // rules.
      return new PhysicalMemoryArray(this);
    }

    /// <summary>Field number for the "PhysicalMemoryArrayID" field.</summary>
    public const int PhysicalMemoryArrayIdFieldNumber = 1;
    /// <summary>
    /// The backing field is null when the field is absent, and a null field is left out of the
    /// serialized output.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString physicalMemoryArrayId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString PhysicalMemoryArrayId {
      get { return physicalMemoryArrayId_; }
      set {
        // The setter neither validates nor copies: it stores the caller's instance, so later
        // changes to that object show through this message, and assigning null clears the field.
        physicalMemoryArrayId_ = value;
      }
    }

    /// <summary>Field number for the "Location" field.</summary>
    public const int LocationFieldNumber = 2;
    private global::Ralvorix.Asset.GRPC.NullableFloat location_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat Location {
      get { return location_; }
      set {
        location_ = value;
      }
    }

    /// <summary>Field number for the "MaxCapacity" field.</summary>
    public const int MaxCapacityFieldNumber = 3;
    private global::Ralvorix.Asset.GRPC.NullableFloat maxCapacity_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat MaxCapacity {
      get { return maxCapacity_; }
      set {
        maxCapacity_ = value;
      }
    }

    /// <summary>Field number for the "MemoryDevices" field.</summary>
    public const int MemoryDevicesFieldNumber = 4;
    private global::Ralvorix.Asset.GRPC.NullableFloat memoryDevices_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat MemoryDevices {
      get { return memoryDevices_; }
      set {
        memoryDevices_ = value;
      }
    }

    /// <summary>Field number for the "MemoryErrorCorrectIon" field.</summary>
    public const int MemoryErrorCorrectIonFieldNumber = 5;
    private global::Ralvorix.Asset.GRPC.NullableFloat memoryErrorCorrectIon_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat MemoryErrorCorrectIon {
      get { return memoryErrorCorrectIon_; }
      set {
        memoryErrorCorrectIon_ = value;
      }
    }

    /// <summary>Field number for the "Tag" field.</summary>
    public const int TagFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString tag_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Tag {
      get { return tag_; }
      set {
        tag_ = value;
      }
    }

    /// <summary>Field number for the "Use" field.</summary>
    public const int UseFieldNumber = 7;
    private global::Ralvorix.Asset.GRPC.NullableFloat use_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat Use {
      get { return use_; }
      set {
        use_ = value;
      }
    }

    /// <summary>Field number for the "LastChanged" field.</summary>
    public const int LastChangedFieldNumber = 8;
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
      // The as-cast yields null for a null argument or for any other type, and the typed overload
      // treats null as not equal.
      return Equals(other as PhysicalMemoryArray);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(PhysicalMemoryArray other) {
      // The reference checks come first, so a null argument or the same instance is settled before
      // any field is compared.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals counts two nulls as equal and one null as unequal, and otherwise defers to
      // the nested message's Equals, so an absent field never equals a present but empty one.
      if (!object.Equals(PhysicalMemoryArrayId, other.PhysicalMemoryArrayId)) return false;
      if (!object.Equals(Location, other.Location)) return false;
      if (!object.Equals(MaxCapacity, other.MaxCapacity)) return false;
      if (!object.Equals(MemoryDevices, other.MemoryDevices)) return false;
      if (!object.Equals(MemoryErrorCorrectIon, other.MemoryErrorCorrectIon)) return false;
      if (!object.Equals(Tag, other.Tag)) return false;
      if (!object.Equals(Use, other.Use)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      // Unknown fields are compared too, so two messages with equal known fields but different
      // unrecognised data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in the hash of each present field. Absent fields add
      // nothing, so a message with every field null and no unknown fields hashes to 1.
      int hash = 1;
      if (physicalMemoryArrayId_ != null) hash ^= PhysicalMemoryArrayId.GetHashCode();
      if (location_ != null) hash ^= Location.GetHashCode();
      if (maxCapacity_ != null) hash ^= MaxCapacity.GetHashCode();
      if (memoryDevices_ != null) hash ^= MemoryDevices.GetHashCode();
      if (memoryErrorCorrectIon_ != null) hash ^= MemoryErrorCorrectIon.GetHashCode();
      if (tag_ != null) hash ^= Tag.GetHashCode();
      if (use_ != null) hash ^= Use.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Returns a JSON rendering of the message for logging and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage calls back into InternalWriteTo below through the IBufferMessage
      // interface.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Present fields are written in field-number order, each as a tag followed by a
      // length-prefixed nested message. The tag is the field number shifted left by 3, ORed with
      // wire type 2, so field 1 gives 1*8+2 = 10 and field 8 gives 66.
      if (physicalMemoryArrayId_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(PhysicalMemoryArrayId);
      }
      if (location_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Location);
      }
      if (maxCapacity_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(MaxCapacity);
      }
      if (memoryDevices_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(MemoryDevices);
      }
      if (memoryErrorCorrectIon_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(MemoryErrorCorrectIon);
      }
      if (tag_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(Tag);
      }
      if (use_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(Use);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(LastChanged);
      }
      // Unknown fields go last, after every known field, so a round trip keeps data this class
      // does not model, though not its original position among the known fields.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // The total must match what InternalWriteTo writes. Each present field costs 1 tag byte,
      // because tags 10 through 66 are below 128 and fit in a single varint byte, plus
      // ComputeMessageSize, which counts both the length prefix and the body. For example, a
      // nested message with a 5-byte body costs 1 + 1 + 5 = 7 bytes.
      int size = 0;
      if (physicalMemoryArrayId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PhysicalMemoryArrayId);
      }
      if (location_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Location);
      }
      if (maxCapacity_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MaxCapacity);
      }
      if (memoryDevices_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MemoryDevices);
      }
      if (memoryErrorCorrectIon_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MemoryErrorCorrectIon);
      }
      if (tag_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Tag);
      }
      if (use_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Use);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      // Unknown fields add their own encoded size, tags included.
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(PhysicalMemoryArray other) {
      // Merging from null is a no-op and leaves this message unchanged.
      if (other == null) {
        return;
      }
      // For each field set in other, an empty local instance is created if none exists, and
      // other's value is then merged into it. This message therefore never shares other's nested
      // object, existing values inside the nested message are merged rather than replaced, and
      // fields absent in other are left alone.
      if (other.physicalMemoryArrayId_ != null) {
        if (physicalMemoryArrayId_ == null) {
          PhysicalMemoryArrayId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        PhysicalMemoryArrayId.MergeFrom(other.PhysicalMemoryArrayId);
      }
      if (other.location_ != null) {
        if (location_ == null) {
          Location = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        Location.MergeFrom(other.Location);
      }
      if (other.maxCapacity_ != null) {
        if (maxCapacity_ == null) {
          MaxCapacity = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        MaxCapacity.MergeFrom(other.MaxCapacity);
      }
      if (other.memoryDevices_ != null) {
        if (memoryDevices_ == null) {
          MemoryDevices = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        MemoryDevices.MergeFrom(other.MemoryDevices);
      }
      if (other.memoryErrorCorrectIon_ != null) {
        if (memoryErrorCorrectIon_ == null) {
          MemoryErrorCorrectIon = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        MemoryErrorCorrectIon.MergeFrom(other.MemoryErrorCorrectIon);
      }
      if (other.tag_ != null) {
        if (tag_ == null) {
          Tag = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Tag.MergeFrom(other.Tag);
      }
      if (other.use_ != null) {
        if (use_ == null) {
          Use = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        Use.MergeFrom(other.Use);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      // UnknownFieldSet.MergeFrom returns the combined set, which may be a new object, so the
      // result must be assigned back.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage calls back into InternalMergeFrom, which adds the parsed fields to the
      // current contents without clearing them first, so parsing into a used instance merges.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length-limited message, which
      // ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag without a case is stored rather than rejected. This includes a known field
            // number arriving with a wire type other than 2, such as tag 8 for field 1, so that
            // data survives into InternalWriteTo.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // The case values are the same tags InternalWriteTo emits. If a field appears more than
          // once, it is merged into the instance already held rather than replacing it, following
          // protobuf rules for embedded messages.
          case 10: {
            if (physicalMemoryArrayId_ == null) {
              PhysicalMemoryArrayId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(PhysicalMemoryArrayId);
            break;
          }
          case 18: {
            if (location_ == null) {
              Location = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(Location);
            break;
          }
          case 26: {
            if (maxCapacity_ == null) {
              MaxCapacity = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(MaxCapacity);
            break;
          }
          case 34: {
            if (memoryDevices_ == null) {
              MemoryDevices = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(MemoryDevices);
            break;
          }
          case 42: {
            if (memoryErrorCorrectIon_ == null) {
              MemoryErrorCorrectIon = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(MemoryErrorCorrectIon);
            break;
          }
          case 50: {
            if (tag_ == null) {
              Tag = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Tag);
            break;
          }
          case 58: {
            if (use_ == null) {
              Use = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(Use);
            break;
          }
          case 66: {
            if (lastChanged_ == null) {
              LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            // ReadMessage reads the length prefix and then merges exactly that many bytes into the
            // nested message, so reading stays aligned for the next tag.
            input.ReadMessage(LastChanged);
            break;
          }
        }
      }
    }
  }
  #endregion
}

#endregion Designer generated code
