/*
 * Holds one scan record as a protobuf message with seven optional fields and converts it to and
 * from the wire format. Each field is a nullable wrapper sub-message: strings for the identifier,
 * address, name and two scan values, a float for the port, and a bool for the manufacturer flag. A
 * field counts as set only when its wrapper reference is non-null, and that one test drives
 * equality, hashing, sizing, writing and merging, so an unset field is left out of the bytes.
 * Parsing and merging fill wrappers in place, and tags the class does not handle are kept in
 * _unknownFields and written back out. CalculateSize and InternalWriteTo must test the same fields
 * the same way, or a length prefix computed from one will not match the bytes the other writes.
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
/// Object Type: LastScan
///
/// Asset properties that are included by updateLastScan method.
/// This method is less heavy weighted than storeAsset and is generally
/// used when the scanner detects that the asset is the same.
/// Meaning that the asset update logic is called less frequently.
//  Also, lastScan is not passed when calling store asset
///
/// </summary>
public sealed partial class OTLastScan : pb::IMessage<OTLastScan>
    , pb::IBufferMessage
{
  /// <summary>
  /// Collects any fields read from the wire whose tags this class does not handle. It stays null
  /// until such a field appears, and it is cloned, compared, hashed, sized and written along with
  /// the known fields.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<OTLastScan> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Looks up this message's descriptor by its position in the AssetReflection file descriptor's
    // message list, so the index must match that list's order for reflection and JSON formatting
    // to describe the right type.
    get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[747]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public OTLastScan() {
    // Calls the partial hook so another part of this partial class can run setup; if no part
    // implements it, the call is removed and construction does nothing more.
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public OTLastScan(OTLastScan other) : this() {
    // Each wrapper is cloned rather than shared, so later edits to the copy's sub-messages leave
    // the source untouched; a null wrapper stays null, keeping the field unset.
    lastScanId_ = other.lastScanId_ != null ? other.lastScanId_.Clone() : null;
    ipAddress_ = other.ipAddress_ != null ? other.ipAddress_.Clone() : null;
    port_ = other.port_ != null ? other.port_.Clone() : null;
    lastTried_ = other.lastTried_ != null ? other.lastTried_.Clone() : null;
    lastScan_ = other.lastScan_ != null ? other.lastScan_.Clone() : null;
    name_ = other.name_ != null ? other.name_.Clone() : null;
    isManufacturerSpecific_ = other.isManufacturerSpecific_ != null ? other.isManufacturerSpecific_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public OTLastScan Clone() {
    return new OTLastScan(this);
  }

  /// <summary>Field number for the "lastScanId" field.</summary>
  public const int LastScanIdFieldNumber = 1;
  /// <summary>
  /// Null means unset. A non-null wrapper is written even when its own contents are empty, which is
  /// how an explicit value is told apart from absence.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString lastScanId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString LastScanId {
    get { return lastScanId_; }
    // The setter stores the reference as given, so the message shares the wrapper with the caller,
    // and assigning null clears the field.
    set {
      lastScanId_ = value;
    }
  }

  /// <summary>Field number for the "ipAddress" field.</summary>
  public const int IpAddressFieldNumber = 2;
  private global::Ralvorix.Stream.GRPC.NullableString ipAddress_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString IpAddress {
    get { return ipAddress_; }
    set {
      ipAddress_ = value;
    }
  }

  /// <summary>Field number for the "port" field.</summary>
  public const int PortFieldNumber = 3;
  private global::Ralvorix.Asset.GRPC.NullableFloat port_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Asset.GRPC.NullableFloat Port {
    get { return port_; }
    set {
      port_ = value;
    }
  }

  /// <summary>Field number for the "lastTried" field.</summary>
  public const int LastTriedFieldNumber = 4;
  private global::Ralvorix.Stream.GRPC.NullableString lastTried_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString LastTried {
    get { return lastTried_; }
    set {
      lastTried_ = value;
    }
  }

  /// <summary>Field number for the "lastScan" field.</summary>
  public const int LastScanFieldNumber = 5;
  private global::Ralvorix.Stream.GRPC.NullableString lastScan_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString LastScan {
    get { return lastScan_; }
    set {
      lastScan_ = value;
    }
  }

  /// <summary>Field number for the "name" field.</summary>
  public const int NameFieldNumber = 6;
  private global::Ralvorix.Stream.GRPC.NullableString name_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Name {
    get { return name_; }
    set {
      name_ = value;
    }
  }

  /// <summary>Field number for the "isManufacturerSpecific" field.</summary>
  public const int IsManufacturerSpecificFieldNumber = 7;
  private global::Ralvorix.Asset.GRPC.NullableBool isManufacturerSpecific_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Asset.GRPC.NullableBool IsManufacturerSpecific {
    get { return isManufacturerSpecific_; }
    set {
      isManufacturerSpecific_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as OTLastScan);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(OTLastScan other) {
    // A null argument, including an object of another type that became null through the object
    // overload, compares as unequal.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two null wrappers as equal and a null against a set wrapper as unequal,
    // and otherwise defers to the wrapper's own Equals. An unset field therefore differs from one
    // set to an empty wrapper.
    if (!object.Equals(LastScanId, other.LastScanId)) return false;
    if (!object.Equals(IpAddress, other.IpAddress)) return false;
    if (!object.Equals(Port, other.Port)) return false;
    if (!object.Equals(LastTried, other.LastTried)) return false;
    if (!object.Equals(LastScan, other.LastScan)) return false;
    if (!object.Equals(Name, other.Name)) return false;
    if (!object.Equals(IsManufacturerSpecific, other.IsManufacturerSpecific)) return false;
    // Unknown fields take part in equality, so two messages with identical known fields still
    // differ if one carried extra tags from the wire.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each set field; unset fields add nothing, so a message
    // with no fields set hashes to 1.
    int hash = 1;
    if (lastScanId_ != null) hash ^= LastScanId.GetHashCode();
    if (ipAddress_ != null) hash ^= IpAddress.GetHashCode();
    if (port_ != null) hash ^= Port.GetHashCode();
    if (lastTried_ != null) hash ^= LastTried.GetHashCode();
    if (lastScan_ != null) hash ^= LastScan.GetHashCode();
    if (name_ != null) hash ^= Name.GetHashCode();
    if (isManufacturerSpecific_ != null) hash ^= IsManufacturerSpecific.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override string ToString() {
    // Produces a JSON rendering meant for logs and debugging, not for parsing back.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // Hands the message to the buffer-based writer, which calls InternalWriteTo below.
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (lastScanId_ != null) {
      // Each raw tag packs the field number and wire type as (number << 3) | 2, where wire type 2
      // is length-delimited. Field 1 gives 10, and fields 2 to 7 give 18, 26, 34, 42, 50 and 58
      // below; WriteMessage then writes the wrapper's length before its bytes.
      output.WriteRawTag(10);
      output.WriteMessage(LastScanId);
    }
    if (ipAddress_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(IpAddress);
    }
    if (port_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(Port);
    }
    if (lastTried_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(LastTried);
    }
    if (lastScan_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(LastScan);
    }
    if (name_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(Name);
    }
    if (isManufacturerSpecific_ != null) {
      output.WriteRawTag(58);
      output.WriteMessage(IsManufacturerSpecific);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    int size = 0;
    if (lastScanId_ != null) {
      // The 1 is the tag byte: every field number here is below 16, so its tag fits in one varint
      // byte. ComputeMessageSize adds the length prefix and the wrapper's body, so a wrapper whose
      // body is 5 bytes costs 1 + 1 + 5 = 7 bytes.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastScanId);
    }
    if (ipAddress_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(IpAddress);
    }
    if (port_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Port);
    }
    if (lastTried_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastTried);
    }
    if (lastScan_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastScan);
    }
    if (name_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Name);
    }
    if (isManufacturerSpecific_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(IsManufacturerSpecific);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(OTLastScan other) {
    // Merging from null does nothing and raises no error.
    if (other == null) {
      return;
    }
    if (other.lastScanId_ != null) {
      // A wrapper is created only when the source has one, and the source's contents are then
      // merged into it. A field set here but unset in other keeps its current value, and the
      // target never holds the source's wrapper instance.
      if (lastScanId_ == null) {
        LastScanId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      LastScanId.MergeFrom(other.LastScanId);
    }
    if (other.ipAddress_ != null) {
      if (ipAddress_ == null) {
        IpAddress = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      IpAddress.MergeFrom(other.IpAddress);
    }
    if (other.port_ != null) {
      if (port_ == null) {
        Port = new global::Ralvorix.Asset.GRPC.NullableFloat();
      }
      Port.MergeFrom(other.Port);
    }
    if (other.lastTried_ != null) {
      if (lastTried_ == null) {
        LastTried = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      LastTried.MergeFrom(other.LastTried);
    }
    if (other.lastScan_ != null) {
      if (lastScan_ == null) {
        LastScan = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      LastScan.MergeFrom(other.LastScan);
    }
    if (other.name_ != null) {
      if (name_ == null) {
        Name = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Name.MergeFrom(other.Name);
    }
    if (other.isManufacturerSpecific_ != null) {
      if (isManufacturerSpecific_ == null) {
        IsManufacturerSpecific = new global::Ralvorix.Asset.GRPC.NullableBool();
      }
      IsManufacturerSpecific.MergeFrom(other.IsManufacturerSpecific);
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of this message's bytes, which ends the loop; each tag is
    // matched against the values written in InternalWriteTo.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed below is stored rather than dropped and is written back out,
            // including a known field number sent with a different wire type.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If the same field appears more than once in the input, the later occurrence is read
            // into the existing wrapper and merged with it instead of replacing it.
            if (lastScanId_ == null) {
              LastScanId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastScanId);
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
            if (port_ == null) {
              Port = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(Port);
            break;
          }
          case 34: {
            if (lastTried_ == null) {
              LastTried = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastTried);
            break;
          }
          case 42: {
            if (lastScan_ == null) {
              LastScan = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastScan);
            break;
          }
          case 50: {
            if (name_ == null) {
              Name = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Name);
            break;
          }
          case 58: {
            if (isManufacturerSpecific_ == null) {
              IsManufacturerSpecific = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(IsManufacturerSpecific);
            break;
          }
      }
    }
  }

  /// <summary>
  /// The parser builds each new instance through the parameterless constructor, so OnConstruction
  /// runs for parsed messages too.
  /// </summary>
  private static readonly pb::MessageParser<OTLastScan> _parser = new pb::MessageParser<OTLastScan>(() => new OTLastScan());
}

#endregion

}

#endregion Designer generated code
