/*
 * AdsiSchedule is a protobuf message for one schedule record. It holds an id, three text settings,
 * a scan type, two flags, seven day flags each paired with a time string, and four optional
 * NullableString submessages. Bytes come in through Parser or MergeFrom(CodedInputStream), which
 * hand off to InternalMergeFrom; that method routes each tag to a property setter. Bytes go out
 * through WriteTo, which calls InternalWriteTo, and CalculateSize must predict that output byte
 * for byte. Scalar fields follow the proto3 default rule: a zero, false or empty value is not
 * written, not hashed and not merged. Any field this class does not recognize is kept in
 * _unknownFields and written back out unchanged.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {
  #region Messages
  /// <summary>
  /// A flat message with 25 numbered fields; every member below reads or writes the private backing
  /// fields directly, so adding a field means touching the copy constructor, Equals, GetHashCode,
  /// InternalWriteTo, CalculateSize and both MergeFrom paths together.
  /// </summary>
  public sealed class AdsiSchedule : pb::IMessage<AdsiSchedule>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One shared parser for the type; its factory makes a fresh empty instance for each parse, so
    /// parsed messages never share state.
    /// </summary>
    private static readonly pb::MessageParser<AdsiSchedule> _parser = new pb::MessageParser<AdsiSchedule>(() => new AdsiSchedule());
    /// <summary>
    /// Stays null until an unrecognized tag is read or merged in; every method that touches it
    /// checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Entry point for decoding bytes into a new AdsiSchedule, e.g.
    /// AdsiSchedule.Parser.ParseFrom(bytes).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AdsiSchedule> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 7 is this message's position among the message types of the schema file. It must
      // follow the declaration order there, or reflection will describe a different message.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[7]; }
    }

    /// <summary>
    /// The explicit interface member forwards to the static descriptor, so reflection through
    /// IMessage and through the type name agree.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// A new instance has every scalar at its default (0, false, empty string) and every submessage
    /// null, so it serializes to zero bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AdsiSchedule() {
    }

    /// <summary>
    /// A deep copy: value types and strings are assigned directly because strings are immutable,
    /// while submessages are cloned so edits to the copy cannot reach the original.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AdsiSchedule(AdsiSchedule other) : this() {
      adsiScheduleId_ = other.adsiScheduleId_;
      asServerId_ = other.asServerId_;
      scanType_ = other.scanType_;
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
      // A null submessage stays null in the copy, which keeps "absent" distinct from "present but
      // empty" across a clone.
      lastScanned_ = other.lastScanned_ != null ? other.lastScanned_.Clone() : null;
      description_ = other.description_ != null ? other.description_.Clone() : null;
      errorText_ = other.errorText_ != null ? other.errorText_.Clone() : null;
      cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
      // Unknown fields are cloned as well, so a copy re-serializes to the same bytes as the
      // source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AdsiSchedule Clone() {
      // Same result as the copy constructor; this is the form IDeepCloneable callers use.
      return new AdsiSchedule(this);
    }

    /// <summary>Field number for the "AdsiScheduleId" field.</summary>
    public const int AdsiScheduleIdFieldNumber = 1;
    /// <summary>
    /// Plain int with no range check; 0 is the unset value and is never written to the wire.
    /// </summary>
    private int adsiScheduleId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AdsiScheduleId {
      get { return adsiScheduleId_; }
      set {
        adsiScheduleId_ = value;
      }
    }

    /// <summary>Field number for the "AsServerId" field.</summary>
    public const int AsServerIdFieldNumber = 2;
    /// <summary>
    /// Starts as an empty string so the property is never null; the setter rejects null through
    /// CheckNotNull, which throws ArgumentNullException. The .Length checks in the write, size,
    /// hash and merge paths rely on this.
    /// </summary>
    private string asServerId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AsServerId {
      get { return asServerId_; }
      set {
        asServerId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ScanType" field.</summary>
    public const int ScanTypeFieldNumber = 3;
    /// <summary>
    /// Stored as a bare int rather than an enum, so any value, including a negative one, is
    /// accepted and round-tripped.
    /// </summary>
    private int scanType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ScanType {
      get { return scanType_; }
      set {
        scanType_ = value;
      }
    }

    /// <summary>Field number for the "ScanTarget" field.</summary>
    public const int ScanTargetFieldNumber = 4;
    private string scanTarget_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ScanTarget {
      get { return scanTarget_; }
      set {
        scanTarget_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "NetBiosDomain" field.</summary>
    public const int NetBiosDomainFieldNumber = 5;
    private string netBiosDomain_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string NetBiosDomain {
      get { return netBiosDomain_; }
      set {
        netBiosDomain_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Enabled" field.</summary>
    public const int EnabledFieldNumber = 6;
    /// <summary>
    /// As with all bool fields here, false is the unset value: it is not written and it cannot
    /// override true during a merge.
    /// </summary>
    private bool enabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Enabled {
      get { return enabled_; }
      set {
        enabled_ = value;
      }
    }

    /// <summary>Field number for the "ScanNow" field.</summary>
    public const int ScanNowFieldNumber = 7;
    private bool scanNow_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ScanNow {
      get { return scanNow_; }
      set {
        scanNow_ = value;
      }
    }

    /// <summary>Field number for the "Day1" field.</summary>
    public const int Day1FieldNumber = 8;
    /// <summary>
    /// The seven day flags are independent of one another and of the matching DayNTime strings;
    /// nothing in this class ties a set flag to a non-empty time.
    /// </summary>
    private bool day1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Day1 {
      get { return day1_; }
      set {
        day1_ = value;
      }
    }

    /// <summary>Field number for the "Day2" field.</summary>
    public const int Day2FieldNumber = 9;
    private bool day2_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Day2 {
      get { return day2_; }
      set {
        day2_ = value;
      }
    }

    /// <summary>Field number for the "Day3" field.</summary>
    public const int Day3FieldNumber = 10;
    private bool day3_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Day3 {
      get { return day3_; }
      set {
        day3_ = value;
      }
    }

    /// <summary>Field number for the "Day4" field.</summary>
    public const int Day4FieldNumber = 11;
    private bool day4_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Day4 {
      get { return day4_; }
      set {
        day4_ = value;
      }
    }

    /// <summary>Field number for the "Day5" field.</summary>
    public const int Day5FieldNumber = 12;
    private bool day5_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Day5 {
      get { return day5_; }
      set {
        day5_ = value;
      }
    }

    /// <summary>Field number for the "Day6" field.</summary>
    public const int Day6FieldNumber = 13;
    private bool day6_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Day6 {
      get { return day6_; }
      set {
        day6_ = value;
      }
    }

    /// <summary>Field number for the "Day7" field.</summary>
    public const int Day7FieldNumber = 14;
    private bool day7_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Day7 {
      get { return day7_; }
      set {
        day7_ = value;
      }
    }

    /// <summary>Field number for the "Day1Time" field.</summary>
    public const int Day1TimeFieldNumber = 15;
    /// <summary>
    /// Free-form text with no format validation here; any non-null string, empty included, is
    /// accepted, and empty means "not sent".
    /// </summary>
    private string day1Time_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Day1Time {
      get { return day1Time_; }
      set {
        day1Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Day2Time" field.</summary>
    public const int Day2TimeFieldNumber = 16;
    private string day2Time_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Day2Time {
      get { return day2Time_; }
      set {
        day2Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Day3Time" field.</summary>
    public const int Day3TimeFieldNumber = 17;
    private string day3Time_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Day3Time {
      get { return day3Time_; }
      set {
        day3Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Day4Time" field.</summary>
    public const int Day4TimeFieldNumber = 18;
    private string day4Time_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Day4Time {
      get { return day4Time_; }
      set {
        day4Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Day5Time" field.</summary>
    public const int Day5TimeFieldNumber = 19;
    private string day5Time_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Day5Time {
      get { return day5Time_; }
      set {
        day5Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Day6Time" field.</summary>
    public const int Day6TimeFieldNumber = 20;
    private string day6Time_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Day6Time {
      get { return day6Time_; }
      set {
        day6Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Day7Time" field.</summary>
    public const int Day7TimeFieldNumber = 21;
    private string day7Time_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Day7Time {
      get { return day7Time_; }
      set {
        day7Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LastScanned" field.</summary>
    public const int LastScannedFieldNumber = 22;
    /// <summary>
    /// Unlike the string fields, the submessage fields may be null, which means the field is
    /// absent. An empty NullableString instance counts as present and is still written.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString lastScanned_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Stream.GRPC.NullableString LastScanned {
      get { return lastScanned_; }
      set {
        // The setter accepts null, which clears the field; it does no copy, so the caller and this
        // message share the assigned instance.
        lastScanned_ = value;
      }
    }

    /// <summary>Field number for the "Description" field.</summary>
    public const int DescriptionFieldNumber = 23;
    private global::Ralvorix.Stream.GRPC.NullableString description_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Stream.GRPC.NullableString Description {
      get { return description_; }
      set {
        description_ = value;
      }
    }

    /// <summary>Field number for the "ErrorText" field.</summary>
    public const int ErrorTextFieldNumber = 24;
    private global::Ralvorix.Stream.GRPC.NullableString errorText_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Stream.GRPC.NullableString ErrorText {
      get { return errorText_; }
      set {
        errorText_ = value;
      }
    }

    /// <summary>Field number for the "CloudId" field.</summary>
    public const int CloudIdFieldNumber = 25;
    private global::Ralvorix.Stream.GRPC.NullableString cloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Stream.GRPC.NullableString CloudId {
      get { return cloudId_; }
      set {
        cloudId_ = value;
      }
    }

    /// <summary>
    /// Falls back to the typed overload; the as-cast turns any non-AdsiSchedule argument into null,
    /// which then compares unequal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as AdsiSchedule);
    }

    /// <summary>
    /// Field-by-field value equality, in field-number order, that stops at the first difference.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AdsiSchedule other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (AdsiScheduleId != other.AdsiScheduleId) return false;
      // String != on C# strings compares by ordinal value, so case and culture differences count
      // as unequal.
      if (AsServerId != other.AsServerId) return false;
      if (ScanType != other.ScanType) return false;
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
      // object.Equals treats two nulls as equal and one null as unequal; otherwise it defers to
      // NullableString's own value equality.
      if (!object.Equals(LastScanned, other.LastScanned)) return false;
      if (!object.Equals(Description, other.Description)) return false;
      if (!object.Equals(ErrorText, other.ErrorText)) return false;
      if (!object.Equals(CloudId, other.CloudId)) return false;
      // Unknown fields take part in equality, so two messages that differ only in unrecognized
      // data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Combines the hash of each field with XOR, starting from 1 and skipping defaults, so equal
    /// messages produce equal hashes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (AdsiScheduleId != 0) hash ^= AdsiScheduleId.GetHashCode();
      if (AsServerId.Length != 0) hash ^= AsServerId.GetHashCode();
      if (ScanType != 0) hash ^= ScanType.GetHashCode();
      if (ScanTarget.Length != 0) hash ^= ScanTarget.GetHashCode();
      if (NetBiosDomain.Length != 0) hash ^= NetBiosDomain.GetHashCode();
      if (Enabled != false) hash ^= Enabled.GetHashCode();
      if (ScanNow != false) hash ^= ScanNow.GetHashCode();
      // A true bool hashes to 1, so each set flag XORs the same value and pairs cancel: with
      // Enabled and ScanNow both true and all else default, hash is 1 ^ 1 ^ 1 = 1.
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
      // The check is on the field rather than the property, so a present but empty submessage
      // still contributes its hash.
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
    /// Renders the message as JSON for logs and debugging; the output is not meant to be parsed
    /// back.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// WriteRawMessage routes to InternalWriteTo below through IBufferMessage, so all encoding
    /// logic lives there.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    /// <summary>
    /// Writes fields in ascending field-number order. Each tag is (field number &lt;&lt; 3) | wire
    /// type, with wire type 0 for varints and 2 for length-delimited data.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (AdsiScheduleId != 0) {
        // 8 = (1 << 3) | 0: field 1, varint.
        output.WriteRawTag(8);
        output.WriteInt32(AdsiScheduleId);
      }
      if (AsServerId.Length != 0) {
        // 18 = (2 << 3) | 2: field 2, length-delimited string.
        output.WriteRawTag(18);
        output.WriteString(AsServerId);
      }
      if (ScanType != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(ScanType);
      }
      if (ScanTarget.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(ScanTarget);
      }
      if (NetBiosDomain.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(NetBiosDomain);
      }
      if (Enabled != false) {
        output.WriteRawTag(48);
        output.WriteBool(Enabled);
      }
      if (ScanNow != false) {
        output.WriteRawTag(56);
        output.WriteBool(ScanNow);
      }
      if (Day1 != false) {
        // 64 = (8 << 3) | 0 for Day1. Day2 through Day7 step by 8, up to 112 for field 14.
        output.WriteRawTag(64);
        output.WriteBool(Day1);
      }
      if (Day2 != false) {
        output.WriteRawTag(72);
        output.WriteBool(Day2);
      }
      if (Day3 != false) {
        output.WriteRawTag(80);
        output.WriteBool(Day3);
      }
      if (Day4 != false) {
        output.WriteRawTag(88);
        output.WriteBool(Day4);
      }
      if (Day5 != false) {
        output.WriteRawTag(96);
        output.WriteBool(Day5);
      }
      if (Day6 != false) {
        output.WriteRawTag(104);
        output.WriteBool(Day6);
      }
      if (Day7 != false) {
        output.WriteRawTag(112);
        output.WriteBool(Day7);
      }
      if (Day1Time.Length != 0) {
        // 122 = (15 << 3) | 2 is the last tag that fits in one varint byte, since 127 is the
        // one-byte limit.
        output.WriteRawTag(122);
        output.WriteString(Day1Time);
      }
      if (Day2Time.Length != 0) {
        // Field 16 gives (16 << 3) | 2 = 130, which needs two varint bytes: 0x82 then 0x01,
        // written here as 130, 1.
        output.WriteRawTag(130, 1);
        output.WriteString(Day2Time);
      }
      if (Day3Time.Length != 0) {
        output.WriteRawTag(138, 1);
        output.WriteString(Day3Time);
      }
      if (Day4Time.Length != 0) {
        output.WriteRawTag(146, 1);
        output.WriteString(Day4Time);
      }
      if (Day5Time.Length != 0) {
        output.WriteRawTag(154, 1);
        output.WriteString(Day5Time);
      }
      if (Day6Time.Length != 0) {
        output.WriteRawTag(162, 1);
        output.WriteString(Day6Time);
      }
      if (Day7Time.Length != 0) {
        output.WriteRawTag(170, 1);
        output.WriteString(Day7Time);
      }
      // Submessage presence is tested on the backing field; a non-null but empty NullableString is
      // still emitted as its tag plus a zero length.
      if (lastScanned_ != null) {
        // 178 = (22 << 3) | 2. For any tag from 128 to 255 the varint's first byte equals the
        // value and the second is 1, which is why all these pairs end in 1.
        output.WriteRawTag(178, 1);
        output.WriteMessage(LastScanned);
      }
      if (description_ != null) {
        output.WriteRawTag(186, 1);
        output.WriteMessage(Description);
      }
      if (errorText_ != null) {
        output.WriteRawTag(194, 1);
        output.WriteMessage(ErrorText);
      }
      if (cloudId_ != null) {
        output.WriteRawTag(202, 1);
        output.WriteMessage(CloudId);
      }
      // Unknown fields go last, after all known fields, so unrecognized data survives a read-write
      // round trip.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    /// <summary>
    /// Must add up exactly what InternalWriteTo emits. A mismatch would corrupt the length prefix
    /// whenever this message is nested inside another one.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (AdsiScheduleId != 0) {
        // One tag byte plus the varint size of the value; a negative int32 is sign-extended and
        // always takes 10 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AdsiScheduleId);
      }
      if (AsServerId.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 byte count, not the character
        // count.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AsServerId);
      }
      if (ScanType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScanType);
      }
      if (ScanTarget.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ScanTarget);
      }
      if (NetBiosDomain.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(NetBiosDomain);
      }
      if (Enabled != false) {
        // One tag byte plus one byte for the encoded true value.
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
        // From field 16 onward the tag takes two bytes, matching the two-byte WriteRawTag calls.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Day2Time);
      }
      if (Day3Time.Length != 0) {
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
        // ComputeMessageSize includes the submessage's own length prefix, so only the two tag
        // bytes are added here.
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
    /// Overlays another message onto this one, using the same rules a parser applies when the same
    /// field appears more than once.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AdsiSchedule other) {
      // Merging from null is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // A scalar is copied only when the source holds a non-default value, so a merge can never
      // reset a field. For example, with this.Enabled true and other.Enabled false, Enabled stays
      // true.
      if (other.AdsiScheduleId != 0) {
        AdsiScheduleId = other.AdsiScheduleId;
      }
      if (other.AsServerId.Length != 0) {
        AsServerId = other.AsServerId;
      }
      if (other.ScanType != 0) {
        ScanType = other.ScanType;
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
      // A submessage is merged recursively rather than replaced. An empty one is created first
      // when this side has none, so the result owns its own instance instead of sharing other's.
      if (other.lastScanned_ != null) {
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
      // Unknown fields from other are appended to this message's set, which is created if needed.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// ReadRawMessage routes to InternalMergeFrom below. Fields already set on this instance are
    /// overwritten or merged, not cleared.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    /// <summary>
    /// Reads tags until the end of input. ReadTag returns 0 at the end, which ends the loop.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Any tag not matched below, including a known field number sent with an unexpected wire
          // type, is stored as unknown. For example, tag 9, field 1 as a 64-bit value, lands here.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // When a scalar field repeats in the input, the later value overwrites the earlier
            // one.
            AdsiScheduleId = input.ReadInt32();
            break;
          }
          case 18: {
            AsServerId = input.ReadString();
            break;
          }
          case 24: {
            ScanType = input.ReadInt32();
            break;
          }
          case 34: {
            ScanTarget = input.ReadString();
            break;
          }
          case 42: {
            NetBiosDomain = input.ReadString();
            break;
          }
          case 48: {
            Enabled = input.ReadBool();
            break;
          }
          case 56: {
            ScanNow = input.ReadBool();
            break;
          }
          case 64: {
            Day1 = input.ReadBool();
            break;
          }
          case 72: {
            Day2 = input.ReadBool();
            break;
          }
          case 80: {
            Day3 = input.ReadBool();
            break;
          }
          case 88: {
            Day4 = input.ReadBool();
            break;
          }
          case 96: {
            Day5 = input.ReadBool();
            break;
          }
          case 104: {
            Day6 = input.ReadBool();
            break;
          }
          case 112: {
            Day7 = input.ReadBool();
            break;
          }
          case 122: {
            Day1Time = input.ReadString();
            break;
          }
          // ReadTag returns the decoded varint, so the two wire bytes 130, 1 arrive here as the
          // single value 130.
          case 130: {
            Day2Time = input.ReadString();
            break;
          }
          case 138: {
            Day3Time = input.ReadString();
            break;
          }
          case 146: {
            Day4Time = input.ReadString();
            break;
          }
          case 154: {
            Day5Time = input.ReadString();
            break;
          }
          case 162: {
            Day6Time = input.ReadString();
            break;
          }
          case 170: {
            Day7Time = input.ReadString();
            break;
          }
          case 178: {
            // If the field already holds a submessage, the incoming bytes are merged into it;
            // repeated occurrences of field 22 therefore combine rather than replace.
            if (lastScanned_ == null) {
              LastScanned = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastScanned);
            break;
          }
          case 186: {
            if (description_ == null) {
              Description = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Description);
            break;
          }
          case 194: {
            if (errorText_ == null) {
              ErrorText = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ErrorText);
            break;
          }
          case 202: {
            // Same create-then-merge step as for the other submessages; CloudId is field 25, and
            // (25 << 3) | 2 = 202.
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
