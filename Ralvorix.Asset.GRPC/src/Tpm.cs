/*
 * Holds one protobuf message made of ten optional sub-message fields and implements its copying,
 * equality, hashing, binary writing and parsing. A field counts as present only when its reference
 * is non-null, and every method tests that, so presence decides what is compared, hashed, sized,
 * written and merged. Writing runs from WriteTo into InternalWriteTo, and reading runs from
 * MergeFrom(CodedInputStream) into InternalMergeFrom. CalculateSize must pick the same fields that
 * InternalWriteTo emits. Tags the reader does not know are kept in _unknownFields, written back
 * out after the known fields, and included in equality and hashing.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code
using System;
using System.Diagnostics;
using System.CodeDom.Compiler;

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace Ralvorix.Asset.GRPC {

  /// <summary>
  /// Message type whose ten fields are all message references, either NullableString or
  /// NullableBool, so "not set" is told apart from a set wrapper by null rather than by a default
  /// scalar value.
  /// </summary>
  public sealed class Tpm : pb::IMessage<Tpm> , pb::IBufferMessage {
    /// <summary>
    /// Shared parser whose factory builds a fresh empty Tpm for each parse, which InternalMergeFrom
    /// then fills from the input.
    /// </summary>
    private static readonly pb::MessageParser<Tpm> _parser = new pb::MessageParser<Tpm>(() => new Tpm());
    /// <summary>
    /// Stays null until a parse meets an unrecognized tag or a merge brings unknown fields in;
    /// every user of it checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<Tpm> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the descriptor up by position 680 in the message list of AssetReflection's file
      // descriptor, so that index has to match this message's place in that list or reflection and
      // JSON output would describe the wrong type.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[680]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public Tpm() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public Tpm(Tpm other) : this() {
      // Copies deeply: each present field is cloned and absent ones stay null, so later edits to
      // either message, or to its sub-messages, do not show through in the other.
      tpmId_ = other.tpmId_ != null ? other.tpmId_.Clone() : null;
      isActivatedInitialValue_ = other.isActivatedInitialValue_ != null ? other.isActivatedInitialValue_.Clone() : null;
      isEnabledInitialValue_ = other.isEnabledInitialValue_ != null ? other.isEnabledInitialValue_.Clone() : null;
      isOwnedInitialValue_ = other.isOwnedInitialValue_ != null ? other.isOwnedInitialValue_.Clone() : null;
      specVersion_ = other.specVersion_ != null ? other.specVersion_.Clone() : null;
      manufacturerVersion_ = other.manufacturerVersion_ != null ? other.manufacturerVersion_.Clone() : null;
      manufacturerVersionInfo_ = other.manufacturerVersionInfo_ != null ? other.manufacturerVersionInfo_.Clone() : null;
      manufacturerId_ = other.manufacturerId_ != null ? other.manufacturerId_.Clone() : null;
      physicalPresenceVersionInfo_ = other.physicalPresenceVersionInfo_ != null ? other.physicalPresenceVersionInfo_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      // Unknown fields are cloned as well, so a copy re-emits the same unrecognized data as the
      // source when written.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public Tpm Clone() {
      // Returns an independent deep copy by way of the copy constructor above.
      return new Tpm(this);
    }

    /// <summary>Field number for the "TpmId" field.</summary>
    public const int TpmIdFieldNumber = 1;
    /// <summary>
    /// Backing field for field number 1; the getter returns this same instance, so changing the
    /// returned object changes this message.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString tpmId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString TpmId {
      get { return tpmId_; }
      set {
        // Stores the given reference as is, without cloning, so caller and message share one
        // object; assigning null clears the field, and it is then skipped by Equals, GetHashCode,
        // CalculateSize and InternalWriteTo.
        tpmId_ = value;
      }
    }

    /// <summary>Field number for the "IsActivatedInitialValue" field.</summary>
    public const int IsActivatedInitialValueFieldNumber = 2;
    /// <summary>
    /// Field 2, a NullableBool reference, with the same sharing and null-clears rules as the other
    /// properties.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableBool isActivatedInitialValue_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool IsActivatedInitialValue {
      get { return isActivatedInitialValue_; }
      set {
        isActivatedInitialValue_ = value;
      }
    }

    /// <summary>Field number for the "IsEnabledInitialValue" field.</summary>
    public const int IsEnabledInitialValueFieldNumber = 3;
    /// <summary>
    /// Field 3, held and exposed in the same way as field 2.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableBool isEnabledInitialValue_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool IsEnabledInitialValue {
      get { return isEnabledInitialValue_; }
      set {
        isEnabledInitialValue_ = value;
      }
    }

    /// <summary>Field number for the "IsOwnedInitialValue" field.</summary>
    public const int IsOwnedInitialValueFieldNumber = 4;
    /// <summary>
    /// Field 4, held and exposed in the same way as field 2.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableBool isOwnedInitialValue_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool IsOwnedInitialValue {
      get { return isOwnedInitialValue_; }
      set {
        isOwnedInitialValue_ = value;
      }
    }

    /// <summary>Field number for the "SpecVersion" field.</summary>
    public const int SpecVersionFieldNumber = 5;
    /// <summary>
    /// Field 5, a NullableString reference; it follows the same storing and null rules as TpmId.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString specVersion_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString SpecVersion {
      get { return specVersion_; }
      set {
        specVersion_ = value;
      }
    }

    /// <summary>Field number for the "ManufacturerVersion" field.</summary>
    public const int ManufacturerVersionFieldNumber = 6;
    /// <summary>
    /// Field 6, held in the same way as field 5.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString manufacturerVersion_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ManufacturerVersion {
      get { return manufacturerVersion_; }
      set {
        manufacturerVersion_ = value;
      }
    }

    /// <summary>Field number for the "ManufacturerVersionInfo" field.</summary>
    public const int ManufacturerVersionInfoFieldNumber = 7;
    /// <summary>
    /// Field 7, held in the same way as field 5.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString manufacturerVersionInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ManufacturerVersionInfo {
      get { return manufacturerVersionInfo_; }
      set {
        manufacturerVersionInfo_ = value;
      }
    }

    /// <summary>Field number for the "ManufacturerId" field.</summary>
    public const int ManufacturerIdFieldNumber = 8;
    /// <summary>
    /// Field 8, held in the same way as field 5.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString manufacturerId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ManufacturerId {
      get { return manufacturerId_; }
      set {
        manufacturerId_ = value;
      }
    }

    /// <summary>Field number for the "PhysicalPresenceVersionInfo" field.</summary>
    public const int PhysicalPresenceVersionInfoFieldNumber = 9;
    /// <summary>
    /// Field 9, held in the same way as field 5.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString physicalPresenceVersionInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString PhysicalPresenceVersionInfo {
      get { return physicalPresenceVersionInfo_; }
      set {
        physicalPresenceVersionInfo_ = value;
      }
    }

    /// <summary>Field number for the "LastChanged" field.</summary>
    public const int LastChangedFieldNumber = 10;
    /// <summary>
    /// Field 10, the highest field number here, so its tag, 82, is the largest one this message
    /// writes or reads.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // A non-Tpm argument becomes null through the as-cast, so the typed overload returns false
      // for it.
      return Equals(other as Tpm);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(Tpm other) {
      // Null is never equal; the same reference is equal at once without comparing fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and one null as unequal, so a field unset on both
      // sides matches, while set on one side only it does not.
      if (!object.Equals(TpmId, other.TpmId)) return false;
      if (!object.Equals(IsActivatedInitialValue, other.IsActivatedInitialValue)) return false;
      if (!object.Equals(IsEnabledInitialValue, other.IsEnabledInitialValue)) return false;
      if (!object.Equals(IsOwnedInitialValue, other.IsOwnedInitialValue)) return false;
      if (!object.Equals(SpecVersion, other.SpecVersion)) return false;
      if (!object.Equals(ManufacturerVersion, other.ManufacturerVersion)) return false;
      if (!object.Equals(ManufacturerVersionInfo, other.ManufacturerVersionInfo)) return false;
      if (!object.Equals(ManufacturerId, other.ManufacturerId)) return false;
      if (!object.Equals(PhysicalPresenceVersionInfo, other.PhysicalPresenceVersionInfo)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      // Unknown fields count too: two messages with identical known fields but different
      // unrecognized data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field, so unset fields add nothing;
      // messages that are equal field by field therefore get the same hash, which keeps this
      // consistent with Equals.
      int hash = 1;
      if (tpmId_ != null) hash ^= TpmId.GetHashCode();
      if (isActivatedInitialValue_ != null) hash ^= IsActivatedInitialValue.GetHashCode();
      if (isEnabledInitialValue_ != null) hash ^= IsEnabledInitialValue.GetHashCode();
      if (isOwnedInitialValue_ != null) hash ^= IsOwnedInitialValue.GetHashCode();
      if (specVersion_ != null) hash ^= SpecVersion.GetHashCode();
      if (manufacturerVersion_ != null) hash ^= ManufacturerVersion.GetHashCode();
      if (manufacturerVersionInfo_ != null) hash ^= ManufacturerVersionInfo.GetHashCode();
      if (manufacturerId_ != null) hash ^= ManufacturerId.GetHashCode();
      if (physicalPresenceVersionInfo_ != null) hash ^= PhysicalPresenceVersionInfo.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Renders the message as a JSON-style diagnostic string through the protobuf JsonFormatter,
      // which is meant for logging and not for interchange.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands the stream to the buffer-based writer, which ends up calling InternalWriteTo below.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (tpmId_ != null) {
        // Each tag is the field number shifted left by 3 with wire type 2 (length-delimited) in
        // the low bits; for field 1 that is (1 << 3) | 2 = 10, and for field 10 it is (10 << 3) |
        // 2 = 82. Fields go out in field-number order, and absent ones are left out entirely.
        output.WriteRawTag(10);
        output.WriteMessage(TpmId);
      }
      if (isActivatedInitialValue_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(IsActivatedInitialValue);
      }
      if (isEnabledInitialValue_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(IsEnabledInitialValue);
      }
      if (isOwnedInitialValue_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(IsOwnedInitialValue);
      }
      if (specVersion_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(SpecVersion);
      }
      if (manufacturerVersion_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(ManufacturerVersion);
      }
      if (manufacturerVersionInfo_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(ManufacturerVersionInfo);
      }
      if (manufacturerId_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(ManufacturerId);
      }
      if (physicalPresenceVersionInfo_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(PhysicalPresenceVersionInfo);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(LastChanged);
      }
      if (_unknownFields != null) {
        // Unrecognized fields read earlier are written after all known fields, so a parse followed
        // by a write keeps data this type does not model.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Must count exactly what InternalWriteTo writes, or the length prefix that encloses this
      // message would disagree with the bytes actually written.
      int size = 0;
      if (tpmId_ != null) {
        // The 1 is the tag byte: each tag here, from 10 to 82, is below 128 and so takes one
        // varint byte. ComputeMessageSize adds the sub-message's length prefix to its body size.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TpmId);
      }
      if (isActivatedInitialValue_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IsActivatedInitialValue);
      }
      if (isEnabledInitialValue_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IsEnabledInitialValue);
      }
      if (isOwnedInitialValue_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IsOwnedInitialValue);
      }
      if (specVersion_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SpecVersion);
      }
      if (manufacturerVersion_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ManufacturerVersion);
      }
      if (manufacturerVersionInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ManufacturerVersionInfo);
      }
      if (manufacturerId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ManufacturerId);
      }
      if (physicalPresenceVersionInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PhysicalPresenceVersionInfo);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      if (_unknownFields != null) {
        // Adds the encoded size of the preserved unknown fields, which InternalWriteTo writes
        // last.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(Tpm other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      if (other.tpmId_ != null) {
        // When this side lacks the field, an empty instance is created and the source merged into
        // it instead of storing the source's object, so the two messages never share a
        // sub-message. When both sides have it, the source is merged into the existing value
        // rather than replacing it.
        if (tpmId_ == null) {
          TpmId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        TpmId.MergeFrom(other.TpmId);
      }
      if (other.isActivatedInitialValue_ != null) {
        if (isActivatedInitialValue_ == null) {
          IsActivatedInitialValue = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        IsActivatedInitialValue.MergeFrom(other.IsActivatedInitialValue);
      }
      if (other.isEnabledInitialValue_ != null) {
        if (isEnabledInitialValue_ == null) {
          IsEnabledInitialValue = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        IsEnabledInitialValue.MergeFrom(other.IsEnabledInitialValue);
      }
      if (other.isOwnedInitialValue_ != null) {
        if (isOwnedInitialValue_ == null) {
          IsOwnedInitialValue = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        IsOwnedInitialValue.MergeFrom(other.IsOwnedInitialValue);
      }
      if (other.specVersion_ != null) {
        if (specVersion_ == null) {
          SpecVersion = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        SpecVersion.MergeFrom(other.SpecVersion);
      }
      if (other.manufacturerVersion_ != null) {
        if (manufacturerVersion_ == null) {
          ManufacturerVersion = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ManufacturerVersion.MergeFrom(other.ManufacturerVersion);
      }
      if (other.manufacturerVersionInfo_ != null) {
        if (manufacturerVersionInfo_ == null) {
          ManufacturerVersionInfo = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ManufacturerVersionInfo.MergeFrom(other.ManufacturerVersionInfo);
      }
      if (other.manufacturerId_ != null) {
        if (manufacturerId_ == null) {
          ManufacturerId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ManufacturerId.MergeFrom(other.ManufacturerId);
      }
      if (other.physicalPresenceVersionInfo_ != null) {
        if (physicalPresenceVersionInfo_ == null) {
          PhysicalPresenceVersionInfo = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        PhysicalPresenceVersionInfo.MergeFrom(other.PhysicalPresenceVersionInfo);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      // Combines the unknown fields of both messages, creating a set only when the source has any.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Parses from the stream by way of the buffer-based reader, which calls InternalMergeFrom.
      // Existing field values are merged into rather than cleared first.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; any other tag value is
      // dispatched by the switch.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag without a case, including a known field number sent with another wire type,
            // is kept in _unknownFields instead of being dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // Tag 10 is field 1, length-delimited. The field is created only if absent, so when the
          // same field occurs twice in the input, the second occurrence merges into the first.
          case 10: {
            if (tpmId_ == null) {
              TpmId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            // Reads the length prefix and parses that many bytes into the existing sub-message.
            input.ReadMessage(TpmId);
            break;
          }
          // Tag 18 is (2 << 3) | 2, field 2, decoded the same way as field 1.
          case 18: {
            if (isActivatedInitialValue_ == null) {
              IsActivatedInitialValue = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(IsActivatedInitialValue);
            break;
          }
          // Tag 26 is (3 << 3) | 2, field 3.
          case 26: {
            if (isEnabledInitialValue_ == null) {
              IsEnabledInitialValue = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(IsEnabledInitialValue);
            break;
          }
          // Tag 34 is (4 << 3) | 2, field 4.
          case 34: {
            if (isOwnedInitialValue_ == null) {
              IsOwnedInitialValue = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(IsOwnedInitialValue);
            break;
          }
          // Tag 42 is (5 << 3) | 2, field 5.
          case 42: {
            if (specVersion_ == null) {
              SpecVersion = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(SpecVersion);
            break;
          }
          // Tag 50 is (6 << 3) | 2, field 6.
          case 50: {
            if (manufacturerVersion_ == null) {
              ManufacturerVersion = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ManufacturerVersion);
            break;
          }
          // Tag 58 is (7 << 3) | 2, field 7.
          case 58: {
            if (manufacturerVersionInfo_ == null) {
              ManufacturerVersionInfo = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ManufacturerVersionInfo);
            break;
          }
          // Tag 66 is (8 << 3) | 2, field 8.
          case 66: {
            if (manufacturerId_ == null) {
              ManufacturerId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ManufacturerId);
            break;
          }
          // Tag 74 is (9 << 3) | 2, field 9.
          case 74: {
            if (physicalPresenceVersionInfo_ == null) {
              PhysicalPresenceVersionInfo = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(PhysicalPresenceVersionInfo);
            break;
          }
          // Tag 82 is (10 << 3) | 2, field 10, the last known field; any tag beyond it falls to
          // the default case.
          case 82: {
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

}

#endregion Designer generated code
