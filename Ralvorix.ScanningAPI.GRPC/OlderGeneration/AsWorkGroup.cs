/*
 * Defines a protobuf message for a workgroup record with nine fields: two strings, two bools, one
 * int32 and four nested NullableString messages. The copy constructor, Equals and GetHashCode each
 * cover every field plus the unknown-field set. On output, WriteTo passes through the buffer API
 * to InternalWriteTo, which writes only non-default fields in field-number order. CalculateSize
 * must predict that exact byte count. On input, MergeFrom(CodedInputStream) reaches
 * InternalMergeFrom, which folds each tag into the current state; nested messages are merged
 * rather than replaced.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  public sealed class AsWorkGroup : pb::IMessage<AsWorkGroup>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One shared parser for all parses; its factory gives each parse a fresh empty instance to
    /// fill.
    /// </summary>
    private static readonly pb::MessageParser<AsWorkGroup> _parser = new pb::MessageParser<AsWorkGroup>(() => new AsWorkGroup());
    /// <summary>
    /// Collects fields whose tags the parser does not recognise. It stays null until one is read or
    /// merged. Writing, sizing, equality and hashing all include it, so unrecognised data survives
    /// a read and a rewrite.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<AsWorkGroup> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 17 must match this message's position among the file descriptor's message types.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[17]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public AsWorkGroup() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public AsWorkGroup(AsWorkGroup other) : this() {
      // Strings are immutable, so sharing the reference is enough. The nested messages go through
      // their own Clone instead of sharing the reference, and a null stays null.
      asServerId_ = other.asServerId_;
      workGroup_ = other.workGroup_;
      description_ = other.description_ != null ? other.description_.Clone() : null;
      scanNow_ = other.scanNow_;
      lastScanned_ = other.lastScanned_ != null ? other.lastScanned_.Clone() : null;
      enabled_ = other.enabled_;
      errorText_ = other.errorText_ != null ? other.errorText_.Clone() : null;
      aSWorkgroupsId_ = other.aSWorkgroupsId_;
      cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
      // The unknown fields are cloned as well, so the copy serializes to the same bytes as the
      // source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public AsWorkGroup Clone() {
      return new AsWorkGroup(this);
    }

    /// <summary>Field number for the "AS_ServerID" field.</summary>
    public const int AsServerIdFieldNumber = 1;
    /// <summary>
    /// Starts as the empty string, and the setter rejects null through CheckNotNull, so Length
    /// checks elsewhere never see null. An empty value counts as unset and is not written.
    /// </summary>
    private string asServerId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string AsServerId {
      get { return asServerId_; }
      set {
        asServerId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "WorkGroup" field.</summary>
    public const int WorkGroupFieldNumber = 2;
    private string workGroup_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string WorkGroup {
      get { return workGroup_; }
      set {
        workGroup_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Description" field.</summary>
    public const int DescriptionFieldNumber = 3;
    /// <summary>
    /// Null means absent. Unlike the string fields, this setter accepts null. A present but empty
    /// instance is still written (tag 26 then length 0) and is not equal to a null one.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString description_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Ralvorix.Stream.GRPC.NullableString Description {
      get { return description_; }
      set {
        description_ = value;
      }
    }

    /// <summary>Field number for the "ScanNow" field.</summary>
    public const int ScanNowFieldNumber = 4;
    /// <summary>
    /// False is the default and is never put on the wire, so a reader cannot tell an explicit false
    /// from a missing field.
    /// </summary>
    private bool scanNow_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool ScanNow {
      get { return scanNow_; }
      set {
        scanNow_ = value;
      }
    }

    /// <summary>Field number for the "LastScanned" field.</summary>
    public const int LastScannedFieldNumber = 5;
    private global::Ralvorix.Stream.GRPC.NullableString lastScanned_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Ralvorix.Stream.GRPC.NullableString LastScanned {
      get { return lastScanned_; }
      set {
        lastScanned_ = value;
      }
    }

    /// <summary>Field number for the "Enabled" field.</summary>
    public const int EnabledFieldNumber = 6;
    private bool enabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Enabled {
      get { return enabled_; }
      set {
        enabled_ = value;
      }
    }

    /// <summary>Field number for the "ErrorText" field.</summary>
    public const int ErrorTextFieldNumber = 7;
    private global::Ralvorix.Stream.GRPC.NullableString errorText_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Ralvorix.Stream.GRPC.NullableString ErrorText {
      get { return errorText_; }
      set {
        errorText_ = value;
      }
    }

    /// <summary>Field number for the "AS_Workgroups_ID" field.</summary>
    public const int ASWorkgroupsIdFieldNumber = 8;
    /// <summary>
    /// Zero is the default and is never written. As an int32 varint, a negative value takes ten
    /// bytes.
    /// </summary>
    private int aSWorkgroupsId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int ASWorkgroupsId {
      get { return aSWorkgroupsId_; }
      set {
        aSWorkgroupsId_ = value;
      }
    }

    /// <summary>Field number for the "CloudId" field.</summary>
    public const int CloudIdFieldNumber = 9;
    private global::Ralvorix.Stream.GRPC.NullableString cloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Ralvorix.Stream.GRPC.NullableString CloudId {
      get { return cloudId_; }
      set {
        cloudId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as AsWorkGroup);
    }

    /// <summary>
    /// Compares field by field and stops at the first difference. object.Equals treats two null
    /// nested messages as equal and a null against a non-null as unequal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(AsWorkGroup other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (AsServerId != other.AsServerId) return false;
      if (WorkGroup != other.WorkGroup) return false;
      if (!object.Equals(Description, other.Description)) return false;
      if (ScanNow != other.ScanNow) return false;
      if (!object.Equals(LastScanned, other.LastScanned)) return false;
      if (Enabled != other.Enabled) return false;
      if (!object.Equals(ErrorText, other.ErrorText)) return false;
      if (ASWorkgroupsId != other.ASWorkgroupsId) return false;
      if (!object.Equals(CloudId, other.CloudId)) return false;
      // The static object.Equals also covers both unknown sets being null.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Only non-default fields are mixed in. This keeps the hash consistent with Equals, because
      // equal messages share the same defaults.
      int hash = 1;
      if (AsServerId.Length != 0) hash ^= AsServerId.GetHashCode();
      if (WorkGroup.Length != 0) hash ^= WorkGroup.GetHashCode();
      if (description_ != null) hash ^= Description.GetHashCode();
      if (ScanNow != false) hash ^= ScanNow.GetHashCode();
      if (lastScanned_ != null) hash ^= LastScanned.GetHashCode();
      if (Enabled != false) hash ^= Enabled.GetHashCode();
      if (errorText_ != null) hash ^= ErrorText.GetHashCode();
      if (ASWorkgroupsId != 0) hash ^= ASWorkgroupsId.GetHashCode();
      if (cloudId_ != null) hash ^= CloudId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Produces JSON text for logs and debugging, not the binary wire form.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage calls back into InternalWriteTo through IBufferMessage.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag is (field number << 3) | wire type. Here 10 = 1<<3 | 2, a length-delimited
      // string. All field numbers are at most 15, so every tag fits in one byte.
      if (AsServerId.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(AsServerId);
      }
      if (WorkGroup.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(WorkGroup);
      }
      if (description_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Description);
      }
      // 32 = 4<<3 | 0, a varint. The bool is written only when it is true.
      if (ScanNow != false) {
        output.WriteRawTag(32);
        output.WriteBool(ScanNow);
      }
      if (lastScanned_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(LastScanned);
      }
      if (Enabled != false) {
        output.WriteRawTag(48);
        output.WriteBool(Enabled);
      }
      if (errorText_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(ErrorText);
      }
      // 64 = 8<<3 | 0, the varint tag for the int32 field.
      if (ASWorkgroupsId != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(ASWorkgroupsId);
      }
      // 74 = 9<<3 | 2, the length-delimited tag for the last nested message.
      if (cloudId_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(CloudId);
      }
      // Unknown fields are appended after the known ones, so data this class did not recognise is
      // written back out.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Must match InternalWriteTo byte for byte, because the totals size the output. Each "1 +"
      // is the one-byte tag. ComputeStringSize counts the length prefix plus the UTF-8 bytes, so
      // "abc" gives 1 + 3 = 4, or 5 with the tag.
      int size = 0;
      if (AsServerId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AsServerId);
      }
      if (WorkGroup.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(WorkGroup);
      }
      if (description_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
      }
      if (ScanNow != false) {
        // One tag byte plus one varint byte for the bool.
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
      if (ASWorkgroupsId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ASWorkgroupsId);
      }
      if (cloudId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CloudId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(AsWorkGroup other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Scalars are copied only when the source holds a non-default value. A merge therefore can
      // never reset a field to empty, false or zero.
      if (other.AsServerId.Length != 0) {
        AsServerId = other.AsServerId;
      }
      if (other.WorkGroup.Length != 0) {
        WorkGroup = other.WorkGroup;
      }
      // A nested message is merged field by field into the existing target. An empty target is
      // created first when there is none, so the source instance is never shared.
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
      if (other.ASWorkgroupsId != 0) {
        ASWorkgroupsId = other.ASWorkgroupsId;
      }
      if (other.cloudId_ != null) {
        if (cloudId_ == null) {
          CloudId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CloudId.MergeFrom(other.CloudId);
      }
      // Combines both unknown sets so that neither side's unrecognised data is lost.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage calls back into InternalMergeFrom through IBufferMessage.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. Parsing adds to the current
      // state. When a field repeats in the input, the last scalar wins and nested occurrences are
      // merged.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are kept rather than dropped. This includes a known field number
            // sent with a different wire type, such as field 1 as a varint (tag 8).
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            AsServerId = input.ReadString();
            break;
          }
          case 18: {
            WorkGroup = input.ReadString();
            break;
          }
          case 26: {
            // Reuses an existing nested instance, so a repeated occurrence of the field merges
            // into it instead of replacing it.
            if (description_ == null) {
              Description = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Description);
            break;
          }
          case 32: {
            ScanNow = input.ReadBool();
            break;
          }
          case 42: {
            if (lastScanned_ == null) {
              LastScanned = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastScanned);
            break;
          }
          case 48: {
            Enabled = input.ReadBool();
            break;
          }
          case 58: {
            if (errorText_ == null) {
              ErrorText = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ErrorText);
            break;
          }
          case 64: {
            ASWorkgroupsId = input.ReadInt32();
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

}

#endregion Designer generated code
