/*
 * Defines a protocol buffer message with seven optional NullableString fields, numbered 1 to 7,
 * and implements the Google.Protobuf contract for it: cloning, equality, hashing, sizing,
 * serialization and parsing. Each field is a reference that is null when absent, and every method
 * tests the backing field for null and skips absent ones. Writing runs from WriteTo through the
 * library's WriteRawMessage to InternalWriteTo. Reading runs from MergeFrom(CodedInputStream)
 * through ReadRawMessage to InternalMergeFrom. Fields with unrecognised tags are kept in
 * _unknownFields, so they survive a read and write round trip. CalculateSize and InternalWriteTo
 * must agree on which fields are emitted and with which tags.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  #region Messages
  /// <summary>
  /// Implementing IBufferMessage as well as IMessage lets the library call the ref-context
  /// InternalWriteTo and InternalMergeFrom below; the public WriteTo and
  /// MergeFrom(CodedInputStream) only forward to them through the library.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class AwsSecurityGroupPermissionIpRange : pb::IMessage<AwsSecurityGroupPermissionIpRange>
      , pb::IBufferMessage
  {
    /// <summary>
    /// A single parser is shared by all callers, and its factory returns a new empty message for
    /// each parse, which InternalMergeFrom then fills.
    /// </summary>
    private static readonly pb::MessageParser<AwsSecurityGroupPermissionIpRange> _parser = new pb::MessageParser<AwsSecurityGroupPermissionIpRange>(() => new AwsSecurityGroupPermissionIpRange());
    /// <summary>
    /// Holds fields read from the wire whose tags this class does not handle; it stays null until
    /// the first such field arrives, and it is written back after the known fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<AwsSecurityGroupPermissionIpRange> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor at a fixed index in AssetReflection's file descriptor;
      // reflection-based code such as the JSON formatter used by ToString reads it.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[698]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AwsSecurityGroupPermissionIpRange() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AwsSecurityGroupPermissionIpRange(AwsSecurityGroupPermissionIpRange other) : this() {
      // The base constructor runs first via this(). Each present field is replaced by the result
      // of its own Clone, and absent fields stay null.
      awsSecurityGroupPermissionIpRangeId_ = other.awsSecurityGroupPermissionIpRangeId_ != null ? other.awsSecurityGroupPermissionIpRangeId_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      cidrIp_ = other.cidrIp_ != null ? other.cidrIp_.Clone() : null;
      description_ = other.description_ != null ? other.description_.Clone() : null;
      awsSecurityGroupPermissionIpRangeKey_ = other.awsSecurityGroupPermissionIpRangeKey_ != null ? other.awsSecurityGroupPermissionIpRangeKey_.Clone() : null;
      awsSecurityGroupPermissionId_ = other.awsSecurityGroupPermissionId_ != null ? other.awsSecurityGroupPermissionId_.Clone() : null;
      awsSecurityGroupPermissionKey_ = other.awsSecurityGroupPermissionKey_ != null ? other.awsSecurityGroupPermissionKey_.Clone() : null;
      // Unknown fields are carried over as well, so data this class does not model is kept in the
      // copy.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AwsSecurityGroupPermissionIpRange Clone() {
      // Delegates to the copy constructor, so Clone() and new
      // AwsSecurityGroupPermissionIpRange(other) give the same result.
      return new AwsSecurityGroupPermissionIpRange(this);
    }

    /// <summary>Field number for the "AwsSecurityGroupPermissionIpRangeId" field.</summary>
    public const int AwsSecurityGroupPermissionIpRangeIdFieldNumber = 1;
    /// <summary>
    /// Backing field for field number 1. Like the six fields after it, null means absent: the
    /// setter accepts null without checks, and assigning null drops the field from equality,
    /// hashing, size and output.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString awsSecurityGroupPermissionIpRangeId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AwsSecurityGroupPermissionIpRangeId {
      get { return awsSecurityGroupPermissionIpRangeId_; }
      set {
        awsSecurityGroupPermissionIpRangeId_ = value;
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

    /// <summary>Field number for the "CidrIp" field.</summary>
    public const int CidrIpFieldNumber = 3;
    /// <summary>
    /// Field 3 carries tag 26 on the wire, that is (3 &lt;&lt; 3) | 2, with wire type 2 for a
    /// length-delimited message.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString cidrIp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CidrIp {
      get { return cidrIp_; }
      set {
        cidrIp_ = value;
      }
    }

    /// <summary>Field number for the "Description" field.</summary>
    public const int DescriptionFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString description_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Description {
      get { return description_; }
      set {
        description_ = value;
      }
    }

    /// <summary>Field number for the "AwsSecurityGroupPermissionIpRangeKey" field.</summary>
    public const int AwsSecurityGroupPermissionIpRangeKeyFieldNumber = 5;
    private global::Ralvorix.Stream.GRPC.NullableString awsSecurityGroupPermissionIpRangeKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AwsSecurityGroupPermissionIpRangeKey {
      get { return awsSecurityGroupPermissionIpRangeKey_; }
      set {
        awsSecurityGroupPermissionIpRangeKey_ = value;
      }
    }

    /// <summary>Field number for the "AwsSecurityGroupPermissionId" field.</summary>
    public const int AwsSecurityGroupPermissionIdFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString awsSecurityGroupPermissionId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AwsSecurityGroupPermissionId {
      get { return awsSecurityGroupPermissionId_; }
      set {
        awsSecurityGroupPermissionId_ = value;
      }
    }

    /// <summary>Field number for the "AwsSecurityGroupPermissionKey" field.</summary>
    public const int AwsSecurityGroupPermissionKeyFieldNumber = 7;
    /// <summary>
    /// Field 7 is the last known field, and its tag is 58, that is (7 &lt;&lt; 3) | 2. When
    /// parsing, any tag other than the seven handled in InternalMergeFrom goes to the unknown-field
    /// set.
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
      // An argument of any other type becomes null through 'as' and so compares unequal.
      return Equals(other as AwsSecurityGroupPermissionIpRange);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(AwsSecurityGroupPermissionIpRange other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two null fields as equal and one null field as unequal, and otherwise
      // defers to the field type's own Equals; the first mismatch returns false.
      if (!object.Equals(AwsSecurityGroupPermissionIpRangeId, other.AwsSecurityGroupPermissionIpRangeId)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      if (!object.Equals(CidrIp, other.CidrIp)) return false;
      if (!object.Equals(Description, other.Description)) return false;
      if (!object.Equals(AwsSecurityGroupPermissionIpRangeKey, other.AwsSecurityGroupPermissionIpRangeKey)) return false;
      if (!object.Equals(AwsSecurityGroupPermissionId, other.AwsSecurityGroupPermissionId)) return false;
      if (!object.Equals(AwsSecurityGroupPermissionKey, other.AwsSecurityGroupPermissionKey)) return false;
      // Unknown fields take part too, so two messages with identical known fields but different
      // unrecognised data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field and of the unknown-field set, so an
      // empty message hashes to 1. The fields checked here are those Equals compares, so equal
      // messages get equal hashes.
      int hash = 1;
      if (awsSecurityGroupPermissionIpRangeId_ != null) hash ^= AwsSecurityGroupPermissionIpRangeId.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      if (cidrIp_ != null) hash ^= CidrIp.GetHashCode();
      if (description_ != null) hash ^= Description.GetHashCode();
      if (awsSecurityGroupPermissionIpRangeKey_ != null) hash ^= AwsSecurityGroupPermissionIpRangeKey.GetHashCode();
      if (awsSecurityGroupPermissionId_ != null) hash ^= AwsSecurityGroupPermissionId.GetHashCode();
      if (awsSecurityGroupPermissionKey_ != null) hash ^= AwsSecurityGroupPermissionKey.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Renders the message as JSON text for diagnostics through the library's formatter.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands this message to the library, which calls InternalWriteTo below through
      // IBufferMessage.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields are written in field-number order. Each is a one-byte tag, (number << 3) | 2,
      // followed by the nested message with its length prefix, so field 1 gets tag 10. Absent
      // fields write nothing.
      if (awsSecurityGroupPermissionIpRangeId_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(AwsSecurityGroupPermissionIpRangeId);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(LastChanged);
      }
      if (cidrIp_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(CidrIp);
      }
      if (description_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Description);
      }
      if (awsSecurityGroupPermissionIpRangeKey_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(AwsSecurityGroupPermissionIpRangeKey);
      }
      if (awsSecurityGroupPermissionId_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(AwsSecurityGroupPermissionId);
      }
      if (awsSecurityGroupPermissionKey_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(AwsSecurityGroupPermissionKey);
      }
      if (_unknownFields != null) {
        // Unknown fields are appended last, after all known fields.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Each present field costs one tag byte, because tags 10 to 58 are below 128 and fit in one
      // varint byte. It also costs ComputeMessageSize, which covers the length prefix and the
      // body. Example: a CidrIp with a 5-byte body adds 1 + (1 + 5) = 7. This must stay in step
      // with InternalWriteTo.
      int size = 0;
      if (awsSecurityGroupPermissionIpRangeId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AwsSecurityGroupPermissionIpRangeId);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      if (cidrIp_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CidrIp);
      }
      if (description_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
      }
      if (awsSecurityGroupPermissionIpRangeKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AwsSecurityGroupPermissionIpRangeKey);
      }
      if (awsSecurityGroupPermissionId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AwsSecurityGroupPermissionId);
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
    public void MergeFrom(AwsSecurityGroupPermissionIpRange other) {
      // A null source is ignored, and this message is left unchanged.
      if (other == null) {
        return;
      }
      // For each field present in other, an absent local field is first created empty, and then
      // other's value is merged into it. Fields absent in other are left as they are, so merging
      // never clears a field.
      if (other.awsSecurityGroupPermissionIpRangeId_ != null) {
        if (awsSecurityGroupPermissionIpRangeId_ == null) {
          AwsSecurityGroupPermissionIpRangeId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AwsSecurityGroupPermissionIpRangeId.MergeFrom(other.AwsSecurityGroupPermissionIpRangeId);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      if (other.cidrIp_ != null) {
        if (cidrIp_ == null) {
          CidrIp = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CidrIp.MergeFrom(other.CidrIp);
      }
      if (other.description_ != null) {
        if (description_ == null) {
          Description = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Description.MergeFrom(other.Description);
      }
      if (other.awsSecurityGroupPermissionIpRangeKey_ != null) {
        if (awsSecurityGroupPermissionIpRangeKey_ == null) {
          AwsSecurityGroupPermissionIpRangeKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AwsSecurityGroupPermissionIpRangeKey.MergeFrom(other.AwsSecurityGroupPermissionIpRangeKey);
      }
      if (other.awsSecurityGroupPermissionId_ != null) {
        if (awsSecurityGroupPermissionId_ == null) {
          AwsSecurityGroupPermissionId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AwsSecurityGroupPermissionId.MergeFrom(other.AwsSecurityGroupPermissionId);
      }
      if (other.awsSecurityGroupPermissionKey_ != null) {
        if (awsSecurityGroupPermissionKey_ == null) {
          AwsSecurityGroupPermissionKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AwsSecurityGroupPermissionKey.MergeFrom(other.AwsSecurityGroupPermissionKey);
      }
      // Unknown fields from both messages are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Hands parsing to the library, which calls InternalMergeFrom, so values already set are
      // merged into, not reset.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop, and each nonzero tag selects
      // one case.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed below is stored in the unknown-field set rather than dropped.
            // This includes a known field number sent with a different wire type, since that
            // yields a different tag.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If the same field appears more than once, the existing instance is reused and the
            // later data is merged into it rather than replacing it.
            if (awsSecurityGroupPermissionIpRangeId_ == null) {
              AwsSecurityGroupPermissionIpRangeId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AwsSecurityGroupPermissionIpRangeId);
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
            if (cidrIp_ == null) {
              CidrIp = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CidrIp);
            break;
          }
          case 34: {
            if (description_ == null) {
              Description = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Description);
            break;
          }
          case 42: {
            if (awsSecurityGroupPermissionIpRangeKey_ == null) {
              AwsSecurityGroupPermissionIpRangeKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AwsSecurityGroupPermissionIpRangeKey);
            break;
          }
          case 50: {
            if (awsSecurityGroupPermissionId_ == null) {
              AwsSecurityGroupPermissionId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AwsSecurityGroupPermissionId);
            break;
          }
          case 58: {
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

  #endregion

}

#endregion Designer generated code
