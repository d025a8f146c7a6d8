/*
 * Holds one scanning-target record as a protobuf message with ten fields: two int32 ids, two
 * bools, two strings and four NullableString sub-messages. Bytes come in through Parser or
 * MergeFrom(CodedInputStream), which hand off to InternalMergeFrom to read tag by tag. Bytes go
 * out through WriteTo, which hands off to InternalWriteTo. CalculateSize must predict exactly what
 * InternalWriteTo emits. Fields holding 0, false, "" or null are never written, so they read back
 * as unset, and tags this type does not know are kept in _unknownFields so that re-serialising
 * preserves them.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {

  #region Messages
  public sealed class AzureScanningTarget : pb::IMessage<AzureScanningTarget>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared by all callers; its factory makes an empty instance, which parsing then fills through
    /// InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<AzureScanningTarget> _parser = new pb::MessageParser<AzureScanningTarget>(() => new AzureScanningTarget());
    /// <summary>
    /// Stays null until an unrecognised tag is read; Clone, Equals, GetHashCode, CalculateSize,
    /// InternalWriteTo and MergeFrom all carry it along.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AzureScanningTarget> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Index 17 selects this type from the message list of the reflection descriptor, so it has
      // to stay in step with that list's order.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[17]; }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AzureScanningTarget() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AzureScanningTarget(AzureScanningTarget other) : this() {
      // Scalars and strings are assigned directly because strings are immutable; each
      // NullableString is cloned so the copy shares no sub-message with the source, and a null one
      // stays null.
      azureScanningTargetId_ = other.azureScanningTargetId_;
      scheduleId_ = other.scheduleId_;
      enabled_ = other.enabled_;
      lastScanned_ = other.lastScanned_ != null ? other.lastScanned_.Clone() : null;
      scanNow_ = other.scanNow_;
      description_ = other.description_ != null ? other.description_.Clone() : null;
      errorText_ = other.errorText_ != null ? other.errorText_.Clone() : null;
      asServerId_ = other.asServerId_;
      name_ = other.name_;
      cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AzureScanningTarget Clone() {
      // Deep copy by way of the copy constructor, so later changes to either instance do not reach
      // the other.
      return new AzureScanningTarget(this);
    }

    /// <summary>Field number for the "AzureScanningTargetId" field.</summary>
    public const int AzureScanningTargetIdFieldNumber = 1;
    private int azureScanningTargetId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AzureScanningTargetId {
      get { return azureScanningTargetId_; }
      set {
        azureScanningTargetId_ = value;
      }
    }

    /// <summary>Field number for the "ScheduleId" field.</summary>
    public const int ScheduleIdFieldNumber = 2;
    private int scheduleId_;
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
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Enabled {
      get { return enabled_; }
      set {
        enabled_ = value;
      }
    }

    /// <summary>Field number for the "LastScanned" field.</summary>
    public const int LastScannedFieldNumber = 4;
    /// <summary>
    /// Null means the field is absent, which is distinct from a present but empty sub-message:
    /// Equals treats the two as different, and InternalWriteTo writes the empty one.
    /// </summary>
    private global::Ralvorix.ScanningAPI.GRPC.NullableString lastScanned_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString LastScanned {
      get { return lastScanned_; }
      set {
        lastScanned_ = value;
      }
    }

    /// <summary>Field number for the "ScanNow" field.</summary>
    public const int ScanNowFieldNumber = 5;
    private bool scanNow_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ScanNow {
      get { return scanNow_; }
      set {
        scanNow_ = value;
      }
    }

    /// <summary>Field number for the "Description" field.</summary>
    public const int DescriptionFieldNumber = 6;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString description_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString Description {
      get { return description_; }
      set {
        description_ = value;
      }
    }

    /// <summary>Field number for the "ErrorText" field.</summary>
    public const int ErrorTextFieldNumber = 7;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString errorText_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString ErrorText {
      get { return errorText_; }
      set {
        errorText_ = value;
      }
    }

    /// <summary>Field number for the "AsServerId" field.</summary>
    public const int AsServerIdFieldNumber = 8;
    /// <summary>
    /// Starts as "" so the Length checks in GetHashCode, InternalWriteTo, CalculateSize and
    /// MergeFrom never meet null; the setter throws on null through CheckNotNull.
    /// </summary>
    private string asServerId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AsServerId {
      get { return asServerId_; }
      set {
        asServerId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Name" field.</summary>
    public const int NameFieldNumber = 9;
    private string name_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "CloudId" field.</summary>
    public const int CloudIdFieldNumber = 10;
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
      return Equals(other as AzureScanningTarget);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AzureScanningTarget other) {
      // A null argument never equals an instance; the reference check below skips the
      // field-by-field comparison when both sides are the same object.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (AzureScanningTargetId != other.AzureScanningTargetId) return false;
      if (ScheduleId != other.ScheduleId) return false;
      if (Enabled != other.Enabled) return false;
      // object.Equals treats two nulls as equal and null against a value as unequal, so absence of
      // a sub-message takes part in the comparison.
      if (!object.Equals(LastScanned, other.LastScanned)) return false;
      if (ScanNow != other.ScanNow) return false;
      if (!object.Equals(Description, other.Description)) return false;
      if (!object.Equals(ErrorText, other.ErrorText)) return false;
      if (AsServerId != other.AsServerId) return false;
      if (Name != other.Name) return false;
      if (!object.Equals(CloudId, other.CloudId)) return false;
      // Unknown fields count too, so two messages with the same known fields but different
      // unrecognised data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only fields that differ from their defaults, so an unset field and
      // one explicitly set to its default hash alike, which agrees with Equals for those types.
      int hash = 1;
      if (AzureScanningTargetId != 0) hash ^= AzureScanningTargetId.GetHashCode();
      if (ScheduleId != 0) hash ^= ScheduleId.GetHashCode();
      if (Enabled != false) hash ^= Enabled.GetHashCode();
      if (lastScanned_ != null) hash ^= LastScanned.GetHashCode();
      if (ScanNow != false) hash ^= ScanNow.GetHashCode();
      if (description_ != null) hash ^= Description.GetHashCode();
      if (errorText_ != null) hash ^= ErrorText.GetHashCode();
      if (AsServerId.Length != 0) hash ^= AsServerId.GetHashCode();
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (cloudId_ != null) hash ^= CloudId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces a JSON-style diagnostic string of the message for logging and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage routes the write to InternalWriteTo below.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag is (field number << 3) | wire type; field 1 as a varint gives 1<<3|0 = 8, field 4
      // as a length-delimited message gives 4<<3|2 = 34, and field 10 gives 10<<3|2 = 82. Fields
      // go out in ascending number order.
      if (AzureScanningTargetId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(AzureScanningTargetId);
      }
      if (ScheduleId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ScheduleId);
      }
      if (Enabled != false) {
        output.WriteRawTag(24);
        output.WriteBool(Enabled);
      }
      // A sub-message is written whenever it is non-null, even with empty contents, so its
      // presence survives a round trip.
      if (lastScanned_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(LastScanned);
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
      if (AsServerId.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(AsServerId);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(Name);
      }
      if (cloudId_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(CloudId);
      }
      // Unknown fields are appended after the known ones, keeping data from other schemas intact.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Has to mirror InternalWriteTo field by field, or the buffer size it reports will not fit
      // the bytes written. Each tag here is at most 82, below 128, so it takes one varint byte,
      // hence the 1 + on each line.
      int size = 0;
      if (AzureScanningTargetId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AzureScanningTargetId);
      }
      if (ScheduleId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScheduleId);
      }
      if (Enabled != false) {
        // One byte for tag 24 and one for the bool value, which is encoded as a single varint
        // byte.
        size += 1 + 1;
      }
      if (lastScanned_ != null) {
        // ComputeMessageSize counts the length prefix as well as the sub-message body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastScanned);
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
      if (AsServerId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AsServerId);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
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
    public void MergeFrom(AzureScanningTarget other) {
      // Merging from null leaves this instance unchanged.
      if (other == null) {
        return;
      }
      // Scalars and strings are copied only when the other side holds a non-default value, so a
      // merge can never reset a field here back to 0, false or "".
      if (other.AzureScanningTargetId != 0) {
        AzureScanningTargetId = other.AzureScanningTargetId;
      }
      if (other.ScheduleId != 0) {
        ScheduleId = other.ScheduleId;
      }
      if (other.Enabled != false) {
        Enabled = other.Enabled;
      }
      // Sub-messages are merged recursively rather than replaced; an empty one is created first
      // when this side has none, so fields set only on this side survive.
      if (other.lastScanned_ != null) {
        if (lastScanned_ == null) {
          LastScanned = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        LastScanned.MergeFrom(other.LastScanned);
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
      if (other.AsServerId.Length != 0) {
        AsServerId = other.AsServerId;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.cloudId_ != null) {
        if (cloudId_ == null) {
          CloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        CloudId.MergeFrom(other.CloudId);
      }
      // Combines both unknown-field sets; the result may still be null when neither side had any.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage routes parsing to InternalMergeFrom below.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags not matched below are stored rather than dropped, so fields this type does not
            // know are kept for re-serialisation.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // If a tag repeats, later scalar values overwrite earlier ones, while repeated
          // sub-message tags such as 34 merge into the instance already present.
          case 8: {
            AzureScanningTargetId = input.ReadInt32();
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
            // Created only when absent, so an existing LastScanned is merged into, not replaced.
            if (lastScanned_ == null) {
              LastScanned = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(LastScanned);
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
            // The value goes through the property setter; a string read from the stream is never
            // null, so CheckNotNull passes.
            AsServerId = input.ReadString();
            break;
          }
          case 74: {
            Name = input.ReadString();
            break;
          }
          case 82: {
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
