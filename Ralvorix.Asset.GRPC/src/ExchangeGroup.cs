#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

// Sealed message type. It implements IMessage<ExchangeGroup> for typed merge, equality and
// cloning, and IBufferMessage so the span-based reader and writer can call InternalMergeFrom and
// InternalWriteTo directly. DebuggerNonUserCode makes the debugger step over its members.
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
#pragma warning disable CS0612, CS3021
public sealed class ExchangeGroup : pb::IMessage<ExchangeGroup>
    , pb::IBufferMessage
{
  /// <summary>
  /// One parser shared by all callers. Its factory builds a new empty ExchangeGroup for each parse,
  /// which is then filled through InternalMergeFrom, so parsing never reuses or changes an earlier
  /// instance.
  /// </summary>
  private static readonly pb::MessageParser<ExchangeGroup> _parser = new pb::MessageParser<ExchangeGroup>(() => new ExchangeGroup());
  /// <summary>
  /// Holds every field from the input whose tag matches no case in InternalMergeFrom. It stays null
  /// until the first such field appears. Every method that uses it either checks for null or goes
  /// through UnknownFieldSet helpers that accept null.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>
  /// Entry point for parsing. For example, ExchangeGroup.Parser.ParseFrom(bytes) returns a new
  /// message with every field present in the bytes filled in.
  /// </summary>
  public static pb::MessageParser<ExchangeGroup> Parser { get { return _parser; } }

  /// <summary>
  /// Finds this message's descriptor by its fixed position in AssetReflection's list of message
  /// types, so that index has to stay in step with the order of messages in that list.
  /// Reflection-based code such as JsonFormatter reads fields through this descriptor.
  /// </summary>
  public static pbr::MessageDescriptor Descriptor {
    get { return AssetReflection.Descriptor.MessageTypes[553]; }
  }

  /// <summary>
  /// Explicit interface member, so code that holds only an IMessage reaches the same static
  /// descriptor.
  /// </summary>
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  /// <summary>
  /// Leaves every field and _unknownFields null, so a new message writes zero bytes and
  /// CalculateSize returns 0.
  /// </summary>
  public ExchangeGroup() {
  }

  /// <summary>
  /// Makes a deep copy. Each wrapper present in other is cloned rather than shared, so later
  /// changes to either message, including in-place merges into a wrapper, do not reach the other.
  /// Absent fields stay null.
  /// </summary>
  public ExchangeGroup(ExchangeGroup other) : this() {
    // Example: if other.ExchangeGroupId is set and other.ExchangeServerId is null, the copy gets
    // its own clone of the first and a null second, exactly as other had them.
    exchangeGroupId_ = other.exchangeGroupId_ != null ? other.exchangeGroupId_.Clone() : null;
    exchangeServerId_ = other.exchangeServerId_ != null ? other.exchangeServerId_.Clone() : null;
    name_ = other.name_ != null ? other.name_.Clone() : null;
    displayName_ = other.displayName_ != null ? other.displayName_.Clone() : null;
    groupType_ = other.groupType_ != null ? other.groupType_.Clone() : null;
    samAccountName_ = other.samAccountName_ != null ? other.samAccountName_.Clone() : null;
    sid_ = other.sid_ != null ? other.sid_.Clone() : null;
    sidHistory_ = other.sidHistory_ != null ? other.sidHistory_.Clone() : null;
    simpleDisplayName_ = other.simpleDisplayName_ != null ? other.simpleDisplayName_.Clone() : null;
    recipientType_ = other.recipientType_ != null ? other.recipientType_.Clone() : null;
    recipientTypeDetails_ = other.recipientTypeDetails_ != null ? other.recipientTypeDetails_.Clone() : null;
    windowsEmailAddress_ = other.windowsEmailAddress_ != null ? other.windowsEmailAddress_.Clone() : null;
    notes_ = other.notes_ != null ? other.notes_.Clone() : null;
    phoneticDisplayName_ = other.phoneticDisplayName_ != null ? other.phoneticDisplayName_.Clone() : null;
    organizationalUnit_ = other.organizationalUnit_ != null ? other.organizationalUnit_.Clone() : null;
    seniorityIndex_ = other.seniorityIndex_ != null ? other.seniorityIndex_.Clone() : null;
    isHierarchicalGroup_ = other.isHierarchicalGroup_ != null ? other.isHierarchicalGroup_.Clone() : null;
    isDirSynced_ = other.isDirSynced_ != null ? other.isDirSynced_.Clone() : null;
    identity_ = other.identity_ != null ? other.identity_.Clone() : null;
    isValid_ = other.isValid_ != null ? other.isValid_.Clone() : null;
    exchangeVersion_ = other.exchangeVersion_ != null ? other.exchangeVersion_.Clone() : null;
    distinguishedName_ = other.distinguishedName_ != null ? other.distinguishedName_.Clone() : null;
    guid_ = other.guid_ != null ? other.guid_.Clone() : null;
    whenChangedUTC_ = other.whenChangedUTC_ != null ? other.whenChangedUTC_.Clone() : null;
    whenCreatedUTC_ = other.whenCreatedUTC_ != null ? other.whenCreatedUTC_.Clone() : null;
    exchangeGroupKey_ = other.exchangeGroupKey_ != null ? other.exchangeGroupKey_.Clone() : null;
    exchangeServerKey_ = other.exchangeServerKey_ != null ? other.exchangeServerKey_.Clone() : null;
    // Copies the unknown fields too; the result is null when other has none. This keeps the copy's
    // output byte-for-byte the same as other's.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  /// <summary>
  /// Same deep copy as the copy constructor. The result equals this under Equals and writes the
  /// same bytes.
  /// </summary>
  public ExchangeGroup Clone() {
    return new ExchangeGroup(this);
  }

  /// <summary>Field number for the "ExchangeGroupId" field.</summary>
  public const int ExchangeGroupIdFieldNumber = 1;
  /// <summary>
  /// Backing field for field number 1. When null, the field is absent: it is not written, not
  /// counted by CalculateSize and not hashed.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString exchangeGroupId_;
  /// <summary>
  /// The setter stores the given wrapper reference as it is, with no copy and no null check.
  /// Assigning null clears the field. A wrapper assigned to two messages is the same object in
  /// both, so a later merge into either message changes it for both.
  /// </summary>
  public global::Ralvorix.Stream.GRPC.NullableString ExchangeGroupId {
    get { return exchangeGroupId_; }
    set {
      exchangeGroupId_ = value;
    }
  }

  /// <summary>Field number for the "ExchangeServerId" field.</summary>
  public const int ExchangeServerIdFieldNumber = 2;
  private global::Ralvorix.Stream.GRPC.NullableString exchangeServerId_;
  public global::Ralvorix.Stream.GRPC.NullableString ExchangeServerId {
    get { return exchangeServerId_; }
    set {
      exchangeServerId_ = value;
    }
  }

  /// <summary>Field number for the "Name" field.</summary>
  public const int NameFieldNumber = 3;
  private global::Ralvorix.Stream.GRPC.NullableString name_;
  public global::Ralvorix.Stream.GRPC.NullableString Name {
    get { return name_; }
    set {
      name_ = value;
    }
  }

  /// <summary>Field number for the "DisplayName" field.</summary>
  public const int DisplayNameFieldNumber = 4;
  private global::Ralvorix.Stream.GRPC.NullableString displayName_;
  public global::Ralvorix.Stream.GRPC.NullableString DisplayName {
    get { return displayName_; }
    set {
      displayName_ = value;
    }
  }

  /// <summary>Field number for the "GroupType" field.</summary>
  public const int GroupTypeFieldNumber = 5;
  private global::Ralvorix.Stream.GRPC.NullableString groupType_;
  public global::Ralvorix.Stream.GRPC.NullableString GroupType {
    get { return groupType_; }
    set {
      groupType_ = value;
    }
  }

  /// <summary>Field number for the "SamAccountName" field.</summary>
  public const int SamAccountNameFieldNumber = 6;
  private global::Ralvorix.Stream.GRPC.NullableString samAccountName_;
  public global::Ralvorix.Stream.GRPC.NullableString SamAccountName {
    get { return samAccountName_; }
    set {
      samAccountName_ = value;
    }
  }

  /// <summary>Field number for the "SID" field.</summary>
  public const int SidFieldNumber = 7;
  private global::Ralvorix.Stream.GRPC.NullableString sid_;
  public global::Ralvorix.Stream.GRPC.NullableString Sid {
    get { return sid_; }
    set {
      sid_ = value;
    }
  }

  /// <summary>Field number for the "SIDHistory" field.</summary>
  public const int SidHistoryFieldNumber = 8;
  private global::Ralvorix.Stream.GRPC.NullableString sidHistory_;
  public global::Ralvorix.Stream.GRPC.NullableString SidHistory {
    get { return sidHistory_; }
    set {
      sidHistory_ = value;
    }
  }

  /// <summary>Field number for the "SimpleDisplayName" field.</summary>
  public const int SimpleDisplayNameFieldNumber = 9;
  private global::Ralvorix.Stream.GRPC.NullableString simpleDisplayName_;
  public global::Ralvorix.Stream.GRPC.NullableString SimpleDisplayName {
    get { return simpleDisplayName_; }
    set {
      simpleDisplayName_ = value;
    }
  }

  /// <summary>Field number for the "RecipientType" field.</summary>
  public const int RecipientTypeFieldNumber = 10;
  private global::Ralvorix.Stream.GRPC.NullableString recipientType_;
  public global::Ralvorix.Stream.GRPC.NullableString RecipientType {
    get { return recipientType_; }
    set {
      recipientType_ = value;
    }
  }

  /// <summary>Field number for the "RecipientTypeDetails" field.</summary>
  public const int RecipientTypeDetailsFieldNumber = 11;
  private global::Ralvorix.Stream.GRPC.NullableString recipientTypeDetails_;
  public global::Ralvorix.Stream.GRPC.NullableString RecipientTypeDetails {
    get { return recipientTypeDetails_; }
    set {
      recipientTypeDetails_ = value;
    }
  }

  /// <summary>Field number for the "WindowsEmailAddress" field.</summary>
  public const int WindowsEmailAddressFieldNumber = 12;
  private global::Ralvorix.Stream.GRPC.NullableString windowsEmailAddress_;
  public global::Ralvorix.Stream.GRPC.NullableString WindowsEmailAddress {
    get { return windowsEmailAddress_; }
    set {
      windowsEmailAddress_ = value;
    }
  }

  /// <summary>Field number for the "Notes" field.</summary>
  public const int NotesFieldNumber = 13;
  private global::Ralvorix.Stream.GRPC.NullableString notes_;
  public global::Ralvorix.Stream.GRPC.NullableString Notes {
    get { return notes_; }
    set {
      notes_ = value;
    }
  }

  /// <summary>Field number for the "PhoneticDisplayName" field.</summary>
  public const int PhoneticDisplayNameFieldNumber = 14;
  private global::Ralvorix.Stream.GRPC.NullableString phoneticDisplayName_;
  public global::Ralvorix.Stream.GRPC.NullableString PhoneticDisplayName {
    get { return phoneticDisplayName_; }
    set {
      phoneticDisplayName_ = value;
    }
  }

  /// <summary>Field number for the "OrganizationalUnit" field.</summary>
  public const int OrganizationalUnitFieldNumber = 15;
  private global::Ralvorix.Stream.GRPC.NullableString organizationalUnit_;
  public global::Ralvorix.Stream.GRPC.NullableString OrganizationalUnit {
    get { return organizationalUnit_; }
    set {
      organizationalUnit_ = value;
    }
  }

  /// <summary>Field number for the "SeniorityIndex" field.</summary>
  public const int SeniorityIndexFieldNumber = 16;
  private global::Ralvorix.Stream.GRPC.NullableString seniorityIndex_;
  public global::Ralvorix.Stream.GRPC.NullableString SeniorityIndex {
    get { return seniorityIndex_; }
    set {
      seniorityIndex_ = value;
    }
  }

  /// <summary>Field number for the "IsHierarchicalGroup" field.</summary>
  public const int IsHierarchicalGroupFieldNumber = 17;
  /// <summary>
  /// First of the three NullableBool fields (numbers 17, 18 and 20). They follow the same rule as
  /// the string wrappers: null means absent.
  /// </summary>
  private NullableBool isHierarchicalGroup_;
  public NullableBool IsHierarchicalGroup {
    get { return isHierarchicalGroup_; }
    set {
      isHierarchicalGroup_ = value;
    }
  }

  /// <summary>Field number for the "IsDirSynced" field.</summary>
  public const int IsDirSyncedFieldNumber = 18;
  /// <summary>
  /// Field number 18, a NullableBool handled exactly like field 17 in every method.
  /// </summary>
  private NullableBool isDirSynced_;
  public NullableBool IsDirSynced {
    get { return isDirSynced_; }
    set {
      isDirSynced_ = value;
    }
  }

  /// <summary>Field number for the "Identity" field.</summary>
  public const int IdentityFieldNumber = 19;
  private global::Ralvorix.Stream.GRPC.NullableString identity_;
  public global::Ralvorix.Stream.GRPC.NullableString Identity {
    get { return identity_; }
    set {
      identity_ = value;
    }
  }

  /// <summary>Field number for the "IsValid" field.</summary>
  public const int IsValidFieldNumber = 20;
  /// <summary>
  /// Field number 20, the last NullableBool. The fields on either side of it are string wrappers
  /// again.
  /// </summary>
  private NullableBool isValid_;
  public NullableBool IsValid {
    get { return isValid_; }
    set {
      isValid_ = value;
    }
  }

  /// <summary>Field number for the "ExchangeVersion" field.</summary>
  public const int ExchangeVersionFieldNumber = 21;
  private global::Ralvorix.Stream.GRPC.NullableString exchangeVersion_;
  public global::Ralvorix.Stream.GRPC.NullableString ExchangeVersion {
    get { return exchangeVersion_; }
    set {
      exchangeVersion_ = value;
    }
  }

  /// <summary>Field number for the "DistinguishedName" field.</summary>
  public const int DistinguishedNameFieldNumber = 22;
  private global::Ralvorix.Stream.GRPC.NullableString distinguishedName_;
  public global::Ralvorix.Stream.GRPC.NullableString DistinguishedName {
    get { return distinguishedName_; }
    set {
      distinguishedName_ = value;
    }
  }

  /// <summary>Field number for the "Guid" field.</summary>
  public const int GuidFieldNumber = 23;
  private global::Ralvorix.Stream.GRPC.NullableString guid_;
  public global::Ralvorix.Stream.GRPC.NullableString Guid {
    get { return guid_; }
    set {
      guid_ = value;
    }
  }

  /// <summary>Field number for the "WhenChangedUTC" field.</summary>
  public const int WhenChangedUTCFieldNumber = 24;
  private global::Ralvorix.Stream.GRPC.NullableString whenChangedUTC_;
  public global::Ralvorix.Stream.GRPC.NullableString WhenChangedUTC {
    get { return whenChangedUTC_; }
    set {
      whenChangedUTC_ = value;
    }
  }

  /// <summary>Field number for the "WhenCreatedUTC" field.</summary>
  public const int WhenCreatedUTCFieldNumber = 25;
  private global::Ralvorix.Stream.GRPC.NullableString whenCreatedUTC_;
  public global::Ralvorix.Stream.GRPC.NullableString WhenCreatedUTC {
    get { return whenCreatedUTC_; }
    set {
      whenCreatedUTC_ = value;
    }
  }

  /// <summary>Field number for the "ExchangeGroupKey" field.</summary>
  public const int ExchangeGroupKeyFieldNumber = 26;
  private global::Ralvorix.Stream.GRPC.NullableString exchangeGroupKey_;
  public global::Ralvorix.Stream.GRPC.NullableString ExchangeGroupKey {
    get { return exchangeGroupKey_; }
    set {
      exchangeGroupKey_ = value;
    }
  }

  /// <summary>Field number for the "ExchangeServerKey" field.</summary>
  public const int ExchangeServerKeyFieldNumber = 27;
  private global::Ralvorix.Stream.GRPC.NullableString exchangeServerKey_;
  public global::Ralvorix.Stream.GRPC.NullableString ExchangeServerKey {
    get { return exchangeServerKey_; }
    set {
      exchangeServerKey_ = value;
    }
  }

  /// <summary>
  /// Casts with as, so a null argument or an object of another type reaches the typed overload as
  /// null and gives false.
  /// </summary>
  public override bool Equals(object other) {
    return Equals(other as ExchangeGroup);
  }

  /// <summary>
  /// Value equality over all twenty-seven fields plus the unknown fields. It returns false at the
  /// first field that differs.
  /// </summary>
  public bool Equals(ExchangeGroup other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    // The same instance is equal without comparing any fields.
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two nulls as equal and exactly one null as unequal; otherwise it calls
    // the wrapper's own Equals. So an absent field never equals a present one, even when the
    // present wrapper is empty.
    if (!object.Equals(ExchangeGroupId, other.ExchangeGroupId)) return false;
    if (!object.Equals(ExchangeServerId, other.ExchangeServerId)) return false;
    if (!object.Equals(Name, other.Name)) return false;
    if (!object.Equals(DisplayName, other.DisplayName)) return false;
    if (!object.Equals(GroupType, other.GroupType)) return false;
    if (!object.Equals(SamAccountName, other.SamAccountName)) return false;
    if (!object.Equals(Sid, other.Sid)) return false;
    if (!object.Equals(SidHistory, other.SidHistory)) return false;
    if (!object.Equals(SimpleDisplayName, other.SimpleDisplayName)) return false;
    if (!object.Equals(RecipientType, other.RecipientType)) return false;
    if (!object.Equals(RecipientTypeDetails, other.RecipientTypeDetails)) return false;
    if (!object.Equals(WindowsEmailAddress, other.WindowsEmailAddress)) return false;
    if (!object.Equals(Notes, other.Notes)) return false;
    if (!object.Equals(PhoneticDisplayName, other.PhoneticDisplayName)) return false;
    if (!object.Equals(OrganizationalUnit, other.OrganizationalUnit)) return false;
    if (!object.Equals(SeniorityIndex, other.SeniorityIndex)) return false;
    if (!object.Equals(IsHierarchicalGroup, other.IsHierarchicalGroup)) return false;
    if (!object.Equals(IsDirSynced, other.IsDirSynced)) return false;
    if (!object.Equals(Identity, other.Identity)) return false;
    if (!object.Equals(IsValid, other.IsValid)) return false;
    if (!object.Equals(ExchangeVersion, other.ExchangeVersion)) return false;
    if (!object.Equals(DistinguishedName, other.DistinguishedName)) return false;
    if (!object.Equals(Guid, other.Guid)) return false;
    if (!object.Equals(WhenChangedUTC, other.WhenChangedUTC)) return false;
    if (!object.Equals(WhenCreatedUTC, other.WhenCreatedUTC)) return false;
    if (!object.Equals(ExchangeGroupKey, other.ExchangeGroupKey)) return false;
    if (!object.Equals(ExchangeServerKey, other.ExchangeServerKey)) return false;
    // Unknown fields are compared too. Two messages with the same known fields but different
    // unrecognised tags from their input are not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Hash that agrees with Equals: it mixes exactly the fields Equals compares and skips absent
  /// ones, so equal messages give equal hashes.
  /// </summary>
  public override int GetHashCode() {
    // Starts from 1, so a message with nothing set hashes to 1. A message with only Name set
    // hashes to 1 ^ Name.GetHashCode().
    int hash = 1;
    // Checks the backing field but hashes through the property, which returns that same reference.
    if (exchangeGroupId_ != null) hash ^= ExchangeGroupId.GetHashCode();
    if (exchangeServerId_ != null) hash ^= ExchangeServerId.GetHashCode();
    if (name_ != null) hash ^= Name.GetHashCode();
    if (displayName_ != null) hash ^= DisplayName.GetHashCode();
    if (groupType_ != null) hash ^= GroupType.GetHashCode();
    if (samAccountName_ != null) hash ^= SamAccountName.GetHashCode();
    if (sid_ != null) hash ^= Sid.GetHashCode();
    if (sidHistory_ != null) hash ^= SidHistory.GetHashCode();
    if (simpleDisplayName_ != null) hash ^= SimpleDisplayName.GetHashCode();
    if (recipientType_ != null) hash ^= RecipientType.GetHashCode();
    if (recipientTypeDetails_ != null) hash ^= RecipientTypeDetails.GetHashCode();
    if (windowsEmailAddress_ != null) hash ^= WindowsEmailAddress.GetHashCode();
    if (notes_ != null) hash ^= Notes.GetHashCode();
    if (phoneticDisplayName_ != null) hash ^= PhoneticDisplayName.GetHashCode();
    if (organizationalUnit_ != null) hash ^= OrganizationalUnit.GetHashCode();
    if (seniorityIndex_ != null) hash ^= SeniorityIndex.GetHashCode();
    if (isHierarchicalGroup_ != null) hash ^= IsHierarchicalGroup.GetHashCode();
    if (isDirSynced_ != null) hash ^= IsDirSynced.GetHashCode();
    if (identity_ != null) hash ^= Identity.GetHashCode();
    if (isValid_ != null) hash ^= IsValid.GetHashCode();
    if (exchangeVersion_ != null) hash ^= ExchangeVersion.GetHashCode();
    if (distinguishedName_ != null) hash ^= DistinguishedName.GetHashCode();
    if (guid_ != null) hash ^= Guid.GetHashCode();
    if (whenChangedUTC_ != null) hash ^= WhenChangedUTC.GetHashCode();
    if (whenCreatedUTC_ != null) hash ^= WhenCreatedUTC.GetHashCode();
    if (exchangeGroupKey_ != null) hash ^= ExchangeGroupKey.GetHashCode();
    if (exchangeServerKey_ != null) hash ^= ExchangeServerKey.GetHashCode();
    // Included only when unknown fields were read or merged in; otherwise they leave the hash
    // unchanged.
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  /// <summary>
  /// Gives the JSON text produced by JsonFormatter.ToDiagnosticString, meant for logs and debugging
  /// rather than for parsing.
  /// </summary>
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Public writer. WriteRawMessage calls back into InternalWriteTo below, so both write paths use
  /// one encoding.
  /// </summary>
  public void WriteTo(pb::CodedOutputStream output) {
    output.WriteRawMessage(this);
  }

  /// <summary>
  /// Writes each present field in ascending field-number order as a tag followed by a
  /// length-prefixed wrapper message, then appends any unknown fields unchanged.
  /// </summary>
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // An absent field produces no bytes at all, so the reader leaves it null on the other side.
    if (exchangeGroupId_ != null) {
      // Tag 10 is (1 << 3) | 2, meaning field number 1 with the length-delimited wire type used
      // for embedded messages. Every tag below follows the same rule, for example 18 for field 2
      // and 26 for field 3.
      output.WriteRawTag(10);
      // WriteMessage writes the wrapper's size as a varint and then its bytes. This is why
      // CalculateSize adds ComputeMessageSize for each field.
      output.WriteMessage(ExchangeGroupId);
    }
    if (exchangeServerId_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(ExchangeServerId);
    }
    if (name_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(Name);
    }
    if (displayName_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(DisplayName);
    }
    if (groupType_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(GroupType);
    }
    if (samAccountName_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(SamAccountName);
    }
    if (sid_ != null) {
      output.WriteRawTag(58);
      output.WriteMessage(Sid);
    }
    if (sidHistory_ != null) {
      output.WriteRawTag(66);
      output.WriteMessage(SidHistory);
    }
    if (simpleDisplayName_ != null) {
      output.WriteRawTag(74);
      output.WriteMessage(SimpleDisplayName);
    }
    if (recipientType_ != null) {
      output.WriteRawTag(82);
      output.WriteMessage(RecipientType);
    }
    if (recipientTypeDetails_ != null) {
      output.WriteRawTag(90);
      output.WriteMessage(RecipientTypeDetails);
    }
    if (windowsEmailAddress_ != null) {
      output.WriteRawTag(98);
      output.WriteMessage(WindowsEmailAddress);
    }
    if (notes_ != null) {
      output.WriteRawTag(106);
      output.WriteMessage(Notes);
    }
    if (phoneticDisplayName_ != null) {
      output.WriteRawTag(114);
      output.WriteMessage(PhoneticDisplayName);
    }
    if (organizationalUnit_ != null) {
      output.WriteRawTag(122);
      output.WriteMessage(OrganizationalUnit);
    }
    if (seniorityIndex_ != null) {
      // Field 16 gives tag (16 << 3) | 2 = 130, which does not fit in one varint byte, so it is
      // written as the two bytes 130 and 1. The low seven bits (2) with the continuation bit set
      // give 130, and 130 >> 7 leaves 1. Fields 16 to 27 all take two tag bytes this way, up to
      // 218 and 1 for field 27.
      output.WriteRawTag(130, 1);
      output.WriteMessage(SeniorityIndex);
    }
    if (isHierarchicalGroup_ != null) {
      output.WriteRawTag(138, 1);
      output.WriteMessage(IsHierarchicalGroup);
    }
    if (isDirSynced_ != null) {
      output.WriteRawTag(146, 1);
      output.WriteMessage(IsDirSynced);
    }
    if (identity_ != null) {
      output.WriteRawTag(154, 1);
      output.WriteMessage(Identity);
    }
    if (isValid_ != null) {
      output.WriteRawTag(162, 1);
      output.WriteMessage(IsValid);
    }
    if (exchangeVersion_ != null) {
      output.WriteRawTag(170, 1);
      output.WriteMessage(ExchangeVersion);
    }
    if (distinguishedName_ != null) {
      output.WriteRawTag(178, 1);
      output.WriteMessage(DistinguishedName);
    }
    if (guid_ != null) {
      output.WriteRawTag(186, 1);
      output.WriteMessage(Guid);
    }
    if (whenChangedUTC_ != null) {
      output.WriteRawTag(194, 1);
      output.WriteMessage(WhenChangedUTC);
    }
    if (whenCreatedUTC_ != null) {
      output.WriteRawTag(202, 1);
      output.WriteMessage(WhenCreatedUTC);
    }
    if (exchangeGroupKey_ != null) {
      output.WriteRawTag(210, 1);
      output.WriteMessage(ExchangeGroupKey);
    }
    if (exchangeServerKey_ != null) {
      output.WriteRawTag(218, 1);
      output.WriteMessage(ExchangeServerKey);
    }
    // Unknown fields go last, after all known fields, in the order they were read.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  /// <summary>
  /// Must predict exactly the bytes InternalWriteTo emits, because the library uses it to size
  /// buffers and the length prefix when this message is embedded in another. Each present field
  /// counts one or two tag bytes plus its length-prefixed wrapper.
  /// </summary>
  public int CalculateSize() {
    // Starts at zero; absent fields add nothing.
    int size = 0;
    if (exchangeGroupId_ != null) {
      // The 1 is the single tag byte for fields 1 to 15. ComputeMessageSize counts the wrapper's
      // length prefix as well as its body, so a wrapper with a 5-byte body adds 1 + 1 + 5 = 7.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ExchangeGroupId);
    }
    if (exchangeServerId_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ExchangeServerId);
    }
    if (name_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Name);
    }
    if (displayName_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(DisplayName);
    }
    if (groupType_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(GroupType);
    }
    if (samAccountName_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SamAccountName);
    }
    if (sid_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Sid);
    }
    if (sidHistory_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SidHistory);
    }
    if (simpleDisplayName_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SimpleDisplayName);
    }
    if (recipientType_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(RecipientType);
    }
    if (recipientTypeDetails_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(RecipientTypeDetails);
    }
    if (windowsEmailAddress_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(WindowsEmailAddress);
    }
    if (notes_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Notes);
    }
    if (phoneticDisplayName_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(PhoneticDisplayName);
    }
    if (organizationalUnit_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(OrganizationalUnit);
    }
    if (seniorityIndex_ != null) {
      // The 2 is there because tags from 130 upward need two varint bytes, matching the two-byte
      // WriteRawTag calls in InternalWriteTo.
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SeniorityIndex);
    }
    if (isHierarchicalGroup_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(IsHierarchicalGroup);
    }
    if (isDirSynced_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(IsDirSynced);
    }
    if (identity_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Identity);
    }
    if (isValid_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(IsValid);
    }
    if (exchangeVersion_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExchangeVersion);
    }
    if (distinguishedName_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DistinguishedName);
    }
    if (guid_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Guid);
    }
    if (whenChangedUTC_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(WhenChangedUTC);
    }
    if (whenCreatedUTC_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(WhenCreatedUTC);
    }
    if (exchangeGroupKey_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExchangeGroupKey);
    }
    if (exchangeServerKey_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExchangeServerKey);
    }
    // Unknown fields report their own encoded size, including their tags.
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    // Returns 0 for a message with no fields set and no unknown fields.
    return size;
  }

  /// <summary>
  /// Merges other into this message field by field. Only fields present in other are touched, and a
  /// field present on both sides is merged into the existing wrapper instead of being replaced.
  /// </summary>
  public void MergeFrom(ExchangeGroup other) {
    // A null argument does nothing; it is not treated as an error.
    if (other == null) {
      return;
    }
    // A field absent in other leaves this message's value as it was, so merging can never clear a
    // field. To clear one, assign null through its setter.
    if (other.exchangeGroupId_ != null) {
      // Creates an empty wrapper first so the merge below has a target; the new wrapper goes in
      // through the setter.
      if (exchangeGroupId_ == null) {
        ExchangeGroupId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      // The field ends up with whatever the wrapper type's MergeFrom makes of both sides. This
      // message keeps its own wrapper instance instead of taking other's.
      ExchangeGroupId.MergeFrom(other.ExchangeGroupId);
    }
    if (other.exchangeServerId_ != null) {
      if (exchangeServerId_ == null) {
        ExchangeServerId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      ExchangeServerId.MergeFrom(other.ExchangeServerId);
    }
    if (other.name_ != null) {
      if (name_ == null) {
        Name = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Name.MergeFrom(other.Name);
    }
    if (other.displayName_ != null) {
      if (displayName_ == null) {
        DisplayName = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      DisplayName.MergeFrom(other.DisplayName);
    }
    if (other.groupType_ != null) {
      if (groupType_ == null) {
        GroupType = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      GroupType.MergeFrom(other.GroupType);
    }
    if (other.samAccountName_ != null) {
      if (samAccountName_ == null) {
        SamAccountName = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      SamAccountName.MergeFrom(other.SamAccountName);
    }
    if (other.sid_ != null) {
      if (sid_ == null) {
        Sid = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Sid.MergeFrom(other.Sid);
    }
    if (other.sidHistory_ != null) {
      if (sidHistory_ == null) {
        SidHistory = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      SidHistory.MergeFrom(other.SidHistory);
    }
    if (other.simpleDisplayName_ != null) {
      if (simpleDisplayName_ == null) {
        SimpleDisplayName = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      SimpleDisplayName.MergeFrom(other.SimpleDisplayName);
    }
    if (other.recipientType_ != null) {
      if (recipientType_ == null) {
        RecipientType = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      RecipientType.MergeFrom(other.RecipientType);
    }
    if (other.recipientTypeDetails_ != null) {
      if (recipientTypeDetails_ == null) {
        RecipientTypeDetails = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      RecipientTypeDetails.MergeFrom(other.RecipientTypeDetails);
    }
    if (other.windowsEmailAddress_ != null) {
      if (windowsEmailAddress_ == null) {
        WindowsEmailAddress = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      WindowsEmailAddress.MergeFrom(other.WindowsEmailAddress);
    }
    if (other.notes_ != null) {
      if (notes_ == null) {
        Notes = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Notes.MergeFrom(other.Notes);
    }
    if (other.phoneticDisplayName_ != null) {
      if (phoneticDisplayName_ == null) {
        PhoneticDisplayName = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      PhoneticDisplayName.MergeFrom(other.PhoneticDisplayName);
    }
    if (other.organizationalUnit_ != null) {
      if (organizationalUnit_ == null) {
        OrganizationalUnit = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      OrganizationalUnit.MergeFrom(other.OrganizationalUnit);
    }
    if (other.seniorityIndex_ != null) {
      if (seniorityIndex_ == null) {
        SeniorityIndex = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      SeniorityIndex.MergeFrom(other.SeniorityIndex);
    }
    // NullableBool fields go through the same create-then-merge steps as the string wrappers.
    if (other.isHierarchicalGroup_ != null) {
      if (isHierarchicalGroup_ == null) {
        IsHierarchicalGroup = new NullableBool();
      }
      IsHierarchicalGroup.MergeFrom(other.IsHierarchicalGroup);
    }
    if (other.isDirSynced_ != null) {
      if (isDirSynced_ == null) {
        IsDirSynced = new NullableBool();
      }
      IsDirSynced.MergeFrom(other.IsDirSynced);
    }
    if (other.identity_ != null) {
      if (identity_ == null) {
        Identity = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Identity.MergeFrom(other.Identity);
    }
    if (other.isValid_ != null) {
      if (isValid_ == null) {
        IsValid = new NullableBool();
      }
      IsValid.MergeFrom(other.IsValid);
    }
    if (other.exchangeVersion_ != null) {
      if (exchangeVersion_ == null) {
        ExchangeVersion = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      ExchangeVersion.MergeFrom(other.ExchangeVersion);
    }
    if (other.distinguishedName_ != null) {
      if (distinguishedName_ == null) {
        DistinguishedName = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      DistinguishedName.MergeFrom(other.DistinguishedName);
    }
    if (other.guid_ != null) {
      if (guid_ == null) {
        Guid = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Guid.MergeFrom(other.Guid);
    }
    if (other.whenChangedUTC_ != null) {
      if (whenChangedUTC_ == null) {
        WhenChangedUTC = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      WhenChangedUTC.MergeFrom(other.WhenChangedUTC);
    }
    if (other.whenCreatedUTC_ != null) {
      if (whenCreatedUTC_ == null) {
        WhenCreatedUTC = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      WhenCreatedUTC.MergeFrom(other.WhenCreatedUTC);
    }
    if (other.exchangeGroupKey_ != null) {
      if (exchangeGroupKey_ == null) {
        ExchangeGroupKey = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      ExchangeGroupKey.MergeFrom(other.ExchangeGroupKey);
    }
    if (other.exchangeServerKey_ != null) {
      if (exchangeServerKey_ == null) {
        ExchangeServerKey = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      ExchangeServerKey.MergeFrom(other.ExchangeServerKey);
    }
    // Adds other's unknown fields to this message's set, creating the set if needed. The result
    // stays null only when neither side has any.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Reads from a stream: ReadRawMessage calls into InternalMergeFrom. Because that method merges,
  /// calling this on a message that already has fields combines the old and new values instead of
  /// starting fresh.
  /// </summary>
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }

  /// <summary>
  /// Reads tags until the input ends and sends each one to its field. A field that appears more
  /// than once in the input merges every occurrence into the same wrapper, following the protobuf
  /// rule for embedded messages.
  /// </summary>
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, or at the end of this message's length-limited
    // slice when it is nested, and that ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Unrecognised tags go to _unknownFields so they survive being written out again. This
        // includes a known field number arriving with another wire type, such as field 1 as a
        // varint with tag 8. Where default sits in the switch has no effect on matching.
        default:
          // MergeFieldFrom reads the whole field, whatever its wire type, and appends it, creating
          // the set on first use.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        // Tag 10 is field 1, length-delimited. The wrapper is created only when absent, so
        // repeated occurrences merge into one.
        case 10: {
          if (exchangeGroupId_ == null) {
            ExchangeGroupId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          // ReadMessage reads the length prefix, limits reading to that many bytes and merges the
          // wrapper from them.
          input.ReadMessage(ExchangeGroupId);
          break;
        }
        case 18: {
          if (exchangeServerId_ == null) {
            ExchangeServerId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(ExchangeServerId);
          break;
        }
        case 26: {
          if (name_ == null) {
            Name = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Name);
          break;
        }
        case 34: {
          if (displayName_ == null) {
            DisplayName = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(DisplayName);
          break;
        }
        case 42: {
          if (groupType_ == null) {
            GroupType = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(GroupType);
          break;
        }
        case 50: {
          if (samAccountName_ == null) {
            SamAccountName = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(SamAccountName);
          break;
        }
        case 58: {
          if (sid_ == null) {
            Sid = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Sid);
          break;
        }
        case 66: {
          if (sidHistory_ == null) {
            SidHistory = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(SidHistory);
          break;
        }
        case 74: {
          if (simpleDisplayName_ == null) {
            SimpleDisplayName = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(SimpleDisplayName);
          break;
        }
        case 82: {
          if (recipientType_ == null) {
            RecipientType = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(RecipientType);
          break;
        }
        case 90: {
          if (recipientTypeDetails_ == null) {
            RecipientTypeDetails = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(RecipientTypeDetails);
          break;
        }
        case 98: {
          if (windowsEmailAddress_ == null) {
            WindowsEmailAddress = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(WindowsEmailAddress);
          break;
        }
        case 106: {
          if (notes_ == null) {
            Notes = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Notes);
          break;
        }
        case 114: {
          if (phoneticDisplayName_ == null) {
            PhoneticDisplayName = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(PhoneticDisplayName);
          break;
        }
        case 122: {
          if (organizationalUnit_ == null) {
            OrganizationalUnit = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(OrganizationalUnit);
          break;
        }
        // The switch sees the decoded tag value 130, not the two bytes 130 and 1 that carried it
        // on the wire. So fields 16 to 27 appear here as plain tags 130 through 218.
        case 130: {
          if (seniorityIndex_ == null) {
            SeniorityIndex = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(SeniorityIndex);
          break;
        }
        // Field 17, the first NullableBool on the read path: (17 << 3) | 2 = 138.
        case 138: {
          if (isHierarchicalGroup_ == null) {
            IsHierarchicalGroup = new NullableBool();
          }
          input.ReadMessage(IsHierarchicalGroup);
          break;
        }
        case 146: {
          if (isDirSynced_ == null) {
            IsDirSynced = new NullableBool();
          }
          input.ReadMessage(IsDirSynced);
          break;
        }
        case 154: {
          if (identity_ == null) {
            Identity = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Identity);
          break;
        }
        // Field 20, (20 << 3) | 2 = 162, another NullableBool read the same way.
        case 162: {
          if (isValid_ == null) {
            IsValid = new NullableBool();
          }
          input.ReadMessage(IsValid);
          break;
        }
        case 170: {
          if (exchangeVersion_ == null) {
            ExchangeVersion = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(ExchangeVersion);
          break;
        }
        case 178: {
          if (distinguishedName_ == null) {
            DistinguishedName = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(DistinguishedName);
          break;
        }
        case 186: {
          if (guid_ == null) {
            Guid = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Guid);
          break;
        }
        case 194: {
          if (whenChangedUTC_ == null) {
            WhenChangedUTC = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(WhenChangedUTC);
          break;
        }
        case 202: {
          if (whenCreatedUTC_ == null) {
            WhenCreatedUTC = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(WhenCreatedUTC);
          break;
        }
        case 210: {
          if (exchangeGroupKey_ == null) {
            ExchangeGroupKey = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(ExchangeGroupKey);
          break;
        }
        // Field 27, (27 << 3) | 2 = 218, the highest tag handled here. Any tag not listed, above
        // 218 or otherwise, goes to the default branch.
        case 218: {
          if (exchangeServerKey_ == null) {
            ExchangeServerKey = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(ExchangeServerKey);
          break;
        }
      }
    }
  }
}

}
#endregion Designer generated code
