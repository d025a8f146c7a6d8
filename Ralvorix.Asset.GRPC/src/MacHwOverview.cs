/*
 * Holds one record of fifteen optional hardware properties, each carried as a nested wrapper
 * message (NullableString, or NullableInt64 for the two counts), and converts it to and from the
 * protobuf binary format. A field counts as absent when its backing reference is null. Absent
 * fields are skipped when writing, sizing and hashing, and two nulls compare equal. Writing goes
 * WriteTo → InternalWriteTo, parsing goes Parser or MergeFrom(CodedInputStream) →
 * InternalMergeFrom, and CalculateSize must match the bytes InternalWriteTo emits. Tags no case
 * recognizes are kept in _unknownFields and written back after the known fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  /// <summary>
  /// Mutable message type: every setter and merge writes the backing fields in place. It implements
  /// IBufferMessage so the library's reader and writer can call InternalMergeFrom and
  /// InternalWriteTo directly instead of going through the stream-based overloads.
  /// </summary>
  public sealed class MacHwOverview : pb::IMessage<MacHwOverview>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser whose factory builds a fresh empty instance for each parse, so a parsed
    /// message starts with every field null and shares no state with other parsed messages.
    /// </summary>
    private static readonly pb::MessageParser<MacHwOverview> _parser = new pb::MessageParser<MacHwOverview>(() => new MacHwOverview());
    /// <summary>
    /// Stays null until a parse or merge meets a tag outside the fifteen known ones. Once set, it
    /// is cloned, compared, hashed, sized and re-emitted along with the known fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Entry point for decoding, for example MacHwOverview.Parser.ParseFrom(bytes), which creates
    /// an instance through the factory above and fills it via InternalMergeFrom.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<MacHwOverview> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the schema up by position in AssetReflection's message list, so this index stays
      // correct only while that list holds this message at that slot.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[602]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Instance view of the same static descriptor, so code that holds the object only as an
      // IMessage can still reach the schema for reflection or JSON formatting.
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every field null, that is absent. An empty instance therefore writes zero bytes,
    /// CalculateSize returns 0, and GetHashCode returns 1.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public MacHwOverview() {
    }

    /// <summary>
    /// Copy constructor: each set wrapper is replaced by the result of its own Clone, and each
    /// absent one stays null. For example, copying a message with only SerialNumber set yields one
    /// cloned wrapper and fourteen null fields.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public MacHwOverview(MacHwOverview other) : this() {
      macHwOverviewId_ = other.macHwOverviewId_ != null ? other.macHwOverviewId_.Clone() : null;
      machineName_ = other.machineName_ != null ? other.machineName_.Clone() : null;
      machineModel_ = other.machineModel_ != null ? other.machineModel_.Clone() : null;
      cpuType_ = other.cpuType_ != null ? other.cpuType_.Clone() : null;
      nrOfCpUs_ = other.nrOfCpUs_ != null ? other.nrOfCpUs_.Clone() : null;
      cpuSpeed_ = other.cpuSpeed_ != null ? other.cpuSpeed_.Clone() : null;
      l2CachePerCpu_ = other.l2CachePerCpu_ != null ? other.l2CachePerCpu_.Clone() : null;
      memory_ = other.memory_ != null ? other.memory_.Clone() : null;
      busSpeed_ = other.busSpeed_ != null ? other.busSpeed_.Clone() : null;
      bootRomVersion_ = other.bootRomVersion_ != null ? other.bootRomVersion_.Clone() : null;
      serialNumber_ = other.serialNumber_ != null ? other.serialNumber_.Clone() : null;
      packages_ = other.packages_ != null ? other.packages_.Clone() : null;
      platformUuId_ = other.platformUuId_ != null ? other.platformUuId_.Clone() : null;
      smcVersionSystem_ = other.smcVersionSystem_ != null ? other.smcVersionSystem_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      // Unknown fields are cloned too, so data under tags this class does not recognize survives
      // the copy and is written again by the copy.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public MacHwOverview Clone() {
      // Goes through the copy constructor, so reassigning a property on the clone never changes
      // this instance's fields.
      return new MacHwOverview(this);
    }

    /// <summary>Field number for the "macHwOverviewId" field.</summary>
    public const int MacHwOverviewIdFieldNumber = 1;
    /// <summary>
    /// Backing reference for field 1; null means absent. Every field below follows the same pattern
    /// with its own number and one wrapper object per field.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString macHwOverviewId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString MacHwOverviewId {
      get { return macHwOverviewId_; }
      set {
        // Stores the given reference as-is, with no null check and no copy. Assigning null clears
        // the field so it is no longer written. Assigning a wrapper that another message also
        // holds makes later changes to that wrapper visible through both.
        macHwOverviewId_ = value;
      }
    }

    /// <summary>Field number for the "machineName" field.</summary>
    public const int MachineNameFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString machineName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString MachineName {
      get { return machineName_; }
      set {
        machineName_ = value;
      }
    }

    /// <summary>Field number for the "machineModel" field.</summary>
    public const int MachineModelFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString machineModel_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString MachineModel {
      get { return machineModel_; }
      set {
        machineModel_ = value;
      }
    }

    /// <summary>Field number for the "cpuType" field.</summary>
    public const int CpuTypeFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString cpuType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CpuType {
      get { return cpuType_; }
      set {
        cpuType_ = value;
      }
    }

    /// <summary>Field number for the "nrOfCPUs" field.</summary>
    public const int NrOfCpUsFieldNumber = 5;
    /// <summary>
    /// Field 5 is one of two fields typed NullableInt64 from this namespace; the others use
    /// NullableString from Ralvorix.Stream.GRPC. On the wire it is still a length-delimited nested
    /// message.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableInt64 nrOfCpUs_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableInt64 NrOfCpUs {
      get { return nrOfCpUs_; }
      set {
        nrOfCpUs_ = value;
      }
    }

    /// <summary>Field number for the "cpuSpeed" field.</summary>
    public const int CpuSpeedFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString cpuSpeed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CpuSpeed {
      get { return cpuSpeed_; }
      set {
        cpuSpeed_ = value;
      }
    }

    /// <summary>Field number for the "l2CachePerCPU" field.</summary>
    public const int L2CachePerCpuFieldNumber = 7;
    private global::Ralvorix.Stream.GRPC.NullableString l2CachePerCpu_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString L2CachePerCpu {
      get { return l2CachePerCpu_; }
      set {
        l2CachePerCpu_ = value;
      }
    }

    /// <summary>Field number for the "memory" field.</summary>
    public const int MemoryFieldNumber = 8;
    private global::Ralvorix.Stream.GRPC.NullableString memory_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Memory {
      get { return memory_; }
      set {
        memory_ = value;
      }
    }

    /// <summary>Field number for the "busSpeed" field.</summary>
    public const int BusSpeedFieldNumber = 9;
    private global::Ralvorix.Stream.GRPC.NullableString busSpeed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString BusSpeed {
      get { return busSpeed_; }
      set {
        busSpeed_ = value;
      }
    }

    /// <summary>Field number for the "bootRomVersion" field.</summary>
    public const int BootRomVersionFieldNumber = 10;
    private global::Ralvorix.Stream.GRPC.NullableString bootRomVersion_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString BootRomVersion {
      get { return bootRomVersion_; }
      set {
        bootRomVersion_ = value;
      }
    }

    /// <summary>Field number for the "serialNumber" field.</summary>
    public const int SerialNumberFieldNumber = 11;
    private global::Ralvorix.Stream.GRPC.NullableString serialNumber_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString SerialNumber {
      get { return serialNumber_; }
      set {
        serialNumber_ = value;
      }
    }

    /// <summary>Field number for the "packages" field.</summary>
    public const int PackagesFieldNumber = 12;
    /// <summary>
    /// Field 12 is the second NullableInt64 field. Merging and parsing create this type, not a
    /// NullableString, when the slot is empty.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableInt64 packages_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableInt64 Packages {
      get { return packages_; }
      set {
        packages_ = value;
      }
    }

    /// <summary>Field number for the "platformUuId" field.</summary>
    public const int PlatformUuIdFieldNumber = 13;
    private global::Ralvorix.Stream.GRPC.NullableString platformUuId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString PlatformUuId {
      get { return platformUuId_; }
      set {
        platformUuId_ = value;
      }
    }

    /// <summary>Field number for the "smcVersionSystem" field.</summary>
    public const int SmcVersionSystemFieldNumber = 14;
    private global::Ralvorix.Stream.GRPC.NullableString smcVersionSystem_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString SmcVersionSystem {
      get { return smcVersionSystem_; }
      set {
        smcVersionSystem_ = value;
      }
    }

    /// <summary>Field number for the "lastChanged" field.</summary>
    public const int LastChangedFieldNumber = 15;
    /// <summary>
    /// Field 15 has the highest number here. Its tag 122 is still below 128, which keeps every tag
    /// in this class to a single byte.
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
      // The `as` cast turns null and any object of another type into null, which the typed
      // overload then rejects with false.
      return Equals(other as MacHwOverview);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(MacHwOverview other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a null against a set wrapper as different. An
      // absent field therefore never equals a present wrapper, even an empty one, and the set
      // wrappers are compared through their own Equals.
      if (!object.Equals(MacHwOverviewId, other.MacHwOverviewId)) return false;
      if (!object.Equals(MachineName, other.MachineName)) return false;
      if (!object.Equals(MachineModel, other.MachineModel)) return false;
      if (!object.Equals(CpuType, other.CpuType)) return false;
      if (!object.Equals(NrOfCpUs, other.NrOfCpUs)) return false;
      if (!object.Equals(CpuSpeed, other.CpuSpeed)) return false;
      if (!object.Equals(L2CachePerCpu, other.L2CachePerCpu)) return false;
      if (!object.Equals(Memory, other.Memory)) return false;
      if (!object.Equals(BusSpeed, other.BusSpeed)) return false;
      if (!object.Equals(BootRomVersion, other.BootRomVersion)) return false;
      if (!object.Equals(SerialNumber, other.SerialNumber)) return false;
      if (!object.Equals(Packages, other.Packages)) return false;
      if (!object.Equals(PlatformUuId, other.PlatformUuId)) return false;
      if (!object.Equals(SmcVersionSystem, other.SmcVersionSystem)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      // Unknown fields take part, so two messages with the same known values but different
      // unrecognized data are unequal. When both sides have none, the two nulls compare equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field; absent fields add nothing, which
      // mirrors how Equals treats two nulls. Because XOR ignores order, swapping equal-typed
      // values between two fields, such as MachineName and MachineModel, leaves the hash
      // unchanged. A message with one field of hash h gets 1 ^ h.
      int hash = 1;
      if (macHwOverviewId_ != null) hash ^= MacHwOverviewId.GetHashCode();
      if (machineName_ != null) hash ^= MachineName.GetHashCode();
      if (machineModel_ != null) hash ^= MachineModel.GetHashCode();
      if (cpuType_ != null) hash ^= CpuType.GetHashCode();
      if (nrOfCpUs_ != null) hash ^= NrOfCpUs.GetHashCode();
      if (cpuSpeed_ != null) hash ^= CpuSpeed.GetHashCode();
      if (l2CachePerCpu_ != null) hash ^= L2CachePerCpu.GetHashCode();
      if (memory_ != null) hash ^= Memory.GetHashCode();
      if (busSpeed_ != null) hash ^= BusSpeed.GetHashCode();
      if (bootRomVersion_ != null) hash ^= BootRomVersion.GetHashCode();
      if (serialNumber_ != null) hash ^= SerialNumber.GetHashCode();
      if (packages_ != null) hash ^= Packages.GetHashCode();
      if (platformUuId_ != null) hash ^= PlatformUuId.GetHashCode();
      if (smcVersionSystem_ != null) hash ^= SmcVersionSystem.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Builds the library's diagnostic JSON text of the message, which suits logs and debugging
      // output.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands off to the library, which calls InternalWriteTo below through the IBufferMessage
      // interface.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (macHwOverviewId_ != null) {
        // Tag 10 is field 1 shifted left three bits with wire type 2 (length-delimited) in the low
        // bits: 1 << 3 | 2. Every tag below follows the same formula.
        output.WriteRawTag(10);
        output.WriteMessage(MacHwOverviewId);
      }
      if (machineName_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(MachineName);
      }
      if (machineModel_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(MachineModel);
      }
      if (cpuType_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(CpuType);
      }
      if (nrOfCpUs_ != null) {
        // 42 = 5 << 3 | 2. The NullableInt64 wrapper uses the same length-delimited wire type as
        // the string wrappers.
        output.WriteRawTag(42);
        output.WriteMessage(NrOfCpUs);
      }
      if (cpuSpeed_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(CpuSpeed);
      }
      if (l2CachePerCpu_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(L2CachePerCpu);
      }
      if (memory_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(Memory);
      }
      if (busSpeed_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(BusSpeed);
      }
      if (bootRomVersion_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(BootRomVersion);
      }
      if (serialNumber_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(SerialNumber);
      }
      if (packages_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(Packages);
      }
      if (platformUuId_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(PlatformUuId);
      }
      if (smcVersionSystem_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(SmcVersionSystem);
      }
      if (lastChanged_ != null) {
        // 122 = 15 << 3 | 2, the last known tag written.
        output.WriteRawTag(122);
        output.WriteMessage(LastChanged);
      }
      if (_unknownFields != null) {
        // Unrecognized data is appended after the known fields, so data read under tags this class
        // does not know survives a parse-and-write round trip.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (macHwOverviewId_ != null) {
        // The 1 is the single tag byte, which holds because every tag here is below 128.
        // ComputeMessageSize adds the varint length prefix to the wrapper's own size. For example,
        // a wrapper whose body is 5 bytes costs 1 + 1 + 5 = 7.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MacHwOverviewId);
      }
      if (machineName_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MachineName);
      }
      if (machineModel_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MachineModel);
      }
      if (cpuType_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CpuType);
      }
      if (nrOfCpUs_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(NrOfCpUs);
      }
      if (cpuSpeed_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CpuSpeed);
      }
      if (l2CachePerCpu_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(L2CachePerCpu);
      }
      if (memory_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Memory);
      }
      if (busSpeed_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BusSpeed);
      }
      if (bootRomVersion_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BootRomVersion);
      }
      if (serialNumber_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SerialNumber);
      }
      if (packages_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Packages);
      }
      if (platformUuId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PlatformUuId);
      }
      if (smcVersionSystem_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SmcVersionSystem);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      if (_unknownFields != null) {
        // The unknown set reports its own size, including its tags, so nothing is added for it
        // here.
        size += _unknownFields.CalculateSize();
      }
      // With no fields and no unknown data, this stays 0, matching the empty output of
      // InternalWriteTo.
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(MacHwOverview other) {
      if (other == null) {
        return;
      }
      if (other.macHwOverviewId_ != null) {
        // Creates an empty wrapper first so the merge below has a target. This instance never
        // takes other's wrapper reference itself.
        if (macHwOverviewId_ == null) {
          MacHwOverviewId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        // An existing wrapper is combined through the wrapper's own MergeFrom rather than being
        // replaced by other's object.
        MacHwOverviewId.MergeFrom(other.MacHwOverviewId);
      }
      if (other.machineName_ != null) {
        if (machineName_ == null) {
          MachineName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        MachineName.MergeFrom(other.MachineName);
      }
      if (other.machineModel_ != null) {
        if (machineModel_ == null) {
          MachineModel = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        MachineModel.MergeFrom(other.MachineModel);
      }
      if (other.cpuType_ != null) {
        if (cpuType_ == null) {
          CpuType = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CpuType.MergeFrom(other.CpuType);
      }
      if (other.nrOfCpUs_ != null) {
        if (nrOfCpUs_ == null) {
          NrOfCpUs = new global::Ralvorix.Asset.GRPC.NullableInt64();
        }
        NrOfCpUs.MergeFrom(other.NrOfCpUs);
      }
      if (other.cpuSpeed_ != null) {
        if (cpuSpeed_ == null) {
          CpuSpeed = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CpuSpeed.MergeFrom(other.CpuSpeed);
      }
      if (other.l2CachePerCpu_ != null) {
        if (l2CachePerCpu_ == null) {
          L2CachePerCpu = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        L2CachePerCpu.MergeFrom(other.L2CachePerCpu);
      }
      if (other.memory_ != null) {
        if (memory_ == null) {
          Memory = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Memory.MergeFrom(other.Memory);
      }
      if (other.busSpeed_ != null) {
        if (busSpeed_ == null) {
          BusSpeed = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        BusSpeed.MergeFrom(other.BusSpeed);
      }
      if (other.bootRomVersion_ != null) {
        if (bootRomVersion_ == null) {
          BootRomVersion = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        BootRomVersion.MergeFrom(other.BootRomVersion);
      }
      if (other.serialNumber_ != null) {
        if (serialNumber_ == null) {
          SerialNumber = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        SerialNumber.MergeFrom(other.SerialNumber);
      }
      if (other.packages_ != null) {
        if (packages_ == null) {
          Packages = new global::Ralvorix.Asset.GRPC.NullableInt64();
        }
        Packages.MergeFrom(other.Packages);
      }
      if (other.platformUuId_ != null) {
        if (platformUuId_ == null) {
          PlatformUuId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        PlatformUuId.MergeFrom(other.PlatformUuId);
      }
      if (other.smcVersionSystem_ != null) {
        if (smcVersionSystem_ == null) {
          SmcVersionSystem = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        SmcVersionSystem.MergeFrom(other.SmcVersionSystem);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      // Combines both unknown sets; the result stays null only when both sides are null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads the stream through InternalMergeFrom. Values already in this instance are kept and
      // overlaid, so call it on a fresh instance to get only what the input holds.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Each tag packs the field
      // number and the wire type, so the switch matches both at once.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed is stored as unknown instead of failing the parse. This includes
            // a known field number sent with another wire type, such as tag 8 (1 << 3 | 0, field 1
            // as a varint).
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // Reuses an existing wrapper, so a field that appears twice in the input is read into
            // the same object rather than the second occurrence replacing the first, consistent
            // with MergeFrom(MacHwOverview).
            if (macHwOverviewId_ == null) {
              MacHwOverviewId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(MacHwOverviewId);
            break;
          }
          case 18: {
            if (machineName_ == null) {
              MachineName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(MachineName);
            break;
          }
          case 26: {
            if (machineModel_ == null) {
              MachineModel = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(MachineModel);
            break;
          }
          case 34: {
            if (cpuType_ == null) {
              CpuType = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CpuType);
            break;
          }
          case 42: {
            // Tag 42 is field 5. The target created here is a NullableInt64, unlike the string
            // wrappers in the neighbouring cases.
            if (nrOfCpUs_ == null) {
              NrOfCpUs = new global::Ralvorix.Asset.GRPC.NullableInt64();
            }
            input.ReadMessage(NrOfCpUs);
            break;
          }
          case 50: {
            if (cpuSpeed_ == null) {
              CpuSpeed = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CpuSpeed);
            break;
          }
          case 58: {
            if (l2CachePerCpu_ == null) {
              L2CachePerCpu = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(L2CachePerCpu);
            break;
          }
          case 66: {
            if (memory_ == null) {
              Memory = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Memory);
            break;
          }
          case 74: {
            if (busSpeed_ == null) {
              BusSpeed = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(BusSpeed);
            break;
          }
          case 82: {
            if (bootRomVersion_ == null) {
              BootRomVersion = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(BootRomVersion);
            break;
          }
          case 90: {
            if (serialNumber_ == null) {
              SerialNumber = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(SerialNumber);
            break;
          }
          case 98: {
            // Tag 98 is field 12 (12 << 3 | 2), the other NullableInt64 slot.
            if (packages_ == null) {
              Packages = new global::Ralvorix.Asset.GRPC.NullableInt64();
            }
            input.ReadMessage(Packages);
            break;
          }
          case 106: {
            if (platformUuId_ == null) {
              PlatformUuId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(PlatformUuId);
            break;
          }
          case 114: {
            if (smcVersionSystem_ == null) {
              SmcVersionSystem = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(SmcVersionSystem);
            break;
          }
          case 122: {
            // Tag 122 is field 15, the last known case. Anything with a higher number falls to the
            // default branch above.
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
