/*
 * Defines a protobuf message with seven optional NullableString sub-message fields, numbered 1 to
 * 7, and implements the Google.Protobuf message contract for it. Writing goes from WriteTo through
 * the library into InternalWriteTo, and CalculateSize must predict exactly the bytes that
 * InternalWriteTo emits. Parsing runs the other way: Parser or MergeFrom(CodedInputStream) lead
 * into InternalMergeFrom, which reads tags until the input ends. Fields the schema does not define
 * are kept in _unknownFields, so they survive a parse-and-write round trip. They also take part in
 * equality, hashing, cloning and merging.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class ExchangeLicense : pb::IMessage<ExchangeLicense>
      , pb::IBufferMessage
       {
    /// <summary>
    /// One parser instance is shared by every caller; its factory creates a fresh empty message for
    /// each parse, which is then filled through InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<ExchangeLicense> _parser = new pb::MessageParser<ExchangeLicense>(() => new ExchangeLicense());
    /// <summary>
    /// Stays null until an unrecognised field is read or merged in, so every method that uses it
    /// checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<ExchangeLicense> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is found by its position in the file descriptor's message list, so this
      // index must match where the message is declared in the schema that AssetReflection is built
      // from.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[555]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ExchangeLicense() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ExchangeLicense(ExchangeLicense other) : this() {
      // Each sub-message is cloned rather than shared, so later changes to the copy's
      // NullableString values do not show up in the source. An unset (null) field stays null in
      // the copy.
      exchangeLicenseId_ = other.exchangeLicenseId_ != null ? other.exchangeLicenseId_.Clone() : null;
      exchangeServerId_ = other.exchangeServerId_ != null ? other.exchangeServerId_.Clone() : null;
      productName_ = other.productName_ != null ? other.productName_.Clone() : null;
      unitLabel_ = other.unitLabel_ != null ? other.unitLabel_.Clone() : null;
      licenseName_ = other.licenseName_ != null ? other.licenseName_.Clone() : null;
      exchangeLicenseKey_ = other.exchangeLicenseKey_ != null ? other.exchangeLicenseKey_.Clone() : null;
      exchangeServerKey_ = other.exchangeServerKey_ != null ? other.exchangeServerKey_.Clone() : null;
      // UnknownFieldSet.Clone accepts a null set, so a source with no unknown fields gives a copy
      // with none.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ExchangeLicense Clone() {
      // Delegates to the copy constructor, so the clone is deep in the same way.
      return new ExchangeLicense(this);
    }

    /// <summary>Field number for the "exchange_license_id" field.</summary>
    public const int ExchangeLicenseIdFieldNumber = 1;
    /// <summary>
    /// Null means the field is absent. The setter stores the given reference as is, with no copy
    /// and no null check, and assigning null removes the field from the serialized output.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString exchangeLicenseId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ExchangeLicenseId {
      get { return exchangeLicenseId_; }
      set {
        exchangeLicenseId_ = value;
      }
    }

    /// <summary>Field number for the "exchange_server_id" field.</summary>
    public const int ExchangeServerIdFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString exchangeServerId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ExchangeServerId {
      get { return exchangeServerId_; }
      set {
        exchangeServerId_ = value;
      }
    }

    /// <summary>Field number for the "product_name" field.</summary>
    public const int ProductNameFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString productName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ProductName {
      get { return productName_; }
      set {
        productName_ = value;
      }
    }

    /// <summary>Field number for the "unit_label" field.</summary>
    public const int UnitLabelFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString unitLabel_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString UnitLabel {
      get { return unitLabel_; }
      set {
        unitLabel_ = value;
      }
    }

    /// <summary>Field number for the "license_name" field.</summary>
    public const int LicenseNameFieldNumber = 5;
    private global::Ralvorix.Stream.GRPC.NullableString licenseName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LicenseName {
      get { return licenseName_; }
      set {
        licenseName_ = value;
      }
    }

    /// <summary>Field number for the "exchange_license_key" field.</summary>
    public const int ExchangeLicenseKeyFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString exchangeLicenseKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ExchangeLicenseKey {
      get { return exchangeLicenseKey_; }
      set {
        exchangeLicenseKey_ = value;
      }
    }

    /// <summary>Field number for the "exchange_server_key" field.</summary>
    public const int ExchangeServerKeyFieldNumber = 7;
    private global::Ralvorix.Stream.GRPC.NullableString exchangeServerKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ExchangeServerKey {
      get { return exchangeServerKey_; }
      set {
        exchangeServerKey_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, and the typed overload returns false for null.
      return Equals(other as ExchangeLicense);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(ExchangeLicense other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals counts two nulls as equal and otherwise calls NullableString's own Equals.
      // An unset field therefore differs from a field set to a new empty NullableString:
      // object.Equals(null, instance) is false.
      if (!object.Equals(ExchangeLicenseId, other.ExchangeLicenseId)) return false;
      if (!object.Equals(ExchangeServerId, other.ExchangeServerId)) return false;
      if (!object.Equals(ProductName, other.ProductName)) return false;
      if (!object.Equals(UnitLabel, other.UnitLabel)) return false;
      if (!object.Equals(LicenseName, other.LicenseName)) return false;
      if (!object.Equals(ExchangeLicenseKey, other.ExchangeLicenseKey)) return false;
      if (!object.Equals(ExchangeServerKey, other.ExchangeServerKey)) return false;
      // Unknown fields count as well, so two messages whose seven known fields match are still
      // unequal if they carried different unrecognised data.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts from 1 and XORs in the hash of each non-null field and of the unknown-field set.
      // Equal messages therefore hash alike, and a field left null contributes nothing.
      int hash = 1;
      if (exchangeLicenseId_ != null) hash ^= ExchangeLicenseId.GetHashCode();
      if (exchangeServerId_ != null) hash ^= ExchangeServerId.GetHashCode();
      if (productName_ != null) hash ^= ProductName.GetHashCode();
      if (unitLabel_ != null) hash ^= UnitLabel.GetHashCode();
      if (licenseName_ != null) hash ^= LicenseName.GetHashCode();
      if (exchangeLicenseKey_ != null) hash ^= ExchangeLicenseKey.GetHashCode();
      if (exchangeServerKey_ != null) hash ^= ExchangeServerKey.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Produces the library's diagnostic JSON form, which is meant for logging and not for
      // parsing back.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands the stream to the library's raw-message path, which ends in InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields are written in field-number order and only when non-null. Each tag is the field
      // number shifted left three bits, ORed with wire type 2 (length-delimited). Field 1 gives
      // 8|2 = 10, and field 7 gives 56|2 = 58.
      if (exchangeLicenseId_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(ExchangeLicenseId);
      }
      if (exchangeServerId_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(ExchangeServerId);
      }
      if (productName_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(ProductName);
      }
      if (unitLabel_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(UnitLabel);
      }
      if (licenseName_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(LicenseName);
      }
      if (exchangeLicenseKey_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(ExchangeLicenseKey);
      }
      if (exchangeServerKey_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(ExchangeServerKey);
      }
      // Unknown fields are appended after all known fields, preserving whatever bytes were read
      // for them.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      // Each known tag is below 128, so its varint takes one byte, hence the 1. ComputeMessageSize
      // adds the length prefix to the sub-message's body size. For example, an empty
      // NullableString has a 0-byte body and a 1-byte length, so with its tag it costs 2 bytes
      // here.
      if (exchangeLicenseId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ExchangeLicenseId);
      }
      if (exchangeServerId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ExchangeServerId);
      }
      if (productName_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ProductName);
      }
      if (unitLabel_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UnitLabel);
      }
      if (licenseName_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LicenseName);
      }
      if (exchangeLicenseKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ExchangeLicenseKey);
      }
      if (exchangeServerKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ExchangeServerKey);
      }
      if (_unknownFields != null) {
        // Must mirror InternalWriteTo exactly; if a field were written there but not counted here,
        // the buffer sized from this value would be wrong.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(ExchangeLicense other) {
      // Merging from null is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // A field set in other is merged into the existing sub-message, or into a newly allocated
      // one, instead of replacing the reference. A field that is null in other leaves this
      // message's value untouched, so a merge can never clear a field.
      if (other.exchangeLicenseId_ != null) {
        if (exchangeLicenseId_ == null) {
          ExchangeLicenseId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ExchangeLicenseId.MergeFrom(other.ExchangeLicenseId);
      }
      if (other.exchangeServerId_ != null) {
        if (exchangeServerId_ == null) {
          ExchangeServerId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ExchangeServerId.MergeFrom(other.ExchangeServerId);
      }
      if (other.productName_ != null) {
        if (productName_ == null) {
          ProductName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ProductName.MergeFrom(other.ProductName);
      }
      if (other.unitLabel_ != null) {
        if (unitLabel_ == null) {
          UnitLabel = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        UnitLabel.MergeFrom(other.UnitLabel);
      }
      if (other.licenseName_ != null) {
        if (licenseName_ == null) {
          LicenseName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LicenseName.MergeFrom(other.LicenseName);
      }
      if (other.exchangeLicenseKey_ != null) {
        if (exchangeLicenseKey_ == null) {
          ExchangeLicenseKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ExchangeLicenseKey.MergeFrom(other.ExchangeLicenseKey);
      }
      if (other.exchangeServerKey_ != null) {
        if (exchangeServerKey_ == null) {
          ExchangeServerKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ExchangeServerKey.MergeFrom(other.ExchangeServerKey);
      }
      // Combines both unknown-field sets; UnknownFieldSet.MergeFrom returns the resulting set,
      // which may still be null when neither side had any.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads through the library's raw-message path, which calls InternalMergeFrom below. Because
      // it merges, existing field values are combined with what is read rather than reset first.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or at the end of the current length-limited
      // sub-message, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag matching no case is preserved here, including a known field number sent with
            // an unexpected wire type. For example, field 1 encoded as a varint arrives as tag 8
            // and is stored as unknown instead of filling ExchangeLicenseId.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If the same field occurs more than once in the input, later occurrences merge into
            // the instance created by the first, matching the behaviour of
            // MergeFrom(ExchangeLicense).
            if (exchangeLicenseId_ == null) {
              ExchangeLicenseId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ExchangeLicenseId);
            break;
          }
          case 18: {
            if (exchangeServerId_ == null) {
              ExchangeServerId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ExchangeServerId);
            break;
          }
          case 26: {
            if (productName_ == null) {
              ProductName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ProductName);
            break;
          }
          case 34: {
            if (unitLabel_ == null) {
              UnitLabel = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(UnitLabel);
            break;
          }
          case 42: {
            if (licenseName_ == null) {
              LicenseName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LicenseName);
            break;
          }
          case 50: {
            if (exchangeLicenseKey_ == null) {
              ExchangeLicenseKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ExchangeLicenseKey);
            break;
          }
          case 58: {
            // The last known field follows the same pattern: allocate the sub-message if absent,
            // then read its length-delimited body into it.
            if (exchangeServerKey_ == null) {
              ExchangeServerKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ExchangeServerKey);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
