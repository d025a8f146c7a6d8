/*
 * Holds one scanning target's state as a protobuf message: two int32 ids, two bools, a plain
 * string, and four optional NullableString sub-messages, with unrecognised input kept in an
 * unknown-field set. Data enters through the setters, the copy constructor, MergeFrom with another
 * instance, or the static Parser via InternalMergeFrom. Data leaves through InternalWriteTo, and
 * CalculateSize must forecast its length exactly. Each kind of field has its own unset value: 0
 * for ints, false for bools, empty for Servername and null for sub-messages. A field at that value
 * is skipped when writing, sizing, hashing and merging.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {

  /// <summary>
  /// IBufferMessage gives the runtime the ref-based InternalWriteTo and InternalMergeFrom. The
  /// stream-based WriteTo and MergeFrom below route through those same methods.
  /// </summary>
  public sealed class ChromeOsScanningTarget : pb::IMessage<ChromeOsScanningTarget>
      , pb::IBufferMessage
  {
    /// <summary>
    /// A shared parser whose factory supplies a new empty target for every parse.
    /// </summary>
    private static readonly pb::MessageParser<ChromeOsScanningTarget> _parser = new pb::MessageParser<ChromeOsScanningTarget>(() => new ChromeOsScanningTarget());
    /// <summary>
    /// Stays null until an unrecognised tag is read. After that it travels with the message through
    /// copying, merging, writing, sizing, equality and hashing.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChromeOsScanningTarget> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is looked up by position 19 in ScanningReflection's message list, so it
      // depends on the message order in the file descriptor.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[19]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ChromeOsScanningTarget() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ChromeOsScanningTarget(ChromeOsScanningTarget other) : this() {
      // Ints and bools are copied by value. The four NullableString fields are deep-cloned, and a
      // null stays null.
      scanningTargetId_ = other.scanningTargetId_;
      scheduleId_ = other.scheduleId_;
      enabled_ = other.enabled_;
      Lastscanned = other.lastscanned_ != null ? other.Lastscanned.Clone() : null;
      scanNow_ = other.scanNow_;
      Description = other.description_ != null ? other.Description.Clone() : null;
      ErrorText = other.errorText_ != null ? other.ErrorText.Clone() : null;
      // Strings are immutable, so sharing the Servername reference is enough.
      servername_ = other.servername_;
      CloudId = other.cloudId_ != null ? other.CloudId.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ChromeOsScanningTarget Clone() {
      return new ChromeOsScanningTarget(this);
    }

    /// <summary>Field number for the "scanningTargetId" field.</summary>
    public const int ScanningTargetIdFieldNumber = 1;
    private int scanningTargetId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ScanningTargetId {
      get { return scanningTargetId_; }
      set {
        scanningTargetId_ = value;
      }
    }

    /// <summary>Field number for the "scheduleId" field.</summary>
    public const int ScheduleIdFieldNumber = 2;
    private int scheduleId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ScheduleId {
      get { return scheduleId_; }
      set {
        scheduleId_ = value;
      }
    }

    /// <summary>Field number for the "enabled" field.</summary>
    public const int EnabledFieldNumber = 3;
    /// <summary>
    /// False is the unset value. A false Enabled is never written, so readers see false both when
    /// it was sent as false and when it was omitted.
    /// </summary>
    private bool enabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Enabled {
      get { return enabled_; }
      set {
        enabled_ = value;
      }
    }

    /// <summary>Field number for the "lastscanned" field.</summary>
    public const int LastscannedFieldNumber = 4;
    /// <summary>
    /// Null means absent. Any instance, even an empty one, is serialised and counts in Equals and
    /// hashing.
    /// </summary>
    private global::Ralvorix.ScanningAPI.GRPC.NullableString lastscanned_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString Lastscanned {
      get { return lastscanned_; }
      set {
        lastscanned_ = value;
      }
    }

    /// <summary>Field number for the "scanNow" field.</summary>
    public const int ScanNowFieldNumber = 5;
    private bool scanNow_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ScanNow {
      get { return scanNow_; }
      set {
        scanNow_ = value;
      }
    }

    /// <summary>Field number for the "description" field.</summary>
    public const int DescriptionFieldNumber = 6;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString description_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString Description {
      get { return description_; }
      set {
        description_ = value;
      }
    }

    /// <summary>Field number for the "errorText" field.</summary>
    public const int ErrorTextFieldNumber = 7;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString errorText_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString ErrorText {
      get { return errorText_; }
      set {
        errorText_ = value;
      }
    }

    /// <summary>Field number for the "servername" field.</summary>
    public const int ServernameFieldNumber = 8;
    /// <summary>
    /// The initialiser keeps the field non-null from construction onward, so the Length checks in
    /// hashing, writing and merging never hit null.
    /// </summary>
    private string servername_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Servername {
      get { return servername_; }
      set {
        // CheckNotNull throws on null, so Servername can only be cleared by assigning an empty
        // string.
        servername_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "cloudId" field.</summary>
    public const int CloudIdFieldNumber = 9;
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
      // Any non-ChromeOsScanningTarget object becomes null here and therefore compares unequal.
      return Equals(other as ChromeOsScanningTarget);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ChromeOsScanningTarget other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ScanningTargetId != other.ScanningTargetId) return false;
      if (ScheduleId != other.ScheduleId) return false;
      if (Enabled != other.Enabled) return false;
      // object.Equals treats two nulls as equal and a null against an instance as unequal,
      // deferring to NullableString.Equals otherwise.
      if (!object.Equals(Lastscanned, other.Lastscanned)) return false;
      if (ScanNow != other.ScanNow) return false;
      if (!object.Equals(Description, other.Description)) return false;
      if (!object.Equals(ErrorText, other.ErrorText)) return false;
      // String == compares by content (ordinal), not by reference.
      if (Servername != other.Servername) return false;
      if (!object.Equals(CloudId, other.CloudId)) return false;
      // Differing unknown fields alone make two otherwise identical targets unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only set fields, in step with Equals. For example, with only
      // ScanningTargetId = 7 set, the hash is 1 ^ 7 = 6.
      int hash = 1;
      if (ScanningTargetId != 0) hash ^= ScanningTargetId.GetHashCode();
      if (ScheduleId != 0) hash ^= ScheduleId.GetHashCode();
      if (Enabled != false) hash ^= Enabled.GetHashCode();
      if (lastscanned_ != null) hash ^= Lastscanned.GetHashCode();
      if (ScanNow != false) hash ^= ScanNow.GetHashCode();
      if (description_ != null) hash ^= Description.GetHashCode();
      if (errorText_ != null) hash ^= ErrorText.GetHashCode();
      if (Servername.Length != 0) hash ^= Servername.GetHashCode();
      if (cloudId_ != null) hash ^= CloudId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // JSON text for diagnostics, not the binary wire form.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Tags follow field number × 8 + wire type. For example, 24 is field 3 as a varint, 34 is
      // field 4 length-delimited (4 × 8 + 2), and 66 is field 8 length-delimited (8 × 8 + 2).
      // Fields go out in ascending number order and only when set.
      if (ScanningTargetId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ScanningTargetId);
      }
      if (ScheduleId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ScheduleId);
      }
      if (Enabled != false) {
        output.WriteRawTag(24);
        // A true bool is written as the single varint byte 1.
        output.WriteBool(Enabled);
      }
      if (lastscanned_ != null) {
        output.WriteRawTag(34);
        // WriteMessage prefixes the sub-message bytes with their length.
        output.WriteMessage(Lastscanned);
      }
      if (ScanNow != false) {
        output.WriteRawTag(40);
        output.WriteBool(ScanNow);
      }
      if (description_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(Description);
      }
      if (errorText_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(ErrorText);
      }
      if (Servername.Length != 0) {
        output.WriteRawTag(66);
        // WriteString writes a length prefix followed by the UTF-8 bytes.
        output.WriteString(Servername);
      }
      if (cloudId_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(CloudId);
      }
      if (_unknownFields != null) {
        // Unknown fields come last, in the form they were read.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must match InternalWriteTo exactly or the length prefix of an enclosing message will be
      // wrong. Each leading 1 is the one-byte tag, which is enough because every field number here
      // is below 16.
      int size = 0;
      if (ScanningTargetId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScanningTargetId);
      }
      if (ScheduleId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScheduleId);
      }
      if (Enabled != false) {
        // A set bool always costs two bytes: the tag and the value byte 1.
        size += 1 + 1;
      }
      if (lastscanned_ != null) {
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
      if (Servername.Length != 0) {
        // ComputeStringSize counts the length prefix and the UTF-8 bytes. For example, "ab" gives
        // 1 + 2 = 3, so the field costs 4 with its tag.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Servername);
      }
      if (cloudId_ != null) {
        // ComputeMessageSize includes the sub-message's length prefix.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CloudId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ChromeOsScanningTarget other) {
      // Merging from null is a no-op.
      if (other == null) {
        return;
      }
      if (other.ScanningTargetId != 0) {
        ScanningTargetId = other.ScanningTargetId;
      }
      if (other.ScheduleId != 0) {
        ScheduleId = other.ScheduleId;
      }
      // Only true is copied, so a merge can set Enabled but never clear it. ScanNow behaves the
      // same way.
      if (other.Enabled != false) {
        Enabled = other.Enabled;
      }
      if (other.lastscanned_ != null) {
        // When ours is null a new instance is made and merged into, so other's sub-message object
        // is never shared with this one.
        if (lastscanned_ == null) {
          Lastscanned = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        Lastscanned.MergeFrom(other.Lastscanned);
      }
      if (other.ScanNow != false) {
        ScanNow = other.ScanNow;
      }
      if (other.description_ != null) {
        if (description_ == null) {
          Description = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        Description.MergeFrom(other.Description);
      }
      if (other.errorText_ != null) {
        if (errorText_ == null) {
          ErrorText = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        ErrorText.MergeFrom(other.ErrorText);
      }
      // An empty Servername in other leaves ours unchanged.
      if (other.Servername.Length != 0) {
        Servername = other.Servername;
      }
      if (other.cloudId_ != null) {
        if (cloudId_ == null) {
          CloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        CloudId.MergeFrom(other.CloudId);
      }
      // Other's unknown fields are added to ours.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage drives the parse through InternalMergeFrom below.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of input or at the end of the current length-limited message,
      // which stops the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // A tag not listed here, including a known field number with an unexpected wire type,
            // is kept as unknown rather than failing the parse.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            ScanningTargetId = input.ReadInt32();
            break;
          }
          case 16: {
            ScheduleId = input.ReadInt32();
            break;
          }
          case 24: {
            // If field 3 appears more than once, the last value read wins.
            Enabled = input.ReadBool();
            break;
          }
          case 34: {
            // A repeated field 4 is merged into the existing instance instead of replacing it, and
            // the same holds for fields 6, 7 and 9.
            if (lastscanned_ == null) {
              Lastscanned = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(Lastscanned);
            break;
          }
          case 40: {
            ScanNow = input.ReadBool();
            break;
          }
          case 50: {
            if (description_ == null) {
              Description = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(Description);
            break;
          }
          case 58: {
            if (errorText_ == null) {
              ErrorText = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(ErrorText);
            break;
          }
          case 66: {
            // The setter's null check cannot fail here, since ReadString returns a string; a
            // repeated field 8 replaces the earlier value.
            Servername = input.ReadString();
            break;
          }
          case 74: {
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

}

#endregion Designer generated code
