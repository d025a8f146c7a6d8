/*
 * Defines a protobuf message built on Google.Protobuf that carries one integer id, three strings,
 * two flags and four NullableString sub-messages. Bytes are read through Parser or
 * MergeFrom(CodedInputStream), both of which reach InternalMergeFrom, which sorts each tag into a
 * field or into _unknownFields. Output goes through WriteTo into InternalWriteTo, and
 * CalculateSize must predict exactly the bytes that method emits. MergeFrom(AsDomain) copies only
 * non-default values from another instance, and the copy constructor deep-copies the sub-messages.
 * Unknown fields are kept through parsing, merging, cloning, equality, hashing and writing, so
 * data this type does not recognize survives a round trip.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {
  public sealed class AsDomain : pb::IMessage<AsDomain>, pb::IBufferMessage {
    /// <summary>
    /// Stays null until a parse meets a tag that no case in InternalMergeFrom handles; every null
    /// check on it elsewhere relies on that.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AsDomain> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Looks up position 7 of ScanningReflection's message list, so the index only stays right
      // while that list keeps its order.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[7]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AsDomain() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AsDomain(AsDomain other) : this() {
      // Strings are immutable and can be shared, but the sub-messages are cloned so that editing
      // the copy never changes the source; a null sub-message stays null.
      asDomainId_ = other.asDomainId_;
      asServerId_ = other.asServerId_;
      domainName_ = other.domainName_;
      netbiosName_ = other.netbiosName_;
      Description = other.description_ != null ? other.Description.Clone() : null;
      scanNow_ = other.scanNow_;
      LastScanned = other.lastScanned_ != null ? other.LastScanned.Clone() : null;
      enabled_ = other.enabled_;
      ErrorText = other.errorText_ != null ? other.ErrorText.Clone() : null;
      CloudId = other.cloudId_ != null ? other.CloudId.Clone() : null;
      // The unknown fields are copied too, so the two instances do not share one set.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AsDomain Clone() {
      return new AsDomain(this);
    }

    /// <summary>Field number for the "asDomainId" field.</summary>
    public const int AsDomainIdFieldNumber = 1;
    private int asDomainId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AsDomainId {
      get { return asDomainId_; }
      set {
        asDomainId_ = value;
      }
    }

    /// <summary>Field number for the "asServerId" field.</summary>
    public const int AsServerIdFieldNumber = 2;
    /// <summary>
    /// Starts as an empty string, and the setter rejects null through CheckNotNull, so the Length
    /// checks in hashing, writing and merging never see null.
    /// </summary>
    private string asServerId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AsServerId {
      get { return asServerId_; }
      set {
        asServerId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "domainName" field.</summary>
    public const int DomainNameFieldNumber = 3;
    private string domainName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DomainName {
      get { return domainName_; }
      set {
        domainName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "netbiosName" field.</summary>
    public const int NetbiosNameFieldNumber = 4;
    private string netbiosName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string NetbiosName {
      get { return netbiosName_; }
      set {
        netbiosName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "description" field.</summary>
    public const int DescriptionFieldNumber = 5;
    /// <summary>
    /// Null means absent. A present but empty NullableString is different: it is still written as
    /// tag 42 with a zero length.
    /// </summary>
    private global::Ralvorix.ScanningAPI.GRPC.NullableString description_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString Description {
      get { return description_; }
      set {
        description_ = value;
      }
    }

    /// <summary>Field number for the "scanNow" field.</summary>
    public const int ScanNowFieldNumber = 6;
    /// <summary>
    /// False is the default, and it is never written to the wire.
    /// </summary>
    private bool scanNow_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ScanNow {
      get { return scanNow_; }
      set {
        scanNow_ = value;
      }
    }

    /// <summary>Field number for the "lastScanned" field.</summary>
    public const int LastScannedFieldNumber = 7;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString lastScanned_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString LastScanned {
      get { return lastScanned_; }
      set {
        lastScanned_ = value;
      }
    }

    /// <summary>Field number for the "enabled" field.</summary>
    public const int EnabledFieldNumber = 8;
    private bool enabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Enabled {
      get { return enabled_; }
      set {
        enabled_ = value;
      }
    }

    /// <summary>Field number for the "errorText" field.</summary>
    public const int ErrorTextFieldNumber = 9;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString errorText_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString ErrorText {
      get { return errorText_; }
      set {
        errorText_ = value;
      }
    }

    /// <summary>Field number for the "cloudId" field.</summary>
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
      // The "as" cast turns any non-AsDomain argument into null, which the typed overload answers
      // with false.
      return Equals(other as AsDomain);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AsDomain other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (AsDomainId != other.AsDomainId) return false;
      if (AsServerId != other.AsServerId) return false;
      if (DomainName != other.DomainName) return false;
      if (NetbiosName != other.NetbiosName) return false;
      // object.Equals treats two nulls as equal and null versus non-null as unequal, and it defers
      // to NullableString's own Equals otherwise.
      if (!object.Equals(Description, other.Description)) return false;
      if (ScanNow != other.ScanNow) return false;
      if (!object.Equals(LastScanned, other.LastScanned)) return false;
      if (Enabled != other.Enabled) return false;
      if (!object.Equals(ErrorText, other.ErrorText)) return false;
      if (!object.Equals(CloudId, other.CloudId)) return false;
      // Two instances with the same known fields but different unrecognized data compare as
      // unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that differs from its default. Default
      // fields are skipped just as they are in serialization, so equal messages always hash alike.
      int hash = 1;
      if (AsDomainId != 0) hash ^= AsDomainId.GetHashCode();
      if (AsServerId.Length != 0) hash ^= AsServerId.GetHashCode();
      if (DomainName.Length != 0) hash ^= DomainName.GetHashCode();
      if (NetbiosName.Length != 0) hash ^= NetbiosName.GetHashCode();
      if (description_ != null) hash ^= Description.GetHashCode();
      if (ScanNow != false) hash ^= ScanNow.GetHashCode();
      if (lastScanned_ != null) hash ^= LastScanned.GetHashCode();
      if (Enabled != false) hash ^= Enabled.GetHashCode();
      if (errorText_ != null) hash ^= ErrorText.GetHashCode();
      if (cloudId_ != null) hash ^= CloudId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as diagnostic JSON, which is meant for logs rather than parsing.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage routes back into InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag is (field number << 3) | wire type, for example 8 = 1<<3|0 (varint) and 18 =
      // 2<<3|2 (length-delimited). Fields are written in ascending number order, and any field
      // equal to its default is left out.
      if (AsDomainId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(AsDomainId);
      }
      if (AsServerId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(AsServerId);
      }
      if (DomainName.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(DomainName);
      }
      if (NetbiosName.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(NetbiosName);
      }
      // Tag 42 = 5<<3|2. A sub-message is written whenever it is non-null, even when its own
      // content is empty.
      if (description_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Description);
      }
      // Tag 48 = 6<<3|0, a varint carrying the bool.
      if (ScanNow != false) {
        output.WriteRawTag(48);
        output.WriteBool(ScanNow);
      }
      if (lastScanned_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(LastScanned);
      }
      if (Enabled != false) {
        output.WriteRawTag(64);
        output.WriteBool(Enabled);
      }
      if (errorText_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(ErrorText);
      }
      if (cloudId_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(CloudId);
      }
      // Unknown fields go last, so bytes this type does not understand are passed on unchanged.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must mirror InternalWriteTo byte for byte. Each "1 +" is the tag, which takes one byte
      // because field numbers 1 to 10 give tags below 128. For example, AsDomainId = 300 needs 1 +
      // 2 = 3 bytes, and a negative id takes 1 + 10.
      int size = 0;
      if (AsDomainId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AsDomainId);
      }
      if (AsServerId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AsServerId);
      }
      if (DomainName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DomainName);
      }
      if (NetbiosName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(NetbiosName);
      }
      if (description_ != null) {
        // ComputeMessageSize counts the length prefix as well as the nested content.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
      }
      if (ScanNow != false) {
        // Tag byte plus a one-byte varint for true.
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
      if (cloudId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CloudId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AsDomain other) {
      // A null source leaves this instance unchanged.
      if (other == null) {
        return;
      }
      // Scalars are copied only when non-default, so a merge can never reset a field to 0, "" or
      // false.
      if (other.AsDomainId != 0) {
        AsDomainId = other.AsDomainId;
      }
      if (other.AsServerId.Length != 0) {
        AsServerId = other.AsServerId;
      }
      if (other.DomainName.Length != 0) {
        DomainName = other.DomainName;
      }
      if (other.NetbiosName.Length != 0) {
        NetbiosName = other.NetbiosName;
      }
      // Sub-messages are merged field by field into the existing one, which is created first if
      // missing, instead of being replaced.
      if (other.description_ != null) {
        if (description_ == null) {
          Description = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        Description.MergeFrom(other.Description);
      }
      if (other.ScanNow != false) {
        ScanNow = other.ScanNow;
      }
      if (other.lastScanned_ != null) {
        if (lastScanned_ == null) {
          LastScanned = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        LastScanned.MergeFrom(other.LastScanned);
      }
      if (other.Enabled != false) {
        Enabled = other.Enabled;
      }
      if (other.errorText_ != null) {
        if (errorText_ == null) {
          ErrorText = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        ErrorText.MergeFrom(other.ErrorText);
      }
      if (other.cloudId_ != null) {
        if (cloudId_ == null) {
          CloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        CloudId.MergeFrom(other.CloudId);
      }
      // Combines both unknown sets, and the result may stay null when both are null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage drives InternalMergeFrom, so fields already set are overwritten or merged,
      // not cleared first.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // This also catches a known field number with an unexpected wire type: tag 9 (1<<3|1)
            // lands here instead of setting AsDomainId.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            AsDomainId = input.ReadInt32();
            break;
          }
          case 18: {
            // A repeated occurrence of a scalar or string field simply overwrites the earlier one,
            // so the last value wins.
            AsServerId = input.ReadString();
            break;
          }
          case 26: {
            DomainName = input.ReadString();
            break;
          }
          case 34: {
            NetbiosName = input.ReadString();
            break;
          }
          // A second occurrence of field 5 merges into the existing Description instead of
          // replacing it, which matches MergeFrom(AsDomain).
          case 42: {
            if (description_ == null) {
              Description = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(Description);
            break;
          }
          case 48: {
            ScanNow = input.ReadBool();
            break;
          }
          case 58: {
            if (lastScanned_ == null) {
              LastScanned = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(LastScanned);
            break;
          }
          case 64: {
            Enabled = input.ReadBool();
            break;
          }
          case 74: {
            if (errorText_ == null) {
              ErrorText = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(ErrorText);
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

    /// <summary>
    /// The factory gives each parse its own fresh, empty instance to fill.
    /// </summary>
    private static readonly pb::MessageParser<AsDomain> _parser = new pb::MessageParser<AsDomain>(() => new AsDomain());
  }
}
