/*
 * Carries the reported properties of one storage volume as a protocol buffer message with 21
 * optional fields, each held by reference as a string, bool or float wrapper object. Callers fill
 * it through the property setters or through Parser, which starts from an empty instance and fills
 * it in InternalMergeFrom; output goes from WriteTo into InternalWriteTo, and CalculateSize gives
 * the byte count in advance. Clone, the copy constructor and MergeFrom copy or combine the
 * wrappers field by field. Equals and GetHashCode look at the same 21 fields plus any unrecognized
 * wire data. The field numbers 1 to 21 are part of the wire format, so renumbering one stops
 * existing encoded data from reading back into the same property.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  /// <summary>
  /// Every field is an optional wrapper message: a null reference means the value was not reported,
  /// as opposed to reported as empty or zero. String wrappers come from Ralvorix.Stream.GRPC, while
  /// the bool and float wrappers come from Ralvorix.Asset.GRPC. All wire handling lives in
  /// InternalWriteTo, CalculateSize and InternalMergeFrom, and those three must stay in step.
  /// </summary>
  public sealed class Volume : pb::IMessage<Volume>
    , pb::IBufferMessage
  {
    /// <summary>
    /// One shared parser for all callers; its factory hands out a fresh, all-null Volume for each
    /// parse, so parsed messages never share state through it.
    /// </summary>
    private static readonly pb::MessageParser<Volume> _parser = new pb::MessageParser<Volume>(() => new Volume());
    /// <summary>
    /// Holds wire fields that InternalMergeFrom did not match to a known case, such as an unknown
    /// field number or a known number with an unexpected wire type. Keeping them means they are
    /// written back out and counted in equality. Stays null until the first such field is read.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Entry point for decoding, such as Volume.Parser.ParseFrom(bytes); each call returns a new
    /// instance and leaves no state behind.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<Volume> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its fixed position in the descriptor list of
      // AssetReflection, so the index must keep matching the order in which that list declares its
      // message types.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[687]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Satisfies the non-generic IMessage interface by returning the same static descriptor, so
      // reflection-based code such as the JSON formatter sees one descriptor per type.
      get { return Descriptor; }
    }

    /// <summary>
    /// Every wrapper field starts as null, meaning unreported, and nothing is allocated until a
    /// setter, a merge or a parse fills it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public Volume() {
    }

    /// <summary>
    /// Builds an independent copy: each present wrapper is cloned instead of shared, so a later
    /// change to a wrapper inside the copy does not show up in the source.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public Volume(Volume other) : this() {
      // A null wrapper stays null in the copy, so a field the source never reported is still
      // unreported in the copy rather than becoming an empty wrapper.
      volumeId_ = other.volumeId_ != null ? other.volumeId_.Clone() : null;
      automount_ = other.automount_ != null ? other.automount_.Clone() : null;
      blockSize_ = other.blockSize_ != null ? other.blockSize_.Clone() : null;
      capacity_ = other.capacity_ != null ? other.capacity_.Clone() : null;
      compressed_ = other.compressed_ != null ? other.compressed_.Clone() : null;
      deviceId_ = other.deviceId_ != null ? other.deviceId_.Clone() : null;
      dirtyBitSet_ = other.dirtyBitSet_ != null ? other.dirtyBitSet_.Clone() : null;
      driveLetter_ = other.driveLetter_ != null ? other.driveLetter_.Clone() : null;
      driveTypeId_ = other.driveTypeId_ != null ? other.driveTypeId_.Clone() : null;
      errorCleared_ = other.errorCleared_ != null ? other.errorCleared_.Clone() : null;
      errorDescription_ = other.errorDescription_ != null ? other.errorDescription_.Clone() : null;
      errorMethodology_ = other.errorMethodology_ != null ? other.errorMethodology_.Clone() : null;
      fileSystem_ = other.fileSystem_ != null ? other.fileSystem_.Clone() : null;
      freeSpace_ = other.freeSpace_ != null ? other.freeSpace_.Clone() : null;
      indexingEnabled_ = other.indexingEnabled_ != null ? other.indexingEnabled_.Clone() : null;
      label_ = other.label_ != null ? other.label_.Clone() : null;
      name_ = other.name_ != null ? other.name_.Clone() : null;
      pageFilePresent_ = other.pageFilePresent_ != null ? other.pageFilePresent_.Clone() : null;
      supportsDiskQuotas_ = other.supportsDiskQuotas_ != null ? other.supportsDiskQuotas_.Clone() : null;
      supportsFileBasedCompression_ = other.supportsFileBasedCompression_ != null ? other.supportsFileBasedCompression_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      // Unknown wire data is copied as well, so a copy written back out carries the same
      // unrecognized fields as the source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public Volume Clone() {
      // Same result as the copy constructor; offered so callers can copy through the IMessage
      // pattern without naming the type.
      return new Volume(this);
    }

    /// <summary>Field number for the "VolumeId" field.</summary>
    public const int VolumeIdFieldNumber = 1;
    /// <summary>
    /// Field 1, written with tag 10, which is (1 &lt;&lt; 3) | 2: the field number shifted left by
    /// three bits, with wire type 2 for length-delimited nested messages.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString volumeId_;
    /// <summary>
    /// Format: 16 character hex string (without "0x" prefix). Example: "af4cc78aed11ec9a".
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString VolumeId {
      get { return volumeId_; }
      set {
        // The setter stores the caller's reference without copying it, so the caller and this
        // message share one wrapper and later edits to it show up here. Setting null clears the
        // field, so it is left out of the output.
        volumeId_ = value;
      }
    }

    /// <summary>Field number for the "Automount" field.</summary>
    public const int AutomountFieldNumber = 2;
    /// <summary>
    /// Field 2, written with tag 18 ((2 &lt;&lt; 3) | 2). A null reference means the flag was not
    /// reported, which is distinct from a wrapper that holds false.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableBool automount_;
    /// <summary>
    /// Determines whether the volume is automounted - accessible even when the storage device is not online (true if automounted).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool Automount {
      get { return automount_; }
      set {
        automount_ = value;
      }
    }

    /// <summary>Field number for the "BlockSize" field.</summary>
    public const int BlockSizeFieldNumber = 3;
    /// <summary>
    /// Field 3, tag 26 ((3 &lt;&lt; 3) | 2). Like every field here, it is a nested message on the
    /// wire, not a packed scalar, so its encoding always includes a length prefix.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableFloat blockSize_;
    /// <summary>
    /// Size of the file system's logical block.(in bytes)
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat BlockSize {
      get { return blockSize_; }
      set {
        blockSize_ = value;
      }
    }

    /// <summary>Field number for the "Capacity" field.</summary>
    public const int CapacityFieldNumber = 4;
    /// <summary>
    /// Field 4, tag 34 ((4 &lt;&lt; 3) | 2).
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableFloat capacity_;
    /// <summary>
    /// Size of the volume (in bytes).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat Capacity {
      get { return capacity_; }
      set {
        capacity_ = value;
      }
    }

    /// <summary>Field number for the "Compressed" field.</summary>
    public const int CompressedFieldNumber = 5;
    private global::Ralvorix.Asset.GRPC.NullableBool compressed_;
    /// <summary>
    /// Determines whether the drive uses file system compression (true if compressed).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool Compressed {
      get { return compressed_; }
      set {
        compressed_ = value;
      }
    }

    /// <summary>Field number for the "DeviceId" field.</summary>
    public const int DeviceIdFieldNumber = 6;
    /// <summary>
    /// Field 6, tag 50 ((6 &lt;&lt; 3) | 2), a string wrapper from Ralvorix.Stream.GRPC.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString deviceId_;
    /// <summary>
    /// Volume device parameter. Os like Windows holds the Windows Management Instrumentation device ID to the logical disk.
    /// For more information please visit Windows Docs (https://docs.microsoft.com/en-us/windows/win32/cimwin32prov/win32-logicaldisk).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DeviceId {
      get { return deviceId_; }
      set {
        deviceId_ = value;
      }
    }

    /// <summary>Field number for the "DirtyBitSet" field.</summary>
    public const int DirtyBitSetFieldNumber = 7;
    private global::Ralvorix.Asset.GRPC.NullableBool dirtyBitSet_;
    /// <summary>
    /// Determines whether dirty bit of the volume is set (true if set).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool DirtyBitSet {
      get { return dirtyBitSet_; }
      set {
        dirtyBitSet_ = value;
      }
    }

    /// <summary>Field number for the "DriveLetter" field.</summary>
    public const int DriveLetterFieldNumber = 8;
    private global::Ralvorix.Stream.GRPC.NullableString driveLetter_;
    /// <summary>
    /// Name of the volume.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DriveLetter {
      get { return driveLetter_; }
      set {
        driveLetter_ = value;
      }
    }

    /// <summary>Field number for the "DriveTypeId" field.</summary>
    public const int DriveTypeIdFieldNumber = 9;
    private global::Ralvorix.Stream.GRPC.NullableString driveTypeId_;
    /// <summary>
    /// Value of the volume's drive type ID (ex. unknown (0), removable (2), local (3), network (4), CD-ROM (5), RAM (6)).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DriveTypeId {
      get { return driveTypeId_; }
      set {
        driveTypeId_ = value;
      }
    }

    /// <summary>Field number for the "ErrorCleared" field.</summary>
    public const int ErrorClearedFieldNumber = 10;
    /// <summary>
    /// Field 10, tag 82 ((10 &lt;&lt; 3) | 2).
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableBool errorCleared_;
    /// <summary>
    /// Determines whether the last error encountered by the volume was cleared (true if cleared).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool ErrorCleared {
      get { return errorCleared_; }
      set {
        errorCleared_ = value;
      }
    }

    /// <summary>Field number for the "ErrorDescription" field.</summary>
    public const int ErrorDescriptionFieldNumber = 11;
    private global::Ralvorix.Stream.GRPC.NullableString errorDescription_;
    /// <summary>
    /// Description of the last error encountered by the volume.
    /// It provides the user warnings about the device state like when file system has unreachable files or has damaged directory tables or operating system's cache.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ErrorDescription {
      get { return errorDescription_; }
      set {
        errorDescription_ = value;
      }
    }

    /// <summary>Field number for the "ErrorMethodology" field.</summary>
    public const int ErrorMethodologyFieldNumber = 12;
    private global::Ralvorix.Stream.GRPC.NullableString errorMethodology_;
    /// <summary>
    /// Description of the recovery methodology.
    /// It describes the actions taken by the file system to correct the error stored in the LastErrorCleared property
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ErrorMethodology {
      get { return errorMethodology_; }
      set {
        errorMethodology_ = value;
      }
    }

    /// <summary>Field number for the "FileSystem" field.</summary>
    public const int FileSystemFieldNumber = 13;
    private global::Ralvorix.Stream.GRPC.NullableString fileSystem_;
    /// <summary>
    /// Filesystem type of the file.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString FileSystem {
      get { return fileSystem_; }
      set {
        fileSystem_ = value;
      }
    }

    /// <summary>Field number for the "FreeSpace" field.</summary>
    public const int FreeSpaceFieldNumber = 14;
    private global::Ralvorix.Asset.GRPC.NullableFloat freeSpace_;
    /// <summary>
    /// Size (in bytes) of free space on the volume.
    /// This property is valid only for local volumes and does not take into consideration the file and folder compression used by NTFS.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat FreeSpace {
      get { return freeSpace_; }
      set {
        freeSpace_ = value;
      }
    }

    /// <summary>Field number for the "IndexingEnabled" field.</summary>
    public const int IndexingEnabledFieldNumber = 15;
    /// <summary>
    /// Field 15, tag 122 ((15 &lt;&lt; 3) | 2), the last field whose tag fits in a single varint
    /// byte, because 122 is still below 128.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableBool indexingEnabled_;
    /// <summary>
    /// OS Specific: Windows.
    /// Determines whether the Indexing Service can index files on the volume (true if indexing is enabled).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool IndexingEnabled {
      get { return indexingEnabled_; }
      set {
        indexingEnabled_ = value;
      }
    }

    /// <summary>Field number for the "Label" field.</summary>
    public const int LabelFieldNumber = 16;
    /// <summary>
    /// Field 16, tag 130 ((16 &lt;&lt; 3) | 2). 130 is at least 128, so its varint form takes two
    /// bytes: the low seven bits (2) with the continuation bit set give 130, and the remaining high
    /// bits give 1. That is why the writer emits the bytes 130, 1 and the size calculation charges
    /// two bytes.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString label_;
    /// <summary>
    /// Label of the volume.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Label {
      get { return label_; }
      set {
        label_ = value;
      }
    }

    /// <summary>Field number for the "Name" field.</summary>
    public const int NameFieldNumber = 17;
    /// <summary>
    /// Field 17, tag 138 ((17 &lt;&lt; 3) | 2), also written as two bytes: 138, 1.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString name_;
    /// <summary>
    /// Name of the logical disk.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Name {
      get { return name_; }
      set {
        name_ = value;
      }
    }

    /// <summary>Field number for the "PageFilePresent" field.</summary>
    public const int PageFilePresentFieldNumber = 18;
    private global::Ralvorix.Asset.GRPC.NullableBool pageFilePresent_;
    /// <summary>
    /// Determines whether the volume contains the operating system paging file(true if present).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool PageFilePresent {
      get { return pageFilePresent_; }
      set {
        pageFilePresent_ = value;
      }
    }

    /// <summary>Field number for the "SupportsDiskQuotas" field.</summary>
    public const int SupportsDiskQuotasFieldNumber = 19;
    private global::Ralvorix.Asset.GRPC.NullableBool supportsDiskQuotas_;
    /// <summary>
    /// Determines whether the volume supports NTFS disk quotas (true if supported).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool SupportsDiskQuotas {
      get { return supportsDiskQuotas_; }
      set {
        supportsDiskQuotas_ = value;
      }
    }

    /// <summary>Field number for the "SupportsFileBasedCompression" field.</summary>
    public const int SupportsFileBasedCompressionFieldNumber = 20;
    private global::Ralvorix.Asset.GRPC.NullableBool supportsFileBasedCompression_;
    /// <summary>
    /// Whether the file system supports file-based compression (true if supported).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool SupportsFileBasedCompression {
      get { return supportsFileBasedCompression_; }
      set {
        supportsFileBasedCompression_ = value;
      }
    }

    /// <summary>Field number for the "LastChanged" field.</summary>
    public const int LastChangedFieldNumber = 21;
    /// <summary>
    /// Field 21, tag 170 ((21 &lt;&lt; 3) | 2), the highest known tag, written as the bytes 170, 1.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;
    /// <summary>
    /// Last change date of volume. Date is in UTC format.
    /// </summary>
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
      // The cast gives null for any object that is not a Volume, so the typed overload returns
      // false for it instead of throwing.
      return Equals(other as Volume);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(Volume other) {
      // Guards against a null argument before any field of it is read.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same instance is always equal to itself, so this skips the 21 field checks.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two null wrappers as equal and a null paired with a non-null wrapper
      // as unequal, so an unreported field never matches a reported one, even one that holds an
      // empty or zero value. Two present wrappers are compared by their own Equals.
      if (!object.Equals(VolumeId, other.VolumeId)) return false;
      if (!object.Equals(Automount, other.Automount)) return false;
      if (!object.Equals(BlockSize, other.BlockSize)) return false;
      if (!object.Equals(Capacity, other.Capacity)) return false;
      if (!object.Equals(Compressed, other.Compressed)) return false;
      if (!object.Equals(DeviceId, other.DeviceId)) return false;
      if (!object.Equals(DirtyBitSet, other.DirtyBitSet)) return false;
      if (!object.Equals(DriveLetter, other.DriveLetter)) return false;
      if (!object.Equals(DriveTypeId, other.DriveTypeId)) return false;
      if (!object.Equals(ErrorCleared, other.ErrorCleared)) return false;
      if (!object.Equals(ErrorDescription, other.ErrorDescription)) return false;
      if (!object.Equals(ErrorMethodology, other.ErrorMethodology)) return false;
      if (!object.Equals(FileSystem, other.FileSystem)) return false;
      if (!object.Equals(FreeSpace, other.FreeSpace)) return false;
      if (!object.Equals(IndexingEnabled, other.IndexingEnabled)) return false;
      if (!object.Equals(Label, other.Label)) return false;
      if (!object.Equals(Name, other.Name)) return false;
      if (!object.Equals(PageFilePresent, other.PageFilePresent)) return false;
      if (!object.Equals(SupportsDiskQuotas, other.SupportsDiskQuotas)) return false;
      if (!object.Equals(SupportsFileBasedCompression, other.SupportsFileBasedCompression)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      // Unrecognized wire data counts too: two volumes with the same known fields but different
      // unknown fields are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts from 1 and XORs in the hash of each present wrapper. Absent fields contribute
      // nothing, so equal messages, which have the same present fields with equal values, get
      // equal hashes.
      int hash = 1;
      // The null check on the backing field comes first because calling GetHashCode through a null
      // property would throw.
      if (volumeId_ != null) hash ^= VolumeId.GetHashCode();
      if (automount_ != null) hash ^= Automount.GetHashCode();
      if (blockSize_ != null) hash ^= BlockSize.GetHashCode();
      if (capacity_ != null) hash ^= Capacity.GetHashCode();
      if (compressed_ != null) hash ^= Compressed.GetHashCode();
      if (deviceId_ != null) hash ^= DeviceId.GetHashCode();
      if (dirtyBitSet_ != null) hash ^= DirtyBitSet.GetHashCode();
      if (driveLetter_ != null) hash ^= DriveLetter.GetHashCode();
      if (driveTypeId_ != null) hash ^= DriveTypeId.GetHashCode();
      if (errorCleared_ != null) hash ^= ErrorCleared.GetHashCode();
      if (errorDescription_ != null) hash ^= ErrorDescription.GetHashCode();
      if (errorMethodology_ != null) hash ^= ErrorMethodology.GetHashCode();
      if (fileSystem_ != null) hash ^= FileSystem.GetHashCode();
      if (freeSpace_ != null) hash ^= FreeSpace.GetHashCode();
      if (indexingEnabled_ != null) hash ^= IndexingEnabled.GetHashCode();
      if (label_ != null) hash ^= Label.GetHashCode();
      if (name_ != null) hash ^= Name.GetHashCode();
      if (pageFilePresent_ != null) hash ^= PageFilePresent.GetHashCode();
      if (supportsDiskQuotas_ != null) hash ^= SupportsDiskQuotas.GetHashCode();
      if (supportsFileBasedCompression_ != null) hash ^= SupportsFileBasedCompression.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      // Unknown data is mixed in only when some was read, which matches Equals also comparing it.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Renders the message as JSON text for logs and debugging; the output is not the binary wire
      // form.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands the stream to the library, which reaches InternalWriteTo through IBufferMessage, so
      // the write logic exists in one place.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Writes the present fields in ascending field-number order. Each one is a tag followed by
      // the nested message with its length prefix. Null fields are skipped entirely, which is how
      // an unreported value is left out of the output.
      if (volumeId_ != null) {
        // 10 is the one-byte varint tag of field 1 (see the field's note). Each WriteRawTag byte
        // here must match the case value InternalMergeFrom expects and the tag size that
        // CalculateSize charges.
        output.WriteRawTag(10);
        output.WriteMessage(VolumeId);
      }
      if (automount_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Automount);
      }
      if (blockSize_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(BlockSize);
      }
      if (capacity_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Capacity);
      }
      if (compressed_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Compressed);
      }
      if (deviceId_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(DeviceId);
      }
      if (dirtyBitSet_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(DirtyBitSet);
      }
      if (driveLetter_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(DriveLetter);
      }
      if (driveTypeId_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(DriveTypeId);
      }
      if (errorCleared_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(ErrorCleared);
      }
      if (errorDescription_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(ErrorDescription);
      }
      if (errorMethodology_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(ErrorMethodology);
      }
      if (fileSystem_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(FileSystem);
      }
      if (freeSpace_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(FreeSpace);
      }
      if (indexingEnabled_ != null) {
        output.WriteRawTag(122);
        output.WriteMessage(IndexingEnabled);
      }
      if (label_ != null) {
        // From field 16 on, the tag is emitted as two raw varint bytes (130, 1 for tag 130)
        // instead of one.
        output.WriteRawTag(130, 1);
        output.WriteMessage(Label);
      }
      if (name_ != null) {
        output.WriteRawTag(138, 1);
        output.WriteMessage(Name);
      }
      if (pageFilePresent_ != null) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(PageFilePresent);
      }
      if (supportsDiskQuotas_ != null) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(SupportsDiskQuotas);
      }
      if (supportsFileBasedCompression_ != null) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(SupportsFileBasedCompression);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(170, 1);
        output.WriteMessage(LastChanged);
      }
      // Unrecognized fields read earlier are emitted after the known ones, so they survive a
      // read-and-write round trip.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Adds up the exact number of bytes InternalWriteTo will emit. An absent field adds 0, so an
      // all-null Volume with no unknown data has size 0.
      int size = 0;
      if (volumeId_ != null) {
        // 1 byte for the tag of fields 1 to 15, plus what ComputeMessageSize returns: the nested
        // message's varint length prefix and its body. For example, a nested body of 5 bytes costs
        // 1 + 1 + 5 = 7 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(VolumeId);
      }
      if (automount_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Automount);
      }
      if (blockSize_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BlockSize);
      }
      if (capacity_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Capacity);
      }
      if (compressed_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Compressed);
      }
      if (deviceId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DeviceId);
      }
      if (dirtyBitSet_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DirtyBitSet);
      }
      if (driveLetter_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DriveLetter);
      }
      if (driveTypeId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DriveTypeId);
      }
      if (errorCleared_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ErrorCleared);
      }
      if (errorDescription_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ErrorDescription);
      }
      if (errorMethodology_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ErrorMethodology);
      }
      if (fileSystem_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(FileSystem);
      }
      if (freeSpace_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(FreeSpace);
      }
      if (indexingEnabled_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IndexingEnabled);
      }
      if (label_ != null) {
        // Fields 16 to 21 charge 2 bytes for the tag because tags 130 to 170 need two varint
        // bytes. A 5-byte Label body therefore costs 2 + 1 + 5 = 8 bytes.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Label);
      }
      if (name_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Name);
      }
      if (pageFilePresent_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PageFilePresent);
      }
      if (supportsDiskQuotas_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SupportsDiskQuotas);
      }
      if (supportsFileBasedCompression_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SupportsFileBasedCompression);
      }
      if (lastChanged_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      if (_unknownFields != null) {
        // Unknown fields add their own encoded length, since InternalWriteTo writes them too.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(Volume other) {
      // Merging from null is a no-op, not an error.
      if (other == null) {
        return;
      }
      // Only fields present in other are touched. A field that is null in other leaves this one as
      // it was, so a merge can add or overwrite values but never clears a field.
      if (other.volumeId_ != null) {
        // Creates an empty wrapper before merging when this side has none, so the wrapper's own
        // MergeFrom can copy other's contents into it. The result holds its own wrapper rather
        // than other's reference.
        if (volumeId_ == null) {
          VolumeId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        // When both sides already hold a wrapper, the wrapper's MergeFrom decides which values
        // win; this method does not replace the wrapper object.
        VolumeId.MergeFrom(other.VolumeId);
      }
      if (other.automount_ != null) {
        if (automount_ == null) {
          Automount = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        Automount.MergeFrom(other.Automount);
      }
      if (other.blockSize_ != null) {
        if (blockSize_ == null) {
          BlockSize = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        BlockSize.MergeFrom(other.BlockSize);
      }
      if (other.capacity_ != null) {
        if (capacity_ == null) {
          Capacity = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        Capacity.MergeFrom(other.Capacity);
      }
      if (other.compressed_ != null) {
        if (compressed_ == null) {
          Compressed = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        Compressed.MergeFrom(other.Compressed);
      }
      if (other.deviceId_ != null) {
        if (deviceId_ == null) {
          DeviceId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DeviceId.MergeFrom(other.DeviceId);
      }
      if (other.dirtyBitSet_ != null) {
        if (dirtyBitSet_ == null) {
          DirtyBitSet = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        DirtyBitSet.MergeFrom(other.DirtyBitSet);
      }
      if (other.driveLetter_ != null) {
        if (driveLetter_ == null) {
          DriveLetter = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DriveLetter.MergeFrom(other.DriveLetter);
      }
      if (other.driveTypeId_ != null) {
        if (driveTypeId_ == null) {
          DriveTypeId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DriveTypeId.MergeFrom(other.DriveTypeId);
      }
      if (other.errorCleared_ != null) {
        if (errorCleared_ == null) {
          ErrorCleared = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        ErrorCleared.MergeFrom(other.ErrorCleared);
      }
      if (other.errorDescription_ != null) {
        if (errorDescription_ == null) {
          ErrorDescription = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ErrorDescription.MergeFrom(other.ErrorDescription);
      }
      if (other.errorMethodology_ != null) {
        if (errorMethodology_ == null) {
          ErrorMethodology = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ErrorMethodology.MergeFrom(other.ErrorMethodology);
      }
      if (other.fileSystem_ != null) {
        if (fileSystem_ == null) {
          FileSystem = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        FileSystem.MergeFrom(other.FileSystem);
      }
      if (other.freeSpace_ != null) {
        if (freeSpace_ == null) {
          FreeSpace = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        FreeSpace.MergeFrom(other.FreeSpace);
      }
      if (other.indexingEnabled_ != null) {
        if (indexingEnabled_ == null) {
          IndexingEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        IndexingEnabled.MergeFrom(other.IndexingEnabled);
      }
      if (other.label_ != null) {
        if (label_ == null) {
          Label = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Label.MergeFrom(other.Label);
      }
      if (other.name_ != null) {
        if (name_ == null) {
          Name = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Name.MergeFrom(other.Name);
      }
      if (other.pageFilePresent_ != null) {
        if (pageFilePresent_ == null) {
          PageFilePresent = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        PageFilePresent.MergeFrom(other.PageFilePresent);
      }
      if (other.supportsDiskQuotas_ != null) {
        if (supportsDiskQuotas_ == null) {
          SupportsDiskQuotas = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        SupportsDiskQuotas.MergeFrom(other.SupportsDiskQuotas);
      }
      if (other.supportsFileBasedCompression_ != null) {
        if (supportsFileBasedCompression_ == null) {
          SupportsFileBasedCompression = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        SupportsFileBasedCompression.MergeFrom(other.SupportsFileBasedCompression);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      // Combines both unknown-field sets, so data neither side recognized is kept from both
      // messages.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Hands the stream to the library, which calls InternalMergeFrom through IBufferMessage.
      // Fields already set on this instance are merged into, not reset, so parsing into a used
      // Volume combines old and new values.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of this message's input, which ends the loop. Each nonzero
      // tag is the full decoded varint, field number and wire type together.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed below, such as a future field number or field 1 arriving with a
            // wire type other than 2, is stored as unknown data instead of being dropped or
            // raising an error.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // Tag 10 is field 1 with wire type 2. If field 1 appears more than once in the input,
          // the wrapper created on the first occurrence is reused, so later occurrences merge into
          // it rather than replacing it.
          case 10: {
            if (volumeId_ == null) {
              VolumeId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            // ReadMessage reads the length prefix and then decodes exactly that many bytes into
            // the existing wrapper.
            input.ReadMessage(VolumeId);
            break;
          }
          case 18: {
            if (automount_ == null) {
              Automount = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(Automount);
            break;
          }
          case 26: {
            if (blockSize_ == null) {
              BlockSize = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(BlockSize);
            break;
          }
          // Tag 34, field 4. Like every case here, it creates the wrapper only on first sight,
          // which is what turns an unreported null field into a reported one.
          case 34: {
            if (capacity_ == null) {
              Capacity = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(Capacity);
            break;
          }
          case 42: {
            if (compressed_ == null) {
              Compressed = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(Compressed);
            break;
          }
          case 50: {
            if (deviceId_ == null) {
              DeviceId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DeviceId);
            break;
          }
          case 58: {
            if (dirtyBitSet_ == null) {
              DirtyBitSet = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(DirtyBitSet);
            break;
          }
          case 66: {
            if (driveLetter_ == null) {
              DriveLetter = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DriveLetter);
            break;
          }
          case 74: {
            if (driveTypeId_ == null) {
              DriveTypeId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DriveTypeId);
            break;
          }
          case 82: {
            if (errorCleared_ == null) {
              ErrorCleared = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(ErrorCleared);
            break;
          }
          case 90: {
            if (errorDescription_ == null) {
              ErrorDescription = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ErrorDescription);
            break;
          }
          case 98: {
            if (errorMethodology_ == null) {
              ErrorMethodology = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ErrorMethodology);
            break;
          }
          case 106: {
            if (fileSystem_ == null) {
              FileSystem = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(FileSystem);
            break;
          }
          case 114: {
            if (freeSpace_ == null) {
              FreeSpace = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(FreeSpace);
            break;
          }
          // Tag 122, field 15, the last single-byte tag.
          case 122: {
            if (indexingEnabled_ == null) {
              IndexingEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(IndexingEnabled);
            break;
          }
          // The case value is the decoded tag 130, which arrives on the wire as the two bytes 130,
          // 1 written by InternalWriteTo.
          case 130: {
            if (label_ == null) {
              Label = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Label);
            break;
          }
          case 138: {
            if (name_ == null) {
              Name = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Name);
            break;
          }
          case 146: {
            if (pageFilePresent_ == null) {
              PageFilePresent = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(PageFilePresent);
            break;
          }
          case 154: {
            if (supportsDiskQuotas_ == null) {
              SupportsDiskQuotas = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(SupportsDiskQuotas);
            break;
          }
          case 162: {
            if (supportsFileBasedCompression_ == null) {
              SupportsFileBasedCompression = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(SupportsFileBasedCompression);
            break;
          }
          // Tag 170, field 21, the highest known field; any larger tag goes to the default branch
          // above.
          case 170: {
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
