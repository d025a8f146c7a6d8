/*
 * Holds one record of seven optional fields and moves it to and from the protobuf wire format,
 * with copying, merging, equality and hashing. Each field is a reference to a small wrapper
 * message, and null means the field is absent. Writing and size calculation both visit the present
 * fields in field-number order and then append any unknown fields. Parsing reads tags until input
 * ends, merges each known field into its wrapper, and keeps unrecognized data in _unknownFields so
 * it survives a read and write round trip.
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
  public sealed partial class AwsSecurityGroupPermission : pb::IMessage<AwsSecurityGroupPermission>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory makes an empty instance; parsing fills that instance through
    /// InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<AwsSecurityGroupPermission> _parser = new pb::MessageParser<AwsSecurityGroupPermission>(() => new AwsSecurityGroupPermission());
    /// <summary>
    /// Stays null until an unrecognized tag is parsed or merged in; when set it is cloned,
    /// compared, hashed, sized and written along with the known fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<AwsSecurityGroupPermission> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the descriptor up by position 697 in the message list of AssetReflection's file
      // descriptor, so that position must match this message's place in the list.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[697]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AwsSecurityGroupPermission() {
      // Calls the partial hook; under C# rules the call is dropped if no other part of the class
      // implements OnConstruction.
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AwsSecurityGroupPermission(AwsSecurityGroupPermission other) : this() {
      // Calls Clone on each non-null wrapper so the new message gets its own wrapper objects
      // instead of references to other's; a null field stays null in the copy.
      awsSecurityGroupPermissionId_ = other.awsSecurityGroupPermissionId_ != null ? other.awsSecurityGroupPermissionId_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      isInbound_ = other.isInbound_ != null ? other.isInbound_.Clone() : null;
      fromPort_ = other.fromPort_ != null ? other.fromPort_.Clone() : null;
      toPort_ = other.toPort_ != null ? other.toPort_.Clone() : null;
      ipProtocol_ = other.ipProtocol_ != null ? other.ipProtocol_.Clone() : null;
      awsSecurityGroupPermissionKey_ = other.awsSecurityGroupPermissionKey_ != null ? other.awsSecurityGroupPermissionKey_.Clone() : null;
      // UnknownFieldSet.Clone is given the possibly null set directly, and the null check is left
      // to that call.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AwsSecurityGroupPermission Clone() {
      // Delegates to the copy constructor, so Clone copies everything the constructor copies,
      // including unknown fields.
      return new AwsSecurityGroupPermission(this);
    }

    /// <summary>Field number for the "aws_security_group_permission_id" field.</summary>
    public const int AwsSecurityGroupPermissionIdFieldNumber = 1;
    /// <summary>
    /// Null means not set; a wrapper lets an explicitly set empty or default value be told apart
    /// from absence.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString awsSecurityGroupPermissionId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AwsSecurityGroupPermissionId {
      get { return awsSecurityGroupPermissionId_; }
      set {
        awsSecurityGroupPermissionId_ = value;
      }
    }

    /// <summary>Field number for the "last_changed" field.</summary>
    public const int LastChangedFieldNumber = 2;
    /// <summary>
    /// Like the other fields, its setter stores whatever it is given, including null, which clears
    /// the field.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
      get { return lastChanged_; }
      set {
        lastChanged_ = value;
      }
    }

    /// <summary>Field number for the "isInbound" field.</summary>
    public const int IsInboundFieldNumber = 3;
    /// <summary>
    /// A wrapper instead of a plain bool, so false and absent are different states.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableBool isInbound_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool IsInbound {
      get { return isInbound_; }
      set {
        isInbound_ = value;
      }
    }

    /// <summary>Field number for the "fromPort" field.</summary>
    public const int FromPortFieldNumber = 4;
    /// <summary>
    /// Paired with toPort; no check here ties the two values together or bounds either one.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableInt64 fromPort_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableInt64 FromPort {
      get { return fromPort_; }
      set {
        fromPort_ = value;
      }
    }

    /// <summary>Field number for the "toPort" field.</summary>
    public const int ToPortFieldNumber = 5;
    /// <summary>
    /// Stored as a wrapped 64-bit integer, so no range is enforced on assignment.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableInt64 toPort_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableInt64 ToPort {
      get { return toPort_; }
      set {
        toPort_ = value;
      }
    }

    /// <summary>Field number for the "ipProtocol" field.</summary>
    public const int IpProtocolFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString ipProtocol_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString IpProtocol {
      get { return ipProtocol_; }
      set {
        ipProtocol_ = value;
      }
    }

    /// <summary>Field number for the "aws_security_group_permission_key" field.</summary>
    public const int AwsSecurityGroupPermissionKeyFieldNumber = 8;
    /// <summary>
    /// Field number 8 gives wire tag 66 (8 shifted left 3, OR wire type 2); field numbers need not
    /// be contiguous.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString awsSecurityGroupPermissionKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AwsSecurityGroupPermissionKey {
      get { return awsSecurityGroupPermissionKey_; }
      set {
        awsSecurityGroupPermissionKey_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, and the typed Equals then returns false.
      return Equals(other as AwsSecurityGroupPermission);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(AwsSecurityGroupPermission other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and one null as unequal, then defers to the
      // wrapper's own Equals.
      if (!object.Equals(AwsSecurityGroupPermissionId, other.AwsSecurityGroupPermissionId)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      if (!object.Equals(IsInbound, other.IsInbound)) return false;
      if (!object.Equals(FromPort, other.FromPort)) return false;
      if (!object.Equals(ToPort, other.ToPort)) return false;
      if (!object.Equals(IpProtocol, other.IpProtocol)) return false;
      if (!object.Equals(AwsSecurityGroupPermissionKey, other.AwsSecurityGroupPermissionKey)) return false;
      // Unknown fields take part in equality, so two messages that differ only in unrecognized
      // data compare unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field; absent fields add nothing,
      // matching Equals, which treats two nulls as equal.
      int hash = 1;
      if (awsSecurityGroupPermissionId_ != null) hash ^= AwsSecurityGroupPermissionId.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      if (isInbound_ != null) hash ^= IsInbound.GetHashCode();
      if (fromPort_ != null) hash ^= FromPort.GetHashCode();
      if (toPort_ != null) hash ^= ToPort.GetHashCode();
      if (ipProtocol_ != null) hash ^= IpProtocol.GetHashCode();
      if (awsSecurityGroupPermissionKey_ != null) hash ^= AwsSecurityGroupPermissionKey.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Produces a JSON-style text of the message for debugging, not a format meant for parsing
      // back.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage hands off to InternalWriteTo below, which does the per-field work.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (awsSecurityGroupPermissionId_ != null) {
        // Each tag is the field number shifted left 3 with wire type 2 (length-delimited): field 1
        // gives 10, 2 gives 18, 3 gives 26, and so on up to field 8 giving 66.
        output.WriteRawTag(10);
        output.WriteMessage(AwsSecurityGroupPermissionId);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(LastChanged);
      }
      if (isInbound_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(IsInbound);
      }
      if (fromPort_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(FromPort);
      }
      if (toPort_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(ToPort);
      }
      if (ipProtocol_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(IpProtocol);
      }
      if (awsSecurityGroupPermissionKey_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(AwsSecurityGroupPermissionKey);
      }
      // Unknown fields are written after all known fields, so re-serialized output keeps data this
      // type does not recognize.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Must mirror InternalWriteTo exactly, since the size is used as a length prefix when this
      // message is nested.
      int size = 0;
      if (awsSecurityGroupPermissionId_ != null) {
        // One byte for the tag, because every tag here is below 128 and fits in a single varint
        // byte; ComputeMessageSize adds the wrapper's length prefix and body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AwsSecurityGroupPermissionId);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      if (isInbound_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IsInbound);
      }
      if (fromPort_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(FromPort);
      }
      if (toPort_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ToPort);
      }
      if (ipProtocol_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IpProtocol);
      }
      if (awsSecurityGroupPermissionKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AwsSecurityGroupPermissionKey);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(AwsSecurityGroupPermission other) {
      // Merging from null is a no-op instead of an error.
      if (other == null) {
        return;
      }
      if (other.awsSecurityGroupPermissionId_ != null) {
        if (awsSecurityGroupPermissionId_ == null) {
          // Creates an empty wrapper and merges into it rather than storing other's instance, so
          // the two messages never share a wrapper; fields absent in other leave this message's
          // values untouched.
          AwsSecurityGroupPermissionId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AwsSecurityGroupPermissionId.MergeFrom(other.AwsSecurityGroupPermissionId);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      if (other.isInbound_ != null) {
        if (isInbound_ == null) {
          IsInbound = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        IsInbound.MergeFrom(other.IsInbound);
      }
      if (other.fromPort_ != null) {
        if (fromPort_ == null) {
          FromPort = new global::Ralvorix.Asset.GRPC.NullableInt64();
        }
        FromPort.MergeFrom(other.FromPort);
      }
      if (other.toPort_ != null) {
        if (toPort_ == null) {
          ToPort = new global::Ralvorix.Asset.GRPC.NullableInt64();
        }
        ToPort.MergeFrom(other.ToPort);
      }
      if (other.ipProtocol_ != null) {
        if (ipProtocol_ == null) {
          IpProtocol = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        IpProtocol.MergeFrom(other.IpProtocol);
      }
      if (other.awsSecurityGroupPermissionKey_ != null) {
        if (awsSecurityGroupPermissionKey_ == null) {
          AwsSecurityGroupPermissionKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AwsSecurityGroupPermissionKey.MergeFrom(other.AwsSecurityGroupPermissionKey);
      }
      // Combines both unknown-field sets; the result stays null only if both inputs are null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage sends parsing through InternalMergeFrom, so parsing into an existing
      // message merges rather than replaces.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current nested message, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed, including a known field number sent with the wrong wire type
            // (field 1 as a varint arrives as tag 8), is kept as an unknown field instead of
            // failing.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // A field that appears more than once merges each occurrence into the same wrapper
            // instead of replacing it, which follows protobuf rules for embedded messages.
            if (awsSecurityGroupPermissionId_ == null) {
              AwsSecurityGroupPermissionId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AwsSecurityGroupPermissionId);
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
            if (isInbound_ == null) {
              IsInbound = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(IsInbound);
            break;
          }
          case 34: {
            if (fromPort_ == null) {
              FromPort = new global::Ralvorix.Asset.GRPC.NullableInt64();
            }
            input.ReadMessage(FromPort);
            break;
          }
          case 42: {
            if (toPort_ == null) {
              ToPort = new global::Ralvorix.Asset.GRPC.NullableInt64();
            }
            input.ReadMessage(ToPort);
            break;
          }
          case 50: {
            if (ipProtocol_ == null) {
              IpProtocol = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(IpProtocol);
            break;
          }
          // Tag 66 maps to field 8; a change to the field number needs both this case and the
          // write tag updated to match.
          case 66: {
            if (awsSecurityGroupPermissionKey_ == null) {
              AwsSecurityGroupPermissionKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AwsSecurityGroupPermissionKey);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
