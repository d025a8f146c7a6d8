/*
 * Holds one protobuf message of nine fields for an entity change: three identifying strings, a
 * `SyncType` and an `Action` enum, two `NullableStringList` wrappers, a `NullableInt32` wrapper
 * and a `LastSynced` string. Bytes come in through `Parser` or `MergeFrom(CodedInputStream)`,
 * which pass to the `InternalMergeFrom` tag loop. They go out through `WriteTo`, which passes to
 * `InternalWriteTo`. `CalculateSize` must give the same byte count that `InternalWriteTo` writes.
 * A field holding its default ("", `Presence`, `Create` or a null wrapper) is skipped by write,
 * size, hash and merge, and unrecognized tags are kept and written back out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Stream.GRPC {

  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class Headers : pb::IMessage<Headers>
      , pb::IBufferMessage {
    /// <summary>
    /// The factory gives each parse a fresh empty `Headers` to read into, so one static parser can
    /// serve all callers.
    /// </summary>
    private static readonly pb::MessageParser<Headers> _parser = new pb::MessageParser<Headers>(() => new Headers());
    /// <summary>
    /// Stays null until a tag outside fields 1–9 is read or merged in. It is kept so that data this
    /// type does not recognize comes back out when the message is written again.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Headers> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Picks this message's descriptor by its position (index 3) in the `StreamReflection` file
      // descriptor, so it depends on the order of message types in that schema.
      get { return global::Ralvorix.Stream.GRPC.StreamReflection.Descriptor.MessageTypes[3]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Headers() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Headers(Headers other) : this() {
      // Strings and enums are copied as they are. The three wrapper messages are cloned so that
      // changing the copy's lists or retry value leaves the source untouched.
      entityName_ = other.entityName_;
      entityId_ = other.entityId_;
      entityKey_ = other.entityKey_;
      syncType_ = other.syncType_;
      action_ = other.action_;
      propertiesChanged_ = other.propertiesChanged_ != null ? other.propertiesChanged_.Clone() : null;
      policies_ = other.policies_ != null ? other.policies_.Clone() : null;
      retryNumber_ = other.retryNumber_ != null ? other.retryNumber_.Clone() : null;
      lastSynced_ = other.lastSynced_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Headers Clone() {
      return new Headers(this);
    }

    /// <summary>Field number for the "EntityName" field.</summary>
    public const int EntityNameFieldNumber = 1;
    /// <summary>
    /// Starts as "" rather than null, and the setter throws on null, so to clear the field a caller
    /// sets "".
    /// </summary>
    private string entityName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EntityName {
      get { return entityName_; }
      set {
        entityName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "EntityId" field.</summary>
    public const int EntityIdFieldNumber = 2;
    private string entityId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EntityId {
      get { return entityId_; }
      set {
        entityId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "EntityKey" field.</summary>
    public const int EntityKeyFieldNumber = 3;
    private string entityKey_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EntityKey {
      get { return entityKey_; }
      set {
        entityKey_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SyncType" field.</summary>
    public const int SyncTypeFieldNumber = 4;
    /// <summary>
    /// The default, `Presence`, is the value treated as unset. The setter does no range check, so
    /// any integer cast to the enum is stored and later written.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.SyncType syncType_ = global::Ralvorix.Stream.GRPC.SyncType.Presence;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Stream.GRPC.SyncType SyncType {
      get { return syncType_; }
      set {
        syncType_ = value;
      }
    }

    /// <summary>Field number for the "Action" field.</summary>
    public const int ActionFieldNumber = 5;
    private global::Ralvorix.Stream.GRPC.Action action_ = global::Ralvorix.Stream.GRPC.Action.Create;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Stream.GRPC.Action Action {
      get { return action_; }
      set {
        action_ = value;
      }
    }

    /// <summary>Field number for the "PropertiesChanged" field.</summary>
    public const int PropertiesChangedFieldNumber = 6;
    /// <summary>
    /// Unlike the strings, null here means absent. A non-null but empty list is still written, as
    /// its tag and a zero length, so presence survives a round trip.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableStringList propertiesChanged_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Stream.GRPC.NullableStringList PropertiesChanged {
      get { return propertiesChanged_; }
      set {
        propertiesChanged_ = value;
      }
    }

    /// <summary>Field number for the "Policies" field.</summary>
    public const int PoliciesFieldNumber = 7;
    private global::Ralvorix.Stream.GRPC.NullableStringList policies_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Stream.GRPC.NullableStringList Policies {
      get { return policies_; }
      set {
        policies_ = value;
      }
    }

    /// <summary>Field number for the "RetryNumber" field.</summary>
    public const int RetryNumberFieldNumber = 8;
    /// <summary>
    /// Null means no retry number was sent. A wrapper holding its own default still counts as
    /// present.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableInt32 retryNumber_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Stream.GRPC.NullableInt32 RetryNumber {
      get { return retryNumber_; }
      set {
        retryNumber_ = value;
      }
    }

    /// <summary>Field number for the "LastSynced" field.</summary>
    public const int LastSyncedFieldNumber = 9;
    /// <summary>
    /// Same rules as the other strings: empty means unset, and null is rejected.
    /// </summary>
    private string lastSynced_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LastSynced {
      get { return lastSynced_; }
      set {
        lastSynced_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // A non-`Headers` argument becomes null through `as`, so the typed overload returns false.
      return Equals(other as Headers);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Headers other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Strings compare by value. The wrappers below go through `object.Equals`, which treats two
      // nulls as equal and otherwise calls the wrapper's own `Equals`.
      if (EntityName != other.EntityName) return false;
      if (EntityId != other.EntityId) return false;
      if (EntityKey != other.EntityKey) return false;
      if (SyncType != other.SyncType) return false;
      if (Action != other.Action) return false;
      if (!object.Equals(PropertiesChanged, other.PropertiesChanged)) return false;
      if (!object.Equals(Policies, other.Policies)) return false;
      if (!object.Equals(RetryNumber, other.RetryNumber)) return false;
      if (LastSynced != other.LastSynced) return false;
      // Unknown fields take part too, so two messages that differ only in unrecognized data are
      // not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields. Fields left at their defaults add
      // nothing, which keeps the hash consistent with `Equals`.
      int hash = 1;
      if (EntityName.Length != 0) hash ^= EntityName.GetHashCode();
      if (EntityId.Length != 0) hash ^= EntityId.GetHashCode();
      if (EntityKey.Length != 0) hash ^= EntityKey.GetHashCode();
      if (SyncType != global::Ralvorix.Stream.GRPC.SyncType.Presence) hash ^= SyncType.GetHashCode();
      if (Action != global::Ralvorix.Stream.GRPC.Action.Create) hash ^= Action.GetHashCode();
      if (propertiesChanged_ != null) hash ^= PropertiesChanged.GetHashCode();
      if (policies_ != null) hash ^= Policies.GetHashCode();
      if (retryNumber_ != null) hash ^= RetryNumber.GetHashCode();
      if (LastSynced.Length != 0) hash ^= LastSynced.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Gives a JSON rendering for display and logging, not a wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // `WriteRawMessage` sends the work to `InternalWriteTo` below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
        // Each raw tag is field number times 8 plus the wire type. For example, 10 = 1*8+2
        // (length-delimited string), 32 = 4*8+0 (varint enum) and 74 = 9*8+2. Fields go out in
        // field-number order.
        if (EntityName.Length != 0) {
          output.WriteRawTag(10);
          output.WriteString(EntityName);
        }
        if (EntityId.Length != 0) {
          output.WriteRawTag(18);
          output.WriteString(EntityId);
        }
        if (EntityKey.Length != 0) {
          output.WriteRawTag(26);
          output.WriteString(EntityKey);
        }
        if (SyncType != global::Ralvorix.Stream.GRPC.SyncType.Presence) {
          output.WriteRawTag(32);
          output.WriteEnum((int) SyncType);
        }
        if (Action != global::Ralvorix.Stream.GRPC.Action.Create) {
          output.WriteRawTag(40);
          output.WriteEnum((int) Action);
        }
        if (propertiesChanged_ != null) {
          // Nested messages are length-delimited: 50 = 6*8+2, and `WriteMessage` puts the body's
          // length before the body.
          output.WriteRawTag(50);
          output.WriteMessage(PropertiesChanged);
        }
        if (policies_ != null) {
          output.WriteRawTag(58);
          output.WriteMessage(Policies);
        }
        if (retryNumber_ != null) {
          output.WriteRawTag(66);
          output.WriteMessage(RetryNumber);
        }
        if (LastSynced.Length != 0) {
          output.WriteRawTag(74);
          output.WriteString(LastSynced);
        }
        if (_unknownFields != null) {
          // Unknown fields are written after all known fields, in the form in which they were
          // read.
          _unknownFields.WriteTo(ref output);
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each present field costs one tag byte, since every field number here is 15 or less, plus
      // its payload. `ComputeStringSize` already includes the length prefix, so `EntityName` =
      // "abc" adds 1 + (1 + 3) = 5. Any change here must match `InternalWriteTo`.
      int size = 0;
      if (EntityName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EntityName);
      }
      if (EntityId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EntityId);
      }
      if (EntityKey.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EntityKey);
      }
      if (SyncType != global::Ralvorix.Stream.GRPC.SyncType.Presence) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) SyncType);
      }
      if (Action != global::Ralvorix.Stream.GRPC.Action.Create) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Action);
      }
      if (propertiesChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PropertiesChanged);
      }
      if (policies_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Policies);
      }
      if (retryNumber_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RetryNumber);
      }
      if (LastSynced.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LastSynced);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Headers other) {
      // Merging from null does nothing.
      if (other == null) {
        return;
      }
      // A scalar is copied only when the source value is non-default, so a merge can never reset a
      // field to "", `Presence` or `Create`.
      if (other.EntityName.Length != 0) {
        EntityName = other.EntityName;
      }
      if (other.EntityId.Length != 0) {
        EntityId = other.EntityId;
      }
      if (other.EntityKey.Length != 0) {
        EntityKey = other.EntityKey;
      }
      if (other.SyncType != global::Ralvorix.Stream.GRPC.SyncType.Presence) {
        SyncType = other.SyncType;
      }
      if (other.Action != global::Ralvorix.Stream.GRPC.Action.Create) {
        Action = other.Action;
      }
      // Wrappers are merged field by field, not replaced. A fresh instance is made first when this
      // side is null, so the two messages do not share one wrapper object.
      if (other.propertiesChanged_ != null) {
        if (propertiesChanged_ == null) {
          PropertiesChanged = new global::Ralvorix.Stream.GRPC.NullableStringList();
        }
        PropertiesChanged.MergeFrom(other.PropertiesChanged);
      }
      if (other.policies_ != null) {
        if (policies_ == null) {
          Policies = new global::Ralvorix.Stream.GRPC.NullableStringList();
        }
        Policies.MergeFrom(other.Policies);
      }
      if (other.retryNumber_ != null) {
        if (retryNumber_ == null) {
          RetryNumber = new global::Ralvorix.Stream.GRPC.NullableInt32();
        }
        RetryNumber.MergeFrom(other.RetryNumber);
      }
      if (other.LastSynced.Length != 0) {
        LastSynced = other.LastSynced;
      }
      // Unknown fields from both sides are combined, not overwritten.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // `ReadRawMessage` sends the work to `InternalMergeFrom` below. Parsing into a message that
      // already holds data merges into it.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // `ReadTag` returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Also catches a known field number with an unexpected wire type. For example, tag 8
            // (field 1 as a varint) is kept as unknown data rather than read as `EntityName`.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If a scalar field appears more than once, the last value read wins.
            EntityName = input.ReadString();
            break;
          }
          case 18: {
            EntityId = input.ReadString();
            break;
          }
          case 26: {
            EntityKey = input.ReadString();
            break;
          }
          case 32: {
            // The enum is cast without a check, so a number with no named member is stored as it
            // is and written back unchanged.
            SyncType = (global::Ralvorix.Stream.GRPC.SyncType) input.ReadEnum();
            break;
          }
          case 40: {
            Action = (global::Ralvorix.Stream.GRPC.Action) input.ReadEnum();
            break;
          }
          case 50: {
            // A repeated nested field merges into the existing wrapper instead of replacing it, so
            // its occurrences combine.
            if (propertiesChanged_ == null) {
              PropertiesChanged = new global::Ralvorix.Stream.GRPC.NullableStringList();
            }
            input.ReadMessage(PropertiesChanged);
            break;
          }
          case 58: {
            if (policies_ == null) {
              Policies = new global::Ralvorix.Stream.GRPC.NullableStringList();
            }
            input.ReadMessage(Policies);
            break;
          }
          case 66: {
            if (retryNumber_ == null) {
              RetryNumber = new global::Ralvorix.Stream.GRPC.NullableInt32();
            }
            input.ReadMessage(RetryNumber);
            break;
          }
          case 74: {
            LastSynced = input.ReadString();
            break;
          }
        }
      }
    }
  }
  #endregion

}

#endregion Designer generated code
