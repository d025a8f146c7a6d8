/*
 * Holds one IP scan range record as a protobuf message and converts it to and from the protobuf
 * wire format using the Google.Protobuf runtime. Values enter through the property setters,
 * through MergeFrom with another instance, or through MergeFrom with an input stream, which reads
 * tags one at a time and fills the same fields. Output goes through WriteTo, which writes each
 * field that is not at its default, and CalculateSize, which must count exactly the bytes that
 * WriteTo emits. Tags the reader does not recognise are kept in a shared unknown-field set, so
 * they survive a read and a later write. Equality, hashing and cloning all cover the same 34
 * fields plus that set.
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
/// Sealed message type with 34 fields. Scalars and strings use proto3 defaults (0, false, ""),
/// which are never written to the wire, and the four message-typed fields use null to mean absent.
/// </summary>
public sealed class IpScanRange : pb::IMessage<IpScanRange>, pb::IBufferMessage {
  /// <summary>
  /// One shared parser for the type; its factory builds an empty instance, which the parser then
  /// fills through the stream MergeFrom path.
  /// </summary>
  private static readonly pb::MessageParser<IpScanRange> _parser = new pb::MessageParser<IpScanRange>(() => new IpScanRange());
  /// <summary>
  /// Holds fields read from the wire whose tag matches no case in InternalMergeFrom. It stays null
  /// until the first such field appears, and every method that uses it checks for null first.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<IpScanRange> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Looks up this message's reflection descriptor by its position in the scanning schema's list
    // of message types, so the index must keep matching where the message is declared in that
    // schema.
    get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[28]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Satisfies the non-generic IMessage interface by returning the same static descriptor, so
    // code holding only an IMessage reference still reaches the schema.
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public IpScanRange() {
  }

  /// <summary>
  /// Copy constructor used by Clone. Value fields and strings are assigned directly, which is
  /// enough because strings are immutable, while the four message fields and the unknown-field set
  /// get their own copies so that changing the copy cannot change the source.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public IpScanRange(IpScanRange other) : this() {
    ipScanRangeId_ = other.ipScanRangeId_;
    asServerId_ = other.asServerId_;
    ipStart_ = other.ipStart_;
    ipEnd_ = other.ipEnd_;
    enabled_ = other.enabled_;
    pingTimeout_ = other.pingTimeout_;
    ipIgnoreWindows_ = other.ipIgnoreWindows_;
    dontPing_ = other.dontPing_;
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
    // A null source field stays null in the copy, so absence is preserved rather than turned into
    // an empty message.
    lastIPscan_ = other.lastIPscan_ != null ? other.lastIPscan_.Clone() : null;
    noSsh_ = other.noSsh_;
    recurring_ = other.recurring_;
    minutes_ = other.minutes_;
    waitTime_ = other.waitTime_;
    ssHport_ = other.ssHport_ != null ? other.ssHport_.Clone() : null;
    savePingedIp_ = other.savePingedIp_;
    ipIgnoreKnownWindows_ = other.ipIgnoreKnownWindows_;
    description_ = other.description_ != null ? other.description_.Clone() : null;
    siPport_ = other.siPport_;
    scanNow_ = other.scanNow_;
    cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
    // The unknown fields are cloned as well, so a copy writes the same extra bytes as its source.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public IpScanRange Clone() {
    // Deep copy through the copy constructor; the result is Equals to this instance but shares no
    // mutable message objects with it.
    return new IpScanRange(this);
  }

  /// <summary>Field number for the "ipScanRangeId" field.</summary>
  public const int IpScanRangeIdFieldNumber = 1;
  /// <summary>
  /// The value 0 doubles as "not set": WriteTo skips it, and MergeFrom never copies it over a
  /// nonzero value.
  /// </summary>
  private int ipScanRangeId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int IpScanRangeId {
    get { return ipScanRangeId_; }
    set {
      ipScanRangeId_ = value;
    }
  }

  /// <summary>Field number for the "asServerId" field.</summary>
  public const int AsServerIdFieldNumber = 2;
  /// <summary>
  /// String fields start as "" and their setters refuse null, so the Length checks in GetHashCode,
  /// WriteTo, CalculateSize and MergeFrom never meet a null reference.
  /// </summary>
  private string asServerId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string AsServerId {
    get { return asServerId_; }
    set {
      // Assigning null throws ArgumentNullException here instead of storing it; use "" for an
      // empty value, which is also the value that is left off the wire.
      asServerId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ipStart" field.</summary>
  public const int IpStartFieldNumber = 3;
  private string ipStart_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string IpStart {
    get { return ipStart_; }
    set {
      ipStart_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ipEnd" field.</summary>
  public const int IpEndFieldNumber = 4;
  private string ipEnd_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string IpEnd {
    get { return ipEnd_; }
    set {
      ipEnd_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "enabled" field.</summary>
  public const int EnabledFieldNumber = 5;
  private bool enabled_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Enabled {
    get { return enabled_; }
    set {
      enabled_ = value;
    }
  }

  /// <summary>Field number for the "pingTimeout" field.</summary>
  public const int PingTimeoutFieldNumber = 6;
  private int pingTimeout_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int PingTimeout {
    get { return pingTimeout_; }
    set {
      pingTimeout_ = value;
    }
  }

  /// <summary>Field number for the "ipIgnoreWindows" field.</summary>
  public const int IpIgnoreWindowsFieldNumber = 7;
  private bool ipIgnoreWindows_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IpIgnoreWindows {
    get { return ipIgnoreWindows_; }
    set {
      ipIgnoreWindows_ = value;
    }
  }

  /// <summary>Field number for the "dontPing" field.</summary>
  public const int DontPingFieldNumber = 8;
  private bool dontPing_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool DontPing {
    get { return dontPing_; }
    set {
      dontPing_ = value;
    }
  }

  /// <summary>Field number for the "day1" field.</summary>
  public const int Day1FieldNumber = 9;
  private bool day1_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Day1 {
    get { return day1_; }
    set {
      day1_ = value;
    }
  }

  /// <summary>Field number for the "day2" field.</summary>
  public const int Day2FieldNumber = 10;
  private bool day2_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Day2 {
    get { return day2_; }
    set {
      day2_ = value;
    }
  }

  /// <summary>Field number for the "day3" field.</summary>
  public const int Day3FieldNumber = 11;
  private bool day3_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Day3 {
    get { return day3_; }
    set {
      day3_ = value;
    }
  }

  /// <summary>Field number for the "day4" field.</summary>
  public const int Day4FieldNumber = 12;
  private bool day4_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Day4 {
    get { return day4_; }
    set {
      day4_ = value;
    }
  }

  /// <summary>Field number for the "day5" field.</summary>
  public const int Day5FieldNumber = 13;
  private bool day5_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Day5 {
    get { return day5_; }
    set {
      day5_ = value;
    }
  }

  /// <summary>Field number for the "day6" field.</summary>
  public const int Day6FieldNumber = 14;
  private bool day6_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Day6 {
    get { return day6_; }
    set {
      day6_ = value;
    }
  }

  /// <summary>Field number for the "day7" field.</summary>
  public const int Day7FieldNumber = 15;
  private bool day7_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Day7 {
    get { return day7_; }
    set {
      day7_ = value;
    }
  }

  /// <summary>Field number for the "day1Time" field.</summary>
  public const int Day1TimeFieldNumber = 16;
  /// <summary>
  /// Field 16 is the first that needs a two-byte tag on the wire, which is why its size in
  /// CalculateSize starts from 2 instead of 1.
  /// </summary>
  private string day1Time_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Day1Time {
    get { return day1Time_; }
    set {
      day1Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "day2Time" field.</summary>
  public const int Day2TimeFieldNumber = 17;
  private string day2Time_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Day2Time {
    get { return day2Time_; }
    set {
      day2Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "day3Time" field.</summary>
  public const int Day3TimeFieldNumber = 18;
  private string day3Time_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Day3Time {
    get { return day3Time_; }
    set {
      day3Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "day4Time" field.</summary>
  public const int Day4TimeFieldNumber = 19;
  private string day4Time_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Day4Time {
    get { return day4Time_; }
    set {
      day4Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "day5Time" field.</summary>
  public const int Day5TimeFieldNumber = 20;
  private string day5Time_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Day5Time {
    get { return day5Time_; }
    set {
      day5Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "day6Time" field.</summary>
  public const int Day6TimeFieldNumber = 21;
  private string day6Time_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Day6Time {
    get { return day6Time_; }
    set {
      day6Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "day7Time" field.</summary>
  public const int Day7TimeFieldNumber = 22;
  private string day7Time_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Day7Time {
    get { return day7Time_; }
    set {
      day7Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "lastIPscan" field.</summary>
  public const int LastIPscanFieldNumber = 23;
  /// <summary>
  /// Message-typed field where null means absent. An instance that holds an empty NullableString is
  /// still written, as a zero-length message, so null and empty differ on the wire and in Equals.
  /// </summary>
  private global::Ralvorix.ScanningAPI.GRPC.NullableString lastIPscan_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Ralvorix.ScanningAPI.GRPC.NullableString LastIPscan {
    get { return lastIPscan_; }
    set {
      lastIPscan_ = value;
    }
  }

  /// <summary>Field number for the "noSsh" field.</summary>
  public const int NoSshFieldNumber = 24;
  private bool noSsh_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool NoSsh {
    get { return noSsh_; }
    set {
      noSsh_ = value;
    }
  }

  /// <summary>Field number for the "recurring" field.</summary>
  public const int RecurringFieldNumber = 25;
  private bool recurring_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Recurring {
    get { return recurring_; }
    set {
      recurring_ = value;
    }
  }

  /// <summary>Field number for the "minutes" field.</summary>
  public const int MinutesFieldNumber = 26;
  /// <summary>
  /// Stored and serialised as a bool (tag 208, read with ReadBool), not as a count.
  /// </summary>
  private bool minutes_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Minutes {
    get { return minutes_; }
    set {
      minutes_ = value;
    }
  }

  /// <summary>Field number for the "waitTime" field.</summary>
  public const int WaitTimeFieldNumber = 27;
  private int waitTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int WaitTime {
    get { return waitTime_; }
    set {
      waitTime_ = value;
    }
  }

  /// <summary>Field number for the "ssHport" field.</summary>
  public const int SsHportFieldNumber = 28;
  /// <summary>
  /// Message type from a different namespace than the other wrapper fields; like them, null means
  /// absent and a present value is written as a nested message.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableInt32 ssHport_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Ralvorix.Stream.GRPC.NullableInt32 SsHport {
    get { return ssHport_; }
    set {
      ssHport_ = value;
    }
  }

  /// <summary>Field number for the "savePingedIp" field.</summary>
  public const int SavePingedIpFieldNumber = 29;
  private bool savePingedIp_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool SavePingedIp {
    get { return savePingedIp_; }
    set {
      savePingedIp_ = value;
    }
  }

  /// <summary>Field number for the "ipIgnoreKnownWindows" field.</summary>
  public const int IpIgnoreKnownWindowsFieldNumber = 30;
  private bool ipIgnoreKnownWindows_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IpIgnoreKnownWindows {
    get { return ipIgnoreKnownWindows_; }
    set {
      ipIgnoreKnownWindows_ = value;
    }
  }

  /// <summary>Field number for the "description" field.</summary>
  public const int DescriptionFieldNumber = 31;
  private global::Ralvorix.ScanningAPI.GRPC.NullableString description_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Ralvorix.ScanningAPI.GRPC.NullableString Description {
    get { return description_; }
    set {
      description_ = value;
    }
  }

  /// <summary>Field number for the "siPport" field.</summary>
  public const int SiPportFieldNumber = 32;
  /// <summary>
  /// Field number 32 needs a two-byte tag (128, 2); the reader matches it as the single uint 256.
  /// </summary>
  private int siPport_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SiPport {
    get { return siPport_; }
    set {
      siPport_ = value;
    }
  }

  /// <summary>Field number for the "scanNow" field.</summary>
  public const int ScanNowFieldNumber = 33;
  private bool scanNow_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool ScanNow {
    get { return scanNow_; }
    set {
      scanNow_ = value;
    }
  }

  /// <summary>Field number for the "cloudId" field.</summary>
  public const int CloudIdFieldNumber = 34;
  /// <summary>
  /// Last field, number 34; as with the other message fields, a set value is merged rather than
  /// replaced when more than one copy arrives on the wire.
  /// </summary>
  private global::Ralvorix.ScanningAPI.GRPC.NullableString cloudId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Ralvorix.ScanningAPI.GRPC.NullableString CloudId {
    get { return cloudId_; }
    set {
      cloudId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // A non-IpScanRange argument, including null, becomes null through the as cast and so compares
    // as unequal.
    return Equals(other as IpScanRange);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(IpScanRange other) {
    // Null never equals an instance.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    // Same reference is equal without checking the fields.
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Fields are compared in field-number order and the method returns at the first difference.
    // Strings compare by value with ordinal character equality.
    if (IpScanRangeId != other.IpScanRangeId) return false;
    if (AsServerId != other.AsServerId) return false;
    if (IpStart != other.IpStart) return false;
    if (IpEnd != other.IpEnd) return false;
    if (Enabled != other.Enabled) return false;
    if (PingTimeout != other.PingTimeout) return false;
    if (IpIgnoreWindows != other.IpIgnoreWindows) return false;
    if (DontPing != other.DontPing) return false;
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
    // object.Equals treats two nulls as equal and one null against a set value as unequal, then
    // defers to the nested message's own Equals.
    if (!object.Equals(LastIPscan, other.LastIPscan)) return false;
    if (NoSsh != other.NoSsh) return false;
    if (Recurring != other.Recurring) return false;
    if (Minutes != other.Minutes) return false;
    if (WaitTime != other.WaitTime) return false;
    if (!object.Equals(SsHport, other.SsHport)) return false;
    if (SavePingedIp != other.SavePingedIp) return false;
    if (IpIgnoreKnownWindows != other.IpIgnoreKnownWindows) return false;
    if (!object.Equals(Description, other.Description)) return false;
    if (SiPport != other.SiPport) return false;
    if (ScanNow != other.ScanNow) return false;
    if (!object.Equals(CloudId, other.CloudId)) return false;
    // Unknown fields count toward equality, so two messages with identical known fields but
    // different unread tags are not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each field that is not at its default, so default fields
    // add nothing and equal messages give equal hashes.
    int hash = 1;
    if (IpScanRangeId != 0) hash ^= IpScanRangeId.GetHashCode();
    if (AsServerId.Length != 0) hash ^= AsServerId.GetHashCode();
    if (IpStart.Length != 0) hash ^= IpStart.GetHashCode();
    if (IpEnd.Length != 0) hash ^= IpEnd.GetHashCode();
    // bool true hashes to 1, so every set flag XORs the same bit. For example, with Day1 and Day2
    // both true the two 1s cancel and the hash is the same as with both false; Equals still tells
    // such instances apart.
    if (Enabled != false) hash ^= Enabled.GetHashCode();
    if (PingTimeout != 0) hash ^= PingTimeout.GetHashCode();
    if (IpIgnoreWindows != false) hash ^= IpIgnoreWindows.GetHashCode();
    if (DontPing != false) hash ^= DontPing.GetHashCode();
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
    // Uses the backing field for the null test, then the property for the hash.
    if (lastIPscan_ != null) hash ^= LastIPscan.GetHashCode();
    if (NoSsh != false) hash ^= NoSsh.GetHashCode();
    if (Recurring != false) hash ^= Recurring.GetHashCode();
    if (Minutes != false) hash ^= Minutes.GetHashCode();
    if (WaitTime != 0) hash ^= WaitTime.GetHashCode();
    if (ssHport_ != null) hash ^= SsHport.GetHashCode();
    if (SavePingedIp != false) hash ^= SavePingedIp.GetHashCode();
    if (IpIgnoreKnownWindows != false) hash ^= IpIgnoreKnownWindows.GetHashCode();
    if (description_ != null) hash ^= Description.GetHashCode();
    if (SiPport != 0) hash ^= SiPport.GetHashCode();
    if (ScanNow != false) hash ^= ScanNow.GetHashCode();
    if (cloudId_ != null) hash ^= CloudId.GetHashCode();
    // Unknown fields are included so that the hash agrees with Equals, which also compares them.
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Produces the JSON diagnostic form for logs and debugging, not a wire encoding.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Hands the stream to the library, which calls InternalWriteTo below with a write context.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Each field is written only when it differs from its default, as a tag followed by the value.
    // A tag is the field number shifted left three bits OR the wire type: field 1 as a varint
    // gives 1<<3|0 = 8, and field 2 as a length-delimited string gives 2<<3|2 = 18.
    if (IpScanRangeId != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(IpScanRangeId);
    }
    if (AsServerId.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(AsServerId);
    }
    if (IpStart.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(IpStart);
    }
    if (IpEnd.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(IpEnd);
    }
    if (Enabled != false) {
      // Wire type 0 for bools: field 5 gives 5<<3 = 40, and WriteBool emits one byte.
      output.WriteRawTag(40);
      output.WriteBool(Enabled);
    }
    if (PingTimeout != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(PingTimeout);
    }
    if (IpIgnoreWindows != false) {
      output.WriteRawTag(56);
      output.WriteBool(IpIgnoreWindows);
    }
    if (DontPing != false) {
      output.WriteRawTag(64);
      output.WriteBool(DontPing);
    }
    if (Day1 != false) {
      output.WriteRawTag(72);
      output.WriteBool(Day1);
    }
    if (Day2 != false) {
      output.WriteRawTag(80);
      output.WriteBool(Day2);
    }
    if (Day3 != false) {
      output.WriteRawTag(88);
      output.WriteBool(Day3);
    }
    if (Day4 != false) {
      output.WriteRawTag(96);
      output.WriteBool(Day4);
    }
    if (Day5 != false) {
      output.WriteRawTag(104);
      output.WriteBool(Day5);
    }
    if (Day6 != false) {
      output.WriteRawTag(112);
      output.WriteBool(Day6);
    }
    if (Day7 != false) {
      output.WriteRawTag(120);
      output.WriteBool(Day7);
    }
    if (Day1Time.Length != 0) {
      // Tags of 128 or more need two varint bytes. Field 16 as a string gives 16<<3|2 = 130,
      // written as 130 & 127 | 128 = 130 and then 130 >> 7 = 1, hence (130, 1).
      output.WriteRawTag(130, 1);
      output.WriteString(Day1Time);
    }
    if (Day2Time.Length != 0) {
      output.WriteRawTag(138, 1);
      output.WriteString(Day2Time);
    }
    if (Day3Time.Length != 0) {
      output.WriteRawTag(146, 1);
      output.WriteString(Day3Time);
    }
    if (Day4Time.Length != 0) {
      output.WriteRawTag(154, 1);
      output.WriteString(Day4Time);
    }
    if (Day5Time.Length != 0) {
      output.WriteRawTag(162, 1);
      output.WriteString(Day5Time);
    }
    if (Day6Time.Length != 0) {
      output.WriteRawTag(170, 1);
      output.WriteString(Day6Time);
    }
    if (Day7Time.Length != 0) {
      output.WriteRawTag(178, 1);
      output.WriteString(Day7Time);
    }
    if (lastIPscan_ != null) {
      output.WriteRawTag(186, 1);
      // Nested messages are written as a length prefix followed by the message's own bytes, even
      // when that message is empty.
      output.WriteMessage(LastIPscan);
    }
    if (NoSsh != false) {
      output.WriteRawTag(192, 1);
      output.WriteBool(NoSsh);
    }
    if (Recurring != false) {
      output.WriteRawTag(200, 1);
      output.WriteBool(Recurring);
    }
    if (Minutes != false) {
      output.WriteRawTag(208, 1);
      output.WriteBool(Minutes);
    }
    if (WaitTime != 0) {
      output.WriteRawTag(216, 1);
      output.WriteInt32(WaitTime);
    }
    if (ssHport_ != null) {
      output.WriteRawTag(226, 1);
      output.WriteMessage(SsHport);
    }
    if (SavePingedIp != false) {
      output.WriteRawTag(232, 1);
      output.WriteBool(SavePingedIp);
    }
    if (IpIgnoreKnownWindows != false) {
      output.WriteRawTag(240, 1);
      output.WriteBool(IpIgnoreKnownWindows);
    }
    if (description_ != null) {
      output.WriteRawTag(250, 1);
      output.WriteMessage(Description);
    }
    if (SiPport != 0) {
      // Field 32 as a varint gives 32<<3 = 256, whose low seven bits are 0, so the bytes are 0|128
      // = 128 and then 256 >> 7 = 2.
      output.WriteRawTag(128, 2);
      output.WriteInt32(SiPport);
    }
    if (ScanNow != false) {
      output.WriteRawTag(136, 2);
      output.WriteBool(ScanNow);
    }
    if (cloudId_ != null) {
      // Field 34 as a message gives 34<<3|2 = 274: low seven bits 18 become 146 with the
      // continuation bit, followed by 274 >> 7 = 2.
      output.WriteRawTag(146, 2);
      output.WriteMessage(CloudId);
    }
    if (_unknownFields != null) {
      // Unknown fields go last, after all known fields, so a round trip keeps them but may move
      // them from their original position.
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must match InternalWriteTo field for field: every branch adds the tag length (1 byte for
    // fields 1 to 15, 2 bytes for 16 to 34) plus the encoded value, and a mismatch would make
    // length-prefixed output wrong.
    int size = 0;
    if (IpScanRangeId != 0) {
      // Int32 values use varints; a negative value takes 10 bytes, so PingTimeout = -1 counts 1 +
      // 10 = 11.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(IpScanRangeId);
    }
    if (AsServerId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(AsServerId);
    }
    if (IpStart.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(IpStart);
    }
    if (IpEnd.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(IpEnd);
    }
    if (Enabled != false) {
      // One tag byte plus one value byte, because a set bool is always encoded as 1.
      size += 1 + 1;
    }
    if (PingTimeout != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(PingTimeout);
    }
    if (IpIgnoreWindows != false) {
      size += 1 + 1;
    }
    if (DontPing != false) {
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
      // ComputeStringSize covers the length prefix and the UTF-8 bytes, so "08:00" counts 2 + (1 +
      // 5) = 8.
      size += 2 + pb::CodedOutputStream.ComputeStringSize(Day1Time);
    }
    if (Day2Time.Length != 0) {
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
    if (lastIPscan_ != null) {
      // ComputeMessageSize includes the nested message's length prefix; an empty but present
      // message still counts 2 + 1 = 3 bytes.
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastIPscan);
    }
    if (NoSsh != false) {
      size += 2 + 1;
    }
    if (Recurring != false) {
      size += 2 + 1;
    }
    if (Minutes != false) {
      size += 2 + 1;
    }
    if (WaitTime != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(WaitTime);
    }
    if (ssHport_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SsHport);
    }
    if (SavePingedIp != false) {
      size += 2 + 1;
    }
    if (IpIgnoreKnownWindows != false) {
      size += 2 + 1;
    }
    if (description_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Description);
    }
    if (SiPport != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(SiPport);
    }
    if (ScanNow != false) {
      size += 2 + 1;
    }
    if (cloudId_ != null) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CloudId);
    }
    if (_unknownFields != null) {
      // Adds the bytes the unknown fields will write back out.
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(IpScanRange other) {
    // Merging from null leaves this instance unchanged.
    if (other == null) {
      return;
    }
    // Only non-default values overwrite, so merging cannot reset a field to 0, false or "". For
    // example, merging a source with Enabled false into a target with Enabled true leaves it true.
    if (other.IpScanRangeId != 0) {
      IpScanRangeId = other.IpScanRangeId;
    }
    if (other.AsServerId.Length != 0) {
      AsServerId = other.AsServerId;
    }
    if (other.IpStart.Length != 0) {
      IpStart = other.IpStart;
    }
    if (other.IpEnd.Length != 0) {
      IpEnd = other.IpEnd;
    }
    if (other.Enabled != false) {
      Enabled = other.Enabled;
    }
    if (other.PingTimeout != 0) {
      PingTimeout = other.PingTimeout;
    }
    if (other.IpIgnoreWindows != false) {
      IpIgnoreWindows = other.IpIgnoreWindows;
    }
    if (other.DontPing != false) {
      DontPing = other.DontPing;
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
    // Message fields merge field by field into the existing nested message, creating an empty one
    // first if this side is absent, instead of replacing the reference.
    if (other.lastIPscan_ != null) {
      if (lastIPscan_ == null) {
        LastIPscan = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
      }
      LastIPscan.MergeFrom(other.LastIPscan);
    }
    if (other.NoSsh != false) {
      NoSsh = other.NoSsh;
    }
    if (other.Recurring != false) {
      Recurring = other.Recurring;
    }
    if (other.Minutes != false) {
      Minutes = other.Minutes;
    }
    if (other.WaitTime != 0) {
      WaitTime = other.WaitTime;
    }
    if (other.ssHport_ != null) {
      if (ssHport_ == null) {
        SsHport = new global::Ralvorix.Stream.GRPC.NullableInt32();
      }
      SsHport.MergeFrom(other.SsHport);
    }
    if (other.SavePingedIp != false) {
      SavePingedIp = other.SavePingedIp;
    }
    if (other.IpIgnoreKnownWindows != false) {
      IpIgnoreKnownWindows = other.IpIgnoreKnownWindows;
    }
    if (other.description_ != null) {
      if (description_ == null) {
        Description = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
      }
      Description.MergeFrom(other.Description);
    }
    if (other.SiPport != 0) {
      SiPport = other.SiPport;
    }
    if (other.ScanNow != false) {
      ScanNow = other.ScanNow;
    }
    if (other.cloudId_ != null) {
      if (cloudId_ == null) {
        CloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
      }
      CloudId.MergeFrom(other.CloudId);
    }
    // Appends the source's unknown fields to this instance's set; the helper deals with either
    // side being null.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    // Hands the stream to the library, which calls InternalMergeFrom below with a parse context.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or of the enclosing message's length, which ends
    // the loop. Fields may arrive in any order and more than once; for scalars and strings the
    // last value read wins.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag not listed, including a known field number arriving with an unexpected wire
          // type, is stored as an unknown field instead of causing an error.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 8: {
          IpScanRangeId = input.ReadInt32();
          break;
        }
        case 18: {
          AsServerId = input.ReadString();
          break;
        }
        case 26: {
          IpStart = input.ReadString();
          break;
        }
        case 34: {
          IpEnd = input.ReadString();
          break;
        }
        case 40: {
          Enabled = input.ReadBool();
          break;
        }
        case 48: {
          PingTimeout = input.ReadInt32();
          break;
        }
        case 56: {
          IpIgnoreWindows = input.ReadBool();
          break;
        }
        case 64: {
          DontPing = input.ReadBool();
          break;
        }
        case 72: {
          Day1 = input.ReadBool();
          break;
        }
        case 80: {
          Day2 = input.ReadBool();
          break;
        }
        case 88: {
          Day3 = input.ReadBool();
          break;
        }
        case 96: {
          Day4 = input.ReadBool();
          break;
        }
        case 104: {
          Day5 = input.ReadBool();
          break;
        }
        case 112: {
          Day6 = input.ReadBool();
          break;
        }
        case 120: {
          Day7 = input.ReadBool();
          break;
        }
        case 130: {
          // Case values are the full tag as one uint, so the two-byte (130, 1) written for
          // Day1Time is matched as 130 here.
          Day1Time = input.ReadString();
          break;
        }
        case 138: {
          Day2Time = input.ReadString();
          break;
        }
        case 146: {
          Day3Time = input.ReadString();
          break;
        }
        case 154: {
          Day4Time = input.ReadString();
          break;
        }
        case 162: {
          Day5Time = input.ReadString();
          break;
        }
        case 170: {
          Day6Time = input.ReadString();
          break;
        }
        case 178: {
          Day7Time = input.ReadString();
          break;
        }
        case 186: {
          // A repeated occurrence of a message field merges into the instance already present
          // instead of replacing it, matching what MergeFrom does with another IpScanRange.
          if (lastIPscan_ == null) {
            LastIPscan = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
          }
          input.ReadMessage(LastIPscan);
          break;
        }
        case 192: {
          NoSsh = input.ReadBool();
          break;
        }
        case 200: {
          Recurring = input.ReadBool();
          break;
        }
        case 208: {
          Minutes = input.ReadBool();
          break;
        }
        case 216: {
          WaitTime = input.ReadInt32();
          break;
        }
        case 226: {
          if (ssHport_ == null) {
            SsHport = new global::Ralvorix.Stream.GRPC.NullableInt32();
          }
          input.ReadMessage(SsHport);
          break;
        }
        case 232: {
          SavePingedIp = input.ReadBool();
          break;
        }
        case 240: {
          IpIgnoreKnownWindows = input.ReadBool();
          break;
        }
        case 250: {
          if (description_ == null) {
            Description = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
          }
          input.ReadMessage(Description);
          break;
        }
        case 256: {
          // Tag 256 is field 32 with wire type 0, the value written as (128, 2).
          SiPport = input.ReadInt32();
          break;
        }
        case 264: {
          ScanNow = input.ReadBool();
          break;
        }
        case 274: {
          // Tag 274 is field 34, length-delimited; the nested reader consumes exactly the length
          // prefix's worth of bytes before the loop resumes.
          if (cloudId_ == null) {
            CloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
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
