/*
 * Holds one data-disk record of ten optional fields and converts it to and from the protocol
 * buffer wire format. Every field is a small wrapper message, and a null reference means the field
 * is absent. Absent fields are left out of equality, the hash, the encoded bytes and the size.
 * Writing goes through InternalWriteTo and reading through InternalMergeFrom, and both use the tag
 * numbers that CalculateSize also counts, so the three must change together. Tags the parser does
 * not know are kept in _unknownFields and written out again after the known fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  /// <summary>
  /// The message has no required fields and the setters do no checks, so a new instance with every
  /// field null is valid and encodes to zero bytes.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class AzureVirtualMachineDataDisk : pb::IMessage<AzureVirtualMachineDataDisk>, pb::IBufferMessage {
    /// <summary>
    /// The parser's factory builds an empty instance, and the parser then fills it from the input
    /// through InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<AzureVirtualMachineDataDisk> _parser = new pb::MessageParser<AzureVirtualMachineDataDisk>(() => new AzureVirtualMachineDataDisk());
    /// <summary>
    /// Stays null until the input holds a tag the switch below does not handle, and is then created
    /// lazily by UnknownFieldSet.MergeFieldFrom.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<AzureVirtualMachineDataDisk> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks this message up by its position in the MessageTypes list of the shared file
      // descriptor, so the index has to match where the message sits in that descriptor.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[475]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AzureVirtualMachineDataDisk() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AzureVirtualMachineDataDisk(AzureVirtualMachineDataDisk other) : this() {
      // Each wrapper present in the source is copied through its own Clone, and absent fields stay
      // null, so the copy never shares a wrapper object with the source.
      azureVirtualMachineDataDiskId_ = other.azureVirtualMachineDataDiskId_ != null ? other.azureVirtualMachineDataDiskId_.Clone() : null;
      diskType_ = other.diskType_ != null ? other.diskType_.Clone() : null;
      lun_ = other.lun_ != null ? other.lun_.Clone() : null;
      vhdUri_ = other.vhdUri_ != null ? other.vhdUri_.Clone() : null;
      imageUri_ = other.imageUri_ != null ? other.imageUri_.Clone() : null;
      isWriteAcceleratorEnabled_ = other.isWriteAcceleratorEnabled_ != null ? other.isWriteAcceleratorEnabled_.Clone() : null;
      isDiskEncryptionEnabled_ = other.isDiskEncryptionEnabled_ != null ? other.isDiskEncryptionEnabled_.Clone() : null;
      cachingType_ = other.cachingType_ != null ? other.cachingType_.Clone() : null;
      azureDiskId_ = other.azureDiskId_ != null ? other.azureDiskId_.Clone() : null;
      azureDiskKey_ = other.azureDiskKey_ != null ? other.azureDiskKey_.Clone() : null;
      // The unknown fields are cloned as well, so bytes that were kept from parsing survive a copy
      // and are written out again by the copy.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AzureVirtualMachineDataDisk Clone() {
      // Returns an independent copy built by the copy constructor above.
      return new AzureVirtualMachineDataDisk(this);
    }

    /// <summary>Field number for the "AzureVirtualMachineDataDiskId" field.</summary>
    public const int AzureVirtualMachineDataDiskIdFieldNumber = 1;
    /// <summary>
    /// Every field below follows the same pattern: a wrapper reference where null means not set,
    /// and a non-null wrapper is encoded even if its own content is empty.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString azureVirtualMachineDataDiskId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AzureVirtualMachineDataDiskId {
      get { return azureVirtualMachineDataDiskId_; }
      set {
        azureVirtualMachineDataDiskId_ = value;
      }
    }

    /// <summary>Field number for the "DiskType" field.</summary>
    public const int DiskTypeFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString diskType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DiskType {
      get { return diskType_; }
      set {
        diskType_ = value;
      }
    }

    /// <summary>Field number for the "Lun" field.</summary>
    public const int LunFieldNumber = 3;
    /// <summary>
    /// Unlike the string fields, the integer and boolean wrappers are types in this message's own
    /// namespace.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableInt64 lun_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableInt64 Lun {
      get { return lun_; }
      set {
        lun_ = value;
      }
    }

    /// <summary>Field number for the "VhdUri" field.</summary>
    public const int VhdUriFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString vhdUri_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString VhdUri {
      get { return vhdUri_; }
      set {
        vhdUri_ = value;
      }
    }

    /// <summary>Field number for the "ImageUri" field.</summary>
    public const int ImageUriFieldNumber = 5;
    private global::Ralvorix.Stream.GRPC.NullableString imageUri_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ImageUri {
      get { return imageUri_; }
      set {
        imageUri_ = value;
      }
    }

    /// <summary>Field number for the "IsWriteAcceleratorEnabled" field.</summary>
    public const int IsWriteAcceleratorEnabledFieldNumber = 6;
    /// <summary>
    /// A null here means the flag is unknown, which differs from a wrapper that holds false.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableBool isWriteAcceleratorEnabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool IsWriteAcceleratorEnabled {
      get { return isWriteAcceleratorEnabled_; }
      set {
        isWriteAcceleratorEnabled_ = value;
      }
    }

    /// <summary>Field number for the "IsDiskEncryptionEnabled" field.</summary>
    public const int IsDiskEncryptionEnabledFieldNumber = 7;
    private global::Ralvorix.Asset.GRPC.NullableBool isDiskEncryptionEnabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool IsDiskEncryptionEnabled {
      get { return isDiskEncryptionEnabled_; }
      set {
        isDiskEncryptionEnabled_ = value;
      }
    }

    /// <summary>Field number for the "CachingType" field.</summary>
    public const int CachingTypeFieldNumber = 8;
    private global::Ralvorix.Stream.GRPC.NullableString cachingType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CachingType {
      get { return cachingType_; }
      set {
        cachingType_ = value;
      }
    }

    /// <summary>Field number for the "AzureDiskId" field.</summary>
    public const int AzureDiskIdFieldNumber = 9;
    private global::Ralvorix.Stream.GRPC.NullableString azureDiskId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AzureDiskId {
      get { return azureDiskId_; }
      set {
        azureDiskId_ = value;
      }
    }

    /// <summary>Field number for the "AzureDiskKey" field.</summary>
    public const int AzureDiskKeyFieldNumber = 10;
    private global::Ralvorix.Stream.GRPC.NullableString azureDiskKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AzureDiskKey {
      get { return azureDiskKey_; }
      set {
        azureDiskKey_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // A cast with as turns any object of another type into null, and the typed overload then
      // returns false for it.
      return Equals(other as AzureVirtualMachineDataDisk);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(AzureVirtualMachineDataDisk other) {
      // A null argument is never equal, while the same reference is equal at once without
      // comparing any field.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The static object.Equals treats two nulls as equal and a null against a non-null as
      // unequal, so a set field never matches an absent one.
      if (!object.Equals(AzureVirtualMachineDataDiskId, other.AzureVirtualMachineDataDiskId)) return false;
      if (!object.Equals(DiskType, other.DiskType)) return false;
      if (!object.Equals(Lun, other.Lun)) return false;
      if (!object.Equals(VhdUri, other.VhdUri)) return false;
      if (!object.Equals(ImageUri, other.ImageUri)) return false;
      if (!object.Equals(IsWriteAcceleratorEnabled, other.IsWriteAcceleratorEnabled)) return false;
      if (!object.Equals(IsDiskEncryptionEnabled, other.IsDiskEncryptionEnabled)) return false;
      if (!object.Equals(CachingType, other.CachingType)) return false;
      if (!object.Equals(AzureDiskId, other.AzureDiskId)) return false;
      if (!object.Equals(AzureDiskKey, other.AzureDiskKey)) return false;
      // This two-argument call resolves to the static object.Equals, so two instances without
      // unknown fields compare equal on this step.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that is present, so an instance with no
      // fields set hashes to 1, and equal instances hash the same because the same fields are
      // skipped.
      int hash = 1;
      if (azureVirtualMachineDataDiskId_ != null) hash ^= AzureVirtualMachineDataDiskId.GetHashCode();
      if (diskType_ != null) hash ^= DiskType.GetHashCode();
      if (lun_ != null) hash ^= Lun.GetHashCode();
      if (vhdUri_ != null) hash ^= VhdUri.GetHashCode();
      if (imageUri_ != null) hash ^= ImageUri.GetHashCode();
      if (isWriteAcceleratorEnabled_ != null) hash ^= IsWriteAcceleratorEnabled.GetHashCode();
      if (isDiskEncryptionEnabled_ != null) hash ^= IsDiskEncryptionEnabled.GetHashCode();
      if (cachingType_ != null) hash ^= CachingType.GetHashCode();
      if (azureDiskId_ != null) hash ^= AzureDiskId.GetHashCode();
      if (azureDiskKey_ != null) hash ^= AzureDiskKey.GetHashCode();
      // Unknown fields take part in the hash, which keeps it consistent with Equals, since Equals
      // compares them too.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Produces a JSON rendering meant for logs and debugging, not for the wire.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands the stream to the library, which calls InternalWriteTo below with a write context.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields are written in ascending field number, and each null field is skipped entirely, so
      // it costs no bytes.
      if (azureVirtualMachineDataDiskId_ != null) {
        // Each tag is the field number shifted left by three and ORed with wire type 2, which
        // marks a length-delimited field; for field 1 that is 1 << 3 | 2 = 10, and for field 10 it
        // is 10 << 3 | 2 = 82.
        output.WriteRawTag(10);
        output.WriteMessage(AzureVirtualMachineDataDiskId);
      }
      if (diskType_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(DiskType);
      }
      if (lun_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Lun);
      }
      if (vhdUri_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(VhdUri);
      }
      if (imageUri_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(ImageUri);
      }
      if (isWriteAcceleratorEnabled_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(IsWriteAcceleratorEnabled);
      }
      if (isDiskEncryptionEnabled_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(IsDiskEncryptionEnabled);
      }
      if (cachingType_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(CachingType);
      }
      if (azureDiskId_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(AzureDiskId);
      }
      if (azureDiskKey_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(AzureDiskKey);
      }
      // Unknown fields go last, so bytes kept from an earlier parse come back unchanged after the
      // known fields.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Has to match InternalWriteTo field for field, because the caller sizes its buffer from
      // this result before the bytes are written.
      int size = 0;
      if (azureVirtualMachineDataDiskId_ != null) {
        // The 1 counts the tag byte: every tag here is below 128, so it fits in one varint byte,
        // and ComputeMessageSize adds the length prefix plus the wrapper's own size.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AzureVirtualMachineDataDiskId);
      }
      if (diskType_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DiskType);
      }
      if (lun_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Lun);
      }
      if (vhdUri_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(VhdUri);
      }
      if (imageUri_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ImageUri);
      }
      if (isWriteAcceleratorEnabled_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IsWriteAcceleratorEnabled);
      }
      if (isDiskEncryptionEnabled_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IsDiskEncryptionEnabled);
      }
      if (cachingType_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CachingType);
      }
      if (azureDiskId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AzureDiskId);
      }
      if (azureDiskKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AzureDiskKey);
      }
      // Adds the encoded size of the kept unknown fields, which InternalWriteTo writes after the
      // known ones.
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(AzureVirtualMachineDataDisk other) {
      // Merging from null is a no-op and throws nothing.
      if (other == null) {
        return;
      }
      // A field that is set in the source is merged into this instance's wrapper, and a new
      // wrapper is created first if this instance lacks one; a null field in the source leaves
      // this instance's value untouched, so a merge can never clear a field.
      if (other.azureVirtualMachineDataDiskId_ != null) {
        if (azureVirtualMachineDataDiskId_ == null) {
          AzureVirtualMachineDataDiskId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AzureVirtualMachineDataDiskId.MergeFrom(other.AzureVirtualMachineDataDiskId);
      }
      if (other.diskType_ != null) {
        if (diskType_ == null) {
          DiskType = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DiskType.MergeFrom(other.DiskType);
      }
      if (other.lun_ != null) {
        if (lun_ == null) {
          Lun = new global::Ralvorix.Asset.GRPC.NullableInt64();
        }
        Lun.MergeFrom(other.Lun);
      }
      if (other.vhdUri_ != null) {
        if (vhdUri_ == null) {
          VhdUri = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        VhdUri.MergeFrom(other.VhdUri);
      }
      if (other.imageUri_ != null) {
        if (imageUri_ == null) {
          ImageUri = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ImageUri.MergeFrom(other.ImageUri);
      }
      if (other.isWriteAcceleratorEnabled_ != null) {
        if (isWriteAcceleratorEnabled_ == null) {
          IsWriteAcceleratorEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        IsWriteAcceleratorEnabled.MergeFrom(other.IsWriteAcceleratorEnabled);
      }
      if (other.isDiskEncryptionEnabled_ != null) {
        if (isDiskEncryptionEnabled_ == null) {
          IsDiskEncryptionEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        IsDiskEncryptionEnabled.MergeFrom(other.IsDiskEncryptionEnabled);
      }
      if (other.cachingType_ != null) {
        if (cachingType_ == null) {
          CachingType = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CachingType.MergeFrom(other.CachingType);
      }
      if (other.azureDiskId_ != null) {
        if (azureDiskId_ == null) {
          AzureDiskId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AzureDiskId.MergeFrom(other.AzureDiskId);
      }
      if (other.azureDiskKey_ != null) {
        if (azureDiskKey_ == null) {
          AzureDiskKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AzureDiskKey.MergeFrom(other.AzureDiskKey);
      }
      // Combines both unknown-field sets, so tags kept from either message remain after the merge.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Hands the stream to the library, which calls InternalMergeFrom below with a parse context.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 when the input or the current length limit is used up, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag without a case, such as a field number this message does not define or a
            // known number arriving with another wire type, is stored rather than dropped, so it
            // can be written out again later.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // Reads field 1 as length-delimited (1 << 3 | 2 = 10); the wrapper is created only if
          // absent, so a field that appears twice in the input is merged into the same wrapper
          // rather than replaced.
          case 10: {
            if (azureVirtualMachineDataDiskId_ == null) {
              AzureVirtualMachineDataDiskId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AzureVirtualMachineDataDiskId);
            break;
          }
          case 18: {
            if (diskType_ == null) {
              DiskType = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DiskType);
            break;
          }
          // The integer wrapper is also read as an embedded message under tag 26, 3 << 3 | 2, and
          // not as a bare varint.
          case 26: {
            if (lun_ == null) {
              Lun = new global::Ralvorix.Asset.GRPC.NullableInt64();
            }
            input.ReadMessage(Lun);
            break;
          }
          case 34: {
            if (vhdUri_ == null) {
              VhdUri = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(VhdUri);
            break;
          }
          case 42: {
            if (imageUri_ == null) {
              ImageUri = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ImageUri);
            break;
          }
          // The two boolean flags use tags 50 and 58, that is fields 6 and 7 with wire type 2, and
          // are read into their wrappers the same way.
          case 50: {
            if (isWriteAcceleratorEnabled_ == null) {
              IsWriteAcceleratorEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(IsWriteAcceleratorEnabled);
            break;
          }
          case 58: {
            if (isDiskEncryptionEnabled_ == null) {
              IsDiskEncryptionEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(IsDiskEncryptionEnabled);
            break;
          }
          case 66: {
            if (cachingType_ == null) {
              CachingType = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CachingType);
            break;
          }
          case 74: {
            if (azureDiskId_ == null) {
              AzureDiskId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AzureDiskId);
            break;
          }
          // Tag 82 is field 10, the last known field; every tag above or between these cases falls
          // through to the default branch.
          case 82: {
            if (azureDiskKey_ == null) {
              AzureDiskKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AzureDiskKey);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
