/*
 * Holds a warranty record as a Protocol Buffers message with eight fields, each an optional
 * wrapper message (nullable string, nullable bool or nullable warranty-detail list), so an unset
 * field is a null reference rather than a default value. Data comes in through the static Parser
 * or MergeFrom(CodedInputStream), which dispatch on wire tags in InternalMergeFrom. Data goes out
 * through WriteTo, which hands off to InternalWriteTo, while CalculateSize predicts the same byte
 * count. Clone and MergeFrom(Warranty) copy or combine instances field by field, and Equals and
 * GetHashCode compare the same eight fields plus _unknownFields. Reads, writes, copies and
 * comparisons all carry _unknownFields, which holds wire data whose tags this class does not
 * recognize.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public sealed partial class Warranty : pb::IMessage<Warranty>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory builds an empty Warranty for each parse; ParseFrom calls on
    /// Parser then fill that instance through InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<Warranty> _parser = new pb::MessageParser<Warranty>(() => new Warranty());
    /// <summary>
    /// Tag/value pairs read from the wire that match none of the eight known tags; stays null until
    /// the first such pair arrives, and is written back after the known fields so that data
    /// survives a read-write round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<Warranty> Parser { get { return _parser; } }
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position in the MessageTypes list of
      // AssetReflection's file descriptor; reflection-based tools such as JsonFormatter depend on
      // this entry describing these same eight fields.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[688]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Warranty() {
    }

    /// <summary>
    /// Deep copy: each wrapper that is set is cloned rather than shared, so later edits to the
    /// copy's sub-messages do not reach the source; a null field stays null and so remains absent
    /// in the copy.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Warranty(Warranty other) : this() {
      warrantyId_ = other.warrantyId_ != null ? other.warrantyId_.Clone() : null;
      lastWarrantyTry_ = other.lastWarrantyTry_ != null ? other.lastWarrantyTry_.Clone() : null;
      lastWarrantySuccess_ = other.lastWarrantySuccess_ != null ? other.lastWarrantySuccess_.Clone() : null;
      purchaseCountry_ = other.purchaseCountry_ != null ? other.purchaseCountry_.Clone() : null;
      shipDate_ = other.shipDate_ != null ? other.shipDate_.Clone() : null;
      forceUpdate_ = other.forceUpdate_ != null ? other.forceUpdate_.Clone() : null;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      warrantyDetails_ = other.warrantyDetails_ != null ? other.warrantyDetails_.Clone() : null;
      // Unknown wire data is cloned too, so re-serializing the copy reproduces everything the
      // source would write.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Returns an independent deep copy by way of the copy constructor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Warranty Clone() {
      return new Warranty(this);
    }

    /// <summary>Field number for the "warranty_id" field.</summary>
    public const int WarrantyIdFieldNumber = 1;
    /// <summary>
    /// Null means the field is absent: InternalWriteTo and CalculateSize skip it, and Equals treats
    /// two nulls as equal; the setter stores null or any instance as given, with no check.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString warrantyId_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString WarrantyId {
      get { return warrantyId_; }
      set {
        warrantyId_ = value;
      }
    }

    /// <summary>Field number for the "last_warranty_try" field.</summary>
    public const int LastWarrantyTryFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString lastWarrantyTry_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastWarrantyTry {
      get { return lastWarrantyTry_; }
      set {
        lastWarrantyTry_ = value;
      }
    }

    /// <summary>Field number for the "last_warranty_success" field.</summary>
    public const int LastWarrantySuccessFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString lastWarrantySuccess_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastWarrantySuccess {
      get { return lastWarrantySuccess_; }
      set {
        lastWarrantySuccess_ = value;
      }
    }

    /// <summary>Field number for the "purchase_country" field.</summary>
    public const int PurchaseCountryFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString purchaseCountry_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString PurchaseCountry {
      get { return purchaseCountry_; }
      set {
        purchaseCountry_ = value;
      }
    }

    /// <summary>Field number for the "ship_date" field.</summary>
    public const int ShipDateFieldNumber = 5;
    private global::Ralvorix.Stream.GRPC.NullableString shipDate_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ShipDate {
      get { return shipDate_; }
      set {
        shipDate_ = value;
      }
    }

    /// <summary>Field number for the "force_update" field.</summary>
    public const int ForceUpdateFieldNumber = 6;
    /// <summary>
    /// Unlike most of the other fields, this one is a NullableBool wrapper, so "not sent" (null)
    /// stays distinct from a sent false value.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableBool forceUpdate_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool ForceUpdate {
      get { return forceUpdate_; }
      set {
        forceUpdate_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 7;
    private global::Ralvorix.Stream.GRPC.NullableString error_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "warranty_details" field.</summary>
    public const int WarrantyDetailsFieldNumber = 8;
    /// <summary>
    /// Wraps the detail list in a message so an absent list (null) can be told apart from a list
    /// that was sent empty.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableWarrantyDetailList warrantyDetails_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableWarrantyDetailList WarrantyDetails {
      get { return warrantyDetails_; }
      set {
        warrantyDetails_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as Warranty);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(Warranty other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two null fields as equal and a null versus a set field as unequal,
      // and otherwise defers to the wrapper's own Equals.
      if (!object.Equals(WarrantyId, other.WarrantyId)) return false;
      if (!object.Equals(LastWarrantyTry, other.LastWarrantyTry)) return false;
      if (!object.Equals(LastWarrantySuccess, other.LastWarrantySuccess)) return false;
      if (!object.Equals(PurchaseCountry, other.PurchaseCountry)) return false;
      if (!object.Equals(ShipDate, other.ShipDate)) return false;
      if (!object.Equals(ForceUpdate, other.ForceUpdate)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(WarrantyDetails, other.WarrantyDetails)) return false;
      // Unknown wire data takes part in equality, so two messages with the same known fields but
      // different unrecognized data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (warrantyId_ != null) hash ^= WarrantyId.GetHashCode();
      if (lastWarrantyTry_ != null) hash ^= LastWarrantyTry.GetHashCode();
      if (lastWarrantySuccess_ != null) hash ^= LastWarrantySuccess.GetHashCode();
      if (purchaseCountry_ != null) hash ^= PurchaseCountry.GetHashCode();
      if (shipDate_ != null) hash ^= ShipDate.GetHashCode();
      if (forceUpdate_ != null) hash ^= ForceUpdate.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (warrantyDetails_ != null) hash ^= WarrantyDetails.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Renders the message as JSON text for debugging, which the DebuggerDisplay attribute also
      // shows.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (warrantyId_ != null) {
        // Tag = (field number << 3) | wire type 2 for length-delimited data; for field 1, 1 << 3 =
        // 8, plus 2 gives 10, and the later tags follow the same rule up to 8 << 3 | 2 = 66.
        output.WriteRawTag(10);
        output.WriteMessage(WarrantyId);
      }
      if (lastWarrantyTry_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(LastWarrantyTry);
      }
      if (lastWarrantySuccess_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(LastWarrantySuccess);
      }
      if (purchaseCountry_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(PurchaseCountry);
      }
      if (shipDate_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(ShipDate);
      }
      if (forceUpdate_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(ForceUpdate);
      }
      if (error_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(Error);
      }
      if (warrantyDetails_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(WarrantyDetails);
      }
      // Unknown fields go last, after all known fields.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (warrantyId_ != null) {
        // The 1 counts the single tag byte, since every field number here is at most 15 and so
        // fits in one byte; ComputeMessageSize adds the length prefix to the sub-message's own
        // size. For example, a sub-message of 3 bytes costs 1 + 1 + 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WarrantyId);
      }
      if (lastWarrantyTry_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastWarrantyTry);
      }
      if (lastWarrantySuccess_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastWarrantySuccess);
      }
      if (purchaseCountry_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PurchaseCountry);
      }
      if (shipDate_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ShipDate);
      }
      if (forceUpdate_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ForceUpdate);
      }
      if (error_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Error);
      }
      if (warrantyDetails_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WarrantyDetails);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(Warranty other) {
      if (other == null) {
        return;
      }
      if (other.warrantyId_ != null) {
        // A missing wrapper is created empty first, so the merge that follows gives a copy of
        // other's value instead of sharing other's instance.
        if (warrantyId_ == null) {
          WarrantyId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        WarrantyId.MergeFrom(other.WarrantyId);
      }
      if (other.lastWarrantyTry_ != null) {
        if (lastWarrantyTry_ == null) {
          LastWarrantyTry = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastWarrantyTry.MergeFrom(other.LastWarrantyTry);
      }
      if (other.lastWarrantySuccess_ != null) {
        if (lastWarrantySuccess_ == null) {
          LastWarrantySuccess = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastWarrantySuccess.MergeFrom(other.LastWarrantySuccess);
      }
      if (other.purchaseCountry_ != null) {
        if (purchaseCountry_ == null) {
          PurchaseCountry = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        PurchaseCountry.MergeFrom(other.PurchaseCountry);
      }
      if (other.shipDate_ != null) {
        if (shipDate_ == null) {
          ShipDate = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ShipDate.MergeFrom(other.ShipDate);
      }
      if (other.forceUpdate_ != null) {
        if (forceUpdate_ == null) {
          ForceUpdate = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        ForceUpdate.MergeFrom(other.ForceUpdate);
      }
      if (other.error_ != null) {
        if (error_ == null) {
          Error = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Error.MergeFrom(other.Error);
      }
      if (other.warrantyDetails_ != null) {
        if (warrantyDetails_ == null) {
          WarrantyDetails = new global::Ralvorix.Asset.GRPC.NullableWarrantyDetailList();
        }
        WarrantyDetails.MergeFrom(other.WarrantyDetails);
      }
      // Returns a set combining both sides' unknown data; the result may stay null when neither
      // side has any.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed below, including a known field number sent with an unexpected
            // wire type, is kept verbatim in _unknownFields instead of being dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // A tag that repeats in the input merges into the wrapper already created rather than
            // starting a fresh one, following protobuf's rule that repeated embedded-message
            // fields merge.
            if (warrantyId_ == null) {
              WarrantyId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(WarrantyId);
            break;
          }
          case 18: {
            if (lastWarrantyTry_ == null) {
              LastWarrantyTry = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastWarrantyTry);
            break;
          }
          case 26: {
            if (lastWarrantySuccess_ == null) {
              LastWarrantySuccess = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastWarrantySuccess);
            break;
          }
          case 34: {
            if (purchaseCountry_ == null) {
              PurchaseCountry = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(PurchaseCountry);
            break;
          }
          case 42: {
            if (shipDate_ == null) {
              ShipDate = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ShipDate);
            break;
          }
          case 50: {
            if (forceUpdate_ == null) {
              ForceUpdate = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(ForceUpdate);
            break;
          }
          case 58: {
            if (error_ == null) {
              Error = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Error);
            break;
          }
          // Tag 66 is field 8 (8 << 3 | 2); as with the other cases, the list wrapper is created
          // on first sight and merged into on any repeat.
          case 66: {
            if (warrantyDetails_ == null) {
              WarrantyDetails = new global::Ralvorix.Asset.GRPC.NullableWarrantyDetailList();
            }
            input.ReadMessage(WarrantyDetails);
            break;
          }
        }
      }
    }
  }
  #endregion

}
#endregion Designer generated code
