using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Ralvorix.Asset.GRPC
{
  public sealed class MacDiskVolume : IMessage<MacDiskVolume>, IEquatable<MacDiskVolume>, IDeepCloneable<MacDiskVolume>, IBufferMessage {
    private static readonly MessageParser<MacDiskVolume> _parser = new MessageParser<MacDiskVolume>(() => new MacDiskVolume());
    private UnknownFieldSet _unknownFields;

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public static MessageParser<MacDiskVolume> Parser { get { return _parser; } }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public static MessageDescriptor Descriptor {
      get { return AssetReflection.Descriptor.MessageTypes[617]; }
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public MacDiskVolume() {
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public MacDiskVolume(MacDiskVolume other) : this() {
      macDiskVolumeId_ = other.macDiskVolumeId_ != null ? other.macDiskVolumeId_.Clone() : null;
      name_ = other.name_ != null ? other.name_.Clone() : null;
      bsdName_ = other.bsdName_ != null ? other.bsdName_.Clone() : null;
      fileSystem_ = other.fileSystem_ != null ? other.fileSystem_.Clone() : null;
      freeSpace_ = other.freeSpace_ != null ? other.freeSpace_.Clone() : null;
      freeSpaceInBytes_ = other.freeSpaceInBytes_ != null ? other.freeSpaceInBytes_.Clone() : null;
      ioContent_ = other.ioContent_ != null ? other.ioContent_.Clone() : null;
      mountPoint_ = other.mountPoint_ != null ? other.mountPoint_.Clone() : null;
      size_ = other.size_ != null ? other.size_.Clone() : null;
      sizeInBytes_ = other.sizeInBytes_ != null ? other.sizeInBytes_.Clone() : null;
      volumeUuid_ = other.volumeUuid_ != null ? other.volumeUuid_.Clone() : null;
      writable_ = other.writable_ != null ? other.writable_.Clone() : null;
      _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public MacDiskVolume Clone() {
      return new MacDiskVolume(this);
    }

    public const int MacDiskVolumeIdFieldNumber = 1;
    private Ralvorix.Stream.GRPC.NullableString macDiskVolumeId_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public Ralvorix.Stream.GRPC.NullableString MacDiskVolumeId {
      get { return macDiskVolumeId_; }
      set { macDiskVolumeId_ = value; }
    }

    public const int NameFieldNumber = 2;
    private Ralvorix.Stream.GRPC.NullableString name_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public Ralvorix.Stream.GRPC.NullableString Name {
      get { return name_; }
      set { name_ = value; }
    }

    public const int BsdNameFieldNumber = 3;
    private Ralvorix.Stream.GRPC.NullableString bsdName_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public Ralvorix.Stream.GRPC.NullableString BsdName {
      get { return bsdName_; }
      set { bsdName_ = value; }
    }

    public const int FileSystemFieldNumber = 4;
    private Ralvorix.Stream.GRPC.NullableString fileSystem_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public Ralvorix.Stream.GRPC.NullableString FileSystem {
      get { return fileSystem_; }
      set { fileSystem_ = value; }
    }

    public const int FreeSpaceFieldNumber = 5;
    private Ralvorix.Stream.GRPC.NullableString freeSpace_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public Ralvorix.Stream.GRPC.NullableString FreeSpace {
      get { return freeSpace_; }
      set { freeSpace_ = value; }
    }

    public const int FreeSpaceInBytesFieldNumber = 6;
    private NullableInt64 freeSpaceInBytes_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public NullableInt64 FreeSpaceInBytes {
      get { return freeSpaceInBytes_; }
      set { freeSpaceInBytes_ = value; }
    }

    public const int IoContentFieldNumber = 7;
    private Ralvorix.Stream.GRPC.NullableString ioContent_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public Ralvorix.Stream.GRPC.NullableString IoContent {
      get { return ioContent_; }
      set { ioContent_ = value; }
    }

    public const int MountPointFieldNumber = 8;
    private Ralvorix.Stream.GRPC.NullableString mountPoint_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public Ralvorix.Stream.GRPC.NullableString MountPoint {
      get { return mountPoint_; }
      set { mountPoint_ = value; }
    }

    public const int SizeFieldNumber = 9;
    private Ralvorix.Stream.GRPC.NullableString size_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public Ralvorix.Stream.GRPC.NullableString Size {
      get { return size_; }
      set { size_ = value; }
    }

    public const int SizeInBytesFieldNumber = 10;
    private NullableInt64 sizeInBytes_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public NullableInt64 SizeInBytes {
      get { return sizeInBytes_; }
      set { sizeInBytes_ = value; }
    }

    public const int VolumeUuidFieldNumber = 11;
    private Ralvorix.Stream.GRPC.NullableString volumeUuid_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public Ralvorix.Stream.GRPC.NullableString VolumeUuid {
      get { return volumeUuid_; }
      set { volumeUuid_ = value; }
    }

    public const int WritableFieldNumber = 12;
    private NullableBool writable_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public NullableBool Writable {
      get { return writable_; }
      set { writable_ = value; }
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as MacDiskVolume);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public bool Equals(MacDiskVolume other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(MacDiskVolumeId, other.MacDiskVolumeId)) return false;
      if (!object.Equals(Name, other.Name)) return false;
      if (!object.Equals(BsdName, other.BsdName)) return false;
      if (!object.Equals(FileSystem, other.FileSystem)) return false;
      if (!object.Equals(FreeSpace, other.FreeSpace)) return false;
      if (!object.Equals(FreeSpaceInBytes, other.FreeSpaceInBytes)) return false;
      if (!object.Equals(IoContent, other.IoContent)) return false;
      if (!object.Equals(MountPoint, other.MountPoint)) return false;
      if (!object.Equals(Size, other.Size)) return false;
      if (!object.Equals(SizeInBytes, other.SizeInBytes)) return false;
      if (!object.Equals(VolumeUuid, other.VolumeUuid)) return false;
      if (!object.Equals(Writable, other.Writable)) return false;
      return object.Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (macDiskVolumeId_ != null) hash ^= MacDiskVolumeId.GetHashCode();
      if (name_ != null) hash ^= Name.GetHashCode();
      if (bsdName_ != null) hash ^= BsdName.GetHashCode();
      if (fileSystem_ != null) hash ^= FileSystem.GetHashCode();
      if (freeSpace_ != null) hash ^= FreeSpace.GetHashCode();
      if (freeSpaceInBytes_ != null) hash ^= FreeSpaceInBytes.GetHashCode();
      if (ioContent_ != null) hash ^= IoContent.GetHashCode();
      if (mountPoint_ != null) hash ^= MountPoint.GetHashCode();
      if (size_ != null) hash ^= Size.GetHashCode();
      if (sizeInBytes_ != null) hash ^= SizeInBytes.GetHashCode();
      if (volumeUuid_ != null) hash ^= VolumeUuid.GetHashCode();
      if (writable_ != null) hash ^= Writable.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override string ToString() {
      return JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void WriteTo(CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    void IBufferMessage.InternalWriteTo(ref WriteContext output) {
      if (macDiskVolumeId_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(MacDiskVolumeId);
      }
      if (name_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Name);
      }
      if (bsdName_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(BsdName);
      }
      if (fileSystem_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(FileSystem);
      }
      if (freeSpace_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(FreeSpace);
      }
      if (freeSpaceInBytes_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(FreeSpaceInBytes);
      }
      if (ioContent_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(IoContent);
      }
      if (mountPoint_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(MountPoint);
      }
      if (size_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(Size);
      }
      if (sizeInBytes_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(SizeInBytes);
      }
      if (volumeUuid_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(VolumeUuid);
      }
      if (writable_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(Writable);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (macDiskVolumeId_ != null) {
        size += 1 + CodedOutputStream.ComputeMessageSize(MacDiskVolumeId);
      }
      if (name_ != null) {
        size += 1 + CodedOutputStream.ComputeMessageSize(Name);
      }
      if (bsdName_ != null) {
        size += 1 + CodedOutputStream.ComputeMessageSize(BsdName);
      }
      if (fileSystem_ != null) {
        size += 1 + CodedOutputStream.ComputeMessageSize(FileSystem);
      }
      if (freeSpace_ != null) {
        size += 1 + CodedOutputStream.ComputeMessageSize(FreeSpace);
      }
      if (freeSpaceInBytes_ != null) {
        size += 1 + CodedOutputStream.ComputeMessageSize(FreeSpaceInBytes);
      }
      if (ioContent_ != null) {
        size += 1 + CodedOutputStream.ComputeMessageSize(IoContent);
      }
      if (mountPoint_ != null) {
        size += 1 + CodedOutputStream.ComputeMessageSize(MountPoint);
      }
      if (size_ != null) {
        size += 1 + CodedOutputStream.ComputeMessageSize(Size);
      }
      if (sizeInBytes_ != null) {
        size += 1 + CodedOutputStream.ComputeMessageSize(SizeInBytes);
      }
      if (volumeUuid_ != null) {
        size += 1 + CodedOutputStream.ComputeMessageSize(VolumeUuid);
      }
      if (writable_ != null) {
        size += 1 + CodedOutputStream.ComputeMessageSize(Writable);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void MergeFrom(MacDiskVolume other) {
      if (other == null) {
        return;
      }
      if (other.macDiskVolumeId_ != null) {
        if (macDiskVolumeId_ == null) {
          MacDiskVolumeId = new Ralvorix.Stream.GRPC.NullableString();
        }
        MacDiskVolumeId.MergeFrom(other.MacDiskVolumeId);
      }
      if (other.name_ != null) {
        if (name_ == null) {
          Name = new Ralvorix.Stream.GRPC.NullableString();
        }
        Name.MergeFrom(other.Name);
      }
      if (other.bsdName_ != null) {
        if (bsdName_ == null) {
          BsdName = new Ralvorix.Stream.GRPC.NullableString();
        }
        BsdName.MergeFrom(other.BsdName);
      }
      if (other.fileSystem_ != null) {
        if (fileSystem_ == null) {
          FileSystem = new Ralvorix.Stream.GRPC.NullableString();
        }
        FileSystem.MergeFrom(other.FileSystem);
      }
      if (other.freeSpace_ != null) {
        if (freeSpace_ == null) {
          FreeSpace = new Ralvorix.Stream.GRPC.NullableString();
        }
        FreeSpace.MergeFrom(other.FreeSpace);
      }
      if (other.freeSpaceInBytes_ != null) {
        if (freeSpaceInBytes_ == null) {
          FreeSpaceInBytes = new NullableInt64();
        }
        FreeSpaceInBytes.MergeFrom(other.FreeSpaceInBytes);
      }
      if (other.ioContent_ != null) {
        if (ioContent_ == null) {
          IoContent = new Ralvorix.Stream.GRPC.NullableString();
        }
        IoContent.MergeFrom(other.IoContent);
      }
      if (other.mountPoint_ != null) {
        if (mountPoint_ == null) {
          MountPoint = new Ralvorix.Stream.GRPC.NullableString();
        }
        MountPoint.MergeFrom(other.MountPoint);
      }
      if (other.size_ != null) {
        if (size_ == null) {
          Size = new Ralvorix.Stream.GRPC.NullableString();
        }
        Size.MergeFrom(other.Size);
      }
      if (other.sizeInBytes_ != null) {
        if (sizeInBytes_ == null) {
          SizeInBytes = new NullableInt64();
        }
        SizeInBytes.MergeFrom(other.SizeInBytes);
      }
      if (other.volumeUuid_ != null) {
        if (volumeUuid_ == null) {
          VolumeUuid = new Ralvorix.Stream.GRPC.NullableString();
        }
        VolumeUuid.MergeFrom(other.VolumeUuid);
      }
      if (other.writable_ != null) {
        if (writable_ == null) {
          Writable = new NullableBool();
        }
        Writable.MergeFrom(other.Writable);
      }
      _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void MergeFrom(CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    void IBufferMessage.InternalMergeFrom(ref ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch (tag) {
          default:
            _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            if (macDiskVolumeId_ == null) {
              MacDiskVolumeId = new Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(MacDiskVolumeId);
            break;
          }
          case 18: {
            if (name_ == null) {
              Name = new Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Name);
            break;
          }
          case 26: {
            if (bsdName_ == null) {
              BsdName = new Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(BsdName);
            break;
          }
          case 34: {
            if (fileSystem_ == null) {
              FileSystem = new Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(FileSystem);
            break;
          }
          case 42: {
            if (freeSpace_ == null) {
              FreeSpace = new Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(FreeSpace);
            break;
          }
          case 50: {
            if (freeSpaceInBytes_ == null) {
              FreeSpaceInBytes = new NullableInt64();
            }
            input.ReadMessage(FreeSpaceInBytes);
            break;
          }
          case 58: {
            if (ioContent_ == null) {
              IoContent = new Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(IoContent);
            break;
          }
          case 66: {
            if (mountPoint_ == null) {
              MountPoint = new Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(MountPoint);
            break;
          }
          case 74: {
            if (size_ == null) {
              Size = new Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Size);
            break;
          }
          case 82: {
            if (sizeInBytes_ == null) {
              SizeInBytes = new NullableInt64();
            }
            input.ReadMessage(SizeInBytes);
            break;
          }
          case 90: {
            if (volumeUuid_ == null) {
              VolumeUuid = new Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(VolumeUuid);
            break;
          }
          case 98: {
            if (writable_ == null) {
              Writable = new NullableBool();
            }
            input.ReadMessage(Writable);
            break;
          }
        }
      }
    }
  }
}
