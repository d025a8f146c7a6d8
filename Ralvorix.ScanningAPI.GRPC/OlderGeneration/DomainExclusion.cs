/*
 * Holds one domain exclusion record as a protobuf message and converts it to and from the wire
 * format. One int32 and two strings use their defaults (0, empty) to mean unset, while three
 * wrapper-message fields use null for absent. Serialization runs from WriteTo into InternalWriteTo
 * with CalculateSize counting the same bytes, and parsing runs from MergeFrom(CodedInputStream)
 * into InternalMergeFrom. Unknown fields met while parsing are kept and take part in writing,
 * sizing, equality, hashing, cloning and merging.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using NullableString = global::Ralvorix.Stream.GRPC.NullableString;
namespace Ralvorix.ScanningAPI.GRPC {
  public sealed class DomainExclusion : pb::IMessage<DomainExclusion>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser; each parse starts from an empty instance built by this factory.
    /// </summary>
    private static readonly pb::MessageParser<DomainExclusion> _parser = new pb::MessageParser<DomainExclusion>(() => new DomainExclusion());
    /// <summary>
    /// Null until parsing meets a tag this type does not handle; then it gathers those fields so
    /// they survive a round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DomainExclusion> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The message is located by its index in the file descriptor's list, so that index must
      // match this message's position there.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[28]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DomainExclusion() {
    }

    /// <summary>
    /// Deep copy: the three wrapper messages and the unknown-field set are cloned, the immutable
    /// strings are shared, and null wrappers stay null so absent fields remain absent in the copy.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DomainExclusion(DomainExclusion other) : this() {
      domainExclusionId_ = other.domainExclusionId_;
      assetExclusionReasonId_ = other.assetExclusionReasonId_ != null ? other.assetExclusionReasonId_.Clone() : null;
      domainName_ = other.domainName_;
      asServerId_ = other.asServerId_;
      comment_ = other.comment_ != null ? other.comment_.Clone() : null;
      cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DomainExclusion Clone() {
      return new DomainExclusion(this);
    }

    /// <summary>Field number for the "DomainExclusionId" field.</summary>
    public const int DomainExclusionIdFieldNumber = 1;
    private int domainExclusionId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DomainExclusionId {
      get { return domainExclusionId_; }
      set {
        domainExclusionId_ = value;
      }
    }

    /// <summary>Field number for the "AssetExclusionReasonId" field.</summary>
    public const int AssetExclusionReasonIdFieldNumber = 2;
    /// <summary>
    /// Null marks the field absent and keeps it out of the encoding; a present wrapper is written
    /// even when its contents are default.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableInt32 assetExclusionReasonId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Stream.GRPC.NullableInt32 AssetExclusionReasonId {
      get { return assetExclusionReasonId_; }
      set {
        assetExclusionReasonId_ = value;
      }
    }

    /// <summary>Field number for the "DomainName" field.</summary>
    public const int DomainNameFieldNumber = 3;
    /// <summary>
    /// Both string fields start empty and reject null in their setters through CheckNotNull, which
    /// throws ArgumentNullException, so the Length tests elsewhere never meet null.
    /// </summary>
    private string domainName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DomainName {
      get { return domainName_; }
      set {
        domainName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AsServerId" field.</summary>
    public const int AsServerIdFieldNumber = 4;
    private string asServerId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AsServerId {
      get { return asServerId_; }
      set {
        asServerId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Comment" field.</summary>
    public const int CommentFieldNumber = 5;
    private NullableString comment_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NullableString Comment {
      get { return comment_; }
      set {
        comment_ = value;
      }
    }

    /// <summary>Field number for the "CloudId" field.</summary>
    public const int CloudIdFieldNumber = 6;
    private NullableString cloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NullableString CloudId {
      get { return cloudId_; }
      set {
        cloudId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DomainExclusion);
    }

    /// <summary>
    /// Checks each field in declaration order and returns false at the first mismatch. The wrapper
    /// fields use object.Equals, so both-null counts as equal and one-null as unequal, and the
    /// unknown-field sets are compared last.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DomainExclusion other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (DomainExclusionId != other.DomainExclusionId) return false;
      if (!object.Equals(AssetExclusionReasonId, other.AssetExclusionReasonId)) return false;
      if (DomainName != other.DomainName) return false;
      if (AsServerId != other.AsServerId) return false;
      if (!object.Equals(Comment, other.Comment)) return false;
      if (!object.Equals(CloudId, other.CloudId)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// XORs the hash of every non-default field into a seed of 1, skipping the same defaults the
    /// writer skips so that equal instances hash alike.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (DomainExclusionId != 0) hash ^= DomainExclusionId.GetHashCode();
      if (assetExclusionReasonId_ != null) hash ^= AssetExclusionReasonId.GetHashCode();
      if (DomainName.Length != 0) hash ^= DomainName.GetHashCode();
      if (AsServerId.Length != 0) hash ^= AsServerId.GetHashCode();
      if (comment_ != null) hash ^= Comment.GetHashCode();
      if (cloudId_ != null) hash ^= CloudId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    /// <summary>
    /// Writes set fields in field-number order. Tags here are 8 for field 1 as a varint, 18 for the
    /// field 2 wrapper, 26 and 34 for the two length-delimited strings, and 42 and 50 for the
    /// Comment and CloudId wrappers; unknown fields follow the known ones.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (DomainExclusionId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(DomainExclusionId);
      }
      if (assetExclusionReasonId_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(AssetExclusionReasonId);
      }
      if (DomainName.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(DomainName);
      }
      if (AsServerId.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(AsServerId);
      }
      if (comment_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Comment);
      }
      if (cloudId_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(CloudId);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    /// <summary>
    /// Sums tag byte plus payload for each field InternalWriteTo would emit, so the two methods
    /// must test the same conditions. Example: DomainName "abc" adds 1 tag byte, 1 length byte and
    /// 3 content bytes, 5 in total; a negative DomainExclusionId costs 1 + 10 because int32 varints
    /// are sign-extended.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (DomainExclusionId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DomainExclusionId);
      }
      if (assetExclusionReasonId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AssetExclusionReasonId);
      }
      if (DomainName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DomainName);
      }
      if (AsServerId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AsServerId);
      }
      if (comment_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Comment);
      }
      if (cloudId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CloudId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Overlays other onto this: the id and strings overwrite only when other's value is
    /// non-default, so a zero or empty value there leaves this side unchanged. Each present wrapper
    /// in other is merged into this side's wrapper, which is created empty first when missing. A
    /// null other returns at once.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DomainExclusion other) {
      if (other == null) {
        return;
      }
      if (other.DomainExclusionId != 0) {
        DomainExclusionId = other.DomainExclusionId;
      }
      if (other.assetExclusionReasonId_ != null) {
        if (assetExclusionReasonId_ == null) {
          AssetExclusionReasonId = new global::Ralvorix.Stream.GRPC.NullableInt32();
        }
        AssetExclusionReasonId.MergeFrom(other.AssetExclusionReasonId);
      }
      if (other.DomainName.Length != 0) {
        DomainName = other.DomainName;
      }
      if (other.AsServerId.Length != 0) {
        AsServerId = other.AsServerId;
      }
      if (other.comment_ != null) {
        if (comment_ == null) {
          Comment = new NullableString();
        }
        Comment.MergeFrom(other.Comment);
      }
      if (other.cloudId_ != null) {
        if (cloudId_ == null) {
          CloudId = new NullableString();
        }
        CloudId.MergeFrom(other.CloudId);
      }
      // Unknown fields from other are added to this instance's set, not swapped in.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    /// <summary>
    /// Loops until ReadTag yields 0, which marks the end of the input or of the current embedded
    /// message. Strings and the id take the last value seen for their tag, while repeated wrapper
    /// tags merge into the same instance. Tags not listed, such as a known field number with the
    /// wrong wire type, are stored as unknown fields.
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
            DomainExclusionId = input.ReadInt32();
            break;
          }
          case 18: {
            // Allocates the wrapper only on first sight of its tag, so a second occurrence merges
            // into it instead of replacing it.
            if (assetExclusionReasonId_ == null) {
              AssetExclusionReasonId = new global::Ralvorix.Stream.GRPC.NullableInt32();
            }
            input.ReadMessage(AssetExclusionReasonId);
            break;
          }
          case 26: {
            DomainName = input.ReadString();
            break;
          }
          case 34: {
            AsServerId = input.ReadString();
            break;
          }
          case 42: {
            if (comment_ == null) {
              Comment = new NullableString();
            }
            input.ReadMessage(Comment);
            break;
          }
          case 50: {
            if (cloudId_ == null) {
              CloudId = new NullableString();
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
