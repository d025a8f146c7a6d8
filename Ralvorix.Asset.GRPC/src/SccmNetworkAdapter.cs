/*
 * Reads and writes a protobuf message of six optional sub-message fields: five NullableString
 * values (field numbers 1 to 5) and one NullableInt64 (field 6). A null field means absent, so
 * writing, sizing, hashing and merging all skip it, while a set but empty wrapper is still
 * written. Input enters through Parser or MergeFrom(CodedInputStream), which hands off to
 * InternalMergeFrom to dispatch on each tag. Output leaves through WriteTo, which hands off to
 * InternalWriteTo, and CalculateSize must count exactly the bytes that InternalWriteTo emits. Tags
 * with no matching case are kept in _unknownFields and written back after the known fields, so
 * they survive a round trip.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

#region Messages
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
public sealed class SccmNetworkAdapter : pb::IMessage<SccmNetworkAdapter>
    , pb::IBufferMessage
{
  /// <summary>
  /// The factory lambda gives each parse a fresh empty instance, which the parser then fills
  /// through MergeFrom.
  /// </summary>
  private static readonly pb::MessageParser<SccmNetworkAdapter> _parser = new pb::MessageParser<SccmNetworkAdapter>(() => new SccmNetworkAdapter());
  /// <summary>
  /// Stays null until a tag with no matching case is read or merged in, so writing, sizing and
  /// hashing skip it until then.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>Field number for the "sccmNetworkAdapterId" field.</summary>
  public const int SccmNetworkAdapterIdFieldNumber = 1;

  /// <summary>
  /// A null reference marks field 1 as absent; any non-null wrapper, even an empty one, is written
  /// with its tag.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString sccmNetworkAdapterId_;

  /// <summary>Field number for the "ipAddress" field.</summary>
  public const int IpAddressFieldNumber = 2;

  private global::Ralvorix.Stream.GRPC.NullableString ipAddress_;

  /// <summary>Field number for the "ipSubnet" field.</summary>
  public const int IpSubnetFieldNumber = 3;

  private global::Ralvorix.Stream.GRPC.NullableString ipSubnet_;

  /// <summary>Field number for the "macAddress" field.</summary>
  public const int MacAddressFieldNumber = 4;

  private global::Ralvorix.Stream.GRPC.NullableString macAddress_;

  /// <summary>Field number for the "serviceName" field.</summary>
  public const int ServiceNameFieldNumber = 5;

  private global::Ralvorix.Stream.GRPC.NullableString serviceName_;

  /// <summary>Field number for the "index" field.</summary>
  public const int IndexFieldNumber = 6;

  /// <summary>
  /// Unlike the other five fields, this one holds a NullableInt64 from this namespace and is
  /// written under field number 6.
  /// </summary>
  private global::Ralvorix.Asset.GRPC.NullableInt64 index_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<SccmNetworkAdapter> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // The descriptor is looked up by its position in the message type list of AssetReflection's
    // file descriptor, so that position has to match the schema's ordering.
    get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[649]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public SccmNetworkAdapter() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public SccmNetworkAdapter(SccmNetworkAdapter other) : this() {
    // Each non-null field gets its own Clone() result rather than a shared reference, and null
    // fields stay null in the copy.
    sccmNetworkAdapterId_ = other.sccmNetworkAdapterId_ != null ? other.sccmNetworkAdapterId_.Clone() : null;
    ipAddress_ = other.ipAddress_ != null ? other.ipAddress_.Clone() : null;
    ipSubnet_ = other.ipSubnet_ != null ? other.ipSubnet_.Clone() : null;
    macAddress_ = other.macAddress_ != null ? other.macAddress_.Clone() : null;
    serviceName_ = other.serviceName_ != null ? other.serviceName_.Clone() : null;
    index_ = other.index_ != null ? other.index_.Clone() : null;
    // Unknown fields are copied as well, so the copy writes out the same unrecognised data as the
    // source.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public SccmNetworkAdapter Clone() {
    return new SccmNetworkAdapter(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString SccmNetworkAdapterId {
    get { return sccmNetworkAdapterId_; }
    set {
      // Any value is stored as given, including null, which makes the field absent for writing,
      // sizing, hashing and merging.
      sccmNetworkAdapterId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString IpAddress {
    get { return ipAddress_; }
    set {
      ipAddress_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString IpSubnet {
    get { return ipSubnet_; }
    set {
      ipSubnet_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString MacAddress {
    get { return macAddress_; }
    set {
      macAddress_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString ServiceName {
    get { return serviceName_; }
    set {
      serviceName_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Asset.GRPC.NullableInt64 Index {
    get { return index_; }
    set {
      index_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    // The `as` cast yields null for any other type, and the typed overload returns false for null.
    return Equals(other as SccmNetworkAdapter);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(SccmNetworkAdapter other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two nulls as equal and null against non-null as unequal; otherwise it
    // defers to the wrapper's own Equals.
    if (!object.Equals(SccmNetworkAdapterId, other.SccmNetworkAdapterId)) return false;
    if (!object.Equals(IpAddress, other.IpAddress)) return false;
    if (!object.Equals(IpSubnet, other.IpSubnet)) return false;
    if (!object.Equals(MacAddress, other.MacAddress)) return false;
    if (!object.Equals(ServiceName, other.ServiceName)) return false;
    if (!object.Equals(Index, other.Index)) return false;
    // Unknown fields count toward equality, so messages with identical known fields but different
    // unrecognised data compare unequal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each present field, so equal messages, which have the
    // same set of present fields, hash alike.
    int hash = 1;
    if (sccmNetworkAdapterId_ != null) hash ^= SccmNetworkAdapterId.GetHashCode();
    if (ipAddress_ != null) hash ^= IpAddress.GetHashCode();
    if (ipSubnet_ != null) hash ^= IpSubnet.GetHashCode();
    if (macAddress_ != null) hash ^= MacAddress.GetHashCode();
    if (serviceName_ != null) hash ^= ServiceName.GetHashCode();
    if (index_ != null) hash ^= Index.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override string ToString() {
    // Renders the message as JSON text meant for logs and debugging.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage sets up a write context and calls InternalWriteTo.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (sccmNetworkAdapterId_ != null) {
      // Tag 10 is (1 << 3) | 2, meaning field 1 with the length-delimited wire type; WriteMessage
      // then writes the length and the body.
      output.WriteRawTag(10);
      output.WriteMessage(SccmNetworkAdapterId);
    }
    if (ipAddress_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(IpAddress);
    }
    if (ipSubnet_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(IpSubnet);
    }
    if (macAddress_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(MacAddress);
    }
    if (serviceName_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(ServiceName);
    }
    if (index_ != null) {
      // Tag 50 is (6 << 3) | 2, meaning field 6, length-delimited.
      output.WriteRawTag(50);
      output.WriteMessage(Index);
    }
    if (_unknownFields != null) {
      // Unrecognised data goes after all known fields, which are written in ascending field number
      // order.
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    int size = 0;
    if (sccmNetworkAdapterId_ != null) {
      // One byte for the tag, since every tag here is below 128, plus ComputeMessageSize, which
      // counts the length prefix and the body; a 5-byte body gives 1 + 1 + 5 = 7.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SccmNetworkAdapterId);
    }
    if (ipAddress_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(IpAddress);
    }
    if (ipSubnet_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(IpSubnet);
    }
    if (macAddress_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(MacAddress);
    }
    if (serviceName_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ServiceName);
    }
    if (index_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Index);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(SccmNetworkAdapter other) {
    // Merging from null does nothing.
    if (other == null) {
      return;
    }
    if (other.sccmNetworkAdapterId_ != null) {
      // An absent field is first filled with an empty wrapper so that the wrapper's own MergeFrom
      // can combine the values; fields that are absent in other leave this message unchanged.
      if (sccmNetworkAdapterId_ == null) {
        SccmNetworkAdapterId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      SccmNetworkAdapterId.MergeFrom(other.SccmNetworkAdapterId);
    }
    if (other.ipAddress_ != null) {
      if (ipAddress_ == null) {
        IpAddress = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      IpAddress.MergeFrom(other.IpAddress);
    }
    if (other.ipSubnet_ != null) {
      if (ipSubnet_ == null) {
        IpSubnet = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      IpSubnet.MergeFrom(other.IpSubnet);
    }
    if (other.macAddress_ != null) {
      if (macAddress_ == null) {
        MacAddress = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      MacAddress.MergeFrom(other.MacAddress);
    }
    if (other.serviceName_ != null) {
      if (serviceName_ == null) {
        ServiceName = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      ServiceName.MergeFrom(other.ServiceName);
    }
    if (other.index_ != null) {
      if (index_ == null) {
        Index = new global::Ralvorix.Asset.GRPC.NullableInt64();
      }
      Index.MergeFrom(other.Index);
    }
    // Unrecognised data from other is added to any unrecognised data already held here.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // ReadRawMessage sets up a parse context and calls InternalMergeFrom.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or the current length limit, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Any tag not listed below lands here, including a known field number sent with another
          // wire type: field 1 as a varint has tag 8, not 10, so it is kept as unknown.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          // If field 1 appears more than once, each later occurrence is merged into the existing
          // wrapper rather than replacing it.
          if (sccmNetworkAdapterId_ == null) {
            SccmNetworkAdapterId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(SccmNetworkAdapterId);
          break;
        }
        case 18: {
          if (ipAddress_ == null) {
            IpAddress = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(IpAddress);
          break;
        }
        case 26: {
          if (ipSubnet_ == null) {
            IpSubnet = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(IpSubnet);
          break;
        }
        case 34: {
          if (macAddress_ == null) {
            MacAddress = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(MacAddress);
          break;
        }
        case 42: {
          if (serviceName_ == null) {
            ServiceName = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(ServiceName);
          break;
        }
        case 50: {
          // Field 6 follows the same pattern as the others: create the wrapper if it is absent,
          // then merge the incoming bytes into it.
          if (index_ == null) {
            Index = new global::Ralvorix.Asset.GRPC.NullableInt64();
          }
          input.ReadMessage(Index);
          break;
        }
      }
    }
  }
}
#endregion

}

#endregion Designer generated code
