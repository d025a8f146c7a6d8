/*
 * Represents one record as a Protocol Buffers message with four optional NullableString fields
 * numbered 1 to 4. A null backing field marks a field as absent, and the write, size, equality,
 * hash and merge paths all skip it. Parsing enters through Parser or MergeFrom(CodedInputStream)
 * and reaches InternalMergeFrom, while serialization enters through WriteTo and reaches
 * InternalWriteTo; CalculateSize must agree with what InternalWriteTo writes. Unhandled tags are
 * kept in _unknownFields and written back after the known fields.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  /// <summary>
  /// The aws_productcode table
  /// </summary>
  public sealed class AwsProductcode : pb::IMessage<AwsProductcode>
      , pb::IBufferMessage
   {
    /// <summary>
    /// A single shared parser; its factory lambda supplies a new empty instance for each message
    /// parsed.
    /// </summary>
    private static readonly pb::MessageParser<AwsProductcode> _parser = new pb::MessageParser<AwsProductcode>(() => new AwsProductcode());
    /// <summary>
    /// Stays null until a tag with no case in InternalMergeFrom is read, or until cloning or
    /// merging brings unknown data in.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public static pb::MessageParser<AwsProductcode> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public static pbr::MessageDescriptor Descriptor {
      // Returns the descriptor at index 463 of the message types listed by AssetReflection's file
      // descriptor. The JSON formatting in ToString depends on it for field names.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[463]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public AwsProductcode() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public AwsProductcode(AwsProductcode other) : this() {
      // Clones each set NullableString so the new message owns separate sub-messages, and leaves
      // null fields null so absence is preserved.
      awsProductcodeId_ = other.awsProductcodeId_ != null ? other.awsProductcodeId_.Clone() : null;
      productcodeId_ = other.productcodeId_ != null ? other.productcodeId_.Clone() : null;
      productCodeType_ = other.productCodeType_ != null ? other.productCodeType_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      // Copies unrecognized data as well, so the clone re-writes it when serialized.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public AwsProductcode Clone() {
      return new AwsProductcode(this);
    }

    /// <summary>Field number for the "aws_productcode_id" field.</summary>
    public const int AwsProductcodeIdFieldNumber = 1;
    /// <summary>
    /// Backing field for field 1, tag 10. Null means the field is not present on the wire.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString awsProductcodeId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public global::Ralvorix.Stream.GRPC.NullableString AwsProductcodeId {
      get { return awsProductcodeId_; }
      set {
        // Keeps the caller's reference without copying, so changes made through either reference
        // are seen by both. Null unsets the field.
        awsProductcodeId_ = value;
      }
    }

    /// <summary>Field number for the "productcode_id" field.</summary>
    public const int ProductcodeIdFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString productcodeId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public global::Ralvorix.Stream.GRPC.NullableString ProductcodeId {
      get { return productcodeId_; }
      set {
        productcodeId_ = value;
      }
    }

    /// <summary>Field number for the "product_code_type" field.</summary>
    public const int ProductCodeTypeFieldNumber = 3;
    /// <summary>
    /// Field 3 is written under tag 26, which is (3 &lt;&lt; 3) | 2: wire type 2 for a
    /// length-delimited sub-message.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString productCodeType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public global::Ralvorix.Stream.GRPC.NullableString ProductCodeType {
      get { return productCodeType_; }
      set {
        productCodeType_ = value;
      }
    }

    /// <summary>Field number for the "lastChanged" field.</summary>
    public const int LastChangedFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
      get { return lastChanged_; }
      set {
        // As with the other setters, there is no validation here; null drops field 4, tag 34, from
        // output and from hashing.
        lastChanged_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public override bool Equals(object other) {
      // A null argument, or one of another type, becomes null through the as cast and compares
      // unequal.
      return Equals(other as AwsProductcode);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public bool Equals(AwsProductcode other) {
      // Handles null and same-reference arguments before any field comparison.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared in number order and the first mismatch returns false. Two null fields
      // match, and a null against a set field does not.
      if (!object.Equals(AwsProductcodeId, other.AwsProductcodeId)) return false;
      if (!object.Equals(ProductcodeId, other.ProductcodeId)) return false;
      if (!object.Equals(ProductCodeType, other.ProductCodeType)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      // Unrecognized data takes part in equality, so it can make otherwise identical messages
      // unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public override int GetHashCode() {
      // XORs the hashes of the set fields and unknown fields into a seed of 1. A message with
      // nothing set hashes to 1.
      int hash = 1;
      if (awsProductcodeId_ != null) hash ^= AwsProductcodeId.GetHashCode();
      if (productcodeId_ != null) hash ^= ProductcodeId.GetHashCode();
      if (productCodeType_ != null) hash ^= ProductCodeType.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public override string ToString() {
      // Builds a JSON string of the set fields for logs and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public void WriteTo(pb::CodedOutputStream output) {
      // Delegates through the IBufferMessage path to InternalWriteTo.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Writes the tag and then the length-prefixed sub-message for each set field, from field 1
      // to field 4; the tags are 10, 18, 26 and 34.
      if (awsProductcodeId_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(AwsProductcodeId);
      }
      if (productcodeId_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(ProductcodeId);
      }
      if (productCodeType_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(ProductCodeType);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(LastChanged);
      }
      // Re-emits the preserved unknown fields after the known ones.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public int CalculateSize() {
      // Counts 1 tag byte per set field plus the length-prefixed size from ComputeMessageSize. For
      // example, with only fields 1 and 4 set, holding 3-byte and 8-byte sub-messages, the total
      // is (1 + 1 + 3) + (1 + 1 + 8) = 15.
      int size = 0;
      if (awsProductcodeId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AwsProductcodeId);
      }
      if (productcodeId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ProductcodeId);
      }
      if (productCodeType_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ProductCodeType);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      // Must include the unknown fields, because InternalWriteTo writes them too; otherwise the
      // computed size and the written length would differ.
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public void MergeFrom(AwsProductcode other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Creates an empty local NullableString before merging so that other's instance is never
      // shared. Fields unset in other leave this message's values untouched.
      if (other.awsProductcodeId_ != null) {
        if (awsProductcodeId_ == null) {
          AwsProductcodeId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AwsProductcodeId.MergeFrom(other.AwsProductcodeId);
      }
      if (other.productcodeId_ != null) {
        if (productcodeId_ == null) {
          ProductcodeId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ProductcodeId.MergeFrom(other.ProductcodeId);
      }
      if (other.productCodeType_ != null) {
        if (productCodeType_ == null) {
          ProductCodeType = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ProductCodeType.MergeFrom(other.ProductCodeType);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      // Combines both unknown field sets into this message's set, creating it if needed.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads fields from the stream into this instance through InternalMergeFrom, merging with
      // whatever is already set.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // The loop ends when ReadTag returns 0 at the end of the input.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags with no case below, including a known field number with an unexpected wire
            // type, are kept in _unknownFields.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // Creates the sub-message on its first occurrence. A repeated occurrence of tag 10
            // reads into the existing instance instead of replacing it.
            if (awsProductcodeId_ == null) {
              AwsProductcodeId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AwsProductcodeId);
            break;
          }
          case 18: {
            if (productcodeId_ == null) {
              ProductcodeId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ProductcodeId);
            break;
          }
          case 26: {
            if (productCodeType_ == null) {
              ProductCodeType = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ProductCodeType);
            break;
          }
          case 34: {
            // Tag 34 is field 4: (4 << 3) | 2 = 34.
            if (lastChanged_ == null) {
              LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastChanged);
            break;
          }
        }
      }
    }

  }

  #region Messages
  #endregion
}

#endregion Designer generated code
