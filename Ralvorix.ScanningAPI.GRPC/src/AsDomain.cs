/*
 * Holds one domain record for a scanning service as a Protocol Buffers message with twelve fields:
 * a numeric id, three plain strings, two flags and six optional sub-messages (four NullableString
 * wrappers and two nullable filter lists). Data enters through InternalMergeFrom, which reads
 * tagged fields off the wire, or through MergeFrom(AsDomain), which overlays another instance's
 * non-default values. Data leaves through InternalWriteTo, and CalculateSize must count exactly
 * the bytes it writes. Fields with unrecognised tags are kept in _unknownFields and written back
 * out, so a message round-trips data this type does not declare.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {
  /// <summary>
  ///Active Directory Domain representation
  ///</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class AsDomain : pb::IMessage<AsDomain>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One parser instance is shared by all callers; its factory makes a fresh empty AsDomain for
    /// every parse, so no parse result shares state with another.
    /// </summary>
    private static readonly pb::MessageParser<AsDomain> _parser = new pb::MessageParser<AsDomain>(() => new AsDomain());
    /// <summary>
    /// Stays null until an unrecognised field is read or merged in. Every use below checks for null
    /// first, so a message without unknown data carries no extra object.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<AsDomain> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Fetches this message's descriptor by its position in the owning file descriptor's list of
      // message types; reflection-based tools such as the JSON formatter read field names and
      // types from it.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[10]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AsDomain() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AsDomain(AsDomain other) : this() {
      // Scalars and strings are assigned directly because .NET strings are immutable. Each
      // sub-message is deep-copied through its own Clone, so the copy and the original can be
      // changed independently. A null sub-message stays null, so "absent" is preserved in the
      // copy.
      asDomainId_ = other.asDomainId_;
      asServerId_ = other.asServerId_;
      domainName_ = other.domainName_;
      netbiosName_ = other.netbiosName_;
      description_ = other.description_ != null ? other.description_.Clone() : null;
      scanNow_ = other.scanNow_;
      lastScanned_ = other.lastScanned_ != null ? other.lastScanned_.Clone() : null;
      enabled_ = other.enabled_;
      errorText_ = other.errorText_ != null ? other.errorText_.Clone() : null;
      cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
      ouFilters_ = other.ouFilters_ != null ? other.ouFilters_.Clone() : null;
      siteFilters_ = other.siteFilters_ != null ? other.siteFilters_.Clone() : null;
      // Unknown fields are copied as well, so the clone serialises to the same bytes as the
      // original.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AsDomain Clone() {
      // Returns a deep copy through the copy constructor above.
      return new AsDomain(this);
    }

    /// <summary>Field number for the "as_domain_id" field.</summary>
    public const int AsDomainIdFieldNumber = 1;
    /// <summary>
    /// Zero is the proto3 default for this int field; a zero value is never written and never
    /// overwrites another value during a merge.
    /// </summary>
    private int asDomainId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int AsDomainId {
      get { return asDomainId_; }
      set {
        asDomainId_ = value;
      }
    }

    /// <summary>Field number for the "as_server_id" field.</summary>
    public const int AsServerIdFieldNumber = 2;
    /// <summary>
    /// String fields start as "" rather than null, matching proto3 defaults. The setter's
    /// CheckNotNull throws on null, which keeps that invariant, so the Length checks in the methods
    /// below can never hit a null.
    /// </summary>
    private string asServerId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string AsServerId {
      get { return asServerId_; }
      set {
        asServerId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "domain_name" field.</summary>
    public const int DomainNameFieldNumber = 3;
    private string domainName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string DomainName {
      get { return domainName_; }
      set {
        domainName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "netbios_name" field.</summary>
    public const int NetbiosNameFieldNumber = 4;
    private string netbiosName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string NetbiosName {
      get { return netbiosName_; }
      set {
        netbiosName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "description" field.</summary>
    public const int DescriptionFieldNumber = 5;
    /// <summary>
    /// Sub-message fields have no default instance: null means the field is absent. That differs
    /// from an empty NullableString, which is still written as a zero-length message.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString description_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Description {
      get { return description_; }
      // Unlike the string setters, this setter accepts null, and assigning null clears the field
      // so it is no longer serialised.
      set {
        description_ = value;
      }
    }

    /// <summary>Field number for the "scan_now" field.</summary>
    public const int ScanNowFieldNumber = 6;
    /// <summary>
    /// False is the default for this flag; it is written only when true.
    /// </summary>
    private bool scanNow_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool ScanNow {
      get { return scanNow_; }
      set {
        scanNow_ = value;
      }
    }

    /// <summary>Field number for the "last_scanned" field.</summary>
    public const int LastScannedFieldNumber = 7;
    private global::Ralvorix.Stream.GRPC.NullableString lastScanned_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastScanned {
      get { return lastScanned_; }
      set {
        lastScanned_ = value;
      }
    }

    /// <summary>Field number for the "enabled" field.</summary>
    public const int EnabledFieldNumber = 8;
    private bool enabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Enabled {
      get { return enabled_; }
      set {
        enabled_ = value;
      }
    }

    /// <summary>Field number for the "error_text" field.</summary>
    public const int ErrorTextFieldNumber = 9;
    private global::Ralvorix.Stream.GRPC.NullableString errorText_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ErrorText {
      get { return errorText_; }
      set {
        errorText_ = value;
      }
    }

    /// <summary>Field number for the "cloud_id" field.</summary>
    public const int CloudIdFieldNumber = 10;
    private global::Ralvorix.Stream.GRPC.NullableString cloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CloudId {
      get { return cloudId_; }
      set {
        cloudId_ = value;
      }
    }

    /// <summary>Field number for the "ou_filters" field.</summary>
    public const int OuFiltersFieldNumber = 11;
    /// <summary>
    /// Null means no OU filter list was sent. A non-null but empty list is still written, so a
    /// receiver can tell "no filters given" apart from "an empty filter list".
    /// </summary>
    private global::Ralvorix.ScanningAPI.GRPC.NullableOuFilterList ouFilters_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.ScanningAPI.GRPC.NullableOuFilterList OuFilters {
      get { return ouFilters_; }
      set {
        ouFilters_ = value;
      }
    }

    /// <summary>Field number for the "site_filters" field.</summary>
    public const int SiteFiltersFieldNumber = 12;
    /// <summary>
    /// Same presence rule as ouFilters_: null is absent, and any non-null instance is serialised.
    /// </summary>
    private global::Ralvorix.ScanningAPI.GRPC.NullableSiteFilterList siteFilters_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.ScanningAPI.GRPC.NullableSiteFilterList SiteFilters {
      get { return siteFilters_; }
      set {
        siteFilters_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // The `as` cast turns an object of any other type into null, which the typed overload then
      // rejects.
      return Equals(other as AsDomain);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(AsDomain other) {
      // Null is never equal; the reference check that follows skips the field comparison when an
      // instance is compared with itself.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares every field in order and returns at the first difference. Strings compare by
      // value through ==. Sub-messages go through object.Equals, which handles null on either side
      // and otherwise calls the sub-message's own Equals.
      if (AsDomainId != other.AsDomainId) return false;
      if (AsServerId != other.AsServerId) return false;
      if (DomainName != other.DomainName) return false;
      if (NetbiosName != other.NetbiosName) return false;
      if (!object.Equals(Description, other.Description)) return false;
      if (ScanNow != other.ScanNow) return false;
      if (!object.Equals(LastScanned, other.LastScanned)) return false;
      if (Enabled != other.Enabled) return false;
      if (!object.Equals(ErrorText, other.ErrorText)) return false;
      if (!object.Equals(CloudId, other.CloudId)) return false;
      if (!object.Equals(OuFilters, other.OuFilters)) return false;
      if (!object.Equals(SiteFilters, other.SiteFilters)) return false;
      // Unknown fields take part in equality, so two messages that differ only in unrecognised
      // data are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field. For example, AsDomainId 5 with
      // every other field default gives 1 ^ 5 = 4, because Int32.GetHashCode returns the value
      // itself. Skipping defaults matches Equals, where an unset scalar and a default scalar are
      // indistinguishable.
      int hash = 1;
      if (AsDomainId != 0) hash ^= AsDomainId.GetHashCode();
      if (AsServerId.Length != 0) hash ^= AsServerId.GetHashCode();
      if (DomainName.Length != 0) hash ^= DomainName.GetHashCode();
      if (NetbiosName.Length != 0) hash ^= NetbiosName.GetHashCode();
      // Presence is tested on the backing field, so this line hashes a sub-message only when
      // Equals would also see it as present.
      if (description_ != null) hash ^= Description.GetHashCode();
      if (ScanNow != false) hash ^= ScanNow.GetHashCode();
      if (lastScanned_ != null) hash ^= LastScanned.GetHashCode();
      if (Enabled != false) hash ^= Enabled.GetHashCode();
      if (errorText_ != null) hash ^= ErrorText.GetHashCode();
      if (cloudId_ != null) hash ^= CloudId.GetHashCode();
      if (ouFilters_ != null) hash ^= OuFilters.GetHashCode();
      if (siteFilters_ != null) hash ^= SiteFilters.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Produces JSON text for logging and debugging through JsonFormatter.ToDiagnosticString.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage calls back into InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields are written in ascending field-number order. Each one is preceded by a tag equal to
      // (field number << 3) | wire type. For example, 8 = (1 << 3) | 0 marks the varint id, and 18
      // = (2 << 3) | 2 marks the length-delimited AsServerId string.
      if (AsDomainId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(AsDomainId);
      }
      // Empty strings are skipped. A reader gets "" for the field either way, so nothing is lost.
      if (AsServerId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(AsServerId);
      }
      if (DomainName.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(DomainName);
      }
      if (NetbiosName.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(NetbiosName);
      }
      // A present sub-message is written even when all its own fields are default. Tag 42 = (5 <<
      // 3) | 2 marks it as length-delimited, so presence survives a round trip.
      if (description_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Description);
      }
      // Tag 48 = (6 << 3) | 0: the flag travels as a one-byte varint, and only when true.
      if (ScanNow != false) {
        output.WriteRawTag(48);
        output.WriteBool(ScanNow);
      }
      if (lastScanned_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(LastScanned);
      }
      if (Enabled != false) {
        output.WriteRawTag(64);
        output.WriteBool(Enabled);
      }
      if (errorText_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(ErrorText);
      }
      if (cloudId_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(CloudId);
      }
      if (ouFilters_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(OuFilters);
      }
      if (siteFilters_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(SiteFilters);
      }
      // Unknown fields are appended after all known fields, in the form they were read.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Must mirror InternalWriteTo exactly, because the result is used as a length prefix when
      // this message is nested. Each field that is written costs one tag byte, since every tag
      // here is below 128 and fits in a single varint byte, plus its encoded value.
      int size = 0;
      if (AsDomainId != 0) {
        // ComputeInt32Size gives the varint length. For example, AsDomainId 300 takes 2 bytes, so
        // this field adds 3; a negative value is sign-extended and takes 10 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AsDomainId);
      }
      if (AsServerId.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes. For example, "abc"
        // takes 1 + 3 = 4 bytes, and with the tag this field adds 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AsServerId);
      }
      if (DomainName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DomainName);
      }
      if (NetbiosName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(NetbiosName);
      }
      if (description_ != null) {
        // ComputeMessageSize includes the nested message's own length prefix, matching what
        // WriteMessage emits.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
      }
      if (ScanNow != false) {
        // One tag byte plus one byte for the encoded true value.
        size += 1 + 1;
      }
      if (lastScanned_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastScanned);
      }
      if (Enabled != false) {
        size += 1 + 1;
      }
      if (errorText_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ErrorText);
      }
      if (cloudId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CloudId);
      }
      if (ouFilters_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(OuFilters);
      }
      if (siteFilters_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SiteFilters);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(AsDomain other) {
      // Merging from null leaves this instance unchanged.
      if (other == null) {
        return;
      }
      // Scalars and strings from other overwrite this instance only when they are non-default. A
      // merge therefore never resets a field back to 0, "" or false.
      if (other.AsDomainId != 0) {
        AsDomainId = other.AsDomainId;
      }
      if (other.AsServerId.Length != 0) {
        AsServerId = other.AsServerId;
      }
      if (other.DomainName.Length != 0) {
        DomainName = other.DomainName;
      }
      if (other.NetbiosName.Length != 0) {
        NetbiosName = other.NetbiosName;
      }
      // Sub-messages are merged recursively instead of replaced. An empty target is created first
      // when none exists, so the fields of both sides survive, and no reference to other's
      // sub-message is kept.
      if (other.description_ != null) {
        if (description_ == null) {
          Description = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Description.MergeFrom(other.Description);
      }
      if (other.ScanNow != false) {
        ScanNow = other.ScanNow;
      }
      if (other.lastScanned_ != null) {
        if (lastScanned_ == null) {
          LastScanned = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastScanned.MergeFrom(other.LastScanned);
      }
      if (other.Enabled != false) {
        Enabled = other.Enabled;
      }
      if (other.errorText_ != null) {
        if (errorText_ == null) {
          ErrorText = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ErrorText.MergeFrom(other.ErrorText);
      }
      if (other.cloudId_ != null) {
        if (cloudId_ == null) {
          CloudId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CloudId.MergeFrom(other.CloudId);
      }
      if (other.ouFilters_ != null) {
        if (ouFilters_ == null) {
          OuFilters = new global::Ralvorix.ScanningAPI.GRPC.NullableOuFilterList();
        }
        OuFilters.MergeFrom(other.OuFilters);
      }
      if (other.siteFilters_ != null) {
        if (siteFilters_ == null) {
          SiteFilters = new global::Ralvorix.ScanningAPI.GRPC.NullableSiteFilterList();
        }
        SiteFilters.MergeFrom(other.SiteFilters);
      }
      // Unknown fields from both sides are combined, not replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage calls back into InternalMergeFrom below.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      // Reads tags until ReadTag returns 0, which marks the end of the input or of the enclosing
      // length-limited message.
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // A tag not matched below goes to the unknown-field set instead of causing an error.
            // This includes a known field number arriving with a different wire type: tag 9, field
            // 1 with wire type 1, lands here rather than in AsDomainId.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // If a scalar field appears more than once in the input, the last value read wins.
            AsDomainId = input.ReadInt32();
            break;
          }
          case 18: {
            AsServerId = input.ReadString();
            break;
          }
          case 26: {
            DomainName = input.ReadString();
            break;
          }
          case 34: {
            NetbiosName = input.ReadString();
            break;
          }
          case 42: {
            // When a message field appears more than once in the input, the existing instance is
            // reused and merged into, so later occurrences add to earlier ones instead of
            // discarding them.
            if (description_ == null) {
              Description = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Description);
            break;
          }
          case 48: {
            // Tag 48 is the varint form; any other encoding of field 6 falls to the default
            // branch.
            ScanNow = input.ReadBool();
            break;
          }
          case 58: {
            if (lastScanned_ == null) {
              LastScanned = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastScanned);
            break;
          }
          case 64: {
            Enabled = input.ReadBool();
            break;
          }
          case 74: {
            if (errorText_ == null) {
              ErrorText = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ErrorText);
            break;
          }
          case 82: {
            if (cloudId_ == null) {
              CloudId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CloudId);
            break;
          }
          case 90: {
            // Like the other message fields, the filter list is created only on first sight and
            // then filled by ReadMessage, which reads up to the embedded length prefix.
            if (ouFilters_ == null) {
              OuFilters = new global::Ralvorix.ScanningAPI.GRPC.NullableOuFilterList();
            }
            input.ReadMessage(OuFilters);
            break;
          }
          case 98: {
            // Tag 98 = (12 << 3) | 2, the last known field; its handling matches the other
            // sub-messages.
            if (siteFilters_ == null) {
              SiteFilters = new global::Ralvorix.ScanningAPI.GRPC.NullableSiteFilterList();
            }
            input.ReadMessage(SiteFilters);
            break;
          }
        }
      }
    }
  }

}

#endregion Designer generated code
