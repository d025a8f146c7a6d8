/*
 * Holds one user schedule record as a Protocol Buffers message: an id, three strings, an enabled
 * flag, a scan-now flag, seven day flags each paired with a time string, and four optional
 * NullableString sub-messages. Output goes through WriteTo into InternalWriteTo, and CalculateSize
 * has to predict exactly the bytes InternalWriteTo emits. Input comes through Parser or
 * MergeFrom(CodedInputStream) into InternalMergeFrom, while MergeFrom(UserSchedule) lays another
 * instance's non-default values over this one. Fields at their default (0, false, empty string,
 * null) are never written, so after a round trip they look the same as unset ones. Fields the
 * reader does not recognise are kept in _unknownFields and carried through copying, equality,
 * hashing, writing and merging.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using NullableString = global::Ralvorix.Stream.GRPC.NullableString;
namespace Ralvorix.ScanningAPI.GRPC {
#region Messages
/// <summary>
/// the user schedule
/// </summary>
public sealed class UserSchedule : pb::IMessage<UserSchedule>, pb::IBufferMessage
{
  /// <summary>
  /// The factory gives each parse a fresh empty instance, which InternalMergeFrom then fills from
  /// the input.
  /// </summary>
  private static readonly pb::MessageParser<UserSchedule> _parser = new pb::MessageParser<UserSchedule>(() => new UserSchedule());
  /// <summary>
  /// Stays null until a tag with no matching case is read. It then keeps those raw fields so that
  /// writing the message again reproduces them.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  /// <summary>
  /// A wire tag is the field number shifted left three bits, OR'd with the wire type. Field 1 with
  /// varint type 0 gives tag 8, the value written in InternalWriteTo and matched in
  /// InternalMergeFrom.
  /// </summary>
  public const int UserScheduleIdFieldNumber = 1;
  private int userScheduleId_;

  public const int AsServerIdFieldNumber = 2;
  /// <summary>
  /// String fields start as "" and their setters reject null, so the Length checks in GetHashCode,
  /// CalculateSize, InternalWriteTo and MergeFrom never meet a null.
  /// </summary>
  private string asServerId_ = "";

  public const int ScanTargetFieldNumber = 3;
  private string scanTarget_ = "";

  public const int NetBiosDomainFieldNumber = 4;
  private string netBiosDomain_ = "";

  public const int EnabledFieldNumber = 5;
  private bool enabled_;

  public const int ScanNowFieldNumber = 6;
  private bool scanNow_;

  public const int Day1FieldNumber = 7;
  private bool day1_;

  public const int Day2FieldNumber = 8;
  private bool day2_;

  public const int Day3FieldNumber = 9;
  private bool day3_;

  public const int Day4FieldNumber = 10;
  private bool day4_;

  public const int Day5FieldNumber = 11;
  private bool day5_;

  public const int Day6FieldNumber = 12;
  private bool day6_;

  public const int Day7FieldNumber = 13;
  private bool day7_;

  /// <summary>
  /// Field 14 is length-delimited (type 2), so its tag is (14&lt;&lt;3)|2 = 114. That is below 128
  /// and still fits in one tag byte.
  /// </summary>
  public const int Day1TimeFieldNumber = 14;
  private string day1Time_ = "";

  public const int Day2TimeFieldNumber = 15;
  private string day2Time_ = "";

  /// <summary>
  /// Field 16 gives tag (16&lt;&lt;3)|2 = 130, which is 128 or more and so takes two varint bytes,
  /// 130 then 1. From this field on, the written tags are two bytes long and CalculateSize adds 2
  /// instead of 1.
  /// </summary>
  public const int Day3TimeFieldNumber = 16;
  private string day3Time_ = "";

  public const int Day4TimeFieldNumber = 17;
  private string day4Time_ = "";

  public const int Day5TimeFieldNumber = 18;
  private string day5Time_ = "";

  public const int Day6TimeFieldNumber = 19;
  private string day6Time_ = "";

  public const int Day7TimeFieldNumber = 20;
  private string day7Time_ = "";

  public const int LastScannedFieldNumber = 21;
  /// <summary>
  /// For these sub-message fields, null means absent. A present NullableString with empty content
  /// is a different state: it is written, hashed and compared.
  /// </summary>
  private NullableString lastScanned_;

  public const int DescriptionFieldNumber = 22;
  private NullableString description_;

  public const int ErrorTextFieldNumber = 23;
  private NullableString errorText_;

  public const int CloudIdFieldNumber = 24;
  private NullableString cloudId_;

  /// <summary>
  /// Parser.ParseFrom builds a new instance through the factory above and reads into it through
  /// InternalMergeFrom.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<UserSchedule> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 46 is this message's position among the message types of the reflection descriptor and
    // has to stay in step with it.
    get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[46]; }
  }

  /// <summary>
  /// The interface member returns the same static descriptor, so reflection sees one schema whether
  /// it goes through the type or through an instance.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UserSchedule() {
  }

  /// <summary>
  /// Copies every field. Strings are immutable and shared as they are, but each non-null
  /// NullableString and the unknown-field set are cloned, so changing the copy's sub-messages
  /// leaves the source untouched.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UserSchedule(UserSchedule other) : this() {
    userScheduleId_ = other.userScheduleId_;
    asServerId_ = other.asServerId_;
    scanTarget_ = other.scanTarget_;
    netBiosDomain_ = other.netBiosDomain_;
    enabled_ = other.enabled_;
    scanNow_ = other.scanNow_;
    day1_ = other.day1_;
    day2_ = other.day2_;
    day3_ = other.day3_;
    day4_ = other.day4_;
    day5_ = other.day5_;
    day6_ = other.day6_;
    day7_ = other.day7_;
    day1Time_ = other.day1Time_;
    day2Time_ = other.day2Time_;
    day3Time_ = other.day3Time_;
    day4Time_ = other.day4Time_;
    day5Time_ = other.day5Time_;
    day6Time_ = other.day6Time_;
    day7Time_ = other.day7Time_;
    lastScanned_ = other.lastScanned_ != null ? other.lastScanned_.Clone() : null;
    description_ = other.description_ != null ? other.description_.Clone() : null;
    errorText_ = other.errorText_ != null ? other.errorText_.Clone() : null;
    cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  /// <summary>
  /// Deep copy through the copy constructor. Its sub-messages are separate objects from this
  /// instance's.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UserSchedule Clone() {
    return new UserSchedule(this);
  }

  /// <summary>
  /// 0 is the default value: it is neither written nor hashed, and MergeFrom never copies it over a
  /// non-zero id.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int UserScheduleId {
    get { return userScheduleId_; }
    set {
      userScheduleId_ = value;
    }
  }

  /// <summary>
  /// CheckNotNull throws ArgumentNullException on null. Assigning "" is the way to clear the value,
  /// and an empty string is then left off the wire.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string AsServerId {
    get { return asServerId_; }
    set {
      asServerId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ScanTarget {
    get { return scanTarget_; }
    set {
      scanTarget_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string NetBiosDomain {
    get { return netBiosDomain_; }
    set {
      netBiosDomain_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Enabled {
    get { return enabled_; }
    set {
      enabled_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool ScanNow {
    get { return scanNow_; }
    set {
      scanNow_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Day1 {
    get { return day1_; }
    set {
      day1_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Day2 {
    get { return day2_; }
    set {
      day2_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Day3 {
    get { return day3_; }
    set {
      day3_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Day4 {
    get { return day4_; }
    set {
      day4_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Day5 {
    get { return day5_; }
    set {
      day5_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Day6 {
    get { return day6_; }
    set {
      day6_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Day7 {
    get { return day7_; }
    set {
      day7_ = value;
    }
  }

  /// <summary>
  /// The day time strings take any non-null text. Nothing here checks a time format or ties the
  /// string to its Day flag.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Day1Time {
    get { return day1Time_; }
    set {
      day1Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Day2Time {
    get { return day2Time_; }
    set {
      day2Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Day3Time {
    get { return day3Time_; }
    set {
      day3Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Day4Time {
    get { return day4Time_; }
    set {
      day4Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Day5Time {
    get { return day5Time_; }
    set {
      day5Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Day6Time {
    get { return day6Time_; }
    set {
      day6Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Day7Time {
    get { return day7Time_; }
    set {
      day7Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>
  /// The setter stores the reference it is given without copying it and accepts null, which makes
  /// the field absent. Later changes to the passed object show up in this message.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public NullableString LastScanned {
    get { return lastScanned_; }
    set {
      lastScanned_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public NullableString Description {
    get { return description_; }
    set {
      description_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public NullableString ErrorText {
    get { return errorText_; }
    set {
      errorText_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public NullableString CloudId {
    get { return cloudId_; }
    set {
      cloudId_ = value;
    }
  }

  /// <summary>
  /// The "as" cast yields null for any other type, and the typed overload then returns false.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as UserSchedule);
  }

  /// <summary>
  /// Compares field by field and stops at the first difference. Strings are compared by value with
  /// ==, sub-messages with object.Equals, and the unknown fields must match as well.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(UserSchedule other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (UserScheduleId != other.UserScheduleId) return false;
    if (AsServerId != other.AsServerId) return false;
    if (ScanTarget != other.ScanTarget) return false;
    if (NetBiosDomain != other.NetBiosDomain) return false;
    if (Enabled != other.Enabled) return false;
    if (ScanNow != other.ScanNow) return false;
    if (Day1 != other.Day1) return false;
    if (Day2 != other.Day2) return false;
    if (Day3 != other.Day3) return false;
    if (Day4 != other.Day4) return false;
    if (Day5 != other.Day5) return false;
    if (Day6 != other.Day6) return false;
    if (Day7 != other.Day7) return false;
    if (Day1Time != other.Day1Time) return false;
    if (Day2Time != other.Day2Time) return false;
    if (Day3Time != other.Day3Time) return false;
    if (Day4Time != other.Day4Time) return false;
    if (Day5Time != other.Day5Time) return false;
    if (Day6Time != other.Day6Time) return false;
    if (Day7Time != other.Day7Time) return false;
    // object.Equals is true when both sides are null and false when only one side is null;
    // otherwise it defers to NullableString's own Equals.
    if (!object.Equals(LastScanned, other.LastScanned)) return false;
    if (!object.Equals(Description, other.Description)) return false;
    if (!object.Equals(ErrorText, other.ErrorText)) return false;
    if (!object.Equals(CloudId, other.CloudId)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts from 1 and XORs in only the non-default fields, so equal messages get equal hashes.
    // Boolean true hashes to 1, so set flags cancel in pairs: with only Day1 and Day2 true, 1^1^1
    // = 1, the same hash as with no flags set. Equals still tells such cases apart.
    int hash = 1;
    if (UserScheduleId != 0) hash ^= UserScheduleId.GetHashCode();
    if (AsServerId.Length != 0) hash ^= AsServerId.GetHashCode();
    if (ScanTarget.Length != 0) hash ^= ScanTarget.GetHashCode();
    if (NetBiosDomain.Length != 0) hash ^= NetBiosDomain.GetHashCode();
    if (Enabled != false) hash ^= Enabled.GetHashCode();
    if (ScanNow != false) hash ^= ScanNow.GetHashCode();
    if (Day1 != false) hash ^= Day1.GetHashCode();
    if (Day2 != false) hash ^= Day2.GetHashCode();
    if (Day3 != false) hash ^= Day3.GetHashCode();
    if (Day4 != false) hash ^= Day4.GetHashCode();
    if (Day5 != false) hash ^= Day5.GetHashCode();
    if (Day6 != false) hash ^= Day6.GetHashCode();
    if (Day7 != false) hash ^= Day7.GetHashCode();
    if (Day1Time.Length != 0) hash ^= Day1Time.GetHashCode();
    if (Day2Time.Length != 0) hash ^= Day2Time.GetHashCode();
    if (Day3Time.Length != 0) hash ^= Day3Time.GetHashCode();
    if (Day4Time.Length != 0) hash ^= Day4Time.GetHashCode();
    if (Day5Time.Length != 0) hash ^= Day5Time.GetHashCode();
    if (Day6Time.Length != 0) hash ^= Day6Time.GetHashCode();
    if (Day7Time.Length != 0) hash ^= Day7Time.GetHashCode();
    if (lastScanned_ != null) hash ^= LastScanned.GetHashCode();
    if (description_ != null) hash ^= Description.GetHashCode();
    if (errorText_ != null) hash ^= ErrorText.GetHashCode();
    if (cloudId_ != null) hash ^= CloudId.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  /// <summary>
  /// Returns the message as JSON text, for logging and debugging.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// WriteRawMessage routes through the library's buffer writer into InternalWriteTo below.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    output.WriteRawMessage(this);
  }

  /// <summary>
  /// Writes fields in ascending field-number order, each one only if it differs from its default.
  /// The tags written here must match the cases in InternalMergeFrom.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (UserScheduleId != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(UserScheduleId);
    }
    if (AsServerId.Length != 0) {
      // Tag 18 = (2<<3)|2: field 2 written as a length-delimited string.
      output.WriteRawTag(18);
      output.WriteString(AsServerId);
    }
    if (ScanTarget.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(ScanTarget);
    }
    if (NetBiosDomain.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(NetBiosDomain);
    }
    if (Enabled != false) {
      // Tag 40 = (5<<3)|0: field 5 as a varint, and the bool takes one byte.
      output.WriteRawTag(40);
      output.WriteBool(Enabled);
    }
    if (ScanNow != false) {
      output.WriteRawTag(48);
      output.WriteBool(ScanNow);
    }
    if (Day1 != false) {
      output.WriteRawTag(56);
      output.WriteBool(Day1);
    }
    if (Day2 != false) {
      output.WriteRawTag(64);
      output.WriteBool(Day2);
    }
    if (Day3 != false) {
      output.WriteRawTag(72);
      output.WriteBool(Day3);
    }
    if (Day4 != false) {
      output.WriteRawTag(80);
      output.WriteBool(Day4);
    }
    if (Day5 != false) {
      output.WriteRawTag(88);
      output.WriteBool(Day5);
    }
    if (Day6 != false) {
      output.WriteRawTag(96);
      output.WriteBool(Day6);
    }
    if (Day7 != false) {
      output.WriteRawTag(104);
      output.WriteBool(Day7);
    }
    if (Day1Time.Length != 0) {
      output.WriteRawTag(114);
      output.WriteString(Day1Time);
    }
    if (Day2Time.Length != 0) {
      output.WriteRawTag(122);
      output.WriteString(Day2Time);
    }
    if (Day3Time.Length != 0) {
      // 130 then 1 is the two-byte varint for tag 130, which is field 16 as a string.
      output.WriteRawTag(130, 1);
      output.WriteString(Day3Time);
    }
    if (Day4Time.Length != 0) {
      output.WriteRawTag(138, 1);
      output.WriteString(Day4Time);
    }
    if (Day5Time.Length != 0) {
      output.WriteRawTag(146, 1);
      output.WriteString(Day5Time);
    }
    if (Day6Time.Length != 0) {
      output.WriteRawTag(154, 1);
      output.WriteString(Day6Time);
    }
    if (Day7Time.Length != 0) {
      output.WriteRawTag(162, 1);
      output.WriteString(Day7Time);
    }
    if (lastScanned_ != null) {
      // Tag (21<<3)|2 = 170 is sent as 170 then 1. WriteMessage puts the sub-message's length
      // before its bytes.
      output.WriteRawTag(170, 1);
      output.WriteMessage(LastScanned);
    }
    if (description_ != null) {
      output.WriteRawTag(178, 1);
      output.WriteMessage(Description);
    }
    if (errorText_ != null) {
      output.WriteRawTag(186, 1);
      output.WriteMessage(ErrorText);
    }
    if (cloudId_ != null) {
      output.WriteRawTag(194, 1);
      output.WriteMessage(CloudId);
    }
    // Unknown fields are written last, after all known ones.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (UserScheduleId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(UserScheduleId);
    }
    if (AsServerId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(AsServerId);
    }
    if (ScanTarget.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ScanTarget);
    }
    if (NetBiosDomain.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(NetBiosDomain);
    }
    if (Enabled != false) {
      // One byte for tag (5<<3)|0 = 40 plus one byte for the bool value.
      size += 1 + 1;
    }
    if (ScanNow != false) {
      size += 1 + 1;
    }
    if (Day1 != false) {
      size += 1 + 1;
    }
    if (Day2 != false) {
      size += 1 + 1;
    }
    if (Day3 != false) {
      size += 1 + 1;
    }
    if (Day4 != false) {
      size += 1 + 1;
    }
    if (Day5 != false) {
      size += 1 + 1;
    }
    if (Day6 != false) {
      size += 1 + 1;
    }
    if (Day7 != false) {
      size += 1 + 1;
    }
    if (Day1Time.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Day1Time);
    }
    if (Day2Time.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Day2Time);
    }
    if (Day3Time.Length != 0) {
      // 2 because tag 130 takes two varint bytes. ComputeStringSize includes the length prefix, so
      // "08:00" counts 2 + 1 + 5 = 8.
      size += 2 + pb::CodedOutputStream.ComputeStringSize(Day3Time);
    }
    if (Day4Time.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(Day4Time);
    }
    if (Day5Time.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(Day5Time);
    }
    if (Day6Time.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(Day6Time);
    }
    if (Day7Time.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(Day7Time);
    }
    if (lastScanned_ != null) {
      // ComputeMessageSize includes the length prefix in front of the NullableString's own bytes.
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastScanned);
    }
    if (description_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Description);
    }
    if (errorText_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ErrorText);
    }
    if (cloudId_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CloudId);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// A null argument leaves this message unchanged. Scalars are copied only when the other message
  /// holds a non-default value, so with Enabled true here and false in other, Enabled stays true. A
  /// field can therefore not be cleared by merging.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(UserSchedule other) {
    if (other == null) {
      return;
    }
    if (other.UserScheduleId != 0) {
      UserScheduleId = other.UserScheduleId;
    }
    if (other.AsServerId.Length != 0) {
      AsServerId = other.AsServerId;
    }
    if (other.ScanTarget.Length != 0) {
      ScanTarget = other.ScanTarget;
    }
    if (other.NetBiosDomain.Length != 0) {
      NetBiosDomain = other.NetBiosDomain;
    }
    if (other.Enabled != false) {
      Enabled = other.Enabled;
    }
    if (other.ScanNow != false) {
      ScanNow = other.ScanNow;
    }
    if (other.Day1 != false) {
      Day1 = other.Day1;
    }
    if (other.Day2 != false) {
      Day2 = other.Day2;
    }
    if (other.Day3 != false) {
      Day3 = other.Day3;
    }
    if (other.Day4 != false) {
      Day4 = other.Day4;
    }
    if (other.Day5 != false) {
      Day5 = other.Day5;
    }
    if (other.Day6 != false) {
      Day6 = other.Day6;
    }
    if (other.Day7 != false) {
      Day7 = other.Day7;
    }
    if (other.Day1Time.Length != 0) {
      Day1Time = other.Day1Time;
    }
    if (other.Day2Time.Length != 0) {
      Day2Time = other.Day2Time;
    }
    if (other.Day3Time.Length != 0) {
      Day3Time = other.Day3Time;
    }
    if (other.Day4Time.Length != 0) {
      Day4Time = other.Day4Time;
    }
    if (other.Day5Time.Length != 0) {
      Day5Time = other.Day5Time;
    }
    if (other.Day6Time.Length != 0) {
      Day6Time = other.Day6Time;
    }
    if (other.Day7Time.Length != 0) {
      Day7Time = other.Day7Time;
    }
    if (other.lastScanned_ != null) {
      // An empty NullableString is created first so that the other one's content is merged field
      // by field rather than replacing the reference. This instance never shares the other's
      // sub-message object.
      if (lastScanned_ == null) {
        LastScanned = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      LastScanned.MergeFrom(other.LastScanned);
    }
    if (other.description_ != null) {
      if (description_ == null) {
        Description = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Description.MergeFrom(other.Description);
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
    // Combines both unknown-field sets. When both are null the result stays null.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// ReadRawMessage routes through the library's buffer reader into InternalMergeFrom below.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }

  /// <summary>
  /// Reads tags until ReadTag returns 0 at the end of input. If a scalar field appears twice, the
  /// later value wins, and a repeated sub-message field is merged into the same object.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Any tag without a case ends up here, including a known field number sent with an
          // unexpected wire type. Field 1 sent length-delimited has tag (1<<3)|2 = 10, matches no
          // case, and is kept as unknown.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 8: {
          UserScheduleId = input.ReadInt32();
          break;
        }
        case 18: {
          AsServerId = input.ReadString();
          break;
        }
        case 26: {
          ScanTarget = input.ReadString();
          break;
        }
        case 34: {
          NetBiosDomain = input.ReadString();
          break;
        }
        case 40: {
          Enabled = input.ReadBool();
          break;
        }
        case 48: {
          ScanNow = input.ReadBool();
          break;
        }
        case 56: {
          Day1 = input.ReadBool();
          break;
        }
        case 64: {
          Day2 = input.ReadBool();
          break;
        }
        case 72: {
          Day3 = input.ReadBool();
          break;
        }
        case 80: {
          Day4 = input.ReadBool();
          break;
        }
        case 88: {
          Day5 = input.ReadBool();
          break;
        }
        case 96: {
          Day6 = input.ReadBool();
          break;
        }
        case 104: {
          Day7 = input.ReadBool();
          break;
        }
        case 114: {
          Day1Time = input.ReadString();
          break;
        }
        case 122: {
          Day2Time = input.ReadString();
          break;
        }
        // ReadTag returns the decoded varint, so the two bytes 130 and 1 arrive as the single
        // value 2 + 1*128 = 130.
        case 130: {
          Day3Time = input.ReadString();
          break;
        }
        case 138: {
          Day4Time = input.ReadString();
          break;
        }
        case 146: {
          Day5Time = input.ReadString();
          break;
        }
        case 154: {
          Day6Time = input.ReadString();
          break;
        }
        case 162: {
          Day7Time = input.ReadString();
          break;
        }
        case 170: {
          // The sub-message is created only if it is absent, so a second occurrence of field 21
          // merges into the existing object instead of replacing it.
          if (lastScanned_ == null) {
            LastScanned = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(LastScanned);
          break;
        }
        case 178: {
          if (description_ == null) {
            Description = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Description);
          break;
        }
        case 186: {
          if (errorText_ == null) {
            ErrorText = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(ErrorText);
          break;
        }
        case 194: {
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

#endregion Designer generated code
