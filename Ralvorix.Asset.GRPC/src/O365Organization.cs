/*
 * Defines the protocol-buffer message for an Office 365 organization record: fourteen optional
 * wrapper-typed scalar fields (mostly NullableString, one NullableBool) plus three repeated
 * sub-message lists of contacts, domains and licenses. A null wrapper field means the field is
 * absent. Absent fields are skipped by serialization, left out of the size and hash, and ignored
 * by merging. Bytes are turned into an instance through Parser, MergeFrom(CodedInputStream) and
 * InternalMergeFrom, and written out through WriteTo and InternalWriteTo. CalculateSize must
 * measure exactly the bytes that InternalWriteTo emits. Tags the reader does not recognise are
 * kept in _unknownFields, so they survive a read-then-write round trip.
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
  /// Sealed message class that holds its field values directly in private fields. It implements
  /// IBufferMessage so the span-based reader and writer contexts can call its internal merge and
  /// write methods.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class O365Organization : pb::IMessage<O365Organization>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Codec for the contacts list, keyed by tag 130, which is field 16 shifted left three bits
    /// with wire type 2 (length-delimited): 16*8+2 = 130. Each element is parsed with
    /// O365Contact.Parser.
    /// </summary>
    static readonly pb::FieldCodec<global::Ralvorix.Asset.GRPC.O365Contact> _repeated_contacts_codec
        = pb::FieldCodec.ForMessage(130, global::Ralvorix.Asset.GRPC.O365Contact.Parser);
    /// <summary>
    /// Domains codec: field 17 gives tag 17*8+2 = 138, and each element is parsed with
    /// O365Domain.Parser.
    /// </summary>
    static readonly pb::FieldCodec<global::Ralvorix.Asset.GRPC.O365Domain> _repeated_domains_codec
        = pb::FieldCodec.ForMessage(138, global::Ralvorix.Asset.GRPC.O365Domain.Parser);
    /// <summary>
    /// Licenses codec: field 18 gives tag 18*8+2 = 146, and each element is parsed with
    /// O365License.Parser.
    /// </summary>
    static readonly pb::FieldCodec<global::Ralvorix.Asset.GRPC.O365License> _repeated_licenses_codec
        = pb::FieldCodec.ForMessage(146, global::Ralvorix.Asset.GRPC.O365License.Parser);
    /// <summary>
    /// Shared parser whose factory produces an empty instance for each parse; the parse then fills
    /// that instance through the merge path.
    /// </summary>
    static readonly pb::MessageParser<O365Organization> _parser = new pb::MessageParser<O365Organization>(() => new O365Organization());
    /// <summary>
    /// Holds fields read from the wire whose tags match no case in InternalMergeFrom. It stays null
    /// until the first such tag arrives, and every member here checks for null before using it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<O365Organization> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the message type up by its position in the MessageTypes list of AssetReflection's
      // file descriptor, so this index has to stay in step with that list.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[718]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public O365Organization() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public O365Organization(O365Organization other) : this() {
    // Deep copy: each wrapper that is present is cloned, so changing the copy's sub-message does
    // not touch the source, while an absent (null) wrapper stays null in the copy.
    o365OrganizationId_ = other.o365OrganizationId_ != null ? other.o365OrganizationId_.Clone() : null;
    tenantId_ = other.tenantId_ != null ? other.tenantId_.Clone() : null;
    displayName_ = other.displayName_ != null ? other.displayName_.Clone() : null;
    country_ = other.country_ != null ? other.country_.Clone() : null;
    city_ = other.city_ != null ? other.city_.Clone() : null;
    countryName_ = other.countryName_ != null ? other.countryName_.Clone() : null;
    state_ = other.state_ != null ? other.state_.Clone() : null;
    street_ = other.street_ != null ? other.street_.Clone() : null;
    telephoneNumber_ = other.telephoneNumber_ != null ? other.telephoneNumber_.Clone() : null;
    companyLastDirSyncTime_ = other.companyLastDirSyncTime_ != null ? other.companyLastDirSyncTime_.Clone() : null;
    dirSyncEnabled_ = other.dirSyncEnabled_ != null ? other.dirSyncEnabled_.Clone() : null;
    lastScan_ = other.lastScan_ != null ? other.lastScan_.Clone() : null;
    o365OrganizationKey_ = other.o365OrganizationKey_ != null ? other.o365OrganizationKey_.Clone() : null;
    postalCode_ = other.postalCode_ != null ? other.postalCode_.Clone() : null;
    // The field initializer has already created an empty list, and this line replaces it with a
    // clone of the source list. Assigning a readonly field is allowed here because this is a
    // constructor.
    contacts_ = other.contacts_.Clone();
    domains_ = other.domains_.Clone();
    licenses_ = other.licenses_.Clone();
    // Copies the unknown-field set too, so a cloned message writes the same unrecognised bytes as
    // its source.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public O365Organization Clone() {
    // Returns an independent deep copy built by the copy constructor above.
    return new O365Organization(this);
  }

  /// <summary>Field number for the "o365_organization_id" field.</summary>
  public const int O365OrganizationIdFieldNumber = 1;
  /// <summary>
  /// Null means the field is not set; a non-null wrapper is written even if its inner value is
  /// empty.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString o365OrganizationId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString O365OrganizationId {
    get { return o365OrganizationId_; }
    set {
      // Assigning null clears the field, so it is no longer serialized, hashed or merged. The
      // setter stores the given instance without copying it, so later changes to that object show
      // through this message.
      o365OrganizationId_ = value;
    }
  }

  /// <summary>Field number for the "tenant_id" field.</summary>
  public const int TenantIdFieldNumber = 2;
  private global::Ralvorix.Stream.GRPC.NullableString tenantId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString TenantId {
    get { return tenantId_; }
    set {
      tenantId_ = value;
    }
  }

  /// <summary>Field number for the "display_name" field.</summary>
  public const int DisplayNameFieldNumber = 3;
  private global::Ralvorix.Stream.GRPC.NullableString displayName_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString DisplayName {
    get { return displayName_; }
    set {
      displayName_ = value;
    }
  }

  /// <summary>Field number for the "country" field.</summary>
  public const int CountryFieldNumber = 4;
  private global::Ralvorix.Stream.GRPC.NullableString country_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Country {
    get { return country_; }
    set {
      country_ = value;
    }
  }

  /// <summary>Field number for the "city" field.</summary>
  public const int CityFieldNumber = 5;
  private global::Ralvorix.Stream.GRPC.NullableString city_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString City {
    get { return city_; }
    set {
      city_ = value;
    }
  }

  /// <summary>Field number for the "country_name" field.</summary>
  public const int CountryNameFieldNumber = 6;
  private global::Ralvorix.Stream.GRPC.NullableString countryName_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString CountryName {
    get { return countryName_; }
    set {
      countryName_ = value;
    }
  }

  /// <summary>Field number for the "state" field.</summary>
  public const int StateFieldNumber = 8;
  /// <summary>
  /// Field number 8 gives tag 8*8+2 = 66, which is the value InternalWriteTo writes and
  /// InternalMergeFrom matches. The constants in this class go from 6 straight to 8.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString state_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString State {
    get { return state_; }
    set {
      state_ = value;
    }
  }

  /// <summary>Field number for the "street" field.</summary>
  public const int StreetFieldNumber = 9;
  private global::Ralvorix.Stream.GRPC.NullableString street_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Street {
    get { return street_; }
    set {
      street_ = value;
    }
  }

  /// <summary>Field number for the "telephone_number" field.</summary>
  public const int TelephoneNumberFieldNumber = 10;
  private global::Ralvorix.Stream.GRPC.NullableString telephoneNumber_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString TelephoneNumber {
    get { return telephoneNumber_; }
    set {
      telephoneNumber_ = value;
    }
  }

  /// <summary>Field number for the "company_last_dir_sync_time" field.</summary>
  public const int CompanyLastDirSyncTimeFieldNumber = 11;
  private global::Ralvorix.Stream.GRPC.NullableString companyLastDirSyncTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString CompanyLastDirSyncTime {
    get { return companyLastDirSyncTime_; }
    set {
      companyLastDirSyncTime_ = value;
    }
  }

  /// <summary>Field number for the "dir_sync_enabled" field.</summary>
  public const int DirSyncEnabledFieldNumber = 12;
  /// <summary>
  /// This field uses the NullableBool wrapper from this namespace, unlike the other singular
  /// fields, which use NullableString from Ralvorix.Stream.GRPC.
  /// </summary>
  private global::Ralvorix.Asset.GRPC.NullableBool dirSyncEnabled_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Asset.GRPC.NullableBool DirSyncEnabled {
    get { return dirSyncEnabled_; }
    set {
      dirSyncEnabled_ = value;
    }
  }

  /// <summary>Field number for the "last_scan" field.</summary>
  public const int LastScanFieldNumber = 13;
  private global::Ralvorix.Stream.GRPC.NullableString lastScan_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString LastScan {
    get { return lastScan_; }
    set {
      lastScan_ = value;
    }
  }

  /// <summary>Field number for the "o365_organization_key" field.</summary>
  public const int O365OrganizationKeyFieldNumber = 14;
  private global::Ralvorix.Stream.GRPC.NullableString o365OrganizationKey_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString O365OrganizationKey {
    get { return o365OrganizationKey_; }
    set {
      o365OrganizationKey_ = value;
    }
  }

  /// <summary>Field number for the "postal_code" field.</summary>
  public const int PostalCodeFieldNumber = 15;
  private global::Ralvorix.Stream.GRPC.NullableString postalCode_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString PostalCode {
    get { return postalCode_; }
    set {
      postalCode_ = value;
    }
  }

  /// <summary>Field number for the "contacts" field.</summary>
  public const int ContactsFieldNumber = 16;
  /// <summary>
  /// Readonly and created at construction, so the list is non-null on every instance and an empty
  /// list stands for no contacts.
  /// </summary>
  private readonly pbc::RepeatedField<global::Ralvorix.Asset.GRPC.O365Contact> contacts_ = new pbc::RepeatedField<global::Ralvorix.Asset.GRPC.O365Contact>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public pbc::RepeatedField<global::Ralvorix.Asset.GRPC.O365Contact> Contacts {
    // There is no setter. Callers add, remove or clear entries on the returned list in place, and
    // those changes are part of this message.
    get { return contacts_; }
  }

  /// <summary>Field number for the "domains" field.</summary>
  public const int DomainsFieldNumber = 17;
  private readonly pbc::RepeatedField<global::Ralvorix.Asset.GRPC.O365Domain> domains_ = new pbc::RepeatedField<global::Ralvorix.Asset.GRPC.O365Domain>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public pbc::RepeatedField<global::Ralvorix.Asset.GRPC.O365Domain> Domains {
    get { return domains_; }
  }

  /// <summary>Field number for the "licenses" field.</summary>
  public const int LicensesFieldNumber = 18;
  private readonly pbc::RepeatedField<global::Ralvorix.Asset.GRPC.O365License> licenses_ = new pbc::RepeatedField<global::Ralvorix.Asset.GRPC.O365License>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public pbc::RepeatedField<global::Ralvorix.Asset.GRPC.O365License> Licenses {
    get { return licenses_; }
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    // A non-O365Organization argument, or null, becomes null through the "as" cast and is then
    // reported unequal by the typed overload.
    return Equals(other as O365Organization);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(O365Organization other) {
    // Null input is unequal and the same instance is equal, which saves a field-by-field walk in
    // both cases.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two absent wrappers as equal and one absent against one present as
    // unequal; otherwise it defers to the wrapper's own Equals.
    if (!object.Equals(O365OrganizationId, other.O365OrganizationId)) return false;
    if (!object.Equals(TenantId, other.TenantId)) return false;
    if (!object.Equals(DisplayName, other.DisplayName)) return false;
    if (!object.Equals(Country, other.Country)) return false;
    if (!object.Equals(City, other.City)) return false;
    if (!object.Equals(CountryName, other.CountryName)) return false;
    if (!object.Equals(State, other.State)) return false;
    if (!object.Equals(Street, other.Street)) return false;
    if (!object.Equals(TelephoneNumber, other.TelephoneNumber)) return false;
    if (!object.Equals(CompanyLastDirSyncTime, other.CompanyLastDirSyncTime)) return false;
    if (!object.Equals(DirSyncEnabled, other.DirSyncEnabled)) return false;
    if (!object.Equals(LastScan, other.LastScan)) return false;
    if (!object.Equals(O365OrganizationKey, other.O365OrganizationKey)) return false;
    if (!object.Equals(PostalCode, other.PostalCode)) return false;
    // RepeatedField.Equals compares length and then elements in order, so the same contacts in a
    // different order are unequal.
    if(!contacts_.Equals(other.contacts_)) return false;
    if(!domains_.Equals(other.domains_)) return false;
    if(!licenses_.Equals(other.licenses_)) return false;
    // Unknown fields take part in equality, so two messages with identical known fields can still
    // differ by unrecognised data.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    // Starts from 1 and XORs in each present field's hash, which gives equal messages equal
    // hashes, as Equals requires.
    int hash = 1;
    // Absent fields add nothing. Because XOR is order-free, two distinct fields whose hashes match
    // can cancel each other out; this affects only hash spread, not correctness.
    if (o365OrganizationId_ != null) hash ^= O365OrganizationId.GetHashCode();
    if (tenantId_ != null) hash ^= TenantId.GetHashCode();
    if (displayName_ != null) hash ^= DisplayName.GetHashCode();
    if (country_ != null) hash ^= Country.GetHashCode();
    if (city_ != null) hash ^= City.GetHashCode();
    if (countryName_ != null) hash ^= CountryName.GetHashCode();
    if (state_ != null) hash ^= State.GetHashCode();
    if (street_ != null) hash ^= Street.GetHashCode();
    if (telephoneNumber_ != null) hash ^= TelephoneNumber.GetHashCode();
    if (companyLastDirSyncTime_ != null) hash ^= CompanyLastDirSyncTime.GetHashCode();
    if (dirSyncEnabled_ != null) hash ^= DirSyncEnabled.GetHashCode();
    if (lastScan_ != null) hash ^= LastScan.GetHashCode();
    if (o365OrganizationKey_ != null) hash ^= O365OrganizationKey.GetHashCode();
    if (postalCode_ != null) hash ^= PostalCode.GetHashCode();
    // Lists are hashed even when empty, because they are never null.
    hash ^= contacts_.GetHashCode();
    hash ^= domains_.GetHashCode();
    hash ^= licenses_.GetHashCode();
    // Included only when present, in step with Equals comparing _unknownFields.
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override string ToString() {
    // Produces a JSON rendering for debugging via JsonFormatter's diagnostic mode; it is not the
    // binary wire form.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // Hands off to the stream, which calls back into InternalWriteTo through the IBufferMessage
    // interface.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Fields are written in ascending field-number order. Each present wrapper is emitted as its
    // tag followed by a length-prefixed sub-message, and absent ones emit no bytes at all.
    if (o365OrganizationId_ != null) {
      // Tag 10 is field 1 with wire type 2: 1*8+2 = 10. The other singular tags follow the same
      // rule up to 122 for field 15.
      output.WriteRawTag(10);
      output.WriteMessage(O365OrganizationId);
    }
    if (tenantId_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(TenantId);
    }
    if (displayName_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(DisplayName);
    }
    if (country_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(Country);
    }
    if (city_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(City);
    }
    if (countryName_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(CountryName);
    }
    if (state_ != null) {
      // Tag 66 is field 8 (8*8+2).
      output.WriteRawTag(66);
      output.WriteMessage(State);
    }
    if (street_ != null) {
      output.WriteRawTag(74);
      output.WriteMessage(Street);
    }
    if (telephoneNumber_ != null) {
      output.WriteRawTag(82);
      output.WriteMessage(TelephoneNumber);
    }
    if (companyLastDirSyncTime_ != null) {
      output.WriteRawTag(90);
      output.WriteMessage(CompanyLastDirSyncTime);
    }
    if (dirSyncEnabled_ != null) {
      output.WriteRawTag(98);
      output.WriteMessage(DirSyncEnabled);
    }
    if (lastScan_ != null) {
      output.WriteRawTag(106);
      output.WriteMessage(LastScan);
    }
    if (o365OrganizationKey_ != null) {
      output.WriteRawTag(114);
      output.WriteMessage(O365OrganizationKey);
    }
    if (postalCode_ != null) {
      output.WriteRawTag(122);
      output.WriteMessage(PostalCode);
    }
    // Each list writes one tag-130, 138 or 146 record per element through its codec; an empty list
    // writes nothing.
    contacts_.WriteTo(ref output, _repeated_contacts_codec);
    domains_.WriteTo(ref output, _repeated_domains_codec);
    licenses_.WriteTo(ref output, _repeated_licenses_codec);
    // Unrecognised fields kept from parsing are written after all known fields, so their bytes
    // survive a read-then-write cycle.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    // Must total exactly what InternalWriteTo emits; a mismatch would give a wrong length prefix
    // when this message is nested in another.
    int size = 0;
    if (o365OrganizationId_ != null) {
      // The 1 is the tag byte: every singular tag here, 10 through 122, is below 128, so it fits
      // in one varint byte. ComputeMessageSize adds the length prefix plus the sub-message body.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(O365OrganizationId);
    }
    if (tenantId_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(TenantId);
    }
    if (displayName_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(DisplayName);
    }
    if (country_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Country);
    }
    if (city_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(City);
    }
    if (countryName_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(CountryName);
    }
    if (state_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(State);
    }
    if (street_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Street);
    }
    if (telephoneNumber_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(TelephoneNumber);
    }
    if (companyLastDirSyncTime_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(CompanyLastDirSyncTime);
    }
    if (dirSyncEnabled_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(DirSyncEnabled);
    }
    if (lastScan_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastScan);
    }
    if (o365OrganizationKey_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(O365OrganizationKey);
    }
    if (postalCode_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(PostalCode);
    }
    // The repeated codecs count their own tag bytes. Tags 130 through 146 are 128 or more, so each
    // needs two varint bytes per element.
    size += contacts_.CalculateSize(_repeated_contacts_codec);
    size += domains_.CalculateSize(_repeated_domains_codec);
    size += licenses_.CalculateSize(_repeated_licenses_codec);
    // Counted only when present, matching the conditional write in InternalWriteTo.
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(O365Organization other) {
    // Merging from null is a no-op rather than an error.
    if (other == null) {
      return;
    }
    // Only fields set in the other message affect this one; a field absent there leaves this
    // instance's value untouched.
    if (other.o365OrganizationId_ != null) {
      // If this side has no wrapper yet, an empty one is created first. The source's wrapper is
      // then merged into it rather than shared, so the two messages do not end up sharing one
      // instance.
      if (o365OrganizationId_ == null) {
        O365OrganizationId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      // Sub-message merge: the other message's set inner values overwrite or combine into this
      // one's according to the wrapper type's own MergeFrom.
      O365OrganizationId.MergeFrom(other.O365OrganizationId);
    }
    if (other.tenantId_ != null) {
      if (tenantId_ == null) {
        TenantId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      TenantId.MergeFrom(other.TenantId);
    }
    if (other.displayName_ != null) {
      if (displayName_ == null) {
        DisplayName = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      DisplayName.MergeFrom(other.DisplayName);
    }
    if (other.country_ != null) {
      if (country_ == null) {
        Country = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Country.MergeFrom(other.Country);
    }
    if (other.city_ != null) {
      if (city_ == null) {
        City = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      City.MergeFrom(other.City);
    }
    if (other.countryName_ != null) {
      if (countryName_ == null) {
        CountryName = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      CountryName.MergeFrom(other.CountryName);
    }
    if (other.state_ != null) {
      if (state_ == null) {
        State = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      State.MergeFrom(other.State);
    }
    if (other.street_ != null) {
      if (street_ == null) {
        Street = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Street.MergeFrom(other.Street);
    }
    if (other.telephoneNumber_ != null) {
      if (telephoneNumber_ == null) {
        TelephoneNumber = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      TelephoneNumber.MergeFrom(other.TelephoneNumber);
    }
    if (other.companyLastDirSyncTime_ != null) {
      if (companyLastDirSyncTime_ == null) {
        CompanyLastDirSyncTime = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      CompanyLastDirSyncTime.MergeFrom(other.CompanyLastDirSyncTime);
    }
    if (other.dirSyncEnabled_ != null) {
      if (dirSyncEnabled_ == null) {
        DirSyncEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
      }
      DirSyncEnabled.MergeFrom(other.DirSyncEnabled);
    }
    if (other.lastScan_ != null) {
      if (lastScan_ == null) {
        LastScan = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      LastScan.MergeFrom(other.LastScan);
    }
    if (other.o365OrganizationKey_ != null) {
      if (o365OrganizationKey_ == null) {
        O365OrganizationKey = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      O365OrganizationKey.MergeFrom(other.O365OrganizationKey);
    }
    if (other.postalCode_ != null) {
      if (postalCode_ == null) {
        PostalCode = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      PostalCode.MergeFrom(other.PostalCode);
    }
    // Lists are appended, not replaced. Example: 2 contacts here and 3 in the other message leave
    // 5 here, and duplicate entries are kept.
    contacts_.Add(other.contacts_);
    domains_.Add(other.domains_);
    licenses_.Add(other.licenses_);
    // Combines both unknown-field sets, creating this side's set if it was null.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // Parses from the stream into this existing instance; the stream calls back into
    // InternalMergeFrom, so already-set fields are merged, not reset.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // Reads tags until ReadTag returns 0, which marks the end of the input or of the current
    // length-limited sub-message.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Any tag not matched below is skipped and kept, including a known field number arriving
          // with an unexpected wire type, because the case values include the wire type.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          // A wrapper that already exists is reused. If the same tag appears twice in the input,
          // the second occurrence merges into the first instead of replacing it.
          if (o365OrganizationId_ == null) {
            O365OrganizationId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(O365OrganizationId);
          break;
        }
        case 18: {
          if (tenantId_ == null) {
            TenantId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(TenantId);
          break;
        }
        case 26: {
          if (displayName_ == null) {
            DisplayName = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(DisplayName);
          break;
        }
        case 34: {
          if (country_ == null) {
            Country = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Country);
          break;
        }
        case 42: {
          if (city_ == null) {
            City = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(City);
          break;
        }
        case 50: {
          if (countryName_ == null) {
            CountryName = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(CountryName);
          break;
        }
        // Tag 66 is field 8, state; the singular cases follow the same create-if-null-then-read
        // pattern.
        case 66: {
          if (state_ == null) {
            State = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(State);
          break;
        }
        case 74: {
          if (street_ == null) {
            Street = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Street);
          break;
        }
        case 82: {
          if (telephoneNumber_ == null) {
            TelephoneNumber = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(TelephoneNumber);
          break;
        }
        case 90: {
          if (companyLastDirSyncTime_ == null) {
            CompanyLastDirSyncTime = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(CompanyLastDirSyncTime);
          break;
        }
        case 98: {
          if (dirSyncEnabled_ == null) {
            DirSyncEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
          }
          input.ReadMessage(DirSyncEnabled);
          break;
        }
        case 106: {
          if (lastScan_ == null) {
            LastScan = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(LastScan);
          break;
        }
        case 114: {
          if (o365OrganizationKey_ == null) {
            O365OrganizationKey = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(O365OrganizationKey);
          break;
        }
        case 122: {
          if (postalCode_ == null) {
            PostalCode = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(PostalCode);
          break;
        }
        case 130: {
          // Each tag-130 record appends one contact, so contacts arrive in input order and add to
          // any already in the list.
          contacts_.AddEntriesFrom(ref input, _repeated_contacts_codec);
          break;
        }
        case 138: {
          domains_.AddEntriesFrom(ref input, _repeated_domains_codec);
          break;
        }
        case 146: {
          licenses_.AddEntriesFrom(ref input, _repeated_licenses_codec);
          break;
        }
      }
    }
  }
  }

  #endregion
}

#endregion Designer generated code
