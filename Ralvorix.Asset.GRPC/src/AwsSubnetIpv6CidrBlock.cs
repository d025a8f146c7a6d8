/*
 * Defines a protobuf message for a subnet IPv6 CIDR block record that holds four optional
 * NullableString submessages. Reading goes through Parser or MergeFrom(CodedInputStream) into
 * InternalMergeFrom, which dispatches on wire tags. Writing goes through WriteTo into
 * InternalWriteTo, and CalculateSize must count exactly the bytes that method writes. A null field
 * means unset and is skipped by writing, sizing, hashing and merging. Tags the message does not
 * recognise are kept in _unknownFields and written back out, so they survive a parse and
 * re-serialise cycle.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  public sealed class AwsSubnetIpv6CidrBlock : pb::IMessage<AwsSubnetIpv6CidrBlock>
      , pb::IBufferMessage
  {
    /// <summary>
    /// The factory builds a new empty instance for each parse, so parsed messages never share field
    /// objects through the parser.
    /// </summary>
    private static readonly pb::MessageParser<AwsSubnetIpv6CidrBlock> _parser = new pb::MessageParser<AwsSubnetIpv6CidrBlock>(() => new AwsSubnetIpv6CidrBlock());
    /// <summary>
    /// Stays null until an unrecognised tag is read or merged in; it counts toward equality, hash
    /// and size, and is written after the known fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<AwsSubnetIpv6CidrBlock> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is found by its position in the shared reflection descriptor's message
      // list, so it depends on that list's order.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[461]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AwsSubnetIpv6CidrBlock() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AwsSubnetIpv6CidrBlock(AwsSubnetIpv6CidrBlock other) : this() {
      // Each non-null submessage is replaced by the result of its own Clone() call, while null
      // stays null, so the copy keeps the same set and unset pattern as other.
      awsSubnetIpv6CidrBlockId_ = other.awsSubnetIpv6CidrBlockId_ != null ? other.awsSubnetIpv6CidrBlockId_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      ipv6CidrBlock_ = other.ipv6CidrBlock_ != null ? other.ipv6CidrBlock_.Clone() : null;
      state_ = other.state_ != null ? other.state_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AwsSubnetIpv6CidrBlock Clone() {
      return new AwsSubnetIpv6CidrBlock(this);
    }

    /// <summary>Field number for the "AwsSubnetIpv6CidrBlockId" field.</summary>
    public const int AwsSubnetIpv6CidrBlockIdFieldNumber = 1;
    private global::Ralvorix.Stream.GRPC.NullableString awsSubnetIpv6CidrBlockId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AwsSubnetIpv6CidrBlockId {
      get { return awsSubnetIpv6CidrBlockId_; }
      set {
        // Assigning null marks the field unset, which causes InternalWriteTo, CalculateSize,
        // GetHashCode and MergeFrom to skip it.
        awsSubnetIpv6CidrBlockId_ = value;
      }
    }

    /// <summary>Field number for the "LastChanged" field.</summary>
    public const int LastChangedFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
      get { return lastChanged_; }
      set {
        lastChanged_ = value;
      }
    }

    /// <summary>Field number for the "Ipv6CidrBlock" field.</summary>
    public const int Ipv6CidrBlockFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString ipv6CidrBlock_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Ipv6CidrBlock {
      get { return ipv6CidrBlock_; }
      set {
        ipv6CidrBlock_ = value;
      }
    }

    /// <summary>Field number for the "State" field.</summary>
    public const int StateFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString state_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as AwsSubnetIpv6CidrBlock);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(AwsSubnetIpv6CidrBlock other) {
      // A null argument is never equal, and the same reference is equal without comparing any
      // fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and one null as unequal, and otherwise defers to
      // NullableString's own Equals.
      if (!object.Equals(AwsSubnetIpv6CidrBlockId, other.AwsSubnetIpv6CidrBlockId)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      if (!object.Equals(Ipv6CidrBlock, other.Ipv6CidrBlock)) return false;
      if (!object.Equals(State, other.State)) return false;
      // Unknown fields are compared too, so two messages with matching known fields but different
      // unrecognised data are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in the hash of each set field, so unset fields add nothing
      // and field order does not matter.
      int hash = 1;
      if (awsSubnetIpv6CidrBlockId_ != null) hash ^= AwsSubnetIpv6CidrBlockId.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      if (ipv6CidrBlock_ != null) hash ^= Ipv6CidrBlock.GetHashCode();
      if (state_ != null) hash ^= State.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Produces the protobuf JSON diagnostic form, meant for logs and debugging rather than as a
      // wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage calls back into InternalWriteTo below through the IBufferMessage
      // interface.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (awsSubnetIpv6CidrBlockId_ != null) {
        // A tag is the field number shifted left three bits OR wire type 2 (length-delimited), so
        // field 1 gives 10, and fields 2, 3 and 4 give 18, 26 and 34.
        output.WriteRawTag(10);
        // WriteMessage writes the submessage's length prefix, then its bytes.
        output.WriteMessage(AwsSubnetIpv6CidrBlockId);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(LastChanged);
      }
      if (ipv6CidrBlock_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Ipv6CidrBlock);
      }
      if (state_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(State);
      }
      if (_unknownFields != null) {
        // Unknown fields are appended after the known ones, which keeps data this type could not
        // interpret.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (awsSubnetIpv6CidrBlockId_ != null) {
        // One byte covers the tag because each tag here is below 128 and fits in a single varint
        // byte. ComputeMessageSize adds the length prefix and the body, and this count must stay
        // in step with InternalWriteTo.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AwsSubnetIpv6CidrBlockId);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      if (ipv6CidrBlock_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Ipv6CidrBlock);
      }
      if (state_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(State);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(AwsSubnetIpv6CidrBlock other) {
      // Merging from null is a no-op and leaves every field unchanged.
      if (other == null) {
        return;
      }
      if (other.awsSubnetIpv6CidrBlockId_ != null) {
        // An empty target is created only when this field is unset, so an existing value is merged
        // into rather than replaced. A field that is unset in other leaves this field untouched.
        if (awsSubnetIpv6CidrBlockId_ == null) {
          AwsSubnetIpv6CidrBlockId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AwsSubnetIpv6CidrBlockId.MergeFrom(other.AwsSubnetIpv6CidrBlockId);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      if (other.ipv6CidrBlock_ != null) {
        if (ipv6CidrBlock_ == null) {
          Ipv6CidrBlock = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Ipv6CidrBlock.MergeFrom(other.Ipv6CidrBlock);
      }
      if (other.state_ != null) {
        if (state_ == null) {
          State = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        State.MergeFrom(other.State);
      }
      // The unknown fields of both messages are combined rather than overwritten.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage calls back into InternalMergeFrom below, so parsing merges into any values
      // this instance already has.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any unmatched tag is stored rather than dropped. For example, field 1 sent with
            // varint wire type 0 has tag 8, not 10, so it lands here.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If field 1 appears more than once, the later occurrence merges into the existing
            // object instead of replacing it, following the protobuf rule for singular message
            // fields.
            if (awsSubnetIpv6CidrBlockId_ == null) {
              AwsSubnetIpv6CidrBlockId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AwsSubnetIpv6CidrBlockId);
            break;
          }
          case 18: {
            if (lastChanged_ == null) {
              LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastChanged);
            break;
          }
          case 26: {
            if (ipv6CidrBlock_ == null) {
              Ipv6CidrBlock = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Ipv6CidrBlock);
            break;
          }
          case 34: {
            if (state_ == null) {
              State = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(State);
            break;
          }
        }
      }
    }
  }

}

#endregion Designer generated code
