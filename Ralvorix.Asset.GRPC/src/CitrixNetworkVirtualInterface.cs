/*
 * Defines a protobuf message that carries six optional NullableString submessages, numbered 1 to
 * 6, and implements its binary encoding in the library's generated style. Serialization runs from
 * WriteTo through the library's WriteRawMessage into InternalWriteTo. Parsing runs from Parser or
 * MergeFrom(CodedInputStream) through ReadRawMessage into InternalMergeFrom. A field is absent
 * while its backing reference is null, and that null check gates writing, sizing, equality,
 * hashing and merging alike. Fields the parser doesn't recognize are kept in _unknownFields so
 * they survive a read-and-write round trip.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {
  /// <summary>
  /// Implements IBufferMessage as well as IMessage, so the library can write and parse it through
  /// the span-based contexts used by InternalWriteTo and InternalMergeFrom.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class CitrixNetworkVirtualInterface : pb::IMessage<CitrixNetworkVirtualInterface>, pb::IBufferMessage {
    /// <summary>
    /// The parser's factory builds an empty instance that parsing then fills, so every parsed
    /// message starts with all six fields null before input is applied.
    /// </summary>
    private static readonly pb::MessageParser<CitrixNetworkVirtualInterface> _parser = new pb::MessageParser<CitrixNetworkVirtualInterface>(() => new CitrixNetworkVirtualInterface());
    /// <summary>
    /// Holds fields read from input whose tags match none of the six cases. It stays null until
    /// such a field is seen, and every consumer below checks for null before using it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<CitrixNetworkVirtualInterface> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the descriptor up by position in the file-level reflection data, so it stays correct
      // only while that position matches this message's place in the descriptor's message list.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[499]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CitrixNetworkVirtualInterface() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CitrixNetworkVirtualInterface(CitrixNetworkVirtualInterface other) : this() {
      // Calls Clone on each present field and keeps a null field null, so an absent field stays
      // absent in the copy; unknown fields go through UnknownFieldSet.Clone.
      citrixNetworkVirtualInterfaceId_ = other.citrixNetworkVirtualInterfaceId_ != null ? other.citrixNetworkVirtualInterfaceId_.Clone() : null;
      citrixVirtualInterfaceId_ = other.citrixVirtualInterfaceId_ != null ? other.citrixVirtualInterfaceId_.Clone() : null;
      citrixVirtualInterfaceKey_ = other.citrixVirtualInterfaceKey_ != null ? other.citrixVirtualInterfaceKey_.Clone() : null;
      citrixNetworkVirtualInterfaceKey_ = other.citrixNetworkVirtualInterfaceKey_ != null ? other.citrixNetworkVirtualInterfaceKey_.Clone() : null;
      citrixNetworkId_ = other.citrixNetworkId_ != null ? other.citrixNetworkId_.Clone() : null;
      citrixNetworkKey_ = other.citrixNetworkKey_ != null ? other.citrixNetworkKey_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CitrixNetworkVirtualInterface Clone() {
      return new CitrixNetworkVirtualInterface(this);
    }

    /// <summary>Field number for the "citrixNetworkVirtualInterfaceId" field.</summary>
    public const int CitrixNetworkVirtualInterfaceIdFieldNumber = 1;
    /// <summary>
    /// Null means field 1 is absent: it is then skipped by writing and sizing, adds nothing to the
    /// hash, and is left alone by merging.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString citrixNetworkVirtualInterfaceId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CitrixNetworkVirtualInterfaceId {
      get { return citrixNetworkVirtualInterfaceId_; }
      // Stores any value, null included, with no check; assigning null clears the field so it is
      // no longer written or counted in the size.
      set {
        citrixNetworkVirtualInterfaceId_ = value;
      }
    }

    /// <summary>Field number for the "citrixVirtualInterfaceId" field.</summary>
    public const int CitrixVirtualInterfaceIdFieldNumber = 2;
    /// <summary>
    /// Same presence rule as field 1; on the wire this field uses tag 18.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString citrixVirtualInterfaceId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CitrixVirtualInterfaceId {
      get { return citrixVirtualInterfaceId_; }
      set {
        citrixVirtualInterfaceId_ = value;
      }
    }

    /// <summary>Field number for the "citrixVirtualInterfaceKey" field.</summary>
    public const int CitrixVirtualInterfaceKeyFieldNumber = 3;
    /// <summary>
    /// Same presence rule; on the wire this field uses tag 26.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString citrixVirtualInterfaceKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CitrixVirtualInterfaceKey {
      get { return citrixVirtualInterfaceKey_; }
      set {
        citrixVirtualInterfaceKey_ = value;
      }
    }

    /// <summary>Field number for the "citrixNetworkVirtualInterfaceKey" field.</summary>
    public const int CitrixNetworkVirtualInterfaceKeyFieldNumber = 4;
    /// <summary>
    /// Same presence rule; on the wire this field uses tag 34.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString citrixNetworkVirtualInterfaceKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CitrixNetworkVirtualInterfaceKey {
      get { return citrixNetworkVirtualInterfaceKey_; }
      set {
        citrixNetworkVirtualInterfaceKey_ = value;
      }
    }

    /// <summary>Field number for the "citrixNetworkId" field.</summary>
    public const int CitrixNetworkIdFieldNumber = 5;
    /// <summary>
    /// Same presence rule; on the wire this field uses tag 42.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString citrixNetworkId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CitrixNetworkId {
      get { return citrixNetworkId_; }
      set {
        citrixNetworkId_ = value;
      }
    }

    /// <summary>Field number for the "citrixNetworkKey" field.</summary>
    public const int CitrixNetworkKeyFieldNumber = 6;
    /// <summary>
    /// Same presence rule; on the wire this field uses tag 50.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString citrixNetworkKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CitrixNetworkKey {
      get { return citrixNetworkKey_; }
      set {
        citrixNetworkKey_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // Casts with as, so an object of any other type becomes null and compares unequal.
      return Equals(other as CitrixNetworkVirtualInterface);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(CitrixNetworkVirtualInterface other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The static object.Equals treats two null fields as equal and one null field as unequal, so
      // presence is part of equality; when both are set, NullableString's own Equals decides.
      if (!object.Equals(CitrixNetworkVirtualInterfaceId, other.CitrixNetworkVirtualInterfaceId)) return false;
      if (!object.Equals(CitrixVirtualInterfaceId, other.CitrixVirtualInterfaceId)) return false;
      if (!object.Equals(CitrixVirtualInterfaceKey, other.CitrixVirtualInterfaceKey)) return false;
      if (!object.Equals(CitrixNetworkVirtualInterfaceKey, other.CitrixNetworkVirtualInterfaceKey)) return false;
      if (!object.Equals(CitrixNetworkId, other.CitrixNetworkId)) return false;
      if (!object.Equals(CitrixNetworkKey, other.CitrixNetworkKey)) return false;
      // Unknown fields count too: two messages with the same six fields differ if only one of them
      // carried an unrecognized field.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field and of the unknown set, so absent
      // fields add nothing. Because XOR ignores order, equal values placed in different fields can
      // hash alike, which is allowed since only equal messages must share a hash.
      int hash = 1;
      if (citrixNetworkVirtualInterfaceId_ != null) hash ^= CitrixNetworkVirtualInterfaceId.GetHashCode();
      if (citrixVirtualInterfaceId_ != null) hash ^= CitrixVirtualInterfaceId.GetHashCode();
      if (citrixVirtualInterfaceKey_ != null) hash ^= CitrixVirtualInterfaceKey.GetHashCode();
      if (citrixNetworkVirtualInterfaceKey_ != null) hash ^= CitrixNetworkVirtualInterfaceKey.GetHashCode();
      if (citrixNetworkId_ != null) hash ^= CitrixNetworkId.GetHashCode();
      if (citrixNetworkKey_ != null) hash ^= CitrixNetworkKey.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Renders the message as JSON text for debugging through the library's diagnostic formatter.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands the message to the output stream, which calls back into InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields are written in ascending field-number order, and only when present.
      if (citrixNetworkVirtualInterfaceId_ != null) {
        // Each tag is the field number shifted left three bits, joined with wire type 2 for
        // length-delimited data: field 1 gives 1*8+2 = 10 and field 6 gives 6*8+2 = 50, matching
        // the cases in InternalMergeFrom.
        output.WriteRawTag(10);
        output.WriteMessage(CitrixNetworkVirtualInterfaceId);
      }
      if (citrixVirtualInterfaceId_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(CitrixVirtualInterfaceId);
      }
      if (citrixVirtualInterfaceKey_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(CitrixVirtualInterfaceKey);
      }
      if (citrixNetworkVirtualInterfaceKey_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(CitrixNetworkVirtualInterfaceKey);
      }
      if (citrixNetworkId_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(CitrixNetworkId);
      }
      if (citrixNetworkKey_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(CitrixNetworkKey);
      }
      // Unknown fields go out after all known ones, as they were collected while parsing.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Must count exactly what InternalWriteTo writes, field for field, since the library uses
      // this total as the length prefix when this message is nested in another.
      int size = 0;
      if (citrixNetworkVirtualInterfaceId_ != null) {
        // The tag takes one byte because every tag here is below 128 as a varint.
        // ComputeMessageSize adds the length prefix to the nested message's size: a NullableString
        // that encodes to 5 bytes costs 1 + 1 + 5 = 7 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CitrixNetworkVirtualInterfaceId);
      }
      if (citrixVirtualInterfaceId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CitrixVirtualInterfaceId);
      }
      if (citrixVirtualInterfaceKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CitrixVirtualInterfaceKey);
      }
      if (citrixNetworkVirtualInterfaceKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CitrixNetworkVirtualInterfaceKey);
      }
      if (citrixNetworkId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CitrixNetworkId);
      }
      if (citrixNetworkKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CitrixNetworkKey);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(CitrixNetworkVirtualInterface other) {
      // A null source is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // A present field in other is merged into this one, not swapped in. If this side is absent,
      // an empty NullableString is created first, then the nested MergeFrom combines the two.
      // Fields absent in other leave this instance's value as it is.
      if (other.citrixNetworkVirtualInterfaceId_ != null) {
        if (citrixNetworkVirtualInterfaceId_ == null) {
          CitrixNetworkVirtualInterfaceId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CitrixNetworkVirtualInterfaceId.MergeFrom(other.CitrixNetworkVirtualInterfaceId);
      }
      if (other.citrixVirtualInterfaceId_ != null) {
        if (citrixVirtualInterfaceId_ == null) {
          CitrixVirtualInterfaceId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CitrixVirtualInterfaceId.MergeFrom(other.CitrixVirtualInterfaceId);
      }
      if (other.citrixVirtualInterfaceKey_ != null) {
        if (citrixVirtualInterfaceKey_ == null) {
          CitrixVirtualInterfaceKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CitrixVirtualInterfaceKey.MergeFrom(other.CitrixVirtualInterfaceKey);
      }
      if (other.citrixNetworkVirtualInterfaceKey_ != null) {
        if (citrixNetworkVirtualInterfaceKey_ == null) {
          CitrixNetworkVirtualInterfaceKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CitrixNetworkVirtualInterfaceKey.MergeFrom(other.CitrixNetworkVirtualInterfaceKey);
      }
      if (other.citrixNetworkId_ != null) {
        if (citrixNetworkId_ == null) {
          CitrixNetworkId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CitrixNetworkId.MergeFrom(other.CitrixNetworkId);
      }
      if (other.citrixNetworkKey_ != null) {
        if (citrixNetworkKey_ == null) {
          CitrixNetworkKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CitrixNetworkKey.MergeFrom(other.CitrixNetworkKey);
      }
      // Combines other's unknown fields with this instance's set, creating the set when this side
      // had none.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Parses from the stream by calling back into InternalMergeFrom; existing field values are
      // merged with the input, not cleared by it.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any unrecognized tag, including one of fields 1 to 6 sent with a different wire
            // type, is stored whole in _unknownFields instead of being dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If field 1 appears more than once in the input, the later copy is read into the same
            // instance and so merges with the earlier one.
            if (citrixNetworkVirtualInterfaceId_ == null) {
              CitrixNetworkVirtualInterfaceId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CitrixNetworkVirtualInterfaceId);
            break;
          }
          case 18: {
            if (citrixVirtualInterfaceId_ == null) {
              CitrixVirtualInterfaceId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CitrixVirtualInterfaceId);
            break;
          }
          case 26: {
            if (citrixVirtualInterfaceKey_ == null) {
              CitrixVirtualInterfaceKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CitrixVirtualInterfaceKey);
            break;
          }
          case 34: {
            if (citrixNetworkVirtualInterfaceKey_ == null) {
              CitrixNetworkVirtualInterfaceKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CitrixNetworkVirtualInterfaceKey);
            break;
          }
          case 42: {
            if (citrixNetworkId_ == null) {
              CitrixNetworkId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CitrixNetworkId);
            break;
          }
          case 50: {
            // Same pattern for field 6: create the submessage on first sight, then read its
            // length-delimited bytes into it.
            if (citrixNetworkKey_ == null) {
              CitrixNetworkKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CitrixNetworkKey);
            break;
          }
        }
      }
    }

  }
}
