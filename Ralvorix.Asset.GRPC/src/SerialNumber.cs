/*
 * A protobuf message with five optional fields, numbered 1 to 5, each holding a NullableString
 * sub-message, where a null reference means the field is absent. Bytes come in through Parser or
 * MergeFrom(CodedInputStream), which hand off to InternalMergeFrom; bytes go out through WriteTo,
 * which hands off to InternalWriteTo, and CalculateSize must give the exact byte count that
 * InternalWriteTo writes. Tags the message does not recognise are kept in _unknownFields, so they
 * are written back out on serialization and also count in Equals, GetHashCode, Clone and
 * MergeFrom.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

#region Messages
public sealed partial class SerialNumber : pb::IMessage<SerialNumber>
    , pb::IBufferMessage
{
  /// <summary>
  /// The factory gives the parser an empty instance, and the parser then fills it with MergeFrom.
  /// </summary>
  private static readonly pb::MessageParser<SerialNumber> _parser = new pb::MessageParser<SerialNumber>(() => new SerialNumber());
  /// <summary>
  /// Stays null until a parse or a merge meets an unrecognised field, and each method here checks
  /// for null before using it.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<SerialNumber> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Looks this message up by its position in the generated file's MessageTypes list, so the
    // index must match where this message sits in that list.
    get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[652]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public SerialNumber() {
    // Calls a partial hook, and if no other part of the class implements OnConstruction the
    // compiler removes the call.
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public SerialNumber(SerialNumber other) : this() {
    // Each present field receives the result of its own Clone() call instead of sharing the
    // reference held by other, and absent fields stay null.
    serialNumberId_ = other.serialNumberId_ != null ? other.serialNumberId_.Clone() : null;
    product_ = other.product_ != null ? other.product_.Clone() : null;
    productIdentity_ = other.productIdentity_ != null ? other.productIdentity_.Clone() : null;
    productKey_ = other.productKey_ != null ? other.productKey_.Clone() : null;
    lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public SerialNumber Clone() {
    return new SerialNumber(this);
  }

  /// <summary>Field number for the "SerialNumberId" field.</summary>
  public const int SerialNumberIdFieldNumber = 1;
  /// <summary>
  /// The setter below does no null check, so assigning null clears the field and leaves it out of
  /// the written bytes.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString serialNumberId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString SerialNumberId {
    get { return serialNumberId_; }
    set {
      serialNumberId_ = value;
    }
  }

  /// <summary>Field number for the "Product" field.</summary>
  public const int ProductFieldNumber = 2;
  private global::Ralvorix.Stream.GRPC.NullableString product_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Product {
    get { return product_; }
    set {
      product_ = value;
    }
  }

  /// <summary>Field number for the "ProductIdentity" field.</summary>
  public const int ProductIdentityFieldNumber = 3;
  private global::Ralvorix.Stream.GRPC.NullableString productIdentity_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString ProductIdentity {
    get { return productIdentity_; }
    set {
      productIdentity_ = value;
    }
  }

  /// <summary>Field number for the "ProductKey" field.</summary>
  public const int ProductKeyFieldNumber = 4;
  private global::Ralvorix.Stream.GRPC.NullableString productKey_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString ProductKey {
    get { return productKey_; }
    set {
      productKey_ = value;
    }
  }

  /// <summary>Field number for the "LastChanged" field.</summary>
  public const int LastChangedFieldNumber = 5;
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
    // The as cast gives null for any object that is not a SerialNumber, and the typed overload
    // returns false for null.
    return Equals(other as SerialNumber);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(SerialNumber other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two nulls as equal and a single null as unequal, and otherwise uses
    // NullableString's own Equals, so "absent" and "present" never compare equal.
    if (!object.Equals(SerialNumberId, other.SerialNumberId)) return false;
    if (!object.Equals(Product, other.Product)) return false;
    if (!object.Equals(ProductIdentity, other.ProductIdentity)) return false;
    if (!object.Equals(ProductKey, other.ProductKey)) return false;
    if (!object.Equals(LastChanged, other.LastChanged)) return false;
    // Two messages with the same known fields but different unknown data are therefore not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    // Field hashes are combined with XOR and absent fields add nothing, so a message with every
    // field absent and no unknown data hashes to 1.
    int hash = 1;
    if (serialNumberId_ != null) hash ^= SerialNumberId.GetHashCode();
    if (product_ != null) hash ^= Product.GetHashCode();
    if (productIdentity_ != null) hash ^= ProductIdentity.GetHashCode();
    if (productKey_ != null) hash ^= ProductKey.GetHashCode();
    if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override string ToString() {
    // Gives a JSON rendering of the message for logs and debugging.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage calls back into InternalWriteTo below.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (serialNumberId_ != null) {
      // Each tag is the field number shifted left 3 bits, OR'd with wire type 2 for
      // length-delimited data: field 1 gives (1<<3)|2 = 10.
      output.WriteRawTag(10);
      output.WriteMessage(SerialNumberId);
    }
    if (product_ != null) {
      // Field 2: (2<<3)|2 = 18.
      output.WriteRawTag(18);
      output.WriteMessage(Product);
    }
    if (productIdentity_ != null) {
      // Field 3: (3<<3)|2 = 26.
      output.WriteRawTag(26);
      output.WriteMessage(ProductIdentity);
    }
    if (productKey_ != null) {
      // Field 4: (4<<3)|2 = 34.
      output.WriteRawTag(34);
      output.WriteMessage(ProductKey);
    }
    if (lastChanged_ != null) {
      // Field 5: (5<<3)|2 = 42.
      output.WriteRawTag(42);
      output.WriteMessage(LastChanged);
    }
    if (_unknownFields != null) {
      // Unknown fields are written after every known field, in the form they were read.
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    // Mirrors InternalWriteTo field by field, and the two must change together or the size
    // prefixes written for this message will be wrong.
    int size = 0;
    if (serialNumberId_ != null) {
      // Each tag (10 to 42) is below 128 and so takes one varint byte, and ComputeMessageSize
      // counts the length prefix plus the sub-message body.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SerialNumberId);
    }
    if (product_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Product);
    }
    if (productIdentity_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ProductIdentity);
    }
    if (productKey_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ProductKey);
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
  public void MergeFrom(SerialNumber other) {
    // Merging from null does nothing.
    if (other == null) {
      return;
    }
    if (other.serialNumberId_ != null) {
      // An empty target is created only when this side lacks the field, so a field present on both
      // sides is merged field by field rather than replaced.
      if (serialNumberId_ == null) {
        SerialNumberId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      SerialNumberId.MergeFrom(other.SerialNumberId);
    }
    if (other.product_ != null) {
      if (product_ == null) {
        Product = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Product.MergeFrom(other.Product);
    }
    if (other.productIdentity_ != null) {
      if (productIdentity_ == null) {
        ProductIdentity = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      ProductIdentity.MergeFrom(other.ProductIdentity);
    }
    if (other.productKey_ != null) {
      if (productKey_ == null) {
        ProductKey = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      ProductKey.MergeFrom(other.ProductKey);
    }
    if (other.lastChanged_ != null) {
      if (lastChanged_ == null) {
        LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      LastChanged.MergeFrom(other.LastChanged);
    }
    // Unknown fields from other are added to this message's own unknown fields, creating the set
    // when this side has none.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // ReadRawMessage calls back into InternalMergeFrom below.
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
          // Any tag not listed, including a known field number sent with another wire type (field
          // 1 as a varint would give tag 8), is kept as unknown data rather than dropped.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          // If the same field appears more than once in the input, later occurrences are merged
          // into the instance that already exists.
          if (serialNumberId_ == null) {
            SerialNumberId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(SerialNumberId);
          break;
        }
        case 18: {
          // Same create-if-absent-then-merge step as field 1, applied here to field 2.
          if (product_ == null) {
            Product = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Product);
          break;
        }
        case 26: {
          // Same step for field 3.
          if (productIdentity_ == null) {
            ProductIdentity = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(ProductIdentity);
          break;
        }
        case 34: {
          // Same step for field 4.
          if (productKey_ == null) {
            ProductKey = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(ProductKey);
          break;
        }
        case 42: {
          // Same step for field 5, the last field defined in this message.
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

#endregion

}

#endregion Designer generated code
