/*
 * PortConnector is a protobuf message that carries six optional sub-message fields: five of type
 * NullableString and one, PortType, of type NullableFloat. Each field counts as present only when
 * its backing reference is non-null. Writing, sizing, merging, equality and hashing all test that
 * same null check field by field, so all of them agree on which fields exist. Serialization goes
 * through WriteTo into InternalWriteTo, and parsing goes through MergeFrom(CodedInputStream) into
 * InternalMergeFrom, both in ascending field-number order. Tags the parser doesn't recognise are
 * kept in _unknownFields and written back out, so a round trip through this type keeps them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class PortConnector : pb::IMessage<PortConnector>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One shared parser whose factory builds an empty PortConnector, which the runtime then fills
    /// through InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<PortConnector> _parser = new pb::MessageParser<PortConnector>(() => new PortConnector());
    /// <summary>
    /// Holds any fields read from the wire whose tag matched no case in InternalMergeFrom. It stays
    /// null until the first such tag arrives.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<PortConnector> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Fetches this message's descriptor by position from the generated descriptor list, so the
      // index has to stay in step with the order of message types in that list.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[640]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public PortConnector() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public PortConnector(PortConnector other) : this() {
      // Each non-null field is copied through its own Clone instead of copying the reference, and
      // a null field stays null, so the copy has the same set of fields present.
      portConnectorId_ = other.portConnectorId_ != null ? other.portConnectorId_.Clone() : null;
      connectOrType_ = other.connectOrType_ != null ? other.connectOrType_.Clone() : null;
      externalReferenceDesignator_ = other.externalReferenceDesignator_ != null ? other.externalReferenceDesignator_.Clone() : null;
      internalReferenceDesignator_ = other.internalReferenceDesignator_ != null ? other.internalReferenceDesignator_.Clone() : null;
      portType_ = other.portType_ != null ? other.portType_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      // Unknown fields are cloned too, so a copied message writes the same unrecognised data as
      // its source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public PortConnector Clone() {
      // Delegates to the copy constructor, which cloned every set field and the unknown-field set.
      return new PortConnector(this);
    }

    /// <summary>Field number for the "portConnectorId" field.</summary>
    public const int PortConnectorIdFieldNumber = 1;
    private global::Ralvorix.Stream.GRPC.NullableString portConnectorId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString PortConnectorId {
      get { return portConnectorId_; }
      set {
        // The setter performs no null check, so assigning null removes the field: it is then
        // skipped by writing, sizing, hashing and merging.
        portConnectorId_ = value;
      }
    }

    /// <summary>Field number for the "connectOrType" field.</summary>
    public const int ConnectOrTypeFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString connectOrType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ConnectOrType {
      get { return connectOrType_; }
      set {
        connectOrType_ = value;
      }
    }

    /// <summary>Field number for the "externalReferenceDesignator" field.</summary>
    public const int ExternalReferenceDesignatorFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString externalReferenceDesignator_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ExternalReferenceDesignator {
      get { return externalReferenceDesignator_; }
      set {
        externalReferenceDesignator_ = value;
      }
    }

    /// <summary>Field number for the "internalReferenceDesignator" field.</summary>
    public const int InternalReferenceDesignatorFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString internalReferenceDesignator_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString InternalReferenceDesignator {
      get { return internalReferenceDesignator_; }
      set {
        internalReferenceDesignator_ = value;
      }
    }

    /// <summary>Field number for the "portType" field.</summary>
    public const int PortTypeFieldNumber = 5;
    private global::Ralvorix.Asset.GRPC.NullableFloat portType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat PortType {
      get { return portType_; }
      set {
        portType_ = value;
      }
    }

    /// <summary>Field number for the "lastChanged" field.</summary>
    public const int LastChangedFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
      get { return lastChanged_; }
      set {
        lastChanged_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as PortConnector);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(PortConnector other) {
      // A null argument is never equal, even if every field of this instance is unset.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same-instance shortcut that skips the per-field comparisons.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and one null as unequal, so an unset field matches
      // only another unset field before the sub-messages' own Equals is consulted.
      if (!object.Equals(PortConnectorId, other.PortConnectorId)) return false;
      if (!object.Equals(ConnectOrType, other.ConnectOrType)) return false;
      if (!object.Equals(ExternalReferenceDesignator, other.ExternalReferenceDesignator)) return false;
      if (!object.Equals(InternalReferenceDesignator, other.InternalReferenceDesignator)) return false;
      if (!object.Equals(PortType, other.PortType)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      // Unknown fields take part in equality, so two messages with identical known fields but
      // different unrecognised data compare unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // The hash starts at 1 and each present field XORs in its own hash, so unset fields add
      // nothing and equal messages produce equal hashes.
      int hash = 1;
      if (portConnectorId_ != null) hash ^= PortConnectorId.GetHashCode();
      if (connectOrType_ != null) hash ^= ConnectOrType.GetHashCode();
      if (externalReferenceDesignator_ != null) hash ^= ExternalReferenceDesignator.GetHashCode();
      if (internalReferenceDesignator_ != null) hash ^= InternalReferenceDesignator.GetHashCode();
      if (portType_ != null) hash ^= PortType.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Produces the JSON diagnostic form of the message, meant for logs and debugging rather than
      // as a wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands the message to the buffer writer, which calls InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag is the field number shifted left by three bits, ORed with wire type 2 for
      // length-delimited data; field 1 gives 1<<3|2 = 10, field 5 gives 5<<3|2 = 42.
      if (portConnectorId_ != null) {
        output.WriteRawTag(10);
        // WriteMessage writes the sub-message's length prefix and then its bytes, so a present but
        // empty sub-message still costs a tag byte and a zero length.
        output.WriteMessage(PortConnectorId);
      }
      if (connectOrType_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(ConnectOrType);
      }
      if (externalReferenceDesignator_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(ExternalReferenceDesignator);
      }
      if (internalReferenceDesignator_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(InternalReferenceDesignator);
      }
      if (portType_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(PortType);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(LastChanged);
      }
      if (_unknownFields != null) {
        // Unknown fields are written after all known fields, keeping data this type could not
        // interpret.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Must account for exactly the bytes InternalWriteTo produces, because callers rely on it
      // for length prefixes and buffer sizes.
      int size = 0;
      if (portConnectorId_ != null) {
        // The 1 is the tag byte: every tag here is below 128, so each fits in a single varint
        // byte. ComputeMessageSize adds the length prefix and the body; a sub-message with a
        // 3-byte body costs 1 + 1 + 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PortConnectorId);
      }
      if (connectOrType_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ConnectOrType);
      }
      if (externalReferenceDesignator_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ExternalReferenceDesignator);
      }
      if (internalReferenceDesignator_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(InternalReferenceDesignator);
      }
      if (portType_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PortType);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(PortConnector other) {
      // Merging from null is a no-op and leaves the target unchanged.
      if (other == null) {
        return;
      }
      if (other.portConnectorId_ != null) {
        // An unset target field is first given an empty instance, then the source's content is
        // merged into it. Fields already set in the target are merged into, not replaced, and
        // fields unset in the source leave the target's value alone.
        if (portConnectorId_ == null) {
          PortConnectorId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        PortConnectorId.MergeFrom(other.PortConnectorId);
      }
      if (other.connectOrType_ != null) {
        if (connectOrType_ == null) {
          ConnectOrType = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ConnectOrType.MergeFrom(other.ConnectOrType);
      }
      if (other.externalReferenceDesignator_ != null) {
        if (externalReferenceDesignator_ == null) {
          ExternalReferenceDesignator = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ExternalReferenceDesignator.MergeFrom(other.ExternalReferenceDesignator);
      }
      if (other.internalReferenceDesignator_ != null) {
        if (internalReferenceDesignator_ == null) {
          InternalReferenceDesignator = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        InternalReferenceDesignator.MergeFrom(other.InternalReferenceDesignator);
      }
      if (other.portType_ != null) {
        if (portType_ == null) {
          PortType = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        PortType.MergeFrom(other.PortType);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      // Unknown fields from both messages are combined instead of one set replacing the other.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads from the coded stream through the buffer parser, which calls InternalMergeFrom
      // below. Parsing into an existing instance merges with what it already holds.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 once the input or the current length limit is exhausted, which ends the
      // loop. The cases match the tags InternalWriteTo emits, 10 through 50.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed below, including a known field number sent with a different wire
            // type, is stored in _unknownFields and written back out later.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If the same field appears more than once in the input, the later occurrence is read
            // into the existing instance and merges with it rather than replacing it.
            if (portConnectorId_ == null) {
              PortConnectorId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(PortConnectorId);
            break;
          }
          case 18: {
            if (connectOrType_ == null) {
              ConnectOrType = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ConnectOrType);
            break;
          }
          case 26: {
            if (externalReferenceDesignator_ == null) {
              ExternalReferenceDesignator = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ExternalReferenceDesignator);
            break;
          }
          case 34: {
            if (internalReferenceDesignator_ == null) {
              InternalReferenceDesignator = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(InternalReferenceDesignator);
            break;
          }
          case 42: {
            if (portType_ == null) {
              // The NullableFloat field gets an empty instance when unset, then ReadMessage reads
              // the length prefix and fills that instance from the length-delimited bytes that
              // follow.
              PortType = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(PortType);
            break;
          }
          case 50: {
            if (lastChanged_ == null) {
              LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            // The last known field; reading continues until ReadTag signals the end, so fields may
            // arrive in any order and still be read.
            input.ReadMessage(LastChanged);
            break;
          }
        }
      }
    }

  }
}
#endregion Designer generated code
