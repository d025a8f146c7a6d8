/*
 * Wraps a single payload, held as a protobuf Any, in a message marked obsolete, and handles its
 * cloning, comparison, hashing, sizing, writing, merging and parsing. The payload is field 2, and
 * no field 1 is handled here, so any such data on the wire lands in _unknownFields and is written
 * back out. A null body means the field is unset and is left out of the encoded bytes.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {
#region Messages
[global::System.ObsoleteAttribute]
public sealed partial class PublicCloudAsset : pb::IMessage<PublicCloudAsset>
    , pb::IBufferMessage
{
  /// <summary>
  /// Keeps fields read from the wire that this class does not handle; it stays null until one
  /// appears.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<PublicCloudAsset> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Looks up the descriptor by position in the AssetReflection message list; the index must
    // match that list's order.
    get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[748]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public PublicCloudAsset() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public PublicCloudAsset(PublicCloudAsset other) : this() {
    // The Any is cloned, so edits to the copy's body leave the source's body untouched.
    body_ = other.body_ != null ? other.body_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public PublicCloudAsset Clone() {
    return new PublicCloudAsset(this);
  }

  /// <summary>Field number for the "body" field.</summary>
  public const int BodyFieldNumber = 2;
  /// <summary>
  /// An Any holds a type URL plus the packed bytes of another message, so the concrete payload type
  /// is known only from that URL when unpacking.
  /// </summary>
  private global::Google.Protobuf.WellKnownTypes.Any body_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Google.Protobuf.WellKnownTypes.Any Body {
    get { return body_; }
    set {
      body_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as PublicCloudAsset);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(PublicCloudAsset other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // A null body equals only another null body; otherwise the Any's own Equals decides, and the
    // unknown fields must then match too.
    if (!object.Equals(Body, other.Body)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    // Starts at 1 and XORs in the hashes of the body and the unknown fields when present, so an
    // empty message hashes to 1.
    if (body_ != null) hash ^= Body.GetHashCode();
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
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (body_ != null) {
      // 18 is field 2 with wire type 2, (2 << 3) | 2, the length-delimited form used for embedded
      // messages.
      output.WriteRawTag(18);
      output.WriteMessage(Body);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    int size = 0;
    if (body_ != null) {
      // Counts one byte for the tag, then the length prefix and the Any's encoded bytes as given
      // by ComputeMessageSize.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Body);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(PublicCloudAsset other) {
    if (other == null) {
      return;
    }
    if (other.body_ != null) {
      // Creates an empty Any only when needed and merges the source into it, so this message never
      // holds the source's instance. A non-empty type URL or value in other overwrites the one
      // here.
      if (body_ == null) {
        Body = new global::Google.Protobuf.WellKnownTypes.Any();
      }
      Body.MergeFrom(other.Body);
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // Reads tags until ReadTag returns 0 at the end of the message; tag 18 fills the body and
    // every other tag goes to _unknownFields.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 18: {
            // A body field that appears again merges into the Any already read instead of
            // replacing it.
            if (body_ == null) {
              Body = new global::Google.Protobuf.WellKnownTypes.Any();
            }
            input.ReadMessage(Body);
            break;
          }
      }
    }
  }

  /// <summary>
  /// Each parse starts from the parameterless constructor, so OnConstruction runs for parsed
  /// instances as well.
  /// </summary>
  private static readonly pb::MessageParser<PublicCloudAsset> _parser = new pb::MessageParser<PublicCloudAsset>(() => new PublicCloudAsset());
}

#endregion

}

#endregion Designer generated code
