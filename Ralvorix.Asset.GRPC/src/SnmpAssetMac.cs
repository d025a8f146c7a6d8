/*
 * Holds one record of nine optional sub-message fields and converts it to and from the protobuf
 * wire format. A null field means the field is absent. Reading goes through the static parser into
 * MergeFrom and then InternalMergeFrom, which fills the fields tag by tag. Writing goes through
 * WriteTo into InternalWriteTo, and CalculateSize predicts the byte count of that same output.
 * Clone, Equals and GetHashCode work on field values rather than references. Tags that are not
 * recognised are kept in _unknownFields and written back out, so such data survives a read-write
 * round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class SnmpAssetMac : pb::IMessage<SnmpAssetMac>
      , pb::IBufferMessage
  {
    /// <summary>
    /// The factory creates an empty instance, and the parser fills it through MergeFrom, so every
    /// parsed message starts with all fields null.
    /// </summary>
    private static readonly pb::MessageParser<SnmpAssetMac> _parser = new pb::MessageParser<SnmpAssetMac>(() => new SnmpAssetMac());
    /// <summary>
    /// Stays null until a tag outside the nine known ones is read or merged in; every method that
    /// touches it checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<SnmpAssetMac> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is found by position in the message list that AssetReflection exposes, so
      // that index must match this message's place in that list.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[728]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface implementation, so code holding only an IMessage reaches the same
      // static descriptor.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public SnmpAssetMac() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public SnmpAssetMac(SnmpAssetMac other) : this() {
      // Each sub-message is cloned rather than shared, so changing a nested value on the copy
      // leaves the source unchanged; null stays null and the field stays absent.
      snmpAssetMacId_ = other.snmpAssetMacId_ != null ? other.snmpAssetMacId_.Clone() : null;
      assetId_ = other.assetId_ != null ? other.assetId_.Clone() : null;
      interfaceIndex_ = other.interfaceIndex_ != null ? other.interfaceIndex_.Clone() : null;
      assetMacAddress_ = other.assetMacAddress_ != null ? other.assetMacAddress_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      online_ = other.online_ != null ? other.online_.Clone() : null;
      lastSeen_ = other.lastSeen_ != null ? other.lastSeen_.Clone() : null;
      snmpAssetMacKey_ = other.snmpAssetMacKey_ != null ? other.snmpAssetMacKey_.Clone() : null;
      assetKey_ = other.assetKey_ != null ? other.assetKey_.Clone() : null;
      // Unknown fields are copied too, so a clone writes the same bytes as its source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public SnmpAssetMac Clone() {
      // Delegates to the copy constructor, so the copy is as deep as that constructor makes it.
      return new SnmpAssetMac(this);
    }

    /// <summary>Field number for the "SnmpAssetMacId" field.</summary>
    public const int SnmpAssetMacIdFieldNumber = 1;
    /// <summary>
    /// Field 1; null means absent, and a non-null wrapper is written even when its own contents are
    /// empty.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString snmpAssetMacId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString SnmpAssetMacId {
      get { return snmpAssetMacId_; }
      // The setter accepts null without checking, and assigning null removes the field from the
      // next write, size calculation and hash.
      set {
        snmpAssetMacId_ = value;
      }
    }

    /// <summary>Field number for the "AssetId" field.</summary>
    public const int AssetIdFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString assetId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AssetId {
      get { return assetId_; }
      set {
        assetId_ = value;
      }
    }

    /// <summary>Field number for the "InterfaceIndex" field.</summary>
    public const int InterfaceIndexFieldNumber = 3;
    /// <summary>
    /// Field 3 uses the Int64 wrapper from this namespace, while most other fields use the string
    /// wrapper from the Stream namespace.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableInt64 interfaceIndex_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableInt64 InterfaceIndex {
      get { return interfaceIndex_; }
      set {
        interfaceIndex_ = value;
      }
    }

    /// <summary>Field number for the "AssetMacAddress" field.</summary>
    public const int AssetMacAddressFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString assetMacAddress_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AssetMacAddress {
      get { return assetMacAddress_; }
      set {
        assetMacAddress_ = value;
      }
    }

    /// <summary>Field number for the "LastChanged" field.</summary>
    public const int LastChangedFieldNumber = 5;
    private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
      get { return lastChanged_; }
      set {
        lastChanged_ = value;
      }
    }

    /// <summary>Field number for the "Online" field.</summary>
    public const int OnlineFieldNumber = 6;
    /// <summary>
    /// Field 6 uses the bool wrapper, so a null online_ means unknown, which the wire format can
    /// tell apart from a wrapper that is present.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableBool online_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool Online {
      get { return online_; }
      set {
        online_ = value;
      }
    }

    /// <summary>Field number for the "LastSeen" field.</summary>
    public const int LastSeenFieldNumber = 7;
    private global::Ralvorix.Stream.GRPC.NullableString lastSeen_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastSeen {
      get { return lastSeen_; }
      set {
        lastSeen_ = value;
      }
    }

    /// <summary>Field number for the "SnmpAssetMacKey" field.</summary>
    public const int SnmpAssetMacKeyFieldNumber = 8;
    private global::Ralvorix.Stream.GRPC.NullableString snmpAssetMacKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString SnmpAssetMacKey {
      get { return snmpAssetMacKey_; }
      set {
        snmpAssetMacKey_ = value;
      }
    }

    /// <summary>Field number for the "AssetKey" field.</summary>
    public const int AssetKeyFieldNumber = 9;
    private global::Ralvorix.Stream.GRPC.NullableString assetKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AssetKey {
      get { return assetKey_; }
      set {
        assetKey_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // The 'as' cast turns a null argument or one of another type into null, and the typed
      // overload returns false for that.
      return Equals(other as SnmpAssetMac);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(SnmpAssetMac other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // A reference to the same object is equal to itself, so the field checks are skipped.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a null against a non-null as unequal, so
      // absent and present fields never match.
      if (!object.Equals(SnmpAssetMacId, other.SnmpAssetMacId)) return false;
      if (!object.Equals(AssetId, other.AssetId)) return false;
      if (!object.Equals(InterfaceIndex, other.InterfaceIndex)) return false;
      if (!object.Equals(AssetMacAddress, other.AssetMacAddress)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      if (!object.Equals(Online, other.Online)) return false;
      if (!object.Equals(LastSeen, other.LastSeen)) return false;
      if (!object.Equals(SnmpAssetMacKey, other.SnmpAssetMacKey)) return false;
      if (!object.Equals(AssetKey, other.AssetKey)) return false;
      // Two messages with the same known fields but different unrecognised data compare as
      // unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // XOR of the hashes of the fields that are present, starting from 1, so an all-absent
      // message hashes to 1. Equal messages give equal hashes, which Equals needs.
      int hash = 1;
      if (snmpAssetMacId_ != null) hash ^= SnmpAssetMacId.GetHashCode();
      if (assetId_ != null) hash ^= AssetId.GetHashCode();
      if (interfaceIndex_ != null) hash ^= InterfaceIndex.GetHashCode();
      if (assetMacAddress_ != null) hash ^= AssetMacAddress.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      if (online_ != null) hash ^= Online.GetHashCode();
      if (lastSeen_ != null) hash ^= LastSeen.GetHashCode();
      if (snmpAssetMacKey_ != null) hash ^= SnmpAssetMacKey.GetHashCode();
      if (assetKey_ != null) hash ^= AssetKey.GetHashCode();
      // Unknown fields feed the hash just as they take part in Equals.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Produces the JSON diagnostic form, meant for logs and debugging rather than as a wire
      // format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage passes control to InternalWriteTo below, which does the actual encoding.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields are written in ascending field-number order, and only when non-null.
      if (snmpAssetMacId_ != null) {
        // The tag byte is (field number << 3) | 2, where 2 means length-delimited. For field 1
        // that gives 8 + 2 = 10, and for field 9 it gives 72 + 2 = 74.
        output.WriteRawTag(10);
        // WriteMessage writes the nested message's length and then its bytes.
        output.WriteMessage(SnmpAssetMacId);
      }
      if (assetId_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(AssetId);
      }
      if (interfaceIndex_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(InterfaceIndex);
      }
      if (assetMacAddress_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(AssetMacAddress);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(LastChanged);
      }
      if (online_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(Online);
      }
      if (lastSeen_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(LastSeen);
      }
      if (snmpAssetMacKey_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(SnmpAssetMacKey);
      }
      if (assetKey_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(AssetKey);
      }
      // Unrecognised fields kept from parsing are written last, after all known fields.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Has to count exactly the bytes InternalWriteTo emits, because the encoder sizes length
      // prefixes from this value.
      int size = 0;
      if (snmpAssetMacId_ != null) {
        // The 1 is the single tag byte. Field numbers 1 to 15 fit in a one-byte tag, so all nine
        // fields do. ComputeMessageSize adds the length prefix and the body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SnmpAssetMacId);
      }
      if (assetId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AssetId);
      }
      if (interfaceIndex_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(InterfaceIndex);
      }
      if (assetMacAddress_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AssetMacAddress);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      if (online_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Online);
      }
      if (lastSeen_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastSeen);
      }
      if (snmpAssetMacKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SnmpAssetMacKey);
      }
      if (assetKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AssetKey);
      }
      // Unknown fields add their own encoded size, just as they are appended in InternalWriteTo.
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(SnmpAssetMac other) {
      // Merging null does nothing, so the message is left unchanged.
      if (other == null) {
        return;
      }
      // Only fields present in other are merged, so a field that is absent there never clears the
      // value here.
      if (other.snmpAssetMacId_ != null) {
        // An empty wrapper is created first so that the nested MergeFrom has a target. Nested
        // values are merged, not replaced.
        if (snmpAssetMacId_ == null) {
          SnmpAssetMacId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        SnmpAssetMacId.MergeFrom(other.SnmpAssetMacId);
      }
      if (other.assetId_ != null) {
        if (assetId_ == null) {
          AssetId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AssetId.MergeFrom(other.AssetId);
      }
      if (other.interfaceIndex_ != null) {
        if (interfaceIndex_ == null) {
          InterfaceIndex = new global::Ralvorix.Asset.GRPC.NullableInt64();
        }
        InterfaceIndex.MergeFrom(other.InterfaceIndex);
      }
      if (other.assetMacAddress_ != null) {
        if (assetMacAddress_ == null) {
          AssetMacAddress = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AssetMacAddress.MergeFrom(other.AssetMacAddress);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      if (other.online_ != null) {
        if (online_ == null) {
          Online = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        Online.MergeFrom(other.Online);
      }
      if (other.lastSeen_ != null) {
        if (lastSeen_ == null) {
          LastSeen = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastSeen.MergeFrom(other.LastSeen);
      }
      if (other.snmpAssetMacKey_ != null) {
        if (snmpAssetMacKey_ == null) {
          SnmpAssetMacKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        SnmpAssetMacKey.MergeFrom(other.SnmpAssetMacKey);
      }
      if (other.assetKey_ != null) {
        if (assetKey_ == null) {
          AssetKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AssetKey.MergeFrom(other.AssetKey);
      }
      // Unknown fields from both messages are combined rather than one set replacing the other.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage passes control to InternalMergeFrom below, so parsing into an existing
      // instance merges into its current values.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or the end of the current length limit, which
      // ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Any tag not listed, including a known field number with an unexpected wire type, is
          // kept in _unknownFields instead of being dropped.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // Tag 10 is field 1 with wire type 2, matching the tag written in InternalWriteTo.
          case 10: {
            // If the same field appears more than once in the input, later occurrences merge into
            // the existing instance instead of replacing it.
            if (snmpAssetMacId_ == null) {
              SnmpAssetMacId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            // ReadMessage reads the length prefix and parses exactly that many bytes into the
            // wrapper.
            input.ReadMessage(SnmpAssetMacId);
            break;
          }
          case 18: {
            if (assetId_ == null) {
              AssetId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AssetId);
            break;
          }
          // Tag 26 is field 3, read into the Int64 wrapper, matching the write order.
          case 26: {
            if (interfaceIndex_ == null) {
              InterfaceIndex = new global::Ralvorix.Asset.GRPC.NullableInt64();
            }
            input.ReadMessage(InterfaceIndex);
            break;
          }
          case 34: {
            if (assetMacAddress_ == null) {
              AssetMacAddress = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AssetMacAddress);
            break;
          }
          case 42: {
            if (lastChanged_ == null) {
              LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastChanged);
            break;
          }
          // Tag 50 is field 6, read into the bool wrapper.
          case 50: {
            if (online_ == null) {
              Online = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(Online);
            break;
          }
          case 58: {
            if (lastSeen_ == null) {
              LastSeen = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastSeen);
            break;
          }
          case 66: {
            if (snmpAssetMacKey_ == null) {
              SnmpAssetMacKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(SnmpAssetMacKey);
            break;
          }
          // Tag 74 is field 9, the last known field. Anything after it in the input still goes
          // through the default case.
          case 74: {
            if (assetKey_ == null) {
              AssetKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AssetKey);
            break;
          }
        }
      }
    }
  }

}

#endregion Designer generated code
