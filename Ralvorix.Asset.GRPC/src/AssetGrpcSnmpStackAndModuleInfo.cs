/*
 * Defines two protobuf message classes: SnmpStackInfo, which holds three enum fields and four
 * optional wrapper-message fields, and SnmpModuleExtendedInformation, which holds two optional
 * string wrappers. Each class reads itself from the wire in InternalMergeFrom, writes itself in
 * InternalWriteTo and measures its output in CalculateSize. These three must agree on the same
 * tags and the same presence tests, or the computed length and the written bytes diverge. A field
 * left at its default (an Unknown enum member or a null wrapper) is not written, sized or hashed.
 * Unrecognized tags are kept in _unknownFields so they survive a parse-then-write round trip.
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
  public sealed partial class SnmpStackInfo : pb::IMessage<SnmpStackInfo>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory creates a fresh, empty SnmpStackInfo for each parse, which
    /// InternalMergeFrom then fills.
    /// </summary>
    private static readonly pb::MessageParser<SnmpStackInfo> _parser = new pb::MessageParser<SnmpStackInfo>(() => new SnmpStackInfo());
    /// <summary>
    /// Holds fields whose tags this class does not recognize; it stays null until such a field is
    /// read or merged, and every method here treats null as "none".
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SnmpStackInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Resolved by position in AssetReflection's descriptor list, so this index must match where
      // the message sits in that descriptor; reflection and JSON formatting rely on it.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[660]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SnmpStackInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SnmpStackInfo(SnmpStackInfo other) : this() {
      // Enums are copied by value, while each wrapper is cloned so the copy shares no mutable
      // object with other; a null wrapper stays null, so the field stays absent.
      protocol_ = other.protocol_;
      memberId_ = other.memberId_ != null ? other.memberId_.Clone() : null;
      role_ = other.role_;
      priority_ = other.priority_ != null ? other.priority_.Clone() : null;
      state_ = other.state_;
      softwareImage_ = other.softwareImage_ != null ? other.softwareImage_.Clone() : null;
      entPhysicalIndex_ = other.entPhysicalIndex_ != null ? other.entPhysicalIndex_.Clone() : null;
      // Unknown fields are cloned too, so bytes this class could not interpret are carried into
      // the copy and written again.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SnmpStackInfo Clone() {
      return new SnmpStackInfo(this);
    }

    /// <summary>Field number for the "protocol" field.</summary>
    public const int ProtocolFieldNumber = 1;
    /// <summary>
    /// Starts at Unknown (0), which counts as "not set": it is skipped when writing, sizing and
    /// hashing, and MergeFrom never copies it over a value that is set.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackProtocol protocol_ = global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackProtocol.Unknown;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackProtocol Protocol {
      get { return protocol_; }
      set {
        protocol_ = value;
      }
    }

    /// <summary>Field number for the "member_id" field.</summary>
    public const int MemberIdFieldNumber = 2;
    /// <summary>
    /// Null means absent; a non-null wrapper is written even when its own contents are empty. The
    /// setter keeps the given reference, not a copy, so a later MergeFrom into this message changes
    /// that same object.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableInt64 memberId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Asset.GRPC.NullableInt64 MemberId {
      get { return memberId_; }
      set {
        memberId_ = value;
      }
    }

    /// <summary>Field number for the "role" field.</summary>
    public const int RoleFieldNumber = 3;
    private global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackRole role_ = global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackRole.Unknown;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackRole Role {
      get { return role_; }
      set {
        role_ = value;
      }
    }

    /// <summary>Field number for the "priority" field.</summary>
    public const int PriorityFieldNumber = 4;
    /// <summary>
    /// Same presence rule as MemberId: null is absent and non-null is written, and the setter
    /// stores the instance as given.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableInt64 priority_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Asset.GRPC.NullableInt64 Priority {
      get { return priority_; }
      set {
        priority_ = value;
      }
    }

    /// <summary>Field number for the "state" field.</summary>
    public const int StateFieldNumber = 5;
    private global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackMemberState state_ = global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackMemberState.Unknown;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackMemberState State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    /// <summary>Field number for the "software_image" field.</summary>
    public const int SoftwareImageFieldNumber = 6;
    /// <summary>
    /// This wrapper comes from a different namespace than the Int64 wrappers but follows the same
    /// null-means-absent rule.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString softwareImage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Stream.GRPC.NullableString SoftwareImage {
      get { return softwareImage_; }
      set {
        softwareImage_ = value;
      }
    }

    /// <summary>Field number for the "ent_physical_index" field.</summary>
    public const int EntPhysicalIndexFieldNumber = 7;
    private global::Ralvorix.Asset.GRPC.NullableInt64 entPhysicalIndex_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Asset.GRPC.NullableInt64 EntPhysicalIndex {
      get { return entPhysicalIndex_; }
      set {
        entPhysicalIndex_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Any object that is not an SnmpStackInfo, including null, becomes null through the as cast
      // and therefore compares unequal.
      return Equals(other as SnmpStackInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SnmpStackInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Enums compare by numeric value; wrappers go through object.Equals, so two nulls are equal,
      // but a null never equals a present, empty wrapper.
      if (Protocol != other.Protocol) return false;
      if (!object.Equals(MemberId, other.MemberId)) return false;
      if (Role != other.Role) return false;
      if (!object.Equals(Priority, other.Priority)) return false;
      if (State != other.State) return false;
      if (!object.Equals(SoftwareImage, other.SoftwareImage)) return false;
      if (!object.Equals(EntPhysicalIndex, other.EntPhysicalIndex)) return false;
      // Unknown fields take part as well, so two messages with the same known fields but different
      // unrecognized data are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only the fields that are set; skipping defaults still matches
      // Equals, because two defaults always compare equal.
      int hash = 1;
      if (Protocol != global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackProtocol.Unknown) hash ^= Protocol.GetHashCode();
      if (memberId_ != null) hash ^= MemberId.GetHashCode();
      if (Role != global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackRole.Unknown) hash ^= Role.GetHashCode();
      if (priority_ != null) hash ^= Priority.GetHashCode();
      if (State != global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackMemberState.Unknown) hash ^= State.GetHashCode();
      if (softwareImage_ != null) hash ^= SoftwareImage.GetHashCode();
      if (entPhysicalIndex_ != null) hash ^= EntPhysicalIndex.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces diagnostic JSON text, which the DebuggerDisplay attribute on the class shows in
      // the debugger.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage hands off to InternalWriteTo below, which emits the fields in field-number
      // order.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (Protocol != global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackProtocol.Unknown) {
        // A tag is the field number shifted left three bits, ORed with the wire type: field 1 with
        // varint type 0 gives 1<<3|0 = 8.
        output.WriteRawTag(8);
        output.WriteEnum((int) Protocol);
      }
      if (memberId_ != null) {
        // Field 2 with length-delimited type 2 gives 2<<3|2 = 18; WriteMessage writes the
        // wrapper's length and then its bytes.
        output.WriteRawTag(18);
        output.WriteMessage(MemberId);
      }
      if (Role != global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackRole.Unknown) {
        // Later tags follow the same rule: 24 (field 3, varint), 34 (4, length-delimited), 40 (5,
        // varint), 50 (6, length-delimited) and 58 (7, length-delimited).
        output.WriteRawTag(24);
        output.WriteEnum((int) Role);
      }
      if (priority_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Priority);
      }
      if (State != global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackMemberState.Unknown) {
        output.WriteRawTag(40);
        output.WriteEnum((int) State);
      }
      if (softwareImage_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(SoftwareImage);
      }
      if (entPhysicalIndex_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(EntPhysicalIndex);
      }
      if (_unknownFields != null) {
        // Unknown fields go after all known ones, in the order they were collected.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each tag is counted as one byte because every field number here is at most 15, so its tag
      // fits in a single varint byte.
      int size = 0;
      if (Protocol != global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackProtocol.Unknown) {
        // For example, Protocol = EntityMib (5) adds 1 tag byte plus 1 varint byte, which is 2
        // bytes in total.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Protocol);
      }
      if (memberId_ != null) {
        // ComputeMessageSize counts both the length prefix and the body, matching what
        // WriteMessage emits.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MemberId);
      }
      if (Role != global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackRole.Unknown) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Role);
      }
      if (priority_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Priority);
      }
      if (State != global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackMemberState.Unknown) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) State);
      }
      if (softwareImage_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SoftwareImage);
      }
      if (entPhysicalIndex_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EntPhysicalIndex);
      }
      if (_unknownFields != null) {
        // Adds the unknown fields' size exactly as WriteTo will emit them, so the total matches
        // the written bytes.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SnmpStackInfo other) {
      // A null source is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Copied only when the source's value is not Unknown, so a merge can never reset a set enum
      // back to Unknown; to clear it, assign the property directly.
      if (other.Protocol != global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackProtocol.Unknown) {
        Protocol = other.Protocol;
      }
      if (other.memberId_ != null) {
        // An empty wrapper is created when this side has none, so the source's instance is never
        // shared; when one already exists, it is updated in place.
        if (memberId_ == null) {
          MemberId = new global::Ralvorix.Asset.GRPC.NullableInt64();
        }
        MemberId.MergeFrom(other.MemberId);
      }
      if (other.Role != global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackRole.Unknown) {
        Role = other.Role;
      }
      if (other.priority_ != null) {
        if (priority_ == null) {
          Priority = new global::Ralvorix.Asset.GRPC.NullableInt64();
        }
        Priority.MergeFrom(other.Priority);
      }
      if (other.State != global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackMemberState.Unknown) {
        State = other.State;
      }
      if (other.softwareImage_ != null) {
        if (softwareImage_ == null) {
          SoftwareImage = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        SoftwareImage.MergeFrom(other.SoftwareImage);
      }
      if (other.entPhysicalIndex_ != null) {
        if (entPhysicalIndex_ == null) {
          EntPhysicalIndex = new global::Ralvorix.Asset.GRPC.NullableInt64();
        }
        EntPhysicalIndex.MergeFrom(other.EntPhysicalIndex);
      }
      // The two unknown-field sets are combined, so data from both messages is kept.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage drives InternalMergeFrom, which merges into the current values instead of
      // replacing them; parse into a fresh instance, as Parser does, to get only the input's
      // contents.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the enclosing length-limited message,
      // which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed, including a known field number sent with another wire type (such
            // as 9 for field 1), is kept as an unknown field instead of being rejected.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // The cast accepts any integer, so a number with no named member is kept as a raw enum
            // value. If the field appears again, the later value overwrites the earlier one.
            Protocol = (global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackProtocol) input.ReadEnum();
            break;
          }
          case 18: {
            // If this field appears more than once, later occurrences merge into the same wrapper
            // instead of replacing it.
            if (memberId_ == null) {
              MemberId = new global::Ralvorix.Asset.GRPC.NullableInt64();
            }
            input.ReadMessage(MemberId);
            break;
          }
          case 24: {
            Role = (global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackRole) input.ReadEnum();
            break;
          }
          case 34: {
            if (priority_ == null) {
              Priority = new global::Ralvorix.Asset.GRPC.NullableInt64();
            }
            input.ReadMessage(Priority);
            break;
          }
          case 40: {
            State = (global::Ralvorix.Asset.GRPC.SnmpStackInfo.Types.SnmpStackMemberState) input.ReadEnum();
            break;
          }
          case 50: {
            if (softwareImage_ == null) {
              SoftwareImage = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(SoftwareImage);
            break;
          }
          case 58: {
            if (entPhysicalIndex_ == null) {
              EntPhysicalIndex = new global::Ralvorix.Asset.GRPC.NullableInt64();
            }
            input.ReadMessage(EntPhysicalIndex);
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the SnmpStackInfo message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static partial class Types {
      /// <summary>
      /// In each of the three enums, the zero member Unknown is the default and is treated as "not
      /// set" throughout the class; the OriginalName attributes give the names used by JSON
      /// formatting and reflection.
      /// </summary>
      public enum SnmpStackMemberState {
        [pbr::OriginalName("SNMP_STACK_MEMBER_STATE_UNKNOWN")] Unknown = 0,
        [pbr::OriginalName("SNMP_STACK_MEMBER_STATE_READY")] Ready = 1,
        [pbr::OriginalName("SNMP_STACK_MEMBER_STATE_NOT_READY")] NotReady = 2,
        [pbr::OriginalName("SNMP_STACK_MEMBER_STATE_PROVISIONING")] Provisioning = 3,
        [pbr::OriginalName("SNMP_STACK_MEMBER_STATE_DEGRADED")] Degraded = 4,
        [pbr::OriginalName("SNMP_STACK_MEMBER_STATE_VERSION_MISMATCH")] VersionMismatch = 5,
        [pbr::OriginalName("SNMP_STACK_MEMBER_STATE_FEATURE_MISMATCH")] FeatureMismatch = 6,
        [pbr::OriginalName("SNMP_STACK_MEMBER_STATE_SDM_MISMATCH")] SdmMismatch = 7,
        [pbr::OriginalName("SNMP_STACK_MEMBER_STATE_REMOVED")] Removed = 8,
      }

      /// <summary>
      /// The numbers are what is sent on the wire, so renaming a member keeps old data readable,
      /// but renumbering a member does not.
      /// </summary>
      public enum SnmpStackProtocol {
        [pbr::OriginalName("SNMP_STACK_PROTOCOL_UNKNOWN")] Unknown = 0,
        [pbr::OriginalName("SNMP_STACK_PROTOCOL_CISCO_STACKWISE")] CiscoStackwise = 1,
        [pbr::OriginalName("SNMP_STACK_PROTOCOL_HP_VSF")] HpVsf = 2,
        [pbr::OriginalName("SNMP_STACK_PROTOCOL_JUNIPER_VC")] JuniperVc = 3,
        [pbr::OriginalName("SNMP_STACK_PROTOCOL_GENERIC_STACK_MIB")] GenericStackMib = 4,
        [pbr::OriginalName("SNMP_STACK_PROTOCOL_ENTITY_MIB")] EntityMib = 5,
      }

      public enum SnmpStackRole {
        [pbr::OriginalName("SNMP_STACK_ROLE_UNKNOWN")] Unknown = 0,
        [pbr::OriginalName("SNMP_STACK_ROLE_MASTER")] Master = 1,
        [pbr::OriginalName("SNMP_STACK_ROLE_MEMBER")] Member = 2,
        [pbr::OriginalName("SNMP_STACK_ROLE_STANDBY")] Standby = 3,
      }

    }
    #endregion

  }

  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class SnmpModuleExtendedInformation : pb::IMessage<SnmpModuleExtendedInformation>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory makes a new, empty instance for each parse.
    /// </summary>
    private static readonly pb::MessageParser<SnmpModuleExtendedInformation> _parser = new pb::MessageParser<SnmpModuleExtendedInformation>(() => new SnmpModuleExtendedInformation());
    /// <summary>
    /// Null until an unrecognized field is read or merged; null means none.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SnmpModuleExtendedInformation> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Found by position in the same descriptor list as SnmpStackInfo, one slot after it.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[661]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SnmpModuleExtendedInformation() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SnmpModuleExtendedInformation(SnmpModuleExtendedInformation other) : this() {
      // Both wrappers are cloned, so the copy and the source never share a Key or Value object.
      key_ = other.key_ != null ? other.key_.Clone() : null;
      value_ = other.value_ != null ? other.value_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SnmpModuleExtendedInformation Clone() {
      return new SnmpModuleExtendedInformation(this);
    }

    /// <summary>Field number for the "key" field.</summary>
    public const int KeyFieldNumber = 1;
    private global::Ralvorix.Stream.GRPC.NullableString key_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Stream.GRPC.NullableString Key {
      get { return key_; }
      set {
        key_ = value;
      }
    }

    /// <summary>Field number for the "value" field.</summary>
    public const int ValueFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString value_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Stream.GRPC.NullableString Value {
      get { return value_; }
      set {
        value_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SnmpModuleExtendedInformation);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SnmpModuleExtendedInformation other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Key and Value use object.Equals, so both must be null or both must be equal wrappers;
      // unknown fields are then compared as well.
      if (!object.Equals(Key, other.Key)) return false;
      if (!object.Equals(Value, other.Value)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Only present wrappers feed the hash, starting from 1, in line with Equals.
      if (key_ != null) hash ^= Key.GetHashCode();
      if (value_ != null) hash ^= Value.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (key_ != null) {
        // Tag 10 is field 1 with length-delimited type 2 (1<<3|2); Value uses 18 (2<<3|2).
        output.WriteRawTag(10);
        output.WriteMessage(Key);
      }
      if (value_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Value);
      }
      if (_unknownFields != null) {
        // Unknown fields are written after Key and Value, so they survive a round trip.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (key_ != null) {
        // For example, a Key whose own body is 5 bytes adds 1 tag byte, 1 length byte and 5 body
        // bytes, which is 7 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Key);
      }
      if (value_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Value);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SnmpModuleExtendedInformation other) {
      // Merging from null does nothing.
      if (other == null) {
        return;
      }
      if (other.key_ != null) {
        // An empty wrapper is created only when this side has none; an existing Key is updated in
        // place, which also affects anyone holding that instance.
        if (key_ == null) {
          Key = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Key.MergeFrom(other.Key);
      }
      if (other.value_ != null) {
        if (value_ == null) {
          Value = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Value.MergeFrom(other.Value);
      }
      // The unknown fields of both messages are combined.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // Merges the input into the current values; a fresh instance gives a plain parse.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // A tag of 0 marks the end of the input, which stops the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unlisted tags are kept rather than rejected, so data from other field numbers passes
            // through unchanged.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // A repeated Key field merges into the existing wrapper instead of replacing it.
            if (key_ == null) {
              Key = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Key);
            break;
          }
          case 18: {
            if (value_ == null) {
              Value = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Value);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
