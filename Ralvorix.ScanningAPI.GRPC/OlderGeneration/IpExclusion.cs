/*
 * Holds one IP exclusion record as a protobuf message and converts it to and from the binary wire
 * format. Writing goes from WriteTo through WriteRawMessage into InternalWriteTo, and reading goes
 * from MergeFrom(CodedInputStream) through ReadRawMessage into InternalMergeFrom. CalculateSize
 * must count exactly the bytes InternalWriteTo emits, so the two have to change together. Strings
 * and the integer are left out of the output when they hold their default, and the three
 * message-typed fields are left out when null. Fields whose tags are not recognised are kept in
 * _unknownFields and written back out, so they survive a read, modify and write cycle.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {

  public sealed class IpExclusion : pb::IMessage<IpExclusion>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory starts each parse from an empty instance, which
    /// InternalMergeFrom then fills.
    /// </summary>
    private static readonly pb::MessageParser<IpExclusion> _parser = new pb::MessageParser<IpExclusion>(() => new IpExclusion());
    /// <summary>
    /// Stays null until an unrecognised tag is read or merged in, so every use checks for null
    /// first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<IpExclusion> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 32 is this message's position among the file's message types, so reordering the
      // schema changes it.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[32]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IpExclusion() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IpExclusion(IpExclusion other) : this() {
      asServerId_ = other.asServerId_;
      assetExclusionReasonId_ = other.assetExclusionReasonId_ != null ? other.assetExclusionReasonId_.Clone() : null;
      ipAddress_ = other.ipAddress_;
      comment_ = other.comment_ != null ? other.comment_.Clone() : null;
      iPExcludeId_ = other.iPExcludeId_;
      cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IpExclusion Clone() {
      return new IpExclusion(this);
    }

    /// <summary>Field number for the "asServerId" field.</summary>
    public const int AsServerIdFieldNumber = 1;
    /// <summary>
    /// Starts as an empty string rather than null, so the Length checks elsewhere never see null.
    /// </summary>
    private string asServerId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AsServerId {
      get { return asServerId_; }
      set {
        // Null is rejected here with an exception, which keeps the empty-string-not-null rule for
        // this field.
        asServerId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "assetExclusionReasonId" field.</summary>
    public const int AssetExclusionReasonIdFieldNumber = 2;
    /// <summary>
    /// Null here means the value is absent, which is a different state from a present message that
    /// holds a default value.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableInt32 assetExclusionReasonId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Stream.GRPC.NullableInt32 AssetExclusionReasonId {
      get { return assetExclusionReasonId_; }
      set {
        assetExclusionReasonId_ = value;
      }
    }

    /// <summary>Field number for the "ipAddress" field.</summary>
    public const int IpAddressFieldNumber = 3;
    private string ipAddress_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string IpAddress {
      get { return ipAddress_; }
      set {
        ipAddress_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "comment" field.</summary>
    public const int CommentFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString comment_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Stream.GRPC.NullableString Comment {
      get { return comment_; }
      set {
        comment_ = value;
      }
    }

    /// <summary>Field number for the "IPExcludeId" field.</summary>
    public const int IPExcludeIdFieldNumber = 5;
    /// <summary>
    /// Zero is the default and is never written, so a receiver cannot tell an explicit zero from an
    /// absent value.
    /// </summary>
    private int iPExcludeId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int IPExcludeId {
      get { return iPExcludeId_; }
      set {
        iPExcludeId_ = value;
      }
    }

    /// <summary>Field number for the "cloudId" field.</summary>
    public const int CloudIdFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString cloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Stream.GRPC.NullableString CloudId {
      get { return cloudId_; }
      set {
        cloudId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as IpExclusion);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(IpExclusion other) {
      // A null argument compares unequal, and the same reference short-circuits to true before any
      // field is compared.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (AsServerId != other.AsServerId) return false;
      // object.Equals treats two null message fields as equal and a null against a non-null field
      // as unequal.
      if (!object.Equals(AssetExclusionReasonId, other.AssetExclusionReasonId)) return false;
      if (IpAddress != other.IpAddress) return false;
      if (!object.Equals(Comment, other.Comment)) return false;
      if (IPExcludeId != other.IPExcludeId) return false;
      if (!object.Equals(CloudId, other.CloudId)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Only fields that differ from their default change the hash, matching how serialization
      // skips them, so equal messages hash alike.
      int hash = 1;
      if (AsServerId.Length != 0) hash ^= AsServerId.GetHashCode();
      if (assetExclusionReasonId_ != null) hash ^= AssetExclusionReasonId.GetHashCode();
      if (IpAddress.Length != 0) hash ^= IpAddress.GetHashCode();
      if (comment_ != null) hash ^= Comment.GetHashCode();
      if (IPExcludeId != 0) hash ^= IPExcludeId.GetHashCode();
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
      // Hands the stream to the buffer writer, which calls InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (AsServerId.Length != 0) {
        // Tag 10 is field 1 shifted left three bits with wire type 2 for length-delimited data, so
        // (1 << 3) | 2 = 10.
        output.WriteRawTag(10);
        output.WriteString(AsServerId);
      }
      if (assetExclusionReasonId_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(AssetExclusionReasonId);
      }
      if (IpAddress.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(IpAddress);
      }
      if (comment_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Comment);
      }
      if (IPExcludeId != 0) {
        // Tag 40 is field 5 with wire type 0 for a varint, so (5 << 3) | 0 = 40.
        output.WriteRawTag(40);
        output.WriteInt32(IPExcludeId);
      }
      if (cloudId_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(CloudId);
      }
      // Unrecognised fields are written last, after all known fields.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (AsServerId.Length != 0) {
        // Each tag here fits in one byte because every field number is below 16, which accounts
        // for the 1 added to each field's size.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AsServerId);
      }
      if (assetExclusionReasonId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AssetExclusionReasonId);
      }
      if (IpAddress.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(IpAddress);
      }
      if (comment_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Comment);
      }
      if (IPExcludeId != 0) {
        // A negative int32 is encoded as a 10-byte varint, so for example -1 adds 1 + 10 bytes,
        // while 5 adds only 1 + 1.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(IPExcludeId);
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
    public void MergeFrom(IpExclusion other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      // An empty string in the source does not overwrite a value already set here, so merging
      // cannot clear a string field.
      if (other.AsServerId.Length != 0) {
        AsServerId = other.AsServerId;
      }
      // Nested messages are merged field by field into the existing value rather than replacing
      // it, and one is created first if this side has none.
      if (other.assetExclusionReasonId_ != null) {
        if (assetExclusionReasonId_ == null) {
          AssetExclusionReasonId = new global::Ralvorix.Stream.GRPC.NullableInt32();
        }
        AssetExclusionReasonId.MergeFrom(other.AssetExclusionReasonId);
      }
      if (other.IpAddress.Length != 0) {
        IpAddress = other.IpAddress;
      }
      if (other.comment_ != null) {
        if (comment_ == null) {
          Comment = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Comment.MergeFrom(other.Comment);
      }
      // A zero in the source is treated as unset and does not overwrite a nonzero value here.
      if (other.IPExcludeId != 0) {
        IPExcludeId = other.IPExcludeId;
      }
      if (other.cloudId_ != null) {
        if (cloudId_ == null) {
          CloudId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CloudId.MergeFrom(other.CloudId);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // Hands the stream to the buffer reader, which calls InternalMergeFrom below.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; fields may arrive in any
      // order.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not matched below, including a known field number sent with an unexpected
            // wire type, is kept as an unknown field rather than rejected.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If the same string field appears twice, the later value replaces the earlier one.
            AsServerId = input.ReadString();
            break;
          }
          case 18: {
            // A repeated occurrence of a nested message merges into the instance already present,
            // following the same rule as MergeFrom(IpExclusion).
            if (assetExclusionReasonId_ == null) {
              AssetExclusionReasonId = new global::Ralvorix.Stream.GRPC.NullableInt32();
            }
            input.ReadMessage(AssetExclusionReasonId);
            break;
          }
          case 26: {
            IpAddress = input.ReadString();
            break;
          }
          case 34: {
            if (comment_ == null) {
              Comment = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Comment);
            break;
          }
          case 40: {
            // The value is read as a varint, so a negative value sent as ten bytes decodes back to
            // the same int.
            IPExcludeId = input.ReadInt32();
            break;
          }
          case 50: {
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
