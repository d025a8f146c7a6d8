/*
 * Represents one data-center record as a protobuf message with nine singular message-typed fields
 * and one repeated string field, and implements the Google.Protobuf message contract for it:
 * copying, equality and hashing, size calculation, binary writing and reading, and merging. Binary
 * I/O goes through the buffer interface, so WriteTo and MergeFrom(CodedInputStream) hand control
 * to the stream, which calls back into InternalWriteTo and InternalMergeFrom. CalculateSize has to
 * agree byte for byte with InternalWriteTo, because the length prefix for a nested copy of this
 * message is taken from it. Tags the reader does not recognise are kept in _unknownFields, so they
 * survive a read-then-write round trip and count in Equals and GetHashCode.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

#region Messages
public sealed partial class VmwareDataCenter : pb::IMessage<VmwareDataCenter>
    , pb::IBufferMessage
{
  /// <summary>
  /// Shared parser whose factory builds a fresh, empty instance for every parse, so parsed messages
  /// never share state.
  /// </summary>
  private static readonly pb::MessageParser<VmwareDataCenter> _parser = new pb::MessageParser<VmwareDataCenter>(() => new VmwareDataCenter());
  /// <summary>
  /// Stays null until InternalMergeFrom meets an unrecognised tag or MergeFrom copies one in, and
  /// every method that uses it checks for null first.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<VmwareDataCenter> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // The descriptor is fetched by position from the message-type list of AssetReflection's file
    // descriptor, not looked up by name.
    get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[522]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public VmwareDataCenter() {
    // Partial hook: if no other part of this partial class implements OnConstruction, the compiler
    // drops the call, so construction does nothing beyond the field initialisers.
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public VmwareDataCenter(VmwareDataCenter other) : this() {
    // Each message field is cloned rather than shared, so later changes to the copy's sub-messages
    // do not reach the source, and a null (absent) field stays null.
    vmwareDataCenterId_ = other.vmwareDataCenterId_ != null ? other.vmwareDataCenterId_.Clone() : null;
    internalKey_ = other.internalKey_ != null ? other.internalKey_.Clone() : null;
    name_ = other.name_ != null ? other.name_.Clone() : null;
    vmwareDataCenterKey_ = other.vmwareDataCenterKey_ != null ? other.vmwareDataCenterKey_.Clone() : null;
    vmwareVCenterId_ = other.vmwareVCenterId_ != null ? other.vmwareVCenterId_.Clone() : null;
    vmwareVCenterKey_ = other.vmwareVCenterKey_ != null ? other.vmwareVCenterKey_.Clone() : null;
    datastoreClusters_ = other.datastoreClusters_ != null ? other.datastoreClusters_.Clone() : null;
    datastores_ = other.datastores_ != null ? other.datastores_.Clone() : null;
    // No null check here, because esxiAssetRefs_ is readonly and initialised with the instance, so
    // it is never null.
    esxiAssetRefs_ = other.esxiAssetRefs_.Clone();
    esxiClusters_ = other.esxiClusters_ != null ? other.esxiClusters_.Clone() : null;
    // Unknown fields are copied as well, so a clone writes back the same unrecognised data as its
    // source.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public VmwareDataCenter Clone() {
    // Deep copy through the copy constructor, so the clone shares no sub-message or list with this
    // instance.
    return new VmwareDataCenter(this);
  }

  /// <summary>Field number for the "VmwareDataCenterId" field.</summary>
  public const int VmwareDataCenterIdFieldNumber = 1;
  /// <summary>
  /// A null value means the field is absent: InternalWriteTo skips it, CalculateSize adds nothing
  /// for it, and Equals treats it as equal only to another null.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString vmwareDataCenterId_;
  /// <summary>
  /// Marked Obsolete, so every use of it raises warning 0612. The class's own Equals, hashing,
  /// serialization and merge code still reads and writes it, which is why that warning is disabled
  /// at the top.
  /// </summary>
  [global::System.Obsolete]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString VmwareDataCenterId {
    get { return vmwareDataCenterId_; }
    set {
      // The setter takes null, which clears the field so it is no longer serialized. It stores the
      // reference given, so the caller and this message then share one sub-message.
      vmwareDataCenterId_ = value;
    }
  }

  /// <summary>Field number for the "InternalKey" field.</summary>
  public const int InternalKeyFieldNumber = 2;
  private global::Ralvorix.Stream.GRPC.NullableString internalKey_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString InternalKey {
    get { return internalKey_; }
    set {
      internalKey_ = value;
    }
  }

  /// <summary>Field number for the "Name" field.</summary>
  public const int NameFieldNumber = 3;
  private global::Ralvorix.Stream.GRPC.NullableString name_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Name {
    get { return name_; }
    set {
      name_ = value;
    }
  }

  /// <summary>Field number for the "VmwareDataCenterKey" field.</summary>
  public const int VmwareDataCenterKeyFieldNumber = 5;
  private global::Ralvorix.Stream.GRPC.NullableString vmwareDataCenterKey_;
  [global::System.Obsolete]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString VmwareDataCenterKey {
    get { return vmwareDataCenterKey_; }
    set {
      vmwareDataCenterKey_ = value;
    }
  }

  /// <summary>Field number for the "VmwareVCenterId" field.</summary>
  public const int VmwareVCenterIdFieldNumber = 6;
  private global::Ralvorix.Stream.GRPC.NullableString vmwareVCenterId_;
  [global::System.Obsolete]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString VmwareVCenterId {
    get { return vmwareVCenterId_; }
    set {
      vmwareVCenterId_ = value;
    }
  }

  /// <summary>Field number for the "VmwareVCenterKey" field.</summary>
  public const int VmwareVCenterKeyFieldNumber = 7;
  private global::Ralvorix.Stream.GRPC.NullableString vmwareVCenterKey_;
  [global::System.Obsolete]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString VmwareVCenterKey {
    get { return vmwareVCenterKey_; }
    set {
      vmwareVCenterKey_ = value;
    }
  }

  /// <summary>Field number for the "DatastoreClusters" field.</summary>
  public const int DatastoreClustersFieldNumber = 8;
  /// <summary>
  /// Wrapper message around a datastore-cluster list. It is handled like the other singular message
  /// fields: null means absent, and it is merged recursively.
  /// </summary>
  private global::Ralvorix.Asset.GRPC.NullableVmwareDatastoreClusterList datastoreClusters_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Asset.GRPC.NullableVmwareDatastoreClusterList DatastoreClusters {
    get { return datastoreClusters_; }
    set {
      datastoreClusters_ = value;
    }
  }

  /// <summary>Field number for the "Datastores" field.</summary>
  public const int DatastoresFieldNumber = 9;
  private global::Ralvorix.Asset.GRPC.NullableVmwareDatastoreList datastores_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Asset.GRPC.NullableVmwareDatastoreList Datastores {
    get { return datastores_; }
    set {
      datastores_ = value;
    }
  }

  /// <summary>Field number for the "EsxiAssetRefs" field.</summary>
  public const int EsxiAssetRefsFieldNumber = 15;
  /// <summary>
  /// Tag 122 is (15 &lt;&lt; 3) | 2, that is field 15 with the length-delimited wire type. The
  /// codec writes each string with its own tag.
  /// </summary>
  private static readonly pb::FieldCodec<string> _repeated_esxiAssetRefs_codec
      = pb::FieldCodec.ForString(122);
  /// <summary>
  /// Readonly and exposed without a setter, so callers change its contents in place and cannot
  /// replace the list or set it to null.
  /// </summary>
  private readonly pbc::RepeatedField<string> esxiAssetRefs_ = new pbc::RepeatedField<string>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public pbc::RepeatedField<string> EsxiAssetRefs {
    get { return esxiAssetRefs_; }
  }

  /// <summary>Field number for the "EsxiClusters" field.</summary>
  public const int EsxiClustersFieldNumber = 16;
  /// <summary>
  /// Field 16 is the only field here whose number is above 15, so its tag takes two bytes on the
  /// wire.
  /// </summary>
  private global::Ralvorix.Asset.GRPC.NullableVmwareEsxiClusterList esxiClusters_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Asset.GRPC.NullableVmwareEsxiClusterList EsxiClusters {
    get { return esxiClusters_; }
    set {
      esxiClusters_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    // Casting with as yields null for a different type or a null argument, and the typed overload
    // then returns false.
    return Equals(other as VmwareDataCenter);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(VmwareDataCenter other) {
    // Null is never equal to an instance, and the identity check lets a message compare equal to
    // itself without walking the fields.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two nulls as equal and null versus non-null as unequal, and otherwise
    // calls the sub-message's Equals. Absence therefore counts as a value here.
    if (!object.Equals(VmwareDataCenterId, other.VmwareDataCenterId)) return false;
    if (!object.Equals(InternalKey, other.InternalKey)) return false;
    if (!object.Equals(Name, other.Name)) return false;
    if (!object.Equals(VmwareDataCenterKey, other.VmwareDataCenterKey)) return false;
    if (!object.Equals(VmwareVCenterId, other.VmwareVCenterId)) return false;
    if (!object.Equals(VmwareVCenterKey, other.VmwareVCenterKey)) return false;
    if (!object.Equals(DatastoreClusters, other.DatastoreClusters)) return false;
    if (!object.Equals(Datastores, other.Datastores)) return false;
    // RepeatedField equality compares element by element in order, so ["a","b"] and ["b","a"] are
    // not equal.
    if(!esxiAssetRefs_.Equals(other.esxiAssetRefs_)) return false;
    if (!object.Equals(EsxiClusters, other.EsxiClusters)) return false;
    // Unknown fields take part in equality, so two messages that agree on every known field still
    // differ if they carry different unrecognised data.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    // Combines the hashes with XOR, starting from 1 and skipping null fields. For example, with
    // only Name set to a sub-message whose hash is h, the result is 1 ^ h. Equal messages
    // therefore always produce equal hashes, as Equals requires.
    int hash = 1;
    if (vmwareDataCenterId_ != null) hash ^= VmwareDataCenterId.GetHashCode();
    if (internalKey_ != null) hash ^= InternalKey.GetHashCode();
    if (name_ != null) hash ^= Name.GetHashCode();
    if (vmwareDataCenterKey_ != null) hash ^= VmwareDataCenterKey.GetHashCode();
    if (vmwareVCenterId_ != null) hash ^= VmwareVCenterId.GetHashCode();
    if (vmwareVCenterKey_ != null) hash ^= VmwareVCenterKey.GetHashCode();
    if (datastoreClusters_ != null) hash ^= DatastoreClusters.GetHashCode();
    if (datastores_ != null) hash ^= Datastores.GetHashCode();
    // Added without a null check because the list always exists. An empty list still contributes
    // its own hash.
    hash ^= esxiAssetRefs_.GetHashCode();
    if (esxiClusters_ != null) hash ^= EsxiClusters.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override string ToString() {
    // Produces a JSON diagnostic string for logging and debugging. It is not the binary form
    // written by WriteTo.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // The stream calls back into InternalWriteTo through IBufferMessage, so that method holds the
    // actual encoding.
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Fields are written in ascending field-number order, and null ones are skipped entirely. Tag
    // 10 is (1 << 3) | 2, field 1 as a length-delimited sub-message, and the later tags follow the
    // same rule: 18, 26, 42, 50, 58, 66 and 74 are fields 2, 3, 5, 6, 7, 8 and 9.
    if (vmwareDataCenterId_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(VmwareDataCenterId);
    }
    if (internalKey_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(InternalKey);
    }
    if (name_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(Name);
    }
    if (vmwareDataCenterKey_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(VmwareDataCenterKey);
    }
    if (vmwareVCenterId_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(VmwareVCenterId);
    }
    if (vmwareVCenterKey_ != null) {
      output.WriteRawTag(58);
      output.WriteMessage(VmwareVCenterKey);
    }
    if (datastoreClusters_ != null) {
      output.WriteRawTag(66);
      output.WriteMessage(DatastoreClusters);
    }
    if (datastores_ != null) {
      output.WriteRawTag(74);
      output.WriteMessage(Datastores);
    }
    // Writes one tag-122 entry per string in list order and writes nothing for an empty list.
    esxiAssetRefs_.WriteTo(ref output, _repeated_esxiAssetRefs_codec);
    if (esxiClusters_ != null) {
      // Tag 130 for field 16, that is (16 << 3) | 2, does not fit in one varint byte. It is
      // written as the two bytes 130 and 1, which is why CalculateSize counts 2 here.
      output.WriteRawTag(130, 1);
      output.WriteMessage(EsxiClusters);
    }
    // Unrecognised fields are written after all known ones, so data kept from an earlier read is
    // passed on unchanged.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    // Mirrors InternalWriteTo field by field: tag bytes plus ComputeMessageSize, which counts the
    // length prefix and the sub-message body. Any change to one method must be made in the other.
    int size = 0;
    if (vmwareDataCenterId_ != null) {
      // The 1 is the single tag byte, since all fields numbered up to 15 have one-byte tags.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(VmwareDataCenterId);
    }
    if (internalKey_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(InternalKey);
    }
    if (name_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Name);
    }
    if (vmwareDataCenterKey_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(VmwareDataCenterKey);
    }
    if (vmwareVCenterId_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(VmwareVCenterId);
    }
    if (vmwareVCenterKey_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(VmwareVCenterKey);
    }
    if (datastoreClusters_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(DatastoreClusters);
    }
    if (datastores_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Datastores);
    }
    // Counts one tag byte plus the length-prefixed UTF-8 bytes for each string, and gives 0 for an
    // empty list.
    size += esxiAssetRefs_.CalculateSize(_repeated_esxiAssetRefs_codec);
    if (esxiClusters_ != null) {
      // 2 matches the two-byte tag 130, 1 written for field 16 in InternalWriteTo.
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(EsxiClusters);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(VmwareDataCenter other) {
    // Merging null is a no-op, not an error.
    if (other == null) {
      return;
    }
    // Sub-messages are merged recursively, not replaced. If this field is absent, an empty
    // instance is created first, so the result is a combination of both values. Fields that are
    // absent in other leave this message's value untouched.
    if (other.vmwareDataCenterId_ != null) {
      if (vmwareDataCenterId_ == null) {
        VmwareDataCenterId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      VmwareDataCenterId.MergeFrom(other.VmwareDataCenterId);
    }
    if (other.internalKey_ != null) {
      if (internalKey_ == null) {
        InternalKey = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      InternalKey.MergeFrom(other.InternalKey);
    }
    if (other.name_ != null) {
      if (name_ == null) {
        Name = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Name.MergeFrom(other.Name);
    }
    if (other.vmwareDataCenterKey_ != null) {
      if (vmwareDataCenterKey_ == null) {
        VmwareDataCenterKey = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      VmwareDataCenterKey.MergeFrom(other.VmwareDataCenterKey);
    }
    if (other.vmwareVCenterId_ != null) {
      if (vmwareVCenterId_ == null) {
        VmwareVCenterId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      VmwareVCenterId.MergeFrom(other.VmwareVCenterId);
    }
    if (other.vmwareVCenterKey_ != null) {
      if (vmwareVCenterKey_ == null) {
        VmwareVCenterKey = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      VmwareVCenterKey.MergeFrom(other.VmwareVCenterKey);
    }
    if (other.datastoreClusters_ != null) {
      if (datastoreClusters_ == null) {
        DatastoreClusters = new global::Ralvorix.Asset.GRPC.NullableVmwareDatastoreClusterList();
      }
      DatastoreClusters.MergeFrom(other.DatastoreClusters);
    }
    if (other.datastores_ != null) {
      if (datastores_ == null) {
        Datastores = new global::Ralvorix.Asset.GRPC.NullableVmwareDatastoreList();
      }
      Datastores.MergeFrom(other.Datastores);
    }
    // Repeated entries are appended and duplicates are kept. For example, ["a"] merged with
    // ["a","b"] gives ["a","a","b"].
    esxiAssetRefs_.Add(other.esxiAssetRefs_);
    if (other.esxiClusters_ != null) {
      if (esxiClusters_ == null) {
        EsxiClusters = new global::Ralvorix.Asset.GRPC.NullableVmwareEsxiClusterList();
      }
      EsxiClusters.MergeFrom(other.EsxiClusters);
    }
    // Unknown fields from both messages are combined, and the result is assigned back because this
    // field may still be null beforehand.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // The stream calls back into InternalMergeFrom. Reading merges into the current contents
    // rather than clearing them first.
    input.ReadRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
    // loop.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Any tag not listed below is preserved rather than dropped. This includes a known field
          // number sent with a different wire type: tag 40, field 5 as a varint, does not match 42
          // and ends up here.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        // If a singular message field appears more than once in the input, each later occurrence
        // is merged into the instance already there.
        case 10: {
          if (vmwareDataCenterId_ == null) {
            VmwareDataCenterId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          // ReadMessage reads the length prefix and parses exactly that many bytes into the
          // existing sub-message.
          input.ReadMessage(VmwareDataCenterId);
          break;
        }
        case 18: {
          if (internalKey_ == null) {
            InternalKey = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(InternalKey);
          break;
        }
        case 26: {
          if (name_ == null) {
            Name = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Name);
          break;
        }
        case 42: {
          if (vmwareDataCenterKey_ == null) {
            VmwareDataCenterKey = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(VmwareDataCenterKey);
          break;
        }
        case 50: {
          if (vmwareVCenterId_ == null) {
            VmwareVCenterId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(VmwareVCenterId);
          break;
        }
        case 58: {
          if (vmwareVCenterKey_ == null) {
            VmwareVCenterKey = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(VmwareVCenterKey);
          break;
        }
        case 66: {
          if (datastoreClusters_ == null) {
            DatastoreClusters = new global::Ralvorix.Asset.GRPC.NullableVmwareDatastoreClusterList();
          }
          input.ReadMessage(DatastoreClusters);
          break;
        }
        case 74: {
          if (datastores_ == null) {
            Datastores = new global::Ralvorix.Asset.GRPC.NullableVmwareDatastoreList();
          }
          input.ReadMessage(Datastores);
          break;
        }
        // Each tag-122 occurrence adds one string, so entries spread across the input are
        // collected in the order they are read.
        case 122: {
          esxiAssetRefs_.AddEntriesFrom(ref input, _repeated_esxiAssetRefs_codec);
          break;
        }
        // Tag 130 matches because ReadTag returns the whole decoded varint, so the two bytes 130,
        // 1 come back as the single value 130.
        case 130: {
          if (esxiClusters_ == null) {
            EsxiClusters = new global::Ralvorix.Asset.GRPC.NullableVmwareEsxiClusterList();
          }
          input.ReadMessage(EsxiClusters);
          break;
        }
      }
    }
  }

}

#endregion

}

#endregion Designer generated code
