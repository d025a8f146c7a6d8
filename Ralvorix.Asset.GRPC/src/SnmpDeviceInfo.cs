/*
 * Holds a device record as a protocol buffer message: five optional NullableString fields, a list
 * of SnmpCustomOid entries, and two optional nested messages of the NullableSnmpStackInfo and
 * NullableSnmpBusConfig types, plus any unrecognized fields. Parsing goes through Parser or
 * MergeFrom(CodedInputStream) into InternalMergeFrom. Writing goes through WriteTo into
 * InternalWriteTo, which emits fields in field-number order, and CalculateSize must count exactly
 * those bytes. Each list element is read and written by a static codec that uses SnmpCustomOid's
 * parser. Single fields use null to mean absent, while the list is never null and is empty when
 * absent.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  #region Messages
  public sealed class SnmpDeviceInfo : pb::IMessage<SnmpDeviceInfo>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One shared parser whose factory returns an empty instance, which parsing then fills through
    /// MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<SnmpDeviceInfo> _parser = new pb::MessageParser<SnmpDeviceInfo>(() => new SnmpDeviceInfo());
    /// <summary>
    /// Stays null until an unrecognized tag is read or merged in.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "oid" field.</summary>
    public const int OidFieldNumber = 1;
    /// <summary>
    /// Null means absent; this and the other single fields are each tested for null before write,
    /// size, hash and merge.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString oid_;

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString name_;

    /// <summary>Field number for the "description" field.</summary>
    public const int DescriptionFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString description_;

    /// <summary>Field number for the "contact" field.</summary>
    public const int ContactFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString contact_;

    /// <summary>Field number for the "location" field.</summary>
    public const int LocationFieldNumber = 5;
    private global::Ralvorix.Stream.GRPC.NullableString location_;

    /// <summary>Field number for the "custom_oids" field.</summary>
    public const int CustomOidsFieldNumber = 6;
    /// <summary>
    /// The codec's tag 50 is (6 &lt;&lt; 3) | 2, field 6 as length-delimited, and each element is
    /// parsed with SnmpCustomOid.Parser. It is shared by all instances for reading, writing and
    /// sizing the list.
    /// </summary>
    private static readonly pb::FieldCodec<global::Ralvorix.Asset.GRPC.SnmpCustomOid> _repeated_customOids_codec
        = pb::FieldCodec.ForMessage(50, global::Ralvorix.Asset.GRPC.SnmpCustomOid.Parser);
    /// <summary>
    /// Readonly and created here, so the list is never null; an absent field is an empty list.
    /// </summary>
    private readonly pbc::RepeatedField<global::Ralvorix.Asset.GRPC.SnmpCustomOid> customOids_ = new pbc::RepeatedField<global::Ralvorix.Asset.GRPC.SnmpCustomOid>();

    /// <summary>Field number for the "stack_info" field.</summary>
    public const int StackInfoFieldNumber = 7;
    /// <summary>
    /// Null means absent; when a merge or parse needs it, a fresh NullableSnmpStackInfo is created
    /// and filled.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableSnmpStackInfo stackInfo_;

    /// <summary>Field number for the "bus_config" field.</summary>
    public const int BusConfigFieldNumber = 8;
    private global::Ralvorix.Asset.GRPC.NullableSnmpBusConfig busConfig_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<SnmpDeviceInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up the descriptor by a fixed position in the reflection descriptor's message list,
      // so that position must point at this message's entry.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[658]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public SnmpDeviceInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public SnmpDeviceInfo(SnmpDeviceInfo other) : this() {
      // Each present single field is cloned so the copy shares no sub-message instance with the
      // source.
      oid_ = other.oid_ != null ? other.oid_.Clone() : null;
      name_ = other.name_ != null ? other.name_.Clone() : null;
      description_ = other.description_ != null ? other.description_.Clone() : null;
      contact_ = other.contact_ != null ? other.contact_.Clone() : null;
      location_ = other.location_ != null ? other.location_.Clone() : null;
      // The list field is replaced with the source list's Clone, so the two messages do not share
      // one list object.
      customOids_ = other.customOids_.Clone();
      stackInfo_ = other.stackInfo_ != null ? other.stackInfo_.Clone() : null;
      busConfig_ = other.busConfig_ != null ? other.busConfig_.Clone() : null;
      // Also copes with a source whose unknown-field set is still null.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public SnmpDeviceInfo Clone() {
      return new SnmpDeviceInfo(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Oid {
      get { return oid_; }
      set {
        // Stores the given reference as is, null included; the caller and the message then share
        // that instance.
        oid_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Name {
      get { return name_; }
      set {
        name_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Description {
      get { return description_; }
      set {
        description_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Contact {
      get { return contact_; }
      set {
        contact_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Location {
      get { return location_; }
      set {
        location_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public pbc::RepeatedField<global::Ralvorix.Asset.GRPC.SnmpCustomOid> CustomOids {
      // There is no setter: callers add to or remove from this list in place, and cannot replace
      // it or set it to null.
      get { return customOids_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableSnmpStackInfo StackInfo {
      get { return stackInfo_; }
      set {
        stackInfo_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableSnmpBusConfig BusConfig {
      get { return busConfig_; }
      set {
        busConfig_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, and the typed Equals returns false for null.
      return Equals(other as SnmpDeviceInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(SnmpDeviceInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals counts two absent fields as equal and one absent, one present as unequal.
      if (!object.Equals(Oid, other.Oid)) return false;
      if (!object.Equals(Name, other.Name)) return false;
      if (!object.Equals(Description, other.Description)) return false;
      if (!object.Equals(Contact, other.Contact)) return false;
      if (!object.Equals(Location, other.Location)) return false;
      // RepeatedField.Equals compares count and each element in order, so the same entries in a
      // different order are unequal.
      if(!customOids_.Equals(other.customOids_)) return false;
      if (!object.Equals(StackInfo, other.StackInfo)) return false;
      if (!object.Equals(BusConfig, other.BusConfig)) return false;
      // Unknown fields take part in equality as well.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each present field's hash; the list hash is always included, even
      // when the list is empty.
      int hash = 1;
      if (oid_ != null) hash ^= Oid.GetHashCode();
      if (name_ != null) hash ^= Name.GetHashCode();
      if (description_ != null) hash ^= Description.GetHashCode();
      if (contact_ != null) hash ^= Contact.GetHashCode();
      if (location_ != null) hash ^= Location.GetHashCode();
      hash ^= customOids_.GetHashCode();
      if (stackInfo_ != null) hash ^= StackInfo.GetHashCode();
      if (busConfig_ != null) hash ^= BusConfig.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage routes back into InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (oid_ != null) {
        // Tag 10 is (1 << 3) | 2; the tags that follow step by 8 per field number: 18, 26, 34 and
        // 42 for fields 2 to 5.
        output.WriteRawTag(10);
        output.WriteMessage(Oid);
      }
      if (name_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Name);
      }
      if (description_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Description);
      }
      if (contact_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Contact);
      }
      if (location_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Location);
      }
      // Writes one tag-50 entry per element and nothing for an empty list; placing it here keeps
      // field 6 between fields 5 and 7.
      customOids_.WriteTo(ref output, _repeated_customOids_codec);
      if (stackInfo_ != null) {
        // 58 is (7 << 3) | 2, field 7 as length-delimited.
        output.WriteRawTag(58);
        output.WriteMessage(StackInfo);
      }
      if (busConfig_ != null) {
        // 66 is (8 << 3) | 2, field 8 as length-delimited.
        output.WriteRawTag(66);
        output.WriteMessage(BusConfig);
      }
      if (_unknownFields != null) {
        // Unknown fields are written after all known fields.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (oid_ != null) {
        // The 1 is the single tag byte, since every tag here is below 128, and ComputeMessageSize
        // adds the length prefix and the body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Oid);
      }
      if (name_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Name);
      }
      if (description_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
      }
      if (contact_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Contact);
      }
      if (location_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Location);
      }
      // Counts a tag byte, a length prefix and a body for each element. For example, two entries
      // with 4-byte and 6-byte bodies give (1 + 1 + 4) + (1 + 1 + 6) = 14.
      size += customOids_.CalculateSize(_repeated_customOids_codec);
      if (stackInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StackInfo);
      }
      if (busConfig_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BusConfig);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(SnmpDeviceInfo other) {
      // Merging null leaves this message unchanged.
      if (other == null) {
        return;
      }
      if (other.oid_ != null) {
        // Existing sub-messages are merged into rather than replaced, so values the other message
        // does not set are kept.
        if (oid_ == null) {
          Oid = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Oid.MergeFrom(other.Oid);
      }
      if (other.name_ != null) {
        if (name_ == null) {
          Name = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Name.MergeFrom(other.Name);
      }
      if (other.description_ != null) {
        if (description_ == null) {
          Description = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Description.MergeFrom(other.Description);
      }
      if (other.contact_ != null) {
        if (contact_ == null) {
          Contact = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Contact.MergeFrom(other.Contact);
      }
      if (other.location_ != null) {
        if (location_ == null) {
          Location = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Location.MergeFrom(other.Location);
      }
      // Appends the other message's entries after the current ones instead of replacing them, so
      // merging the same message twice doubles the list.
      customOids_.Add(other.customOids_);
      if (other.stackInfo_ != null) {
        if (stackInfo_ == null) {
          // Created empty first so that the merge below has a target.
          StackInfo = new global::Ralvorix.Asset.GRPC.NullableSnmpStackInfo();
        }
        StackInfo.MergeFrom(other.StackInfo);
      }
      if (other.busConfig_ != null) {
        if (busConfig_ == null) {
          BusConfig = new global::Ralvorix.Asset.GRPC.NullableSnmpBusConfig();
        }
        BusConfig.MergeFrom(other.BusConfig);
      }
      // Combines both unknown-field sets, keeping this message's set null if both are null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage routes back into InternalMergeFrom below.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognized tags are kept rather than dropped, including a known field number sent
            // with an unexpected wire type.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // A repeated occurrence of a single-field tag merges into the sub-message already read
            // instead of replacing it.
            if (oid_ == null) {
              Oid = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Oid);
            break;
          }
          case 18: {
            if (name_ == null) {
              Name = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Name);
            break;
          }
          case 26: {
            if (description_ == null) {
              Description = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Description);
            break;
          }
          case 34: {
            if (contact_ == null) {
              Contact = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Contact);
            break;
          }
          case 42: {
            if (location_ == null) {
              Location = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Location);
            break;
          }
          case 50: {
            // Each tag-50 occurrence reads one entry and appends it, so entries spread across the
            // input end up in the order they were read.
            customOids_.AddEntriesFrom(ref input, _repeated_customOids_codec);
            break;
          }
          case 58: {
            if (stackInfo_ == null) {
              // Created empty on first sight so that ReadMessage has a target.
              StackInfo = new global::Ralvorix.Asset.GRPC.NullableSnmpStackInfo();
            }
            input.ReadMessage(StackInfo);
            break;
          }
          case 66: {
            if (busConfig_ == null) {
              // Created empty on first sight; later occurrences of tag 66 merge into the same
              // instance.
              BusConfig = new global::Ralvorix.Asset.GRPC.NullableSnmpBusConfig();
            }
            input.ReadMessage(BusConfig);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
