/*
 * OperatingSystemRecoveryConfiguration is a Protocol Buffers message with eleven optional fields,
 * each held in a small wrapper message (NullableString, NullableBool or NullableFloat), where a
 * null wrapper means the field is absent. Incoming bytes go through MergeFrom(CodedInputStream)
 * into InternalMergeFrom, which reads tags one by one and fills the matching wrapper. Outgoing
 * bytes go through WriteTo into InternalWriteTo, in ascending field order. CalculateSize must
 * agree byte for byte with InternalWriteTo. Any tag the parser does not recognise is kept in
 * _unknownFields, so a parse followed by a write carries it through unchanged.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  /// <summary>
  /// The class implements IBufferMessage, so the library serialises it through the ref WriteContext
  /// and ParseContext methods further down rather than through the stream overloads alone.
  /// </summary>
  public sealed class OperatingSystemRecoveryConfiguration : pb::IMessage<OperatingSystemRecoveryConfiguration>, pb::IBufferMessage {
    /// <summary>
    /// The shared parser builds each result by calling the parameterless constructor and then
    /// merging the input into that empty instance.
    /// </summary>
    private static readonly pb::MessageParser<OperatingSystemRecoveryConfiguration> _parser = new pb::MessageParser<OperatingSystemRecoveryConfiguration>(() => new OperatingSystemRecoveryConfiguration());
    /// <summary>
    /// Stays null until the first unrecognised tag arrives; Equals, GetHashCode, the writer and the
    /// size count all accept null here.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<OperatingSystemRecoveryConfiguration> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is looked up by position in the file's message list, so this index has to
      // match where the message is declared in the schema.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[630]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public OperatingSystemRecoveryConfiguration() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public OperatingSystemRecoveryConfiguration(OperatingSystemRecoveryConfiguration other) : this() {
      // Each wrapper is cloned rather than shared, so a later change to a wrapper on the copy does
      // not reach the source. A null wrapper stays null, so an absent field stays absent.
      operatingSystemRecoveryConfigurationId_ = other.operatingSystemRecoveryConfigurationId_ != null ? other.operatingSystemRecoveryConfigurationId_.Clone() : null;
      autoReboot_ = other.autoReboot_ != null ? other.autoReboot_.Clone() : null;
      debugFilepath_ = other.debugFilepath_ != null ? other.debugFilepath_.Clone() : null;
      debugInfoType_ = other.debugInfoType_ != null ? other.debugInfoType_.Clone() : null;
      kernelDumpOnly_ = other.kernelDumpOnly_ != null ? other.kernelDumpOnly_.Clone() : null;
      miniDumpDirectory_ = other.miniDumpDirectory_ != null ? other.miniDumpDirectory_.Clone() : null;
      overwriteExistingDebugFile_ = other.overwriteExistingDebugFile_ != null ? other.overwriteExistingDebugFile_.Clone() : null;
      sendAdminAlert_ = other.sendAdminAlert_ != null ? other.sendAdminAlert_.Clone() : null;
      writeDebugInfo_ = other.writeDebugInfo_ != null ? other.writeDebugInfo_.Clone() : null;
      writeToSystemlog_ = other.writeToSystemlog_ != null ? other.writeToSystemlog_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      // The unknown fields are copied as well, so a copy serialises to the same bytes as its
      // source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public OperatingSystemRecoveryConfiguration Clone() {
      // Returns a deep copy made by the copy constructor above.
      return new OperatingSystemRecoveryConfiguration(this);
    }

    /// <summary>Field number for the "operatingSystemRecoveryConfigurationId" field.</summary>
    public const int OperatingSystemRecoveryConfigurationIdFieldNumber = 1;
    /// <summary>
    /// A null reference here means field 1 is absent on the wire. Any non-null wrapper is written,
    /// whatever it holds.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString operatingSystemRecoveryConfigurationId_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString OperatingSystemRecoveryConfigurationId {
      get { return operatingSystemRecoveryConfigurationId_; }
      set {
        // There is no null check in this setter. Assigning null clears the field, so
        // InternalWriteTo and CalculateSize skip it. The same holds for every other property
        // below.
        operatingSystemRecoveryConfigurationId_ = value;
      }
    }

    /// <summary>Field number for the "autoReboot" field.</summary>
    public const int AutoRebootFieldNumber = 2;
    private global::Ralvorix.Asset.GRPC.NullableBool autoReboot_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool AutoReboot {
      get { return autoReboot_; }
      set {
        autoReboot_ = value;
      }
    }

    /// <summary>Field number for the "debugFilepath" field.</summary>
    public const int DebugFilepathFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString debugFilepath_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DebugFilepath {
      get { return debugFilepath_; }
      set {
        debugFilepath_ = value;
      }
    }

    /// <summary>Field number for the "debugInfoType" field.</summary>
    public const int DebugInfoTypeFieldNumber = 4;
    /// <summary>
    /// Field 4 uses the float wrapper, unlike the bool and string wrappers around it, so readers
    /// and writers on both ends must agree on that type.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableFloat debugInfoType_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat DebugInfoType {
      get { return debugInfoType_; }
      set {
        debugInfoType_ = value;
      }
    }

    /// <summary>Field number for the "kernelDumpOnly" field.</summary>
    public const int KernelDumpOnlyFieldNumber = 5;
    private global::Ralvorix.Asset.GRPC.NullableBool kernelDumpOnly_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool KernelDumpOnly {
      get { return kernelDumpOnly_; }
      set {
        kernelDumpOnly_ = value;
      }
    }

    /// <summary>Field number for the "miniDumpDirectory" field.</summary>
    public const int MiniDumpDirectoryFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString miniDumpDirectory_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString MiniDumpDirectory {
      get { return miniDumpDirectory_; }
      set {
        miniDumpDirectory_ = value;
      }
    }

    /// <summary>Field number for the "overwriteExistingDebugFile" field.</summary>
    public const int OverwriteExistingDebugFileFieldNumber = 7;
    private global::Ralvorix.Asset.GRPC.NullableBool overwriteExistingDebugFile_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool OverwriteExistingDebugFile {
      get { return overwriteExistingDebugFile_; }
      set {
        overwriteExistingDebugFile_ = value;
      }
    }

    /// <summary>Field number for the "sendAdminAlert" field.</summary>
    public const int SendAdminAlertFieldNumber = 8;
    private global::Ralvorix.Asset.GRPC.NullableBool sendAdminAlert_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool SendAdminAlert {
      get { return sendAdminAlert_; }
      set {
        sendAdminAlert_ = value;
      }
    }

    /// <summary>Field number for the "writeDebugInfo" field.</summary>
    public const int WriteDebugInfoFieldNumber = 9;
    private global::Ralvorix.Asset.GRPC.NullableBool writeDebugInfo_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool WriteDebugInfo {
      get { return writeDebugInfo_; }
      set {
        writeDebugInfo_ = value;
      }
    }

    /// <summary>Field number for the "writeToSystemlog" field.</summary>
    public const int WriteToSystemlogFieldNumber = 10;
    private global::Ralvorix.Asset.GRPC.NullableBool writeToSystemlog_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool WriteToSystemlog {
      get { return writeToSystemlog_; }
      set {
        writeToSystemlog_ = value;
      }
    }

    /// <summary>Field number for the "lastChanged" field.</summary>
    public const int LastChangedFieldNumber = 11;
    private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
      get { return lastChanged_; }
      set {
        lastChanged_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, so the typed overload returns false for it.
      return Equals(other as OperatingSystemRecoveryConfiguration);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(OperatingSystemRecoveryConfiguration other) {
      // Comparing against null is always unequal.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same instance is equal to itself without any field being compared.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals is null-safe. Two absent fields count as equal, while absent against present
      // counts as unequal. Otherwise the wrappers' own Equals decides.
      if (!object.Equals(OperatingSystemRecoveryConfigurationId, other.OperatingSystemRecoveryConfigurationId)) return false;
      if (!object.Equals(AutoReboot, other.AutoReboot)) return false;
      if (!object.Equals(DebugFilepath, other.DebugFilepath)) return false;
      if (!object.Equals(DebugInfoType, other.DebugInfoType)) return false;
      if (!object.Equals(KernelDumpOnly, other.KernelDumpOnly)) return false;
      if (!object.Equals(MiniDumpDirectory, other.MiniDumpDirectory)) return false;
      if (!object.Equals(OverwriteExistingDebugFile, other.OverwriteExistingDebugFile)) return false;
      if (!object.Equals(SendAdminAlert, other.SendAdminAlert)) return false;
      if (!object.Equals(WriteDebugInfo, other.WriteDebugInfo)) return false;
      if (!object.Equals(WriteToSystemlog, other.WriteToSystemlog)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      // Unknown fields take part in equality, so two messages with the same known fields but
      // different unrecognised data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in the hash of each present field. Absent fields add
      // nothing, so two messages that are equal under Equals get the same hash.
      int hash = 1;
      if (operatingSystemRecoveryConfigurationId_ != null) hash ^= OperatingSystemRecoveryConfigurationId.GetHashCode();
      if (autoReboot_ != null) hash ^= AutoReboot.GetHashCode();
      if (debugFilepath_ != null) hash ^= DebugFilepath.GetHashCode();
      if (debugInfoType_ != null) hash ^= DebugInfoType.GetHashCode();
      if (kernelDumpOnly_ != null) hash ^= KernelDumpOnly.GetHashCode();
      if (miniDumpDirectory_ != null) hash ^= MiniDumpDirectory.GetHashCode();
      if (overwriteExistingDebugFile_ != null) hash ^= OverwriteExistingDebugFile.GetHashCode();
      if (sendAdminAlert_ != null) hash ^= SendAdminAlert.GetHashCode();
      if (writeDebugInfo_ != null) hash ^= WriteDebugInfo.GetHashCode();
      if (writeToSystemlog_ != null) hash ^= WriteToSystemlog.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      // Unknown fields are mixed in last, which matches their part in Equals.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Produces the library's diagnostic JSON form. It is meant for logs and debugging, not as a
      // wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage passes control to InternalWriteTo below through the IBufferMessage
      // interface.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Only present fields are written. Each tag is the field number shifted left three bits,
      // OR'd with wire type 2 (length-delimited). Field 1 gives 1<<3|2 = 10.
      if (operatingSystemRecoveryConfigurationId_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(OperatingSystemRecoveryConfigurationId);
      }
      if (autoReboot_ != null) {
        // Field 2 gives 2<<3|2 = 18. Each further field adds 8, up to 90 for field 11.
        output.WriteRawTag(18);
        output.WriteMessage(AutoReboot);
      }
      if (debugFilepath_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(DebugFilepath);
      }
      if (debugInfoType_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(DebugInfoType);
      }
      if (kernelDumpOnly_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(KernelDumpOnly);
      }
      if (miniDumpDirectory_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(MiniDumpDirectory);
      }
      if (overwriteExistingDebugFile_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(OverwriteExistingDebugFile);
      }
      if (sendAdminAlert_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(SendAdminAlert);
      }
      if (writeDebugInfo_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(WriteDebugInfo);
      }
      if (writeToSystemlog_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(WriteToSystemlog);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(90);
        // Field 11 gives 11<<3|2 = 90, the last known tag.
        output.WriteMessage(LastChanged);
      }
      // Unknown fields go last, after all known fields, in the form in which they were read.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // The result must equal the number of bytes InternalWriteTo emits, because the library sizes
      // buffers and length prefixes from it.
      int size = 0;
      if (operatingSystemRecoveryConfigurationId_ != null) {
        // The leading 1 is the tag byte. Every field number here is at most 15, so each tag fits
        // in a single varint byte. ComputeMessageSize adds the wrapper's length prefix and body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(OperatingSystemRecoveryConfigurationId);
      }
      if (autoReboot_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AutoReboot);
      }
      if (debugFilepath_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DebugFilepath);
      }
      if (debugInfoType_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DebugInfoType);
      }
      if (kernelDumpOnly_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(KernelDumpOnly);
      }
      if (miniDumpDirectory_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MiniDumpDirectory);
      }
      if (overwriteExistingDebugFile_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(OverwriteExistingDebugFile);
      }
      if (sendAdminAlert_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SendAdminAlert);
      }
      if (writeDebugInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WriteDebugInfo);
      }
      if (writeToSystemlog_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WriteToSystemlog);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      if (_unknownFields != null) {
        // Unknown fields report their own encoded size, tags included.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(OperatingSystemRecoveryConfiguration other) {
      // Merging from null leaves this instance untouched.
      if (other == null) {
        return;
      }
      // A field absent on the other message leaves this one's value in place. A present field is
      // merged into this message's wrapper, creating an empty wrapper first if needed, rather than
      // replacing the existing one.
      if (other.operatingSystemRecoveryConfigurationId_ != null) {
        if (operatingSystemRecoveryConfigurationId_ == null) {
          OperatingSystemRecoveryConfigurationId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        OperatingSystemRecoveryConfigurationId.MergeFrom(other.OperatingSystemRecoveryConfigurationId);
      }
      if (other.autoReboot_ != null) {
        if (autoReboot_ == null) {
          AutoReboot = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        AutoReboot.MergeFrom(other.AutoReboot);
      }
      if (other.debugFilepath_ != null) {
        if (debugFilepath_ == null) {
          DebugFilepath = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DebugFilepath.MergeFrom(other.DebugFilepath);
      }
      if (other.debugInfoType_ != null) {
        if (debugInfoType_ == null) {
          DebugInfoType = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        DebugInfoType.MergeFrom(other.DebugInfoType);
      }
      if (other.kernelDumpOnly_ != null) {
        if (kernelDumpOnly_ == null) {
          KernelDumpOnly = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        KernelDumpOnly.MergeFrom(other.KernelDumpOnly);
      }
      if (other.miniDumpDirectory_ != null) {
        if (miniDumpDirectory_ == null) {
          MiniDumpDirectory = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        MiniDumpDirectory.MergeFrom(other.MiniDumpDirectory);
      }
      if (other.overwriteExistingDebugFile_ != null) {
        if (overwriteExistingDebugFile_ == null) {
          OverwriteExistingDebugFile = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        OverwriteExistingDebugFile.MergeFrom(other.OverwriteExistingDebugFile);
      }
      if (other.sendAdminAlert_ != null) {
        if (sendAdminAlert_ == null) {
          SendAdminAlert = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        SendAdminAlert.MergeFrom(other.SendAdminAlert);
      }
      if (other.writeDebugInfo_ != null) {
        if (writeDebugInfo_ == null) {
          WriteDebugInfo = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        WriteDebugInfo.MergeFrom(other.WriteDebugInfo);
      }
      if (other.writeToSystemlog_ != null) {
        if (writeToSystemlog_ == null) {
          WriteToSystemlog = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        WriteToSystemlog.MergeFrom(other.WriteToSystemlog);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      // The other message's unknown fields are added to this one's. If both sides were null the
      // result stays null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage passes control to InternalMergeFrom below through the IBufferMessage
      // interface.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. For a nested message this
      // happens at the end of its length-delimited range.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag without a case, including a known field number sent with a different wire
            // type, is stored in _unknownFields instead of failing the parse.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // Tag 10 is field 1 as a length-delimited message, the same value InternalWriteTo
          // writes.
          case 10: {
            // If a field appears more than once in the input, the second occurrence is read into
            // the wrapper already created. The two are merged, not replaced, which matches
            // MergeFrom(other).
            if (operatingSystemRecoveryConfigurationId_ == null) {
              OperatingSystemRecoveryConfigurationId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(OperatingSystemRecoveryConfigurationId);
            break;
          }
          case 18: {
            if (autoReboot_ == null) {
              AutoReboot = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(AutoReboot);
            break;
          }
          case 26: {
            if (debugFilepath_ == null) {
              DebugFilepath = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DebugFilepath);
            break;
          }
          case 34: {
            if (debugInfoType_ == null) {
              // The wrapper created for tag 34 must be the float type, the same type the copy
              // constructor and MergeFrom use for field 4.
              DebugInfoType = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(DebugInfoType);
            break;
          }
          case 42: {
            if (kernelDumpOnly_ == null) {
              KernelDumpOnly = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(KernelDumpOnly);
            break;
          }
          case 50: {
            if (miniDumpDirectory_ == null) {
              MiniDumpDirectory = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(MiniDumpDirectory);
            break;
          }
          case 58: {
            if (overwriteExistingDebugFile_ == null) {
              OverwriteExistingDebugFile = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(OverwriteExistingDebugFile);
            break;
          }
          case 66: {
            if (sendAdminAlert_ == null) {
              SendAdminAlert = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(SendAdminAlert);
            break;
          }
          case 74: {
            if (writeDebugInfo_ == null) {
              WriteDebugInfo = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(WriteDebugInfo);
            break;
          }
          case 82: {
            if (writeToSystemlog_ == null) {
              WriteToSystemlog = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(WriteToSystemlog);
            break;
          }
          // Tag 90 is field 11, the highest known field. Any higher tag falls to the default case.
          case 90: {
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
