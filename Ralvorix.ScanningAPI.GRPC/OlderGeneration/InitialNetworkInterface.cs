/*
 * Holds one network interface record as a protobuf message and converts it to and from the
 * protobuf wire format. The record has thirteen fields: an int32 id, a bool flag, a plain string,
 * and ten fields of the `NullableString` wrapper message, which are absent while null. Bytes come
 * in through `Parser` or `MergeFrom(CodedInputStream)`, which hand off to `InternalMergeFrom`.
 * That method reads tags until the input ends and stores anything it does not recognize in
 * `_unknownFields`. Output goes through `WriteTo` to `InternalWriteTo`, and `CalculateSize` has to
 * predict exactly the bytes that method writes. The copy constructor and
 * `MergeFrom(InitialNetworkInterface)` copy and combine whole records field by field.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {
#region Messages
/// <summary>
/// The class implements `IBufferMessage`, so the library's span-based reader and writer call the
/// two explicit `Internal*` members below instead of the stream-based entry points.
/// </summary>
public sealed class InitialNetworkInterface : pb::IMessage<InitialNetworkInterface>
    , pb::IBufferMessage
{
  /// <summary>
  /// The factory lambda gives the shared parser a fresh empty instance for every parse, so parsed
  /// messages never share state with each other.
  /// </summary>
  private static readonly pb::MessageParser<InitialNetworkInterface> _parser = new pb::MessageParser<InitialNetworkInterface>(() => new InitialNetworkInterface());
  /// <summary>
  /// This stays null until an unrecognized tag is read or merged in. Those unknown bytes are kept
  /// and written back out, so fields this class does not know survive a round trip.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<InitialNetworkInterface> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Index 29 is this message's position among the top-level messages of the scanning descriptor.
    // Adding or reordering messages in the schema shifts it.
    get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[29]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public InitialNetworkInterface() {
  }

  /// <summary>
  /// Wrapper fields are copied with `Clone`, so editing the copy never changes `other`. The int,
  /// bool and string fields are assigned directly; strings are immutable, so sharing them is
  /// harmless.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public InitialNetworkInterface(InitialNetworkInterface other) : this() {
    initialNetworkInterfaceId_ = other.initialNetworkInterfaceId_;
    name_ = other.name_ != null ? other.name_.Clone() : null;
    description_ = other.description_ != null ? other.description_.Clone() : null;
    ipStart_ = other.ipStart_ != null ? other.ipStart_.Clone() : null;
    ipEnd_ = other.ipEnd_ != null ? other.ipEnd_.Clone() : null;
    ipSubnet_ = other.ipSubnet_ != null ? other.ipSubnet_.Clone() : null;
    ipMachine_ = other.ipMachine_ != null ? other.ipMachine_.Clone() : null;
    systemInterfaceId_ = other.systemInterfaceId_ != null ? other.systemInterfaceId_.Clone() : null;
    macAddress_ = other.macAddress_ != null ? other.macAddress_.Clone() : null;
    enabledForAssetRadar_ = other.enabledForAssetRadar_;
    lastChanged_ = other.lastChanged_;
    scanserver_ = other.scanserver_ != null ? other.scanserver_.Clone() : null;
    cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public InitialNetworkInterface Clone() {
    return new InitialNetworkInterface(this);
  }

  /// <summary>Field number for the "InitialNetworkInterfaceId" field.</summary>
  public const int InitialNetworkInterfaceIdFieldNumber = 1;
  /// <summary>
  /// Zero is the default here: a zero id is never written, and on merge it never overwrites an
  /// existing id.
  /// </summary>
  private int initialNetworkInterfaceId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int InitialNetworkInterfaceId {
    get { return initialNetworkInterfaceId_; }
    set {
      initialNetworkInterfaceId_ = value;
    }
  }

  /// <summary>Field number for the "Name" field.</summary>
  public const int NameFieldNumber = 2;
  /// <summary>
  /// Presence of this and every other `NullableString` field is tracked by null. Null means the
  /// field is absent and is skipped when writing, sizing, hashing and merging.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString name_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Ralvorix.Stream.GRPC.NullableString Name {
    get { return name_; }
    set {
      name_ = value;
    }
  }

  /// <summary>Field number for the "Description" field.</summary>
  public const int DescriptionFieldNumber = 3;
  private global::Ralvorix.Stream.GRPC.NullableString description_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Ralvorix.Stream.GRPC.NullableString Description {
    get { return description_; }
    set {
      description_ = value;
    }
  }

  /// <summary>Field number for the "Ip_start" field.</summary>
  public const int IpStartFieldNumber = 4;
  private global::Ralvorix.Stream.GRPC.NullableString ipStart_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Ralvorix.Stream.GRPC.NullableString IpStart {
    get { return ipStart_; }
    set {
      ipStart_ = value;
    }
  }

  /// <summary>Field number for the "Ip_end" field.</summary>
  public const int IpEndFieldNumber = 5;
  private global::Ralvorix.Stream.GRPC.NullableString ipEnd_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Ralvorix.Stream.GRPC.NullableString IpEnd {
    get { return ipEnd_; }
    set {
      ipEnd_ = value;
    }
  }

  /// <summary>Field number for the "Ip_subnet" field.</summary>
  public const int IpSubnetFieldNumber = 6;
  private global::Ralvorix.Stream.GRPC.NullableString ipSubnet_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Ralvorix.Stream.GRPC.NullableString IpSubnet {
    get { return ipSubnet_; }
    set {
      ipSubnet_ = value;
    }
  }

  /// <summary>Field number for the "Ip_machine" field.</summary>
  public const int IpMachineFieldNumber = 7;
  private global::Ralvorix.Stream.GRPC.NullableString ipMachine_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Ralvorix.Stream.GRPC.NullableString IpMachine {
    get { return ipMachine_; }
    set {
      ipMachine_ = value;
    }
  }

  /// <summary>Field number for the "SystemInterfaceId" field.</summary>
  public const int SystemInterfaceIdFieldNumber = 8;
  private global::Ralvorix.Stream.GRPC.NullableString systemInterfaceId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Ralvorix.Stream.GRPC.NullableString SystemInterfaceId {
    get { return systemInterfaceId_; }
    set {
      systemInterfaceId_ = value;
    }
  }

  /// <summary>Field number for the "MacAddress" field.</summary>
  public const int MacAddressFieldNumber = 9;
  private global::Ralvorix.Stream.GRPC.NullableString macAddress_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Ralvorix.Stream.GRPC.NullableString MacAddress {
    get { return macAddress_; }
    set {
      macAddress_ = value;
    }
  }

  /// <summary>Field number for the "EnabledForAssetRadar" field.</summary>
  public const int EnabledForAssetRadarFieldNumber = 10;
  /// <summary>
  /// False is the default, so a false value is never written and cannot be told apart from an unset
  /// flag after parsing.
  /// </summary>
  private bool enabledForAssetRadar_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool EnabledForAssetRadar {
    get { return enabledForAssetRadar_; }
    set {
      enabledForAssetRadar_ = value;
    }
  }

  /// <summary>Field number for the "LastChanged" field.</summary>
  public const int LastChangedFieldNumber = 11;
  /// <summary>
  /// Starts as the empty string, which counts as unset. The setter below rejects null, so code
  /// reading `LastChanged.Length` never meets null.
  /// </summary>
  private string lastChanged_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public string LastChanged {
    get { return lastChanged_; }
    set {
      // `CheckNotNull` throws `ArgumentNullException` for null; any other string, including "", is
      // stored as given.
      lastChanged_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Scanserver" field.</summary>
  public const int ScanserverFieldNumber = 12;
  private global::Ralvorix.Stream.GRPC.NullableString scanserver_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Ralvorix.Stream.GRPC.NullableString Scanserver {
    get { return scanserver_; }
    set {
      scanserver_ = value;
    }
  }

  /// <summary>Field number for the "CloudId" field.</summary>
  public const int CloudIdFieldNumber = 13;
  private global::Ralvorix.Stream.GRPC.NullableString cloudId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Ralvorix.Stream.GRPC.NullableString CloudId {
    get { return cloudId_; }
    set {
      cloudId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    // The `as` cast turns a null argument or an object of another type into null, and the typed
    // overload returns false for that.
    return Equals(other as InitialNetworkInterface);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(InitialNetworkInterface other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (InitialNetworkInterfaceId != other.InitialNetworkInterfaceId) return false;
    // `object.Equals` treats two nulls as equal, but a null wrapper and an empty wrapper instance
    // are unequal. So "absent" and "present but empty" stay distinct.
    if (!object.Equals(Name, other.Name)) return false;
    if (!object.Equals(Description, other.Description)) return false;
    if (!object.Equals(IpStart, other.IpStart)) return false;
    if (!object.Equals(IpEnd, other.IpEnd)) return false;
    if (!object.Equals(IpSubnet, other.IpSubnet)) return false;
    if (!object.Equals(IpMachine, other.IpMachine)) return false;
    if (!object.Equals(SystemInterfaceId, other.SystemInterfaceId)) return false;
    if (!object.Equals(MacAddress, other.MacAddress)) return false;
    if (EnabledForAssetRadar != other.EnabledForAssetRadar) return false;
    // The C# `!=` on strings compares by ordinal content, not by reference.
    if (LastChanged != other.LastChanged) return false;
    if (!object.Equals(Scanserver, other.Scanserver)) return false;
    if (!object.Equals(CloudId, other.CloudId)) return false;
    // Unknown fields take part too, so two records that differ only in unrecognized data are not
    // equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    // The hash starts at 1 and XORs in only fields that differ from their default. Equal records
    // therefore give equal hashes, although XOR lets different records collide.
    int hash = 1;
    if (InitialNetworkInterfaceId != 0) hash ^= InitialNetworkInterfaceId.GetHashCode();
    if (name_ != null) hash ^= Name.GetHashCode();
    if (description_ != null) hash ^= Description.GetHashCode();
    if (ipStart_ != null) hash ^= IpStart.GetHashCode();
    if (ipEnd_ != null) hash ^= IpEnd.GetHashCode();
    if (ipSubnet_ != null) hash ^= IpSubnet.GetHashCode();
    if (ipMachine_ != null) hash ^= IpMachine.GetHashCode();
    if (systemInterfaceId_ != null) hash ^= SystemInterfaceId.GetHashCode();
    if (macAddress_ != null) hash ^= MacAddress.GetHashCode();
    if (EnabledForAssetRadar != false) hash ^= EnabledForAssetRadar.GetHashCode();
    if (LastChanged.Length != 0) hash ^= LastChanged.GetHashCode();
    if (scanserver_ != null) hash ^= Scanserver.GetHashCode();
    if (cloudId_ != null) hash ^= CloudId.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    // `ToDiagnosticString` renders the message as JSON text for logging and debugging.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    // `WriteRawMessage` forwards to `InternalWriteTo` through the `IBufferMessage` interface.
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Each raw tag is the field number shifted left by three, ORed with the wire type. Field 1 as
    // a varint gives 1<<3|0 = 8; field 2 as a length-delimited message gives 2<<3|2 = 18, and so
    // on up to field 13 at 106. All of these fit in one byte.
    if (InitialNetworkInterfaceId != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(InitialNetworkInterfaceId);
    }
    if (name_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(Name);
    }
    if (description_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(Description);
    }
    if (ipStart_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(IpStart);
    }
    if (ipEnd_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(IpEnd);
    }
    if (ipSubnet_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(IpSubnet);
    }
    if (ipMachine_ != null) {
      output.WriteRawTag(58);
      output.WriteMessage(IpMachine);
    }
    if (systemInterfaceId_ != null) {
      output.WriteRawTag(66);
      output.WriteMessage(SystemInterfaceId);
    }
    if (macAddress_ != null) {
      output.WriteRawTag(74);
      output.WriteMessage(MacAddress);
    }
    if (EnabledForAssetRadar != false) {
      // Field 10 with varint wire type: 10<<3|0 = 80. The bool then takes a single byte.
      output.WriteRawTag(80);
      output.WriteBool(EnabledForAssetRadar);
    }
    if (LastChanged.Length != 0) {
      // Field 11 as a length-delimited string: 11<<3|2 = 90. `WriteString` writes a UTF-8 length
      // prefix and then the bytes.
      output.WriteRawTag(90);
      output.WriteString(LastChanged);
    }
    if (scanserver_ != null) {
      output.WriteRawTag(98);
      output.WriteMessage(Scanserver);
    }
    if (cloudId_ != null) {
      output.WriteRawTag(106);
      output.WriteMessage(CloudId);
    }
    // Unknown fields are written after all known fields, as raw bytes in the order they were
    // collected.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    // Each term mirrors one branch of `InternalWriteTo`: one tag byte plus the encoded value. Any
    // change to one method has to be matched in the other, or the length prefixes written for this
    // message will be wrong.
    int size = 0;
    if (InitialNetworkInterfaceId != 0) {
      // For example, an id of 300 is a two-byte varint, so this adds 1 + 2 = 3. A negative id is
      // sign-extended to a ten-byte varint and adds 11.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(InitialNetworkInterfaceId);
    }
    if (name_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Name);
    }
    if (description_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
    }
    if (ipStart_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(IpStart);
    }
    if (ipEnd_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(IpEnd);
    }
    if (ipSubnet_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(IpSubnet);
    }
    if (ipMachine_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(IpMachine);
    }
    if (systemInterfaceId_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SystemInterfaceId);
    }
    if (macAddress_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(MacAddress);
    }
    if (EnabledForAssetRadar != false) {
      // One tag byte plus one byte for the encoded true value.
      size += 1 + 1;
    }
    if (LastChanged.Length != 0) {
      // `ComputeStringSize` counts the length prefix plus the UTF-8 byte count. So "abc" adds 1 +
      // 1 + 3 = 5.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(LastChanged);
    }
    if (scanserver_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Scanserver);
    }
    if (cloudId_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(CloudId);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(InitialNetworkInterface other) {
    // Merging from null leaves this message unchanged.
    if (other == null) {
      return;
    }
    // Scalars from `other` overwrite only when non-default. Merging a record with id 0, flag false
    // or an empty `LastChanged` keeps this record's current values.
    if (other.InitialNetworkInterfaceId != 0) {
      InitialNetworkInterfaceId = other.InitialNetworkInterfaceId;
    }
    if (other.name_ != null) {
      // Wrapper fields are merged into this message's own instance, created here when missing,
      // rather than assigned by reference. Later edits to `other` therefore do not show up here.
      if (name_ == null) {
        Name = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Name.MergeFrom(other.Name);
    }
    if (other.description_ != null) {
      if (description_ == null) {
        Description = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Description.MergeFrom(other.Description);
    }
    if (other.ipStart_ != null) {
      if (ipStart_ == null) {
        IpStart = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      IpStart.MergeFrom(other.IpStart);
    }
    if (other.ipEnd_ != null) {
      if (ipEnd_ == null) {
        IpEnd = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      IpEnd.MergeFrom(other.IpEnd);
    }
    if (other.ipSubnet_ != null) {
      if (ipSubnet_ == null) {
        IpSubnet = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      IpSubnet.MergeFrom(other.IpSubnet);
    }
    if (other.ipMachine_ != null) {
      if (ipMachine_ == null) {
        IpMachine = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      IpMachine.MergeFrom(other.IpMachine);
    }
    if (other.systemInterfaceId_ != null) {
      if (systemInterfaceId_ == null) {
        SystemInterfaceId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      SystemInterfaceId.MergeFrom(other.SystemInterfaceId);
    }
    if (other.macAddress_ != null) {
      if (macAddress_ == null) {
        MacAddress = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      MacAddress.MergeFrom(other.MacAddress);
    }
    if (other.EnabledForAssetRadar != false) {
      EnabledForAssetRadar = other.EnabledForAssetRadar;
    }
    if (other.LastChanged.Length != 0) {
      LastChanged = other.LastChanged;
    }
    if (other.scanserver_ != null) {
      if (scanserver_ == null) {
        Scanserver = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Scanserver.MergeFrom(other.Scanserver);
    }
    if (other.cloudId_ != null) {
      if (cloudId_ == null) {
        CloudId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      CloudId.MergeFrom(other.CloudId);
    }
    // Unknown fields from both messages are combined rather than replaced.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    // `ReadRawMessage` drives `InternalMergeFrom` below through the `IBufferMessage` interface.
    // Because it merges, calling it on a non-empty message combines the parsed data with the
    // existing values.
    input.ReadRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // `ReadTag` returns 0 when the input, or the current length-limited submessage, is exhausted,
    // which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag not matched below, including a known field number with an unexpected wire
          // type, is kept in `_unknownFields` instead of being dropped.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        // Tag 8 is field 1 as a varint. If the field appears more than once, the last value read
        // wins.
        case 8: {
          InitialNetworkInterfaceId = input.ReadInt32();
          break;
        }
        case 18: {
          // If tag 18 appears more than once, each occurrence merges into the same `Name`
          // instance, following protobuf's rule for repeated submessage fields.
          if (name_ == null) {
            Name = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Name);
          break;
        }
        case 26: {
          if (description_ == null) {
            Description = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Description);
          break;
        }
        case 34: {
          if (ipStart_ == null) {
            IpStart = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(IpStart);
          break;
        }
        case 42: {
          if (ipEnd_ == null) {
            IpEnd = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(IpEnd);
          break;
        }
        case 50: {
          if (ipSubnet_ == null) {
            IpSubnet = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(IpSubnet);
          break;
        }
        case 58: {
          if (ipMachine_ == null) {
            IpMachine = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(IpMachine);
          break;
        }
        case 66: {
          if (systemInterfaceId_ == null) {
            SystemInterfaceId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(SystemInterfaceId);
          break;
        }
        case 74: {
          if (macAddress_ == null) {
            MacAddress = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(MacAddress);
          break;
        }
        case 80: {
          // Tag 80 is field 10. Any nonzero varint reads as true.
          EnabledForAssetRadar = input.ReadBool();
          break;
        }
        case 90: {
          // Tag 90 is field 11. Assigning through the property keeps the not-null rule; a later
          // occurrence replaces an earlier one.
          LastChanged = input.ReadString();
          break;
        }
        case 98: {
          if (scanserver_ == null) {
            Scanserver = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Scanserver);
          break;
        }
        case 106: {
          if (cloudId_ == null) {
            CloudId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(CloudId);
          break;
        }
      }
    }
  }

}

#endregion
}

#endregion
