/*
 * Holds a protobuf message of four optional NullableString submessages, numbered 1 to 4, and moves
 * it to and from the protobuf wire format. Parsing enters through Parser or
 * MergeFrom(CodedInputStream), which reach InternalMergeFrom. Writing goes through WriteTo into
 * InternalWriteTo, and CalculateSize gives the byte count that writing produces. Each field is
 * null until it is set or read, and every output, size, merge, equality and hash step skips null
 * fields, so an unset field and an absent one look alike. Tags the parser does not recognise are
 * kept in _unknownFields and written back after the known fields.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {
  public sealed class AssetGroupLink : pb::IMessage<AssetGroupLink>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared by all callers; its factory gives a fresh empty instance for each parse to fill.
    /// </summary>
    private static readonly pb::MessageParser<AssetGroupLink> _parser = new pb::MessageParser<AssetGroupLink>(() => new AssetGroupLink());
    /// <summary>
    /// Holds fields read from the wire with tags other than 10, 18, 26 and 34. It stays null until
    /// one such field is met, and it is carried through copies, merges, equality, hashing and
    /// output.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)] public static pb::MessageParser<AssetGroupLink> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)] public static pbr::MessageDescriptor Descriptor {
      // Looked up by position in the message list of AssetReflection's file descriptor rather than
      // by name.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[528]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AssetGroupLink() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AssetGroupLink(AssetGroupLink other) : this() {
      // Each set submessage is replaced by the result of its own Clone, and an unset one stays
      // null, so the copy keeps the same set and unset fields.
      assetGroupLinkId_ = other.assetGroupLinkId_ != null ? other.assetGroupLinkId_.Clone() : null;
      assetGroupId_ = other.assetGroupId_ != null ? other.assetGroupId_.Clone() : null;
      assetGroupKey_ = other.assetGroupKey_ != null ? other.assetGroupKey_.Clone() : null;
      installKey_ = other.installKey_ != null ? other.installKey_.Clone() : null;
      // Unknown fields are cloned too, so they survive a copy and are written out again by the
      // copy.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AssetGroupLink Clone() {
      return new AssetGroupLink(this);
    }

    /// <summary>Field number for the "AssetGroupLinkId" field.</summary>
    public const int AssetGroupLinkIdFieldNumber = 1;
    private global::Ralvorix.Stream.GRPC.NullableString assetGroupLinkId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AssetGroupLinkId {
      get { return assetGroupLinkId_; }
      set {
        // Any value, including null, is stored as given. Null marks the field unset, so it is then
        // left out of output, size, hash and equality.
        assetGroupLinkId_ = value;
      }
    }

    /// <summary>Field number for the "AssetGroupId" field.</summary>
    public const int AssetGroupIdFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString assetGroupId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AssetGroupId {
      get { return assetGroupId_; }
      set {
        assetGroupId_ = value;
      }
    }

    /// <summary>Field number for the "AssetGroupKey" field.</summary>
    public const int AssetGroupKeyFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString assetGroupKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AssetGroupKey {
      get { return assetGroupKey_; }
      set {
        assetGroupKey_ = value;
      }
    }

    /// <summary>Field number for the "InstallKey" field.</summary>
    public const int InstallKeyFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString installKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString InstallKey {
      get { return installKey_; }
      set {
        installKey_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // An argument that is not an AssetGroupLink becomes null through as, so it compares unequal.
      return Equals(other as AssetGroupLink);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(AssetGroupLink other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and one null as unequal, and otherwise defers to
      // NullableString's Equals, so an unset field only matches another unset field.
      if (!object.Equals(AssetGroupLinkId, other.AssetGroupLinkId)) return false;
      if (!object.Equals(AssetGroupId, other.AssetGroupId)) return false;
      if (!object.Equals(AssetGroupKey, other.AssetGroupKey)) return false;
      if (!object.Equals(InstallKey, other.InstallKey)) return false;
      // Unknown fields count too: two messages with equal known fields still differ if one carried
      // extra unrecognised data.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each set field. Unset fields add nothing, in line with
      // Equals, which treats two unset fields as equal.
      int hash = 1;
      if (assetGroupLinkId_ != null) hash ^= AssetGroupLinkId.GetHashCode();
      if (assetGroupId_ != null) hash ^= AssetGroupId.GetHashCode();
      if (assetGroupKey_ != null) hash ^= AssetGroupKey.GetHashCode();
      if (installKey_ != null) hash ^= InstallKey.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands off to the buffer-based writer, which calls InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (assetGroupLinkId_ != null) {
        // The tag is the field number times 8 plus wire type 2 for length-delimited data: field 1
        // gives 10, and fields 2, 3 and 4 give 18, 26 and 34. WriteMessage then writes the
        // submessage's length followed by its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(AssetGroupLinkId);
      }
      if (assetGroupId_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(AssetGroupId);
      }
      if (assetGroupKey_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(AssetGroupKey);
      }
      if (installKey_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(InstallKey);
      }
      // Unknown fields go last, after the known fields in number order.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (assetGroupLinkId_ != null) {
        // Each tag is below 128 and so takes one varint byte, hence the 1. ComputeMessageSize adds
        // the length prefix to the submessage size: for a 5-byte submessage the total is 1 + (1 +
        // 5) = 7.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AssetGroupLinkId);
      }
      if (assetGroupId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AssetGroupId);
      }
      if (assetGroupKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AssetGroupKey);
      }
      if (installKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(InstallKey);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(AssetGroupLink other) {
      // Merging null is a no-op.
      if (other == null) {
        return;
      }
      // A field set in other is merged into this message's instance instead of replacing the
      // reference, and an empty instance is created first when this field is unset. Fields unset
      // in other leave this one unchanged.
      if (other.assetGroupLinkId_ != null) {
        if (assetGroupLinkId_ == null) {
          AssetGroupLinkId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AssetGroupLinkId.MergeFrom(other.AssetGroupLinkId);
      }
      if (other.assetGroupId_ != null) {
        if (assetGroupId_ == null) {
          AssetGroupId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AssetGroupId.MergeFrom(other.AssetGroupId);
      }
      if (other.assetGroupKey_ != null) {
        if (assetGroupKey_ == null) {
          AssetGroupKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AssetGroupKey.MergeFrom(other.AssetGroupKey);
      }
      if (other.installKey_ != null) {
        if (installKey_ == null) {
          InstallKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        InstallKey.MergeFrom(other.InstallKey);
      }
      // Combines both unknown sets so data from either message is kept.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads tags until the input ends, through InternalMergeFrom. Existing field values are
      // merged into, not cleared.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags, including a known field number with an unexpected wire type, are
            // kept in _unknownFields so a later WriteTo sends them on.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If the same field occurs more than once, the later bytes are read into the existing
            // instance, so they merge with the earlier ones rather than replacing them.
            if (assetGroupLinkId_ == null) {
              AssetGroupLinkId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AssetGroupLinkId);
            break;
          }
          case 18: {
            if (assetGroupId_ == null) {
              AssetGroupId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AssetGroupId);
            break;
          }
          case 26: {
            if (assetGroupKey_ == null) {
              AssetGroupKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AssetGroupKey);
            break;
          }
          case 34: {
            if (installKey_ == null) {
              InstallKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(InstallKey);
            break;
          }
        }
      }
    }
  }
}

#endregion
