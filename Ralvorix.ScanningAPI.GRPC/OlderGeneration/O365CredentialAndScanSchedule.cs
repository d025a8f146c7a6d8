/*
 * Defines two protobuf message types for the scanning API. The first links an O365 scanning target
 * to a credential: four int32 fields plus two optional nested NullableString messages. The second
 * is a schedule of seven numbered bool flags, seven matching strings, two further flags and a wait
 * value. Each type writes its fields through InternalWriteTo, and CalculateSize must predict that
 * exact byte count. Each parses through InternalMergeFrom, which dispatches on wire tags and keeps
 * unrecognized tags in _unknownFields so they are written back out. Default values (0, false,
 * empty string, null message) never reach the wire, and MergeFrom skips them, so a merge cannot
 * reset a field to its default.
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
  /// O365ScanningTargetCredential
  /// </summary>
  public sealed class O365ScanningTargetCredential : pb::IMessage<O365ScanningTargetCredential>
      , pb::IBufferMessage {
    /// <summary>
    /// The shared parser starts each parse from a fresh instance made by this factory and fills it
    /// through InternalMergeFrom, so parsed messages never share state with one another.
    /// </summary>
    private static readonly pb::MessageParser<O365ScanningTargetCredential> _parser = new pb::MessageParser<O365ScanningTargetCredential>(() => new O365ScanningTargetCredential());
    /// <summary>
    /// Stays null until parsing meets a tag that no case handles. Equals, GetHashCode,
    /// CalculateSize and InternalWriteTo all treat null as having no extra fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<O365ScanningTargetCredential> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 36 must be this message's position among the message types of the scanning
      // descriptor. A wrong index hands reflection and JSON formatting another message's schema.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[36]; }
    }

    /// <summary>
    /// Lets generic protobuf code that holds only an IMessage reach the same static descriptor as
    /// the typed property.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public O365ScanningTargetCredential() {
    }

    /// <summary>
    /// Makes a deep copy. The ints are copied by value, and each nested NullableString is cloned
    /// rather than shared, so editing the copy's ScanningTargetCloudId never changes the source. A
    /// null sub-message stays null, so its absence on the wire is kept.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public O365ScanningTargetCredential(O365ScanningTargetCredential other) : this() {
      o365ScanningTargetCredentialId_ = other.o365ScanningTargetCredentialId_;
      o365ScanningTargetId_ = other.o365ScanningTargetId_;
      credentialId_ = other.credentialId_;
      priority_ = other.priority_;
      ScanningTargetCloudId = other.scanningTargetCloudId_ != null ? other.ScanningTargetCloudId.Clone() : null;
      CredentialCloudId = other.credentialCloudId_ != null ? other.CredentialCloudId.Clone() : null;
      // Unknown fields are cloned too, so the copy re-serializes the same unparsed extras as the
      // source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public O365ScanningTargetCredential Clone() {
      // Goes through the copy constructor, so the result is independent of this instance, down to
      // its nested messages.
      return new O365ScanningTargetCredential(this);
    }

    /// <summary>Field number for the "O365ScanningTargetCredentialId" field.</summary>
    public const int O365ScanningTargetCredentialIdFieldNumber = 1;
    /// <summary>
    /// A plain int32 with no range check. Zero is the proto3 default, which serialization and
    /// merging treat as unset, so an id of 0 cannot be told apart from a missing one.
    /// </summary>
    private int o365ScanningTargetCredentialId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int O365ScanningTargetCredentialId {
      get { return o365ScanningTargetCredentialId_; }
      set {
        o365ScanningTargetCredentialId_ = value;
      }
    }

    /// <summary>Field number for the "O365ScanningTargetId" field.</summary>
    public const int O365ScanningTargetIdFieldNumber = 2;
    private int o365ScanningTargetId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int O365ScanningTargetId {
      get { return o365ScanningTargetId_; }
      set {
        o365ScanningTargetId_ = value;
      }
    }

    /// <summary>Field number for the "CredentialId" field.</summary>
    public const int CredentialIdFieldNumber = 3;
    private int credentialId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CredentialId {
      get { return credentialId_; }
      set {
        credentialId_ = value;
      }
    }

    /// <summary>Field number for the "Priority" field.</summary>
    public const int PriorityFieldNumber = 4;
    /// <summary>
    /// Negative values are accepted. On the wire a negative int32 is sign-extended to ten varint
    /// bytes, so Priority = -1 costs 1 tag byte plus 10 value bytes, which is 11 in all.
    /// </summary>
    private int priority_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Priority {
      get { return priority_; }
      set {
        priority_ = value;
      }
    }

    /// <summary>Field number for the "ScanningTargetCloudId" field.</summary>
    public const int ScanningTargetCloudIdFieldNumber = 5;
    /// <summary>
    /// This is a nested message field, and null is the only state that skips writing it. An empty
    /// NullableString instance is still written, as tag 42 plus a single zero length byte, and so
    /// it differs from null in Equals and on the wire.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString scanningTargetCloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Stream.GRPC.NullableString ScanningTargetCloudId {
      get { return scanningTargetCloudId_; }
      set {
        scanningTargetCloudId_ = value;
      }
    }

    /// <summary>Field number for the "CredentialCloudId" field.</summary>
    public const int CredentialCloudIdFieldNumber = 6;
    /// <summary>
    /// Behaves the same as ScanningTargetCloudId, under field number 6 and tag 50.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString credentialCloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Stream.GRPC.NullableString CredentialCloudId {
      get { return credentialCloudId_; }
      set {
        credentialCloudId_ = value;
      }
    }

    /// <summary>
    /// The as-cast yields null for any other type, and the typed overload reports null as unequal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as O365ScanningTargetCredential);
    }

    /// <summary>
    /// Compares by value and returns false at the first field that differs. Sub-messages go through
    /// object.Equals: two nulls match, a null and an instance do not, and two instances use
    /// NullableString's own Equals. Unknown fields take part as well, so messages with equal known
    /// fields but different unparsed extras are unequal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(O365ScanningTargetCredential other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (O365ScanningTargetCredentialId != other.O365ScanningTargetCredentialId) return false;
      if (O365ScanningTargetId != other.O365ScanningTargetId) return false;
      if (CredentialId != other.CredentialId) return false;
      if (Priority != other.Priority) return false;
      if (!object.Equals(ScanningTargetCloudId, other.ScanningTargetCloudId)) return false;
      if (!object.Equals(CredentialCloudId, other.CredentialCloudId)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Starts from 1 and XORs in the hash of each non-default field. An int hashes to its own
    /// value, so fields can cancel: O365ScanningTargetId = CredentialId = 5 gives 1 ^ 5 ^ 5 = 1,
    /// the same as both being 0. Such collisions only slow lookups, since Equals still decides.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (O365ScanningTargetCredentialId != 0) hash ^= O365ScanningTargetCredentialId.GetHashCode();
      if (O365ScanningTargetId != 0) hash ^= O365ScanningTargetId.GetHashCode();
      if (CredentialId != 0) hash ^= CredentialId.GetHashCode();
      if (Priority != 0) hash ^= Priority.GetHashCode();
      if (scanningTargetCloudId_ != null) hash ^= ScanningTargetCloudId.GetHashCode();
      if (credentialCloudId_ != null) hash ^= CredentialCloudId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Produces JSON through the descriptor, meant for logs and debugging output rather than for
    /// parsing back.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Hands this message to the stream, which calls back into InternalWriteTo. No length prefix is
    /// written at this level, so a reader has to know where the message ends.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    /// <summary>
    /// Writes fields in ascending field-number order, each as a tag followed by its value, and
    /// skips defaults. A tag is field number × 8 + wire type: 8 is field 1 as a varint, and 42 is
    /// field 5 (5 × 8 + 2) as length-delimited. Any change here must be mirrored in CalculateSize.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (O365ScanningTargetCredentialId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(O365ScanningTargetCredentialId);
      }
      if (O365ScanningTargetId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(O365ScanningTargetId);
      }
      if (CredentialId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(CredentialId);
      }
      if (Priority != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Priority);
      }
      if (scanningTargetCloudId_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(ScanningTargetCloudId);
      }
      if (credentialCloudId_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(CredentialCloudId);
      }
      // Unknown fields go out after the known ones, so fields from a newer schema survive a
      // parse-and-write round trip.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    /// <summary>
    /// Adds one tag byte plus the value size for each field that InternalWriteTo would emit. Every
    /// tag in this type is below 128, so each fits in one varint byte. For example, an id of 300
    /// with nothing else set gives 1 + 2 = 3, because 300 needs two varint bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (O365ScanningTargetCredentialId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(O365ScanningTargetCredentialId);
      }
      if (O365ScanningTargetId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(O365ScanningTargetId);
      }
      if (CredentialId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CredentialId);
      }
      if (Priority != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Priority);
      }
      if (scanningTargetCloudId_ != null) {
        // ComputeMessageSize counts the sub-message's length prefix as well as its body, matching
        // what WriteMessage emits.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ScanningTargetCloudId);
      }
      if (credentialCloudId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CredentialCloudId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Overlays the non-default values of other onto this instance, and a null other does nothing.
    /// Nonzero ints overwrite, while a zero leaves the current value alone. Sub-messages are merged
    /// recursively rather than replaced, and an empty target is created first when this side has
    /// none.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(O365ScanningTargetCredential other) {
      if (other == null) {
        return;
      }
      if (other.O365ScanningTargetCredentialId != 0) {
        O365ScanningTargetCredentialId = other.O365ScanningTargetCredentialId;
      }
      if (other.O365ScanningTargetId != 0) {
        O365ScanningTargetId = other.O365ScanningTargetId;
      }
      if (other.CredentialId != 0) {
        CredentialId = other.CredentialId;
      }
      if (other.Priority != 0) {
        Priority = other.Priority;
      }
      if (other.scanningTargetCloudId_ != null) {
        if (scanningTargetCloudId_ == null) {
          ScanningTargetCloudId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        // Merging into an instance this message owns, rather than assigning other's, keeps the two
        // messages from sharing one NullableString.
        ScanningTargetCloudId.MergeFrom(other.ScanningTargetCloudId);
      }
      if (other.credentialCloudId_ != null) {
        if (credentialCloudId_ == null) {
          CredentialCloudId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CredentialCloudId.MergeFrom(other.CredentialCloudId);
      }
      // Extras from both messages are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Merges into the current values rather than resetting them first, so reading into a used
    /// instance mixes old and new data.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    /// <summary>
    /// Loops until ReadTag returns 0 at the end of input. A repeated scalar tag overwrites, so the
    /// last value wins. A repeated message tag merges into the instance already present.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Any unlisted tag goes here instead of being dropped, including a known field number
          // sent with an unexpected wire type.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            O365ScanningTargetCredentialId = input.ReadInt32();
            break;
          }
          case 16: {
            O365ScanningTargetId = input.ReadInt32();
            break;
          }
          case 24: {
            CredentialId = input.ReadInt32();
            break;
          }
          case 32: {
            Priority = input.ReadInt32();
            break;
          }
          case 42: {
            // The sub-message is created only when its tag appears, so one absent from the input
            // stays null.
            if (scanningTargetCloudId_ == null) {
              ScanningTargetCloudId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ScanningTargetCloudId);
            break;
          }
          case 50: {
            if (credentialCloudId_ == null) {
              CredentialCloudId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CredentialCloudId);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A protobuf message holding an int32 id and seven bool flags Day1 to Day7 (fields 2 to 8). It
  /// also holds seven strings Day1Time to Day7Time (fields 9 to 15), numbered to match the flags.
  /// Recurring, Minute and WaitTime fill fields 16 to 18. It follows the same write, size, merge
  /// and parse pattern as O365ScanningTargetCredential. Every field is a scalar or a string, so
  /// copying needs no nested cloning. Fields 16 to 18 need two-byte tags, which is where its size
  /// arithmetic differs.
  /// </summary>
  public sealed class ScanSchedule : pb::IMessage<ScanSchedule>
      , pb::IBufferMessage {
    private static readonly pb::MessageParser<ScanSchedule> _parser = new pb::MessageParser<ScanSchedule>(() => new ScanSchedule());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ScanSchedule> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 37 must be this message's position in the same descriptor's message types.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[37]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ScanSchedule() {
    }

    /// <summary>
    /// Copies field by field. Strings are immutable, so sharing their references with other acts
    /// the same as copying them.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ScanSchedule(ScanSchedule other) : this() {
      scanScheduleId_ = other.scanScheduleId_;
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
      recurring_ = other.recurring_;
      minute_ = other.minute_;
      waitTime_ = other.waitTime_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ScanSchedule Clone() {
      return new ScanSchedule(this);
    }

    /// <summary>Field number for the "ScanScheduleId" field.</summary>
    public const int ScanScheduleIdFieldNumber = 1;
    private int scanScheduleId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ScanScheduleId {
      get { return scanScheduleId_; }
      set {
        scanScheduleId_ = value;
      }
    }

    /// <summary>Field number for the "Day1" field.</summary>
    public const int Day1FieldNumber = 2;
    private bool day1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Day1 {
      get { return day1_; }
      set {
        day1_ = value;
      }
    }

    /// <summary>Field number for the "Day2" field.</summary>
    public const int Day2FieldNumber = 3;
    private bool day2_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Day2 {
      get { return day2_; }
      set {
        day2_ = value;
      }
    }

    /// <summary>Field number for the "Day3" field.</summary>
    public const int Day3FieldNumber = 4;
    private bool day3_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Day3 {
      get { return day3_; }
      set {
        day3_ = value;
      }
    }

    /// <summary>Field number for the "Day4" field.</summary>
    public const int Day4FieldNumber = 5;
    private bool day4_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Day4 {
      get { return day4_; }
      set {
        day4_ = value;
      }
    }

    /// <summary>Field number for the "Day5" field.</summary>
    public const int Day5FieldNumber = 6;
    private bool day5_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Day5 {
      get { return day5_; }
      set {
        day5_ = value;
      }
    }

    /// <summary>Field number for the "Day6" field.</summary>
    public const int Day6FieldNumber = 7;
    private bool day6_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Day6 {
      get { return day6_; }
      set {
        day6_ = value;
      }
    }

    /// <summary>Field number for the "Day7" field.</summary>
    public const int Day7FieldNumber = 8;
    private bool day7_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Day7 {
      get { return day7_; }
      set {
        day7_ = value;
      }
    }

    /// <summary>Field number for the "Day1Time" field.</summary>
    public const int Day1TimeFieldNumber = 9;
    /// <summary>
    /// Starts empty rather than null, and the setter throws ArgumentNullException on null, so every
    /// Day*Time string stays non-null and the Length checks elsewhere cannot throw. The text itself
    /// is not checked and is stored and sent as given.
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
    public const int Day2TimeFieldNumber = 10;
    private string day2Time_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Day2Time {
      get { return day2Time_; }
      set {
        day2Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Day3Time" field.</summary>
    public const int Day3TimeFieldNumber = 11;
    private string day3Time_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Day3Time {
      get { return day3Time_; }
      set {
        day3Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Day4Time" field.</summary>
    public const int Day4TimeFieldNumber = 12;
    private string day4Time_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Day4Time {
      get { return day4Time_; }
      set {
        day4Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Day5Time" field.</summary>
    public const int Day5TimeFieldNumber = 13;
    private string day5Time_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Day5Time {
      get { return day5Time_; }
      set {
        day5Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Day6Time" field.</summary>
    public const int Day6TimeFieldNumber = 14;
    private string day6Time_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Day6Time {
      get { return day6Time_; }
      set {
        day6Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Day7Time" field.</summary>
    public const int Day7TimeFieldNumber = 15;
    private string day7Time_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Day7Time {
      get { return day7Time_; }
      set {
        day7Time_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Recurring" field.</summary>
    public const int RecurringFieldNumber = 16;
    /// <summary>
    /// Field 16 is the first whose tag needs two varint bytes.
    /// </summary>
    private bool recurring_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Recurring {
      get { return recurring_; }
      set {
        recurring_ = value;
      }
    }

    /// <summary>Field number for the "Minute" field.</summary>
    public const int MinuteFieldNumber = 17;
    private bool minute_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Minute {
      get { return minute_; }
      set {
        minute_ = value;
      }
    }

    /// <summary>Field number for the "WaitTime" field.</summary>
    public const int WaitTimeFieldNumber = 18;
    /// <summary>
    /// An int32 with no range check. Zero counts as unset, and a negative value takes ten varint
    /// bytes after its two-byte tag.
    /// </summary>
    private int waitTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int WaitTime {
      get { return waitTime_; }
      set {
        waitTime_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ScanSchedule);
    }

    /// <summary>
    /// Compares all eighteen fields and then the unknown fields. Strings compare by exact content
    /// with ==, so case matters and "a" differs from "A".
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ScanSchedule other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ScanScheduleId != other.ScanScheduleId) return false;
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
      if (Recurring != other.Recurring) return false;
      if (Minute != other.Minute) return false;
      if (WaitTime != other.WaitTime) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Bool true hashes to 1, so with the seed of 1, Day1 alone gives 1 ^ 1 = 0. Day1 and Day2
    /// together give 1 again, the same as all defaults. Collisions like these only cost lookup
    /// speed, since Equals still decides.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (ScanScheduleId != 0) hash ^= ScanScheduleId.GetHashCode();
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
      if (Recurring != false) hash ^= Recurring.GetHashCode();
      if (Minute != false) hash ^= Minute.GetHashCode();
      if (WaitTime != 0) hash ^= WaitTime.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Produces diagnostic JSON through the descriptor, listing only the fields that are set.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes the bare fields with no outer length prefix, through InternalWriteTo.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    /// <summary>
    /// Bools use wire type 0, with tags 16 to 64 (field × 8). Strings use wire type 2, with tags 74
    /// to 122. For example, Day1Time gets 9 × 8 + 2 = 74.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (ScanScheduleId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ScanScheduleId);
      }
      if (Day1 != false) {
        output.WriteRawTag(16);
        output.WriteBool(Day1);
      }
      if (Day2 != false) {
        output.WriteRawTag(24);
        output.WriteBool(Day2);
      }
      if (Day3 != false) {
        output.WriteRawTag(32);
        output.WriteBool(Day3);
      }
      if (Day4 != false) {
        output.WriteRawTag(40);
        output.WriteBool(Day4);
      }
      if (Day5 != false) {
        output.WriteRawTag(48);
        output.WriteBool(Day5);
      }
      if (Day6 != false) {
        output.WriteRawTag(56);
        output.WriteBool(Day6);
      }
      if (Day7 != false) {
        output.WriteRawTag(64);
        output.WriteBool(Day7);
      }
      if (Day1Time.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(Day1Time);
      }
      if (Day2Time.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(Day2Time);
      }
      if (Day3Time.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(Day3Time);
      }
      if (Day4Time.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(Day4Time);
      }
      if (Day5Time.Length != 0) {
        output.WriteRawTag(106);
        output.WriteString(Day5Time);
      }
      if (Day6Time.Length != 0) {
        output.WriteRawTag(114);
        output.WriteString(Day6Time);
      }
      if (Day7Time.Length != 0) {
        output.WriteRawTag(122);
        output.WriteString(Day7Time);
      }
      // Field 16 gives tag 16 × 8 = 128, which no longer fits in seven bits. Its varint is
      // therefore two bytes: 128 (low bits 0 plus the continuation bit), then 1.
      if (Recurring != false) {
        output.WriteRawTag(128, 1);
        output.WriteBool(Recurring);
      }
      if (Minute != false) {
        // Tag 17 × 8 = 136: the low seven bits are 8, which becomes 136 once the continuation bit
        // is set, followed by 1.
        output.WriteRawTag(136, 1);
        output.WriteBool(Minute);
      }
      if (WaitTime != 0) {
        // Tag 18 × 8 = 144: the low seven bits are 16, which becomes 144 with the continuation
        // bit, followed by 1.
        output.WriteRawTag(144, 1);
        output.WriteInt32(WaitTime);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    /// <summary>
    /// Each true bool adds 1 tag byte and 1 value byte. A string adds its tag byte, its length
    /// prefix and its UTF-8 bytes, so Day1Time = "abc" adds 1 + 1 + 3 = 5. Any change here must be
    /// mirrored in InternalWriteTo.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ScanScheduleId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScanScheduleId);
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
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Day3Time);
      }
      if (Day4Time.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Day4Time);
      }
      if (Day5Time.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Day5Time);
      }
      if (Day6Time.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Day6Time);
      }
      if (Day7Time.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Day7Time);
      }
      // Counts the two tag bytes for field 16 plus one byte for the bool value.
      if (Recurring != false) {
        size += 2 + 1;
      }
      if (Minute != false) {
        size += 2 + 1;
      }
      if (WaitTime != 0) {
        // Two tag bytes plus the varint size, so WaitTime = 300 adds 2 + 2 = 4.
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(WaitTime);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Overlays the non-default values of other. A false flag or empty string in other never turns
    /// off a flag or clears a string here, so clearing a field needs a direct assignment rather
    /// than a merge.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ScanSchedule other) {
      if (other == null) {
        return;
      }
      if (other.ScanScheduleId != 0) {
        ScanScheduleId = other.ScanScheduleId;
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
      if (other.Recurring != false) {
        Recurring = other.Recurring;
      }
      if (other.Minute != false) {
        Minute = other.Minute;
      }
      if (other.WaitTime != 0) {
        WaitTime = other.WaitTime;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads into the existing values without clearing them first, through InternalMergeFrom.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    /// <summary>
    /// ReadTag returns the decoded tag, so the two-byte tags written as 128,1, 136,1 and 144,1
    /// arrive here as 128, 136 and 144. ReadBool treats any nonzero varint as true.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            ScanScheduleId = input.ReadInt32();
            break;
          }
          case 16: {
            Day1 = input.ReadBool();
            break;
          }
          case 24: {
            Day2 = input.ReadBool();
            break;
          }
          case 32: {
            Day3 = input.ReadBool();
            break;
          }
          case 40: {
            Day4 = input.ReadBool();
            break;
          }
          case 48: {
            Day5 = input.ReadBool();
            break;
          }
          case 56: {
            Day6 = input.ReadBool();
            break;
          }
          case 64: {
            Day7 = input.ReadBool();
            break;
          }
          case 74: {
            // The value goes through the Day1Time setter. ReadString decodes UTF-8 and returns a
            // string, never null, so the null check passes.
            Day1Time = input.ReadString();
            break;
          }
          case 82: {
            Day2Time = input.ReadString();
            break;
          }
          case 90: {
            Day3Time = input.ReadString();
            break;
          }
          case 98: {
            Day4Time = input.ReadString();
            break;
          }
          case 106: {
            Day5Time = input.ReadString();
            break;
          }
          case 114: {
            Day6Time = input.ReadString();
            break;
          }
          case 122: {
            Day7Time = input.ReadString();
            break;
          }
          case 128: {
            Recurring = input.ReadBool();
            break;
          }
          case 136: {
            Minute = input.ReadBool();
            break;
          }
          case 144: {
            WaitTime = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
