#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  #region Messages
  /// <summary>
  /// Message type whose every field is a nested message reference instead of a scalar, so "unset"
  /// is null. A set-but-empty wrapper is still written and still compares as present. The class is
  /// sealed and implements both the general message interface and the buffer-based write and parse
  /// paths.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class VmwareGuestNetwork : pb::IMessage<VmwareGuestNetwork>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One parser instance is shared across all callers; it builds each result from the
    /// parameterless constructor, so every parse starts with all twelve fields null and no unknown
    /// fields.
    /// </summary>
    private static readonly pb::MessageParser<VmwareGuestNetwork> _parser = new pb::MessageParser<VmwareGuestNetwork>(() => new VmwareGuestNetwork());
    /// <summary>
    /// Holds tags and payloads the parser did not recognise, including a known field number
    /// arriving with a different wire type. It stays null until such a field is seen, and every
    /// member that reads it checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<VmwareGuestNetwork> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by position in the file descriptor's message list, so
      // the index has to stay in step with the order of message types in AssetReflection.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[518]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public VmwareGuestNetwork() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public VmwareGuestNetwork(VmwareGuestNetwork other) : this() {
      // Deep copy: each present sub-message is cloned rather than shared, so later changes to the
      // copy's nested values do not reach the source. Absent fields stay null in the copy.
      vmwareGuestNetworkId_ = other.vmwareGuestNetworkId_ != null ? other.vmwareGuestNetworkId_.Clone() : null;
      macAddress_ = other.macAddress_ != null ? other.macAddress_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      name_ = other.name_ != null ? other.name_.Clone() : null;
      dnsAddresses_ = other.dnsAddresses_ != null ? other.dnsAddresses_.Clone() : null;
      domainName_ = other.domainName_ != null ? other.domainName_.Clone() : null;
      ipAddress_ = other.ipAddress_ != null ? other.ipAddress_.Clone() : null;
      subnetMask_ = other.subnetMask_ != null ? other.subnetMask_.Clone() : null;
      ipv4DhcpEnabled_ = other.ipv4DhcpEnabled_ != null ? other.ipv4DhcpEnabled_.Clone() : null;
      ipv6DhcpEnabled_ = other.ipv6DhcpEnabled_ != null ? other.ipv6DhcpEnabled_.Clone() : null;
      iPv6Addresses_ = other.iPv6Addresses_ != null ? other.iPv6Addresses_.Clone() : null;
      isConnected_ = other.isConnected_ != null ? other.isConnected_.Clone() : null;
      // Unknown fields are copied too, so a cloned message writes the same unrecognised bytes as
      // its source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public VmwareGuestNetwork Clone() {
      // Clone goes through the copy constructor, so it has the same deep-copy behaviour and the
      // same null handling for each field.
      return new VmwareGuestNetwork(this);
    }

    /// <summary>Field number for the "VmwareGuestNetworkId" field.</summary>
    public const int VmwareGuestNetworkIdFieldNumber = 1;
    private global::Ralvorix.Stream.GRPC.NullableString vmwareGuestNetworkId_;
    /// <summary>
    /// The obsolete marking only warns callers; the field is still copied, compared, hashed, sized,
    /// written and parsed like the other eleven.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString VmwareGuestNetworkId {
      get { return vmwareGuestNetworkId_; }
      set {
        // The setter accepts null with no check, and assigning null clears the field:
        // InternalWriteTo and CalculateSize then skip it, and GetHashCode leaves it out.
        vmwareGuestNetworkId_ = value;
      }
    }

    /// <summary>Field number for the "MacAddress" field.</summary>
    public const int MacAddressFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString macAddress_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString MacAddress {
      get { return macAddress_; }
      set {
        macAddress_ = value;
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

    /// <summary>Field number for the "Name" field.</summary>
    public const int NameFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString name_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Name {
      get { return name_; }
      set {
        name_ = value;
      }
    }

    /// <summary>Field number for the "DnsAddresses" field.</summary>
    public const int DnsAddressesFieldNumber = 5;
    private global::Ralvorix.Stream.GRPC.NullableString dnsAddresses_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DnsAddresses {
      get { return dnsAddresses_; }
      set {
        dnsAddresses_ = value;
      }
    }

    /// <summary>Field number for the "DomainName" field.</summary>
    public const int DomainNameFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString domainName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DomainName {
      get { return domainName_; }
      set {
        domainName_ = value;
      }
    }

    /// <summary>Field number for the "IpAddress" field.</summary>
    public const int IpAddressFieldNumber = 7;
    private global::Ralvorix.Stream.GRPC.NullableString ipAddress_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString IpAddress {
      get { return ipAddress_; }
      set {
        ipAddress_ = value;
      }
    }

    /// <summary>Field number for the "SubnetMask" field.</summary>
    public const int SubnetMaskFieldNumber = 8;
    private global::Ralvorix.Stream.GRPC.NullableString subnetMask_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString SubnetMask {
      get { return subnetMask_; }
      set {
        subnetMask_ = value;
      }
    }

    /// <summary>Field number for the "Ipv4DhcpEnabled" field.</summary>
    public const int Ipv4DhcpEnabledFieldNumber = 9;
    /// <summary>
    /// The first of three NullableBool fields; the other nine fields use NullableString, and both
    /// kinds are handled the same way as nested messages throughout.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableBool ipv4DhcpEnabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool Ipv4DhcpEnabled {
      get { return ipv4DhcpEnabled_; }
      set {
        ipv4DhcpEnabled_ = value;
      }
    }

    /// <summary>Field number for the "Ipv6DhcpEnabled" field.</summary>
    public const int Ipv6DhcpEnabledFieldNumber = 10;
    private global::Ralvorix.Asset.GRPC.NullableBool ipv6DhcpEnabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool Ipv6DhcpEnabled {
      get { return ipv6DhcpEnabled_; }
      set {
        ipv6DhcpEnabled_ = value;
      }
    }

    /// <summary>Field number for the "IPv6Addresses" field.</summary>
    public const int IPv6AddressesFieldNumber = 11;
    private global::Ralvorix.Stream.GRPC.NullableString iPv6Addresses_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString IPv6Addresses {
      get { return iPv6Addresses_; }
      set {
        iPv6Addresses_ = value;
      }
    }

    /// <summary>Field number for the "IsConnected" field.</summary>
    public const int IsConnectedFieldNumber = 12;
    private global::Ralvorix.Asset.GRPC.NullableBool isConnected_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool IsConnected {
      get { return isConnected_; }
      set {
        isConnected_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // Casting with "as" turns a non-VmwareGuestNetwork argument into null, which the typed
      // overload then reports as unequal.
      return Equals(other as VmwareGuestNetwork);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(VmwareGuestNetwork other) {
      // A null argument is never equal, and the same reference is equal without comparing any
      // fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a null against a non-null as unequal.
      // Otherwise it defers to the sub-message's own Equals, so an unset field differs from a
      // field set to an empty wrapper.
      if (!object.Equals(VmwareGuestNetworkId, other.VmwareGuestNetworkId)) return false;
      if (!object.Equals(MacAddress, other.MacAddress)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      if (!object.Equals(Name, other.Name)) return false;
      if (!object.Equals(DnsAddresses, other.DnsAddresses)) return false;
      if (!object.Equals(DomainName, other.DomainName)) return false;
      if (!object.Equals(IpAddress, other.IpAddress)) return false;
      if (!object.Equals(SubnetMask, other.SubnetMask)) return false;
      if (!object.Equals(Ipv4DhcpEnabled, other.Ipv4DhcpEnabled)) return false;
      if (!object.Equals(Ipv6DhcpEnabled, other.Ipv6DhcpEnabled)) return false;
      if (!object.Equals(IPv6Addresses, other.IPv6Addresses)) return false;
      if (!object.Equals(IsConnected, other.IsConnected)) return false;
      // Unknown fields count toward equality, so two messages with identical known fields but
      // different unrecognised content are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // The hash starts at 1 and each present field's hash is XORed in. Absent fields contribute
      // nothing, which matches Equals treating two nulls as equal.
      int hash = 1;
      if (vmwareGuestNetworkId_ != null) hash ^= VmwareGuestNetworkId.GetHashCode();
      if (macAddress_ != null) hash ^= MacAddress.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      if (name_ != null) hash ^= Name.GetHashCode();
      if (dnsAddresses_ != null) hash ^= DnsAddresses.GetHashCode();
      if (domainName_ != null) hash ^= DomainName.GetHashCode();
      if (ipAddress_ != null) hash ^= IpAddress.GetHashCode();
      if (subnetMask_ != null) hash ^= SubnetMask.GetHashCode();
      if (ipv4DhcpEnabled_ != null) hash ^= Ipv4DhcpEnabled.GetHashCode();
      if (ipv6DhcpEnabled_ != null) hash ^= Ipv6DhcpEnabled.GetHashCode();
      if (iPv6Addresses_ != null) hash ^= IPv6Addresses.GetHashCode();
      if (isConnected_ != null) hash ^= IsConnected.GetHashCode();
      // Unknown fields are folded in as well, which keeps the hash consistent with Equals
      // comparing them.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Produces the library's diagnostic JSON form of the message, for logging and debugging; it
      // is not a format the parser reads back.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands the stream to the library, which reaches InternalWriteTo below through the
      // IBufferMessage interface.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields are written in ascending field-number order, and each one only when its reference
      // is non-null. A null field produces no bytes at all, not an empty entry.
      if (vmwareGuestNetworkId_ != null) {
        // Each raw tag is the field number shifted left three bits, ORed with wire type 2
        // (length-delimited). For field 1 that is 1<<3|2 = 10; for field 12 it is 12<<3|2 = 98.
        // WriteMessage then writes the nested message's length followed by its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(VmwareGuestNetworkId);
      }
      if (macAddress_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(MacAddress);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(LastChanged);
      }
      if (name_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Name);
      }
      if (dnsAddresses_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(DnsAddresses);
      }
      if (domainName_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(DomainName);
      }
      if (ipAddress_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(IpAddress);
      }
      if (subnetMask_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(SubnetMask);
      }
      if (ipv4DhcpEnabled_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(Ipv4DhcpEnabled);
      }
      if (ipv6DhcpEnabled_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(Ipv6DhcpEnabled);
      }
      if (iPv6Addresses_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(IPv6Addresses);
      }
      if (isConnected_ != null) {
        // The last known field; the tag values 10 through 98 here must match the case labels in
        // InternalMergeFrom, or the field would be read back as unknown.
        output.WriteRawTag(98);
        output.WriteMessage(IsConnected);
      }
      // Unrecognised fields collected during parsing are appended after the known ones, so they
      // survive a read and rewrite.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // The total must equal the exact byte count InternalWriteTo produces, because the library
      // writes it as the length prefix when this message is nested inside another.
      int size = 0;
      if (vmwareGuestNetworkId_ != null) {
        // The 1 is the single-byte tag: every tag value here, at most 98, is below 128, so its
        // varint takes one byte. ComputeMessageSize adds the nested message's length prefix to its
        // own size.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(VmwareGuestNetworkId);
      }
      if (macAddress_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MacAddress);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      if (name_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Name);
      }
      if (dnsAddresses_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DnsAddresses);
      }
      if (domainName_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DomainName);
      }
      if (ipAddress_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IpAddress);
      }
      if (subnetMask_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SubnetMask);
      }
      if (ipv4DhcpEnabled_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Ipv4DhcpEnabled);
      }
      if (ipv6DhcpEnabled_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Ipv6DhcpEnabled);
      }
      if (iPv6Addresses_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IPv6Addresses);
      }
      if (isConnected_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IsConnected);
      }
      // Unknown fields add their own encoded size, tags included, matching what InternalWriteTo
      // appends.
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(VmwareGuestNetwork other) {
      // Merging from null is a no-op that leaves this message unchanged.
      if (other == null) {
        return;
      }
      if (other.vmwareGuestNetworkId_ != null) {
        // An empty wrapper is created first so the incoming value is merged into an object, not
        // assigned by reference. Later changes to other therefore never show through here.
        if (vmwareGuestNetworkId_ == null) {
          VmwareGuestNetworkId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        // When this field is already set, the incoming sub-message is merged into the existing one
        // rather than replacing it, so fields the incoming value does not set are kept. Fields
        // unset in other leave this field untouched.
        VmwareGuestNetworkId.MergeFrom(other.VmwareGuestNetworkId);
      }
      if (other.macAddress_ != null) {
        if (macAddress_ == null) {
          MacAddress = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        MacAddress.MergeFrom(other.MacAddress);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      if (other.name_ != null) {
        if (name_ == null) {
          Name = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Name.MergeFrom(other.Name);
      }
      if (other.dnsAddresses_ != null) {
        if (dnsAddresses_ == null) {
          DnsAddresses = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DnsAddresses.MergeFrom(other.DnsAddresses);
      }
      if (other.domainName_ != null) {
        if (domainName_ == null) {
          DomainName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DomainName.MergeFrom(other.DomainName);
      }
      if (other.ipAddress_ != null) {
        if (ipAddress_ == null) {
          IpAddress = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        IpAddress.MergeFrom(other.IpAddress);
      }
      if (other.subnetMask_ != null) {
        if (subnetMask_ == null) {
          SubnetMask = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        SubnetMask.MergeFrom(other.SubnetMask);
      }
      if (other.ipv4DhcpEnabled_ != null) {
        if (ipv4DhcpEnabled_ == null) {
          Ipv4DhcpEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        Ipv4DhcpEnabled.MergeFrom(other.Ipv4DhcpEnabled);
      }
      if (other.ipv6DhcpEnabled_ != null) {
        if (ipv6DhcpEnabled_ == null) {
          Ipv6DhcpEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        Ipv6DhcpEnabled.MergeFrom(other.Ipv6DhcpEnabled);
      }
      if (other.iPv6Addresses_ != null) {
        if (iPv6Addresses_ == null) {
          IPv6Addresses = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        IPv6Addresses.MergeFrom(other.IPv6Addresses);
      }
      if (other.isConnected_ != null) {
        if (isConnected_ == null) {
          IsConnected = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        IsConnected.MergeFrom(other.IsConnected);
      }
      // Unknown fields from both messages are combined; the result is null only if both sides were
      // null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Hands the stream to the library, which calls InternalMergeFrom below. Parsing into a
      // message that already holds data merges into it instead of clearing it.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Reads tags until ReadTag returns 0, which marks the end of the current input or of the
      // enclosing length-delimited message.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Any tag not matched below (an unknown field number, or a known number with an
          // unexpected wire type) is kept in _unknownFields instead of being dropped or raising an
          // error.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // Tag 10 is field 1 with wire type 2. If the same field occurs more than once in the
          // input, the second ReadMessage merges into the instance created by the first, because
          // the wrapper is only created when the field is still null.
          case 10: {
            if (vmwareGuestNetworkId_ == null) {
              VmwareGuestNetworkId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(VmwareGuestNetworkId);
            break;
          }
          case 18: {
            if (macAddress_ == null) {
              MacAddress = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(MacAddress);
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
            if (name_ == null) {
              Name = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Name);
            break;
          }
          case 42: {
            if (dnsAddresses_ == null) {
              DnsAddresses = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DnsAddresses);
            break;
          }
          case 50: {
            if (domainName_ == null) {
              DomainName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DomainName);
            break;
          }
          case 58: {
            if (ipAddress_ == null) {
              IpAddress = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(IpAddress);
            break;
          }
          case 66: {
            if (subnetMask_ == null) {
              SubnetMask = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(SubnetMask);
            break;
          }
          case 74: {
            if (ipv4DhcpEnabled_ == null) {
              Ipv4DhcpEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(Ipv4DhcpEnabled);
            break;
          }
          case 82: {
            if (ipv6DhcpEnabled_ == null) {
              Ipv6DhcpEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(Ipv6DhcpEnabled);
            break;
          }
          case 90: {
            if (iPv6Addresses_ == null) {
              IPv6Addresses = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(IPv6Addresses);
            break;
          }
          // Tag 98 is field 12 (12<<3|2). Like every case here, it reuses an existing wrapper so
          // repeated or split occurrences combine.
          case 98: {
            if (isConnected_ == null) {
              IsConnected = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            // ReadMessage reads the length prefix and limits the nested parse to that many bytes
            // before returning to this loop.
            input.ReadMessage(IsConnected);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
