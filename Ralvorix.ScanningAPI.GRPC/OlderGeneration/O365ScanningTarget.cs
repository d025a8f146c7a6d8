/*
 * Holds one O365ScanningTarget record as a protobuf message: two int ids, two bool flags, a string
 * AsServerId, four optional NullableString sub-messages, and any fields it does not recognise.
 * Bytes come in through Parser or MergeFrom(CodedInputStream), which end in InternalMergeFrom, and
 * go out through WriteTo, which ends in InternalWriteTo. CalculateSize has to mirror the
 * conditions in InternalWriteTo exactly. Zero, false and the empty string count as unset, so they
 * are never written and never copied by a merge, while null marks a sub-message as absent.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {

  /// <summary>
  /// Object that represents an Office365 scanning target
  /// </summary>
  public sealed class O365ScanningTarget : pb::IMessage<O365ScanningTarget>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Fields from the wire whose tags match no case in InternalMergeFrom; they are kept here so
    /// they are written back out. It stays null until the first such field is read.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<O365ScanningTarget> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this message's schema by its position in ScanningReflection's message list; the
      // index has to match this message's place there.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[30]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Starts as "" and can only be changed through the AsServerId setter, which rejects null, so
    /// the Length checks on AsServerId further down cannot meet a null.
    /// </summary>
    private string asServerId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public O365ScanningTarget() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public O365ScanningTarget(O365ScanningTarget other) : this() {
      o365Scanningtargetid_ = other.o365Scanningtargetid_;
      scheduleid_ = other.scheduleid_;
      enabled_ = other.enabled_;
      lastScanned_ = other.lastScanned_ != null ? other.lastScanned_.Clone() : null;
      scanNow_ = other.scanNow_;
      description_ = other.description_ != null ? other.description_.Clone() : null;
      errorText_ = other.errorText_ != null ? other.errorText_.Clone() : null;
      asServerId_ = other.asServerId_;
      cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public O365ScanningTarget Clone() {
      return new O365ScanningTarget(this);
    }

    /// <summary>Field number for the "O365Scanningtargetid" field.</summary>
    public const int O365ScanningtargetidFieldNumber = 1;
    /// <summary>
    /// As with the other scalar fields, 0 is the default and means unset, so it is skipped when
    /// writing, sizing, hashing and merging.
    /// </summary>
    private int o365Scanningtargetid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int O365Scanningtargetid {
      get { return o365Scanningtargetid_; }
      set {
        o365Scanningtargetid_ = value;
      }
    }

    /// <summary>Field number for the "Scheduleid" field.</summary>
    public const int ScheduleidFieldNumber = 2;
    private int scheduleid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Scheduleid {
      get { return scheduleid_; }
      set {
        scheduleid_ = value;
      }
    }

    /// <summary>Field number for the "Enabled" field.</summary>
    public const int EnabledFieldNumber = 3;
    /// <summary>
    /// Only true is ever written. Because false is the default, a merge can turn Enabled on but
    /// never off again.
    /// </summary>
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
    /// Null means absent. A non-null but empty instance is still written, as tag 34 followed by a
    /// zero length, and Equals treats it as different from null.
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
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AsServerId {
      get { return asServerId_; }
      set {
        // Throws ArgumentNullException on null. Clear the field with "" instead, which is also
        // what marks it as unset.
        asServerId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "CloudId" field.</summary>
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
      return Equals(other as O365ScanningTarget);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(O365ScanningTarget other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (O365Scanningtargetid != other.O365Scanningtargetid) return false;
      if (Scheduleid != other.Scheduleid) return false;
      if (Enabled != other.Enabled) return false;
      if (!object.Equals(LastScanned, other.LastScanned)) return false;
      if (ScanNow != other.ScanNow) return false;
      if (!object.Equals(Description, other.Description)) return false;
      if (!object.Equals(ErrorText, other.ErrorText)) return false;
      if (AsServerId != other.AsServerId) return false;
      if (!object.Equals(CloudId, other.CloudId)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that is not at its default, so a message
      // with every field unset hashes to 1. Equal messages skip the same fields and therefore get
      // equal hashes.
      int hash = 1;
      if (O365Scanningtargetid != 0) hash ^= O365Scanningtargetid.GetHashCode();
      if (Scheduleid != 0) hash ^= Scheduleid.GetHashCode();
      if (Enabled != false) hash ^= Enabled.GetHashCode();
      if (lastScanned_ != null) hash ^= LastScanned.GetHashCode();
      if (ScanNow != false) hash ^= ScanNow.GetHashCode();
      if (description_ != null) hash ^= Description.GetHashCode();
      if (errorText_ != null) hash ^= ErrorText.GetHashCode();
      if (AsServerId.Length != 0) hash ^= AsServerId.GetHashCode();
      if (cloudId_ != null) hash ^= CloudId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the set fields as JSON text for logging and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (O365Scanningtargetid != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(O365Scanningtargetid);
      }
      if (Scheduleid != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Scheduleid);
      }
      if (Enabled != false) {
        output.WriteRawTag(24);
        output.WriteBool(Enabled);
      }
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
      // An empty AsServerId is not written at all, so on the wire "" and an absent field look the
      // same.
      if (AsServerId.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(AsServerId);
      }
      if (cloudId_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(CloudId);
      }
      // Unknown fields go after all known fields, so bytes this class cannot read still pass
      // through unchanged.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (O365Scanningtargetid != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(O365Scanningtargetid);
      }
      if (Scheduleid != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Scheduleid);
      }
      if (Enabled != false) {
        // One tag byte plus one byte for the value; a true bool always encodes as the single
        // varint byte 1.
        size += 1 + 1;
      }
      if (lastScanned_ != null) {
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
        // Counts the length prefix plus the UTF-8 bytes, so "abc" costs 1 + 1 + 3 = 5 bytes
        // including the tag.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AsServerId);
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
    public void MergeFrom(O365ScanningTarget other) {
      if (other == null) {
        return;
      }
      if (other.O365Scanningtargetid != 0) {
        O365Scanningtargetid = other.O365Scanningtargetid;
      }
      if (other.Scheduleid != 0) {
        Scheduleid = other.Scheduleid;
      }
      if (other.Enabled != false) {
        Enabled = other.Enabled;
      }
      // Merges into the existing sub-message rather than replacing it, and creates one first when
      // this side has none.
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
      // An empty AsServerId in other counts as unset and leaves this value unchanged.
      if (other.AsServerId.Length != 0) {
        AsServerId = other.AsServerId;
      }
      if (other.cloudId_ != null) {
        if (cloudId_ == null) {
          CloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        CloudId.MergeFrom(other.CloudId);
      }
      // Appends other's unknown fields to this message's set.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Each value read overwrites
      // or merges into the current state, so fields missing from the input keep their earlier
      // values.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Any unmatched tag is saved as an unknown field rather than rejected. This includes a
          // known field number with the wrong wire type, such as field 3 arriving as tag 26.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            O365Scanningtargetid = input.ReadInt32();
            break;
          }
          case 16: {
            Scheduleid = input.ReadInt32();
            break;
          }
          case 24: {
            Enabled = input.ReadBool();
            break;
          }
          case 34: {
            // If field 4 occurs more than once, each occurrence merges into the instance already
            // read.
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
            // Assigns through the setter, so the null check applies to parsed values too.
            AsServerId = input.ReadString();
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

    /// <summary>
    /// Its factory builds a new empty O365ScanningTarget for each parse, so parsed messages never
    /// share state.
    /// </summary>
    private static readonly pb::MessageParser<O365ScanningTarget> _parser = new pb::MessageParser<O365ScanningTarget>(() => new O365ScanningTarget());
  }

}

#endregion Designer generated code
