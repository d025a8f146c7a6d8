/*
 * Holds a network-interface record of thirty-one optional fields and converts it to and from the
 * protobuf binary wire format. Each field is an embedded message: twenty-four use NullableString
 * and seven use NullableBool. Reading goes from MergeFrom(CodedInputStream) into
 * InternalMergeFrom, which walks the tags and fills fields, creating each sub-message the first
 * time its tag appears. Writing goes from WriteTo into InternalWriteTo, and CalculateSize must
 * predict the exact byte count. A null field means unset, so it is skipped when writing, sizing,
 * hashing and merging. Unrecognised tags are kept in _unknownFields and written back after the
 * known fields, so a round trip preserves them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {
  #region Messages
  /// <summary>
  /// Implements IMessage for general protobuf use and IBufferMessage so the library can call the
  /// span-based InternalWriteTo and InternalMergeFrom directly instead of going through a stream
  /// wrapper.
  /// </summary>
  public sealed class CitrixPhysicalInterface : pb::IMessage<CitrixPhysicalInterface>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory lambda builds a fresh empty instance for every parse, so two
    /// parsed messages never share field objects through the parser.
    /// </summary>
    private static readonly pb::MessageParser<CitrixPhysicalInterface> _parser = new pb::MessageParser<CitrixPhysicalInterface>(() => new CitrixPhysicalInterface());
    /// <summary>
    /// Collects fields read under tags this class has no case for. It stays null until the first
    /// such tag arrives, and every use either checks for null or goes through an UnknownFieldSet
    /// helper that accepts null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// DebuggerNonUserCode makes the debugger step over this member by default. Each method and
    /// property below carries the same pair of attributes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<CitrixPhysicalInterface> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the descriptor up by its position in the message-type list of AssetReflection's file
      // descriptor. That position has to stay in step with the order of messages in that
      // descriptor, or reflection and JSON formatting would describe some other type.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[500]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CitrixPhysicalInterface() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CitrixPhysicalInterface(CitrixPhysicalInterface other) : this() {
      citrixPhysicalInterfaceId_ = other.citrixPhysicalInterfaceId_ != null ? other.citrixPhysicalInterfaceId_.Clone() : null;
      deviceName_ = other.deviceName_ != null ? other.deviceName_.Clone() : null;
      mac_ = other.mac_ != null ? other.mac_.Clone() : null;
      mtu_ = other.mtu_ != null ? other.mtu_.Clone() : null;
      speed_ = other.speed_ != null ? other.speed_.Clone() : null;
      ip_ = other.ip_ != null ? other.ip_.Clone() : null;
      dns_ = other.dns_ != null ? other.dns_.Clone() : null;
      gateway_ = other.gateway_ != null ? other.gateway_.Clone() : null;
      netmask_ = other.netmask_ != null ? other.netmask_.Clone() : null;
      vendor_ = other.vendor_ != null ? other.vendor_.Clone() : null;
      lastUpdated_ = other.lastUpdated_ != null ? other.lastUpdated_.Clone() : null;
      currentlyAttached_ = other.currentlyAttached_ != null ? other.currentlyAttached_.Clone() : null;
      disallowUnplug_ = other.disallowUnplug_ != null ? other.disallowUnplug_.Clone() : null;
      ipV6_ = other.ipV6_ != null ? other.ipV6_.Clone() : null;
      device_ = other.device_ != null ? other.device_.Clone() : null;
      ipConfigurationMode_ = other.ipConfigurationMode_ != null ? other.ipConfigurationMode_.Clone() : null;
      ipV6ConfigurationMode_ = other.ipV6ConfigurationMode_ != null ? other.ipV6ConfigurationMode_.Clone() : null;
      ipV6Gateway_ = other.ipV6Gateway_ != null ? other.ipV6Gateway_.Clone() : null;
      managed_ = other.managed_ != null ? other.managed_.Clone() : null;
      management_ = other.management_ != null ? other.management_.Clone() : null;
      physicAl_ = other.physicAl_ != null ? other.physicAl_.Clone() : null;
      primaryAddressType_ = other.primaryAddressType_ != null ? other.primaryAddressType_.Clone() : null;
      carier_ = other.carier_ != null ? other.carier_.Clone() : null;
      duplex_ = other.duplex_ != null ? other.duplex_.Clone() : null;
      deviceId_ = other.deviceId_ != null ? other.deviceId_.Clone() : null;
      pciBusPath_ = other.pciBusPath_ != null ? other.pciBusPath_.Clone() : null;
      vendorId_ = other.vendorId_ != null ? other.vendorId_.Clone() : null;
      vendorName_ = other.vendorName_ != null ? other.vendorName_.Clone() : null;
      citrixPhysicalInterfaceKey_ = other.citrixPhysicalInterfaceKey_ != null ? other.citrixPhysicalInterfaceKey_.Clone() : null;
      citrixPoolId_ = other.citrixPoolId_ != null ? other.citrixPoolId_.Clone() : null;
      citrixPoolKey_ = other.citrixPoolKey_ != null ? other.citrixPoolKey_.Clone() : null;
      // UnknownFieldSet.Clone accepts a null set, so a source that never saw an unrecognised tag
      // gives a copy with none.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CitrixPhysicalInterface Clone() {
      // Delegates to the copy constructor, so the result carries its own field objects and its own
      // unknown-field set.
      return new CitrixPhysicalInterface(this);
    }

    /// <summary>Field number for the "citrixPhysicalInterfaceId" field.</summary>
    public const int CitrixPhysicalInterfaceIdFieldNumber = 1;
    /// <summary>
    /// Field 1 goes on the wire under tag 10, that is (1 &lt;&lt; 3) | 2, where wire type 2 marks a
    /// length-delimited value. Every field in this class uses that wire type because each one is an
    /// embedded message.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString citrixPhysicalInterfaceId_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CitrixPhysicalInterfaceId {
      get { return citrixPhysicalInterfaceId_; }
      // The setter stores the reference as given, with no copy and no check. Assigning null clears
      // the field, so it is no longer written, hashed or compared as set; every other setter
      // behaves the same way.
      set {
        citrixPhysicalInterfaceId_ = value;
      }
    }

    /// <summary>Field number for the "deviceName" field.</summary>
    public const int DeviceNameFieldNumber = 2;
    /// <summary>
    /// Field 2, tag 18, that is (2 &lt;&lt; 3) | 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString deviceName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DeviceName {
      get { return deviceName_; }
      set {
        deviceName_ = value;
      }
    }

    /// <summary>Field number for the "mac" field.</summary>
    public const int MacFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString mac_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Mac {
      get { return mac_; }
      set {
        mac_ = value;
      }
    }

    /// <summary>Field number for the "mtu" field.</summary>
    public const int MtuFieldNumber = 4;
    /// <summary>
    /// Held as a NullableString rather than a number, so this class does no parsing or range
    /// checking of the value.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString mtu_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Mtu {
      get { return mtu_; }
      set {
        mtu_ = value;
      }
    }

    /// <summary>Field number for the "speed" field.</summary>
    public const int SpeedFieldNumber = 5;
    /// <summary>
    /// Also a NullableString; any numeric meaning or unit belongs to the code that fills or reads
    /// it.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString speed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Speed {
      get { return speed_; }
      set {
        speed_ = value;
      }
    }

    /// <summary>Field number for the "ip" field.</summary>
    public const int IpFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString ip_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Ip {
      get { return ip_; }
      set {
        ip_ = value;
      }
    }

    /// <summary>Field number for the "dns" field.</summary>
    public const int DnsFieldNumber = 7;
    private global::Ralvorix.Stream.GRPC.NullableString dns_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Dns {
      get { return dns_; }
      set {
        dns_ = value;
      }
    }

    /// <summary>Field number for the "gateway" field.</summary>
    public const int GatewayFieldNumber = 8;
    private global::Ralvorix.Stream.GRPC.NullableString gateway_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Gateway {
      get { return gateway_; }
      set {
        gateway_ = value;
      }
    }

    /// <summary>Field number for the "netmask" field.</summary>
    public const int NetmaskFieldNumber = 9;
    private global::Ralvorix.Stream.GRPC.NullableString netmask_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Netmask {
      get { return netmask_; }
      set {
        netmask_ = value;
      }
    }

    /// <summary>Field number for the "vendor" field.</summary>
    public const int VendorFieldNumber = 10;
    private global::Ralvorix.Stream.GRPC.NullableString vendor_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Vendor {
      get { return vendor_; }
      set {
        vendor_ = value;
      }
    }

    /// <summary>Field number for the "lastUpdated" field.</summary>
    public const int LastUpdatedFieldNumber = 11;
    /// <summary>
    /// Stored as NullableString text, and no date or time format is checked anywhere in this class.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString lastUpdated_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastUpdated {
      get { return lastUpdated_; }
      set {
        lastUpdated_ = value;
      }
    }

    /// <summary>Field number for the "currentlyAttached" field.</summary>
    public const int CurrentlyAttachedFieldNumber = 12;
    /// <summary>
    /// First NullableBool field. That wrapper comes from this namespace, while the string wrapper
    /// comes from Ralvorix.Stream.GRPC, and the type constructed in MergeFrom and in the matching
    /// parse case must be the one declared here.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableBool currentlyAttached_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool CurrentlyAttached {
      get { return currentlyAttached_; }
      set {
        currentlyAttached_ = value;
      }
    }

    /// <summary>Field number for the "disallowUnplug" field.</summary>
    public const int DisallowUnplugFieldNumber = 13;
    private global::Ralvorix.Asset.GRPC.NullableBool disallowUnplug_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool DisallowUnplug {
      get { return disallowUnplug_; }
      set {
        disallowUnplug_ = value;
      }
    }

    /// <summary>Field number for the "ipV6" field.</summary>
    public const int IpV6FieldNumber = 14;
    private global::Ralvorix.Stream.GRPC.NullableString ipV6_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString IpV6 {
      get { return ipV6_; }
      set {
        ipV6_ = value;
      }
    }

    /// <summary>Field number for the "device" field.</summary>
    public const int DeviceFieldNumber = 15;
    /// <summary>
    /// Field 15 is the last field whose tag fits in one byte, (15 &lt;&lt; 3) | 2 = 122, which is
    /// below 128, so CalculateSize counts it with 1 tag byte.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString device_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Device {
      get { return device_; }
      set {
        device_ = value;
      }
    }

    /// <summary>Field number for the "ipConfigurationMode" field.</summary>
    public const int IpConfigurationModeFieldNumber = 16;
    /// <summary>
    /// Field 16 is the first that needs a two-byte tag. (16 &lt;&lt; 3) | 2 = 130, which as a
    /// varint is the bytes 130 and 1; hence WriteRawTag(130, 1) when writing and the 2 added in
    /// CalculateSize.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString ipConfigurationMode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString IpConfigurationMode {
      get { return ipConfigurationMode_; }
      set {
        ipConfigurationMode_ = value;
      }
    }

    /// <summary>Field number for the "ipV6ConfigurationMode" field.</summary>
    public const int IpV6ConfigurationModeFieldNumber = 17;
    private global::Ralvorix.Stream.GRPC.NullableString ipV6ConfigurationMode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString IpV6ConfigurationMode {
      get { return ipV6ConfigurationMode_; }
      set {
        ipV6ConfigurationMode_ = value;
      }
    }

    /// <summary>Field number for the "ipV6Gateway" field.</summary>
    public const int IpV6GatewayFieldNumber = 18;
    private global::Ralvorix.Stream.GRPC.NullableString ipV6Gateway_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString IpV6Gateway {
      get { return ipV6Gateway_; }
      set {
        ipV6Gateway_ = value;
      }
    }

    /// <summary>Field number for the "managed" field.</summary>
    public const int ManagedFieldNumber = 19;
    private global::Ralvorix.Asset.GRPC.NullableBool managed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool Managed {
      get { return managed_; }
      set {
        managed_ = value;
      }
    }

    /// <summary>Field number for the "management" field.</summary>
    public const int ManagementFieldNumber = 20;
    private global::Ralvorix.Asset.GRPC.NullableBool management_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool Management {
      get { return management_; }
      set {
        management_ = value;
      }
    }

    /// <summary>Field number for the "physicAl" field.</summary>
    public const int PhysicAlFieldNumber = 21;
    private global::Ralvorix.Asset.GRPC.NullableBool physicAl_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool PhysicAl {
      get { return physicAl_; }
      set {
        physicAl_ = value;
      }
    }

    /// <summary>Field number for the "primaryAddressType" field.</summary>
    public const int PrimaryAddressTypeFieldNumber = 22;
    private global::Ralvorix.Stream.GRPC.NullableString primaryAddressType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString PrimaryAddressType {
      get { return primaryAddressType_; }
      set {
        primaryAddressType_ = value;
      }
    }

    /// <summary>Field number for the "carier" field.</summary>
    public const int CarierFieldNumber = 23;
    private global::Ralvorix.Asset.GRPC.NullableBool carier_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool Carier {
      get { return carier_; }
      set {
        carier_ = value;
      }
    }

    /// <summary>Field number for the "duplex" field.</summary>
    public const int DuplexFieldNumber = 24;
    private global::Ralvorix.Asset.GRPC.NullableBool duplex_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool Duplex {
      get { return duplex_; }
      set {
        duplex_ = value;
      }
    }

    /// <summary>Field number for the "deviceId" field.</summary>
    public const int DeviceIdFieldNumber = 25;
    private global::Ralvorix.Stream.GRPC.NullableString deviceId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DeviceId {
      get { return deviceId_; }
      set {
        deviceId_ = value;
      }
    }

    /// <summary>Field number for the "pciBusPath" field.</summary>
    public const int PciBusPathFieldNumber = 26;
    private global::Ralvorix.Stream.GRPC.NullableString pciBusPath_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString PciBusPath {
      get { return pciBusPath_; }
      set {
        pciBusPath_ = value;
      }
    }

    /// <summary>Field number for the "vendorId" field.</summary>
    public const int VendorIdFieldNumber = 27;
    private global::Ralvorix.Stream.GRPC.NullableString vendorId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString VendorId {
      get { return vendorId_; }
      set {
        vendorId_ = value;
      }
    }

    /// <summary>Field number for the "vendorName" field.</summary>
    public const int VendorNameFieldNumber = 28;
    private global::Ralvorix.Stream.GRPC.NullableString vendorName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString VendorName {
      get { return vendorName_; }
      set {
        vendorName_ = value;
      }
    }

    /// <summary>Field number for the "citrixPhysicalInterfaceKey" field.</summary>
    public const int CitrixPhysicalInterfaceKeyFieldNumber = 29;
    private global::Ralvorix.Stream.GRPC.NullableString citrixPhysicalInterfaceKey_;
    /// <summary>
    /// Obsolete like field 1, with the same effect. Fields 30 and 31 below carry the same
    /// attribute.
    /// </summary>
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CitrixPhysicalInterfaceKey {
      get { return citrixPhysicalInterfaceKey_; }
      set {
        citrixPhysicalInterfaceKey_ = value;
      }
    }

    /// <summary>Field number for the "citrixPoolId" field.</summary>
    public const int CitrixPoolIdFieldNumber = 30;
    private global::Ralvorix.Stream.GRPC.NullableString citrixPoolId_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CitrixPoolId {
      get { return citrixPoolId_; }
      set {
        citrixPoolId_ = value;
      }
    }

    /// <summary>Field number for the "citrixPoolKey" field.</summary>
    public const int CitrixPoolKeyFieldNumber = 31;
    /// <summary>
    /// Field 31 is the highest number here. Its tag is 31 * 8 + 2 = 250, written as the varint
    /// bytes 250 and 1.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString citrixPoolKey_;
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CitrixPoolKey {
      get { return citrixPoolKey_; }
      set {
        citrixPoolKey_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as CitrixPhysicalInterface);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(CitrixPhysicalInterface other) {
      // A null argument never equals an existing instance.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same reference is trivially equal, which skips the field-by-field walk.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and otherwise calls the sub-message's own Equals.
      // An unset field therefore never matches a set one, not even a set one whose content is
      // empty.
      if (!object.Equals(CitrixPhysicalInterfaceId, other.CitrixPhysicalInterfaceId)) return false;
      if (!object.Equals(DeviceName, other.DeviceName)) return false;
      if (!object.Equals(Mac, other.Mac)) return false;
      if (!object.Equals(Mtu, other.Mtu)) return false;
      if (!object.Equals(Speed, other.Speed)) return false;
      if (!object.Equals(Ip, other.Ip)) return false;
      if (!object.Equals(Dns, other.Dns)) return false;
      if (!object.Equals(Gateway, other.Gateway)) return false;
      if (!object.Equals(Netmask, other.Netmask)) return false;
      if (!object.Equals(Vendor, other.Vendor)) return false;
      if (!object.Equals(LastUpdated, other.LastUpdated)) return false;
      if (!object.Equals(CurrentlyAttached, other.CurrentlyAttached)) return false;
      if (!object.Equals(DisallowUnplug, other.DisallowUnplug)) return false;
      if (!object.Equals(IpV6, other.IpV6)) return false;
      if (!object.Equals(Device, other.Device)) return false;
      if (!object.Equals(IpConfigurationMode, other.IpConfigurationMode)) return false;
      if (!object.Equals(IpV6ConfigurationMode, other.IpV6ConfigurationMode)) return false;
      if (!object.Equals(IpV6Gateway, other.IpV6Gateway)) return false;
      if (!object.Equals(Managed, other.Managed)) return false;
      if (!object.Equals(Management, other.Management)) return false;
      if (!object.Equals(PhysicAl, other.PhysicAl)) return false;
      if (!object.Equals(PrimaryAddressType, other.PrimaryAddressType)) return false;
      if (!object.Equals(Carier, other.Carier)) return false;
      if (!object.Equals(Duplex, other.Duplex)) return false;
      if (!object.Equals(DeviceId, other.DeviceId)) return false;
      if (!object.Equals(PciBusPath, other.PciBusPath)) return false;
      if (!object.Equals(VendorId, other.VendorId)) return false;
      if (!object.Equals(VendorName, other.VendorName)) return false;
      if (!object.Equals(CitrixPhysicalInterfaceKey, other.CitrixPhysicalInterfaceKey)) return false;
      if (!object.Equals(CitrixPoolId, other.CitrixPoolId)) return false;
      if (!object.Equals(CitrixPoolKey, other.CitrixPoolKey)) return false;
      // Unknown fields count too. Two messages with identical known fields but different
      // unrecognised data compare unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // The test uses the backing field and the hash goes through the property; both refer to the
      // same object.
      if (citrixPhysicalInterfaceId_ != null) hash ^= CitrixPhysicalInterfaceId.GetHashCode();
      if (deviceName_ != null) hash ^= DeviceName.GetHashCode();
      if (mac_ != null) hash ^= Mac.GetHashCode();
      if (mtu_ != null) hash ^= Mtu.GetHashCode();
      if (speed_ != null) hash ^= Speed.GetHashCode();
      if (ip_ != null) hash ^= Ip.GetHashCode();
      if (dns_ != null) hash ^= Dns.GetHashCode();
      if (gateway_ != null) hash ^= Gateway.GetHashCode();
      if (netmask_ != null) hash ^= Netmask.GetHashCode();
      if (vendor_ != null) hash ^= Vendor.GetHashCode();
      if (lastUpdated_ != null) hash ^= LastUpdated.GetHashCode();
      if (currentlyAttached_ != null) hash ^= CurrentlyAttached.GetHashCode();
      if (disallowUnplug_ != null) hash ^= DisallowUnplug.GetHashCode();
      if (ipV6_ != null) hash ^= IpV6.GetHashCode();
      if (device_ != null) hash ^= Device.GetHashCode();
      if (ipConfigurationMode_ != null) hash ^= IpConfigurationMode.GetHashCode();
      if (ipV6ConfigurationMode_ != null) hash ^= IpV6ConfigurationMode.GetHashCode();
      if (ipV6Gateway_ != null) hash ^= IpV6Gateway.GetHashCode();
      if (managed_ != null) hash ^= Managed.GetHashCode();
      if (management_ != null) hash ^= Management.GetHashCode();
      if (physicAl_ != null) hash ^= PhysicAl.GetHashCode();
      if (primaryAddressType_ != null) hash ^= PrimaryAddressType.GetHashCode();
      if (carier_ != null) hash ^= Carier.GetHashCode();
      if (duplex_ != null) hash ^= Duplex.GetHashCode();
      if (deviceId_ != null) hash ^= DeviceId.GetHashCode();
      if (pciBusPath_ != null) hash ^= PciBusPath.GetHashCode();
      if (vendorId_ != null) hash ^= VendorId.GetHashCode();
      if (vendorName_ != null) hash ^= VendorName.GetHashCode();
      if (citrixPhysicalInterfaceKey_ != null) hash ^= CitrixPhysicalInterfaceKey.GetHashCode();
      if (citrixPoolId_ != null) hash ^= CitrixPoolId.GetHashCode();
      if (citrixPoolKey_ != null) hash ^= CitrixPoolKey.GetHashCode();
      // Unknown fields join the hash, just as they take part in Equals.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Produces JsonFormatter's diagnostic JSON text for logging and debugging. The output
      // depends on Descriptor pointing at the right message type.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Passes the message to the stream, which calls back into InternalWriteTo through
      // IBufferMessage. The number of bytes written is what CalculateSize returns.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (citrixPhysicalInterfaceId_ != null) {
        // 10 is field 1 with wire type 2; each later one-byte tag adds 8 for the next field
        // number.
        output.WriteRawTag(10);
        // WriteMessage puts the sub-message's length as a varint before its bytes, which lets the
        // reader find where the field ends.
        output.WriteMessage(CitrixPhysicalInterfaceId);
      }
      if (deviceName_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(DeviceName);
      }
      if (mac_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Mac);
      }
      if (mtu_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Mtu);
      }
      if (speed_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Speed);
      }
      if (ip_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(Ip);
      }
      if (dns_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(Dns);
      }
      if (gateway_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(Gateway);
      }
      if (netmask_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(Netmask);
      }
      if (vendor_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(Vendor);
      }
      if (lastUpdated_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(LastUpdated);
      }
      if (currentlyAttached_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(CurrentlyAttached);
      }
      if (disallowUnplug_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(DisallowUnplug);
      }
      if (ipV6_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(IpV6);
      }
      if (device_ != null) {
        output.WriteRawTag(122);
        output.WriteMessage(Device);
      }
      if (ipConfigurationMode_ != null) {
        // From field 16 on, tags take two bytes, the second being the varint continuation. These
        // bytes must match both the 2 in CalculateSize and the case values in InternalMergeFrom.
        output.WriteRawTag(130, 1);
        output.WriteMessage(IpConfigurationMode);
      }
      if (ipV6ConfigurationMode_ != null) {
        output.WriteRawTag(138, 1);
        output.WriteMessage(IpV6ConfigurationMode);
      }
      if (ipV6Gateway_ != null) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(IpV6Gateway);
      }
      if (managed_ != null) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(Managed);
      }
      if (management_ != null) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(Management);
      }
      if (physicAl_ != null) {
        output.WriteRawTag(170, 1);
        output.WriteMessage(PhysicAl);
      }
      if (primaryAddressType_ != null) {
        output.WriteRawTag(178, 1);
        output.WriteMessage(PrimaryAddressType);
      }
      if (carier_ != null) {
        output.WriteRawTag(186, 1);
        output.WriteMessage(Carier);
      }
      if (duplex_ != null) {
        output.WriteRawTag(194, 1);
        output.WriteMessage(Duplex);
      }
      if (deviceId_ != null) {
        output.WriteRawTag(202, 1);
        output.WriteMessage(DeviceId);
      }
      if (pciBusPath_ != null) {
        output.WriteRawTag(210, 1);
        output.WriteMessage(PciBusPath);
      }
      if (vendorId_ != null) {
        output.WriteRawTag(218, 1);
        output.WriteMessage(VendorId);
      }
      if (vendorName_ != null) {
        output.WriteRawTag(226, 1);
        output.WriteMessage(VendorName);
      }
      if (citrixPhysicalInterfaceKey_ != null) {
        output.WriteRawTag(234, 1);
        output.WriteMessage(CitrixPhysicalInterfaceKey);
      }
      if (citrixPoolId_ != null) {
        output.WriteRawTag(242, 1);
        output.WriteMessage(CitrixPoolId);
      }
      if (citrixPoolKey_ != null) {
        output.WriteRawTag(250, 1);
        output.WriteMessage(CitrixPoolKey);
      }
      // Unknown fields go last in their stored form, so data carried under tags this class does
      // not know survives a read-then-write round trip.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (citrixPhysicalInterfaceId_ != null) {
        // 1 tag byte for fields 1 through 15, since their tags are all below 128.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CitrixPhysicalInterfaceId);
      }
      if (deviceName_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DeviceName);
      }
      if (mac_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Mac);
      }
      if (mtu_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Mtu);
      }
      if (speed_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Speed);
      }
      if (ip_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Ip);
      }
      if (dns_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Dns);
      }
      if (gateway_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Gateway);
      }
      if (netmask_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Netmask);
      }
      if (vendor_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Vendor);
      }
      if (lastUpdated_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastUpdated);
      }
      if (currentlyAttached_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CurrentlyAttached);
      }
      if (disallowUnplug_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DisallowUnplug);
      }
      if (ipV6_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IpV6);
      }
      if (device_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Device);
      }
      if (ipConfigurationMode_ != null) {
        // 2 tag bytes from field 16 onward, because tags of 130 and above need a second varint
        // byte.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IpConfigurationMode);
      }
      if (ipV6ConfigurationMode_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IpV6ConfigurationMode);
      }
      if (ipV6Gateway_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IpV6Gateway);
      }
      if (managed_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Managed);
      }
      if (management_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Management);
      }
      if (physicAl_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PhysicAl);
      }
      if (primaryAddressType_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PrimaryAddressType);
      }
      if (carier_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Carier);
      }
      if (duplex_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Duplex);
      }
      if (deviceId_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DeviceId);
      }
      if (pciBusPath_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PciBusPath);
      }
      if (vendorId_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(VendorId);
      }
      if (vendorName_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(VendorName);
      }
      if (citrixPhysicalInterfaceKey_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CitrixPhysicalInterfaceKey);
      }
      if (citrixPoolId_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CitrixPoolId);
      }
      if (citrixPoolKey_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CitrixPoolKey);
      }
      if (_unknownFields != null) {
        // Unknown fields add their own encoded size, matching the bytes written at the end of
        // InternalWriteTo.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(CitrixPhysicalInterface other) {
      // A null source is a no-op, not an error.
      if (other == null) {
        return;
      }
      if (other.citrixPhysicalInterfaceId_ != null) {
        // Creating a local object before merging means this instance never takes other's
        // sub-message reference. Later changes to other's field objects cannot reach it through
        // this merge.
        if (citrixPhysicalInterfaceId_ == null) {
          CitrixPhysicalInterfaceId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CitrixPhysicalInterfaceId.MergeFrom(other.CitrixPhysicalInterfaceId);
      }
      if (other.deviceName_ != null) {
        if (deviceName_ == null) {
          DeviceName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DeviceName.MergeFrom(other.DeviceName);
      }
      if (other.mac_ != null) {
        if (mac_ == null) {
          Mac = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Mac.MergeFrom(other.Mac);
      }
      if (other.mtu_ != null) {
        if (mtu_ == null) {
          Mtu = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Mtu.MergeFrom(other.Mtu);
      }
      if (other.speed_ != null) {
        if (speed_ == null) {
          Speed = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Speed.MergeFrom(other.Speed);
      }
      if (other.ip_ != null) {
        if (ip_ == null) {
          Ip = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Ip.MergeFrom(other.Ip);
      }
      if (other.dns_ != null) {
        if (dns_ == null) {
          Dns = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Dns.MergeFrom(other.Dns);
      }
      if (other.gateway_ != null) {
        if (gateway_ == null) {
          Gateway = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Gateway.MergeFrom(other.Gateway);
      }
      if (other.netmask_ != null) {
        if (netmask_ == null) {
          Netmask = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Netmask.MergeFrom(other.Netmask);
      }
      if (other.vendor_ != null) {
        if (vendor_ == null) {
          Vendor = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Vendor.MergeFrom(other.Vendor);
      }
      if (other.lastUpdated_ != null) {
        if (lastUpdated_ == null) {
          LastUpdated = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastUpdated.MergeFrom(other.LastUpdated);
      }
      // The NullableBool fields follow the same create-then-merge steps, constructing the
      // Asset.GRPC wrapper instead of the Stream one.
      if (other.currentlyAttached_ != null) {
        if (currentlyAttached_ == null) {
          CurrentlyAttached = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        CurrentlyAttached.MergeFrom(other.CurrentlyAttached);
      }
      if (other.disallowUnplug_ != null) {
        if (disallowUnplug_ == null) {
          DisallowUnplug = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        DisallowUnplug.MergeFrom(other.DisallowUnplug);
      }
      if (other.ipV6_ != null) {
        if (ipV6_ == null) {
          IpV6 = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        IpV6.MergeFrom(other.IpV6);
      }
      if (other.device_ != null) {
        if (device_ == null) {
          Device = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Device.MergeFrom(other.Device);
      }
      if (other.ipConfigurationMode_ != null) {
        if (ipConfigurationMode_ == null) {
          IpConfigurationMode = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        IpConfigurationMode.MergeFrom(other.IpConfigurationMode);
      }
      if (other.ipV6ConfigurationMode_ != null) {
        if (ipV6ConfigurationMode_ == null) {
          IpV6ConfigurationMode = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        IpV6ConfigurationMode.MergeFrom(other.IpV6ConfigurationMode);
      }
      if (other.ipV6Gateway_ != null) {
        if (ipV6Gateway_ == null) {
          IpV6Gateway = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        IpV6Gateway.MergeFrom(other.IpV6Gateway);
      }
      if (other.managed_ != null) {
        if (managed_ == null) {
          Managed = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        Managed.MergeFrom(other.Managed);
      }
      if (other.management_ != null) {
        if (management_ == null) {
          Management = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        Management.MergeFrom(other.Management);
      }
      if (other.physicAl_ != null) {
        if (physicAl_ == null) {
          PhysicAl = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        PhysicAl.MergeFrom(other.PhysicAl);
      }
      if (other.primaryAddressType_ != null) {
        if (primaryAddressType_ == null) {
          PrimaryAddressType = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        PrimaryAddressType.MergeFrom(other.PrimaryAddressType);
      }
      if (other.carier_ != null) {
        if (carier_ == null) {
          Carier = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        Carier.MergeFrom(other.Carier);
      }
      if (other.duplex_ != null) {
        if (duplex_ == null) {
          Duplex = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        Duplex.MergeFrom(other.Duplex);
      }
      if (other.deviceId_ != null) {
        if (deviceId_ == null) {
          DeviceId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DeviceId.MergeFrom(other.DeviceId);
      }
      if (other.pciBusPath_ != null) {
        if (pciBusPath_ == null) {
          PciBusPath = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        PciBusPath.MergeFrom(other.PciBusPath);
      }
      if (other.vendorId_ != null) {
        if (vendorId_ == null) {
          VendorId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        VendorId.MergeFrom(other.VendorId);
      }
      if (other.vendorName_ != null) {
        if (vendorName_ == null) {
          VendorName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        VendorName.MergeFrom(other.VendorName);
      }
      if (other.citrixPhysicalInterfaceKey_ != null) {
        if (citrixPhysicalInterfaceKey_ == null) {
          CitrixPhysicalInterfaceKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CitrixPhysicalInterfaceKey.MergeFrom(other.CitrixPhysicalInterfaceKey);
      }
      if (other.citrixPoolId_ != null) {
        if (citrixPoolId_ == null) {
          CitrixPoolId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CitrixPoolId.MergeFrom(other.CitrixPoolId);
      }
      if (other.citrixPoolKey_ != null) {
        if (citrixPoolKey_ == null) {
          CitrixPoolKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CitrixPoolKey.MergeFrom(other.CitrixPoolKey);
      }
      // UnknownFieldSet.MergeFrom accepts null on either side and returns the combined set, which
      // may be a new object, so its result has to be stored back.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Hands the stream to ReadRawMessage, which calls InternalMergeFrom. Values already present
      // are merged into rather than reset, so parsing into an instance that already holds data
      // combines the old and the new.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // The assignment inside the condition both stores the tag for the switch and stops the loop
      // at 0.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Listed first but reached only when no case matches. An unrecognised tag, including a
          // known field number sent with a different wire type, is kept rather than dropped or
          // rejected.
          default:
            // MergeFieldFrom consumes the field's whole payload according to its wire type and
            // returns the set, creating one when it was null. Its return value must therefore
            // replace _unknownFields.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If the same field appears more than once in the input, the later occurrence merges
            // into the object created by the first, just as MergeFrom(other) does.
            if (citrixPhysicalInterfaceId_ == null) {
              CitrixPhysicalInterfaceId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            // ReadMessage reads the length prefix, limits reading to that many bytes and parses
            // the sub-message in place. Bytes after it return to this loop.
            input.ReadMessage(CitrixPhysicalInterfaceId);
            break;
          }
          case 18: {
            if (deviceName_ == null) {
              DeviceName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DeviceName);
            break;
          }
          case 26: {
            if (mac_ == null) {
              Mac = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Mac);
            break;
          }
          case 34: {
            if (mtu_ == null) {
              Mtu = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Mtu);
            break;
          }
          case 42: {
            if (speed_ == null) {
              Speed = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Speed);
            break;
          }
          case 50: {
            if (ip_ == null) {
              Ip = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Ip);
            break;
          }
          case 58: {
            if (dns_ == null) {
              Dns = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Dns);
            break;
          }
          case 66: {
            if (gateway_ == null) {
              Gateway = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Gateway);
            break;
          }
          case 74: {
            if (netmask_ == null) {
              Netmask = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Netmask);
            break;
          }
          case 82: {
            if (vendor_ == null) {
              Vendor = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Vendor);
            break;
          }
          case 90: {
            if (lastUpdated_ == null) {
              LastUpdated = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastUpdated);
            break;
          }
          case 98: {
            // NullableBool fields use the same pattern, creating the Asset.GRPC wrapper on first
            // sight.
            if (currentlyAttached_ == null) {
              CurrentlyAttached = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(CurrentlyAttached);
            break;
          }
          case 106: {
            if (disallowUnplug_ == null) {
              DisallowUnplug = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(DisallowUnplug);
            break;
          }
          case 114: {
            if (ipV6_ == null) {
              IpV6 = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(IpV6);
            break;
          }
          case 122: {
            if (device_ == null) {
              Device = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Device);
            break;
          }
          // 130 is field 16, that is (16 << 3) | 2; ReadTag has already joined the two varint
          // bytes that WriteRawTag(130, 1) produced.
          case 130: {
            if (ipConfigurationMode_ == null) {
              IpConfigurationMode = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(IpConfigurationMode);
            break;
          }
          case 138: {
            if (ipV6ConfigurationMode_ == null) {
              IpV6ConfigurationMode = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(IpV6ConfigurationMode);
            break;
          }
          case 146: {
            if (ipV6Gateway_ == null) {
              IpV6Gateway = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(IpV6Gateway);
            break;
          }
          case 154: {
            if (managed_ == null) {
              Managed = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(Managed);
            break;
          }
          case 162: {
            if (management_ == null) {
              Management = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(Management);
            break;
          }
          case 170: {
            if (physicAl_ == null) {
              PhysicAl = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(PhysicAl);
            break;
          }
          case 178: {
            if (primaryAddressType_ == null) {
              PrimaryAddressType = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(PrimaryAddressType);
            break;
          }
          case 186: {
            if (carier_ == null) {
              Carier = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(Carier);
            break;
          }
          case 194: {
            if (duplex_ == null) {
              Duplex = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(Duplex);
            break;
          }
          case 202: {
            if (deviceId_ == null) {
              DeviceId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DeviceId);
            break;
          }
          case 210: {
            if (pciBusPath_ == null) {
              PciBusPath = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(PciBusPath);
            break;
          }
          case 218: {
            if (vendorId_ == null) {
              VendorId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(VendorId);
            break;
          }
          case 226: {
            if (vendorName_ == null) {
              VendorName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(VendorName);
            break;
          }
          case 234: {
            if (citrixPhysicalInterfaceKey_ == null) {
              CitrixPhysicalInterfaceKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CitrixPhysicalInterfaceKey);
            break;
          }
          case 242: {
            if (citrixPoolId_ == null) {
              CitrixPoolId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CitrixPoolId);
            break;
          }
          // 250 is field 31, the last known field. Anything above it falls to the default branch.
          case 250: {
            if (citrixPoolKey_ == null) {
              CitrixPoolKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CitrixPoolKey);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
