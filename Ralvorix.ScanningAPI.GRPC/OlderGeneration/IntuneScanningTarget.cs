/*
 * Defines a protobuf message holding one scan target's settings and converts it between object
 * form and the protobuf wire format. It has three scalars, one string and four optional
 * NullableString sub-messages. Writing runs WriteTo, then InternalWriteTo, and CalculateSize must
 * report exactly the bytes that path emits. Reading runs MergeFrom(CodedInputStream), then
 * InternalMergeFrom, which switches on each wire tag. Fields at their default (0, false, empty
 * string, null sub-message) are skipped when writing and when merging, so the wire cannot tell an
 * unset scalar from one set to its default. Unrecognised tags are kept in _unknownFields and
 * written back out.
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
/// Settings for target Intune
/// </summary>
public sealed class IntuneScanningTarget : pb::IMessage<IntuneScanningTarget>
    , pb::IBufferMessage
{
  /// <summary>
  /// Shared parser; its factory yields an empty instance, which Parser.ParseFrom then fills through
  /// MergeFrom.
  /// </summary>
  private static readonly pb::MessageParser<IntuneScanningTarget> _parser = new pb::MessageParser<IntuneScanningTarget>(() => new IntuneScanningTarget());
  /// <summary>
  /// Holds fields read under tags this class does not handle; stays null until the first such tag
  /// is parsed, and is carried through copying, Equals, hashing, sizing and writing.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<IntuneScanningTarget> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 30 picks this type out of the file descriptor's message list and has to stay in step
    // with it.
    get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[30]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public IntuneScanningTarget() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public IntuneScanningTarget(IntuneScanningTarget other) : this() {
    // Scalars and the immutable string are copied by value, while each NullableString is cloned so
    // the copy shares no mutable sub-message with the source; a null sub-message stays null.
    intuneScanningTargetId_ = other.intuneScanningTargetId_;
    scheduleId_ = other.scheduleId_;
    enabled_ = other.enabled_;
    asServerId_ = other.asServerId_;
    lastscanned_ = other.lastscanned_ != null ? other.lastscanned_.Clone() : null;
    scanNow_ = other.scanNow_;
    description_ = other.description_ != null ? other.description_.Clone() : null;
    errorText_ = other.errorText_ != null ? other.errorText_.Clone() : null;
    cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public IntuneScanningTarget Clone() {
    // Deep copy through the copy constructor, so later changes to either instance's sub-messages
    // do not show in the other.
    return new IntuneScanningTarget(this);
  }

  /// <summary>Field number for the "IntuneScanningTargetId" field.</summary>
  public const int IntuneScanningTargetIdFieldNumber = 1;
  private int intuneScanningTargetId_;
  /// <summary>
  /// id this scanning target
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int IntuneScanningTargetId {
    get { return intuneScanningTargetId_; }
    set {
      intuneScanningTargetId_ = value;
    }
  }

  /// <summary>Field number for the "ScheduleId" field.</summary>
  public const int ScheduleIdFieldNumber = 2;
  private int scheduleId_;
  /// <summary>
  /// schedule this scanning target belongs to
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ScheduleId {
    get { return scheduleId_; }
    set {
      scheduleId_ = value;
    }
  }

  /// <summary>Field number for the "Enabled" field.</summary>
  public const int EnabledFieldNumber = 3;
  private bool enabled_;
  /// <summary>
  /// target enabled for scans
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Enabled {
    get { return enabled_; }
    set {
      enabled_ = value;
    }
  }

  /// <summary>Field number for the "AsServerId" field.</summary>
  public const int AsServerIdFieldNumber = 4;
  private string asServerId_ = "";
  /// <summary>
  /// legacy FK (from scheduleId)
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string AsServerId {
    get { return asServerId_; }
    set {
      // Null is rejected with an exception; "no value" is the empty string, which is also the
      // value the wire omits.
      asServerId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Lastscanned" field.</summary>
  public const int LastscannedFieldNumber = 5;
  /// <summary>
  /// Null means absent: the field is then neither written nor counted in the size, whereas a
  /// non-null but empty NullableString is still written as a present field with length 0.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString lastscanned_;
  /// <summary>
  /// Last time this target was scanned.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Ralvorix.Stream.GRPC.NullableString Lastscanned {
    get { return lastscanned_; }
    set {
      lastscanned_ = value;
    }
  }

  /// <summary>Field number for the "ScanNow" field.</summary>
  public const int ScanNowFieldNumber = 6;
  private bool scanNow_;
  /// <summary>
  /// true if the target has to be scanned as soon as possible.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool ScanNow {
    get { return scanNow_; }
    set {
      scanNow_ = value;
    }
  }

  /// <summary>Field number for the "Description" field.</summary>
  public const int DescriptionFieldNumber = 7;
  private global::Ralvorix.Stream.GRPC.NullableString description_;
  /// <summary>
  /// friendly name of the target
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Ralvorix.Stream.GRPC.NullableString Description {
    get { return description_; }
    set {
      description_ = value;
    }
  }

  /// <summary>Field number for the "ErrorText" field.</summary>
  public const int ErrorTextFieldNumber = 8;
  private global::Ralvorix.Stream.GRPC.NullableString errorText_;
  /// <summary>
  /// last error in contacting the target, null if no error (and thus target valid)
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Ralvorix.Stream.GRPC.NullableString ErrorText {
    get { return errorText_; }
    set {
      errorText_ = value;
    }
  }

  /// <summary>Field number for the "CloudId" field.</summary>
  public const int CloudIdFieldNumber = 9;
  private global::Ralvorix.Stream.GRPC.NullableString cloudId_;
  /// <summary>
  /// cloudId on the azure side
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Ralvorix.Stream.GRPC.NullableString CloudId {
    get { return cloudId_; }
    set {
      cloudId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // A null argument or any other type becomes null through the as cast and so compares unequal.
    return Equals(other as IntuneScanningTarget);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(IntuneScanningTarget other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Fields are compared in field-number order, and the first difference returns false.
    if (IntuneScanningTargetId != other.IntuneScanningTargetId) return false;
    if (ScheduleId != other.ScheduleId) return false;
    if (Enabled != other.Enabled) return false;
    // String == compares values ordinally, not references.
    if (AsServerId != other.AsServerId) return false;
    // object.Equals treats two nulls as equal and null against non-null as unequal, and otherwise
    // defers to NullableString.Equals.
    if (!object.Equals(Lastscanned, other.Lastscanned)) return false;
    if (ScanNow != other.ScanNow) return false;
    if (!object.Equals(Description, other.Description)) return false;
    if (!object.Equals(ErrorText, other.ErrorText)) return false;
    if (!object.Equals(CloudId, other.CloudId)) return false;
    // Unknown fields count as well, so two messages that differ only in unrecognised tags are
    // unequal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // XORs in each non-default field, starting from 1. Skipping defaults stays consistent with
    // Equals, because equal messages have the same non-default values. Example: Id 5 and
    // ScheduleId 5 give 1 ^ 5 ^ 5 = 1, the same as an empty message; such collisions are settled
    // by Equals.
    int hash = 1;
    if (IntuneScanningTargetId != 0) hash ^= IntuneScanningTargetId.GetHashCode();
    if (ScheduleId != 0) hash ^= ScheduleId.GetHashCode();
    if (Enabled != false) hash ^= Enabled.GetHashCode();
    if (AsServerId.Length != 0) hash ^= AsServerId.GetHashCode();
    if (lastscanned_ != null) hash ^= Lastscanned.GetHashCode();
    if (ScanNow != false) hash ^= ScanNow.GetHashCode();
    if (description_ != null) hash ^= Description.GetHashCode();
    if (errorText_ != null) hash ^= ErrorText.GetHashCode();
    if (cloudId_ != null) hash ^= CloudId.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Produces the JSON diagnostic form, which is meant for logs and debugging, not as a wire
    // format.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage calls back into InternalWriteTo below.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Each raw tag is the field number shifted left three bits OR'd with the wire type. So 8 is
    // field 1 as a varint, 34 is (4 << 3) | 2 for a length-delimited string, and 42 is (5 << 3) |
    // 2 for an embedded message.
    if (IntuneScanningTargetId != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(IntuneScanningTargetId);
    }
    if (ScheduleId != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(ScheduleId);
    }
    if (Enabled != false) {
      output.WriteRawTag(24);
      output.WriteBool(Enabled);
    }
    if (AsServerId.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(AsServerId);
    }
    // Tests the backing field rather than the property, so a missing sub-message is skipped
    // instead of being written.
    if (lastscanned_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(Lastscanned);
    }
    if (ScanNow != false) {
      output.WriteRawTag(48);
      output.WriteBool(ScanNow);
    }
    if (description_ != null) {
      output.WriteRawTag(58);
      output.WriteMessage(Description);
    }
    if (errorText_ != null) {
      output.WriteRawTag(66);
      output.WriteMessage(ErrorText);
    }
    if (cloudId_ != null) {
      output.WriteRawTag(74);
      output.WriteMessage(CloudId);
    }
    if (_unknownFields != null) {
      // Unknown fields go after the known ones, so data from a sender with more fields survives a
      // read-then-write round trip.
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Has to mirror InternalWriteTo exactly. Each present field adds one byte for its tag, since
    // every field number here is below 16, plus the size of its payload.
    int size = 0;
    if (IntuneScanningTargetId != 0) {
      // Example: an id of 300 is a two-byte varint, giving 1 + 2 = 3; a negative id costs 10
      // payload bytes because int32 varints are sign-extended.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(IntuneScanningTargetId);
    }
    if (ScheduleId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScheduleId);
    }
    if (Enabled != false) {
      // A bool is always a single payload byte.
      size += 1 + 1;
    }
    if (AsServerId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(AsServerId);
    }
    if (lastscanned_ != null) {
      // ComputeMessageSize includes the sub-message's length prefix as well as its bytes.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Lastscanned);
    }
    if (ScanNow != false) {
      size += 1 + 1;
    }
    if (description_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
    }
    if (errorText_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ErrorText);
    }
    if (cloudId_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(CloudId);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(IntuneScanningTarget other) {
    // Merging from null changes nothing.
    if (other == null) {
      return;
    }
    // Scalars are overwritten only when the source holds a non-default value, so a merge can never
    // reset a field to 0, false or empty; clearing one needs a direct assignment.
    if (other.IntuneScanningTargetId != 0) {
      IntuneScanningTargetId = other.IntuneScanningTargetId;
    }
    if (other.ScheduleId != 0) {
      ScheduleId = other.ScheduleId;
    }
    if (other.Enabled != false) {
      Enabled = other.Enabled;
    }
    if (other.AsServerId.Length != 0) {
      AsServerId = other.AsServerId;
    }
    if (other.lastscanned_ != null) {
      // A sub-message is merged field by field into the existing instance, which is created only
      // when this side has none; a merge never sets a sub-message back to null.
      if (lastscanned_ == null) {
        Lastscanned = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Lastscanned.MergeFrom(other.Lastscanned);
    }
    if (other.ScanNow != false) {
      ScanNow = other.ScanNow;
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
    // Unknown fields from both sides are combined.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    // ReadRawMessage drives InternalMergeFrom, and the fields read are merged onto the current
    // values rather than replacing the whole message.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or of the enclosing length limit, which ends the
    // loop.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Unrecognised tags are stored rather than dropped, and so are known field numbers that
          // arrive with an unexpected wire type, such as field 1 sent length-delimited as tag 10.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 8: {
          // A repeated tag overwrites the earlier value, so the last occurrence wins.
          IntuneScanningTargetId = input.ReadInt32();
          break;
        }
        case 16: {
          ScheduleId = input.ReadInt32();
          break;
        }
        case 24: {
          Enabled = input.ReadBool();
          break;
        }
        case 34: {
          // Decodes the length-prefixed UTF-8 bytes, and an explicit empty string is accepted
          // here.
          AsServerId = input.ReadString();
          break;
        }
        case 42: {
          // A second tag 42 merges into the sub-message already parsed instead of replacing it;
          // the other sub-message tags behave the same way.
          if (lastscanned_ == null) {
            Lastscanned = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Lastscanned);
          break;
        }
        case 48: {
          ScanNow = input.ReadBool();
          break;
        }
        case 58: {
          if (description_ == null) {
            Description = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Description);
          break;
        }
        case 66: {
          if (errorText_ == null) {
            ErrorText = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(ErrorText);
          break;
        }
        case 74: {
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
