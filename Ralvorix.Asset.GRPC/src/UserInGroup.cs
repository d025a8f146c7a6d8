/*
 * Holds a protocol buffer message with seven optional sub-message fields: five NullableString
 * values, one NullableFloat and one NullableBool. A null field means the value is absent and is
 * left off the wire. Parsing enters through Parser or MergeFrom(CodedInputStream), which hands
 * control to InternalMergeFrom. Writing goes through WriteTo into InternalWriteTo, and
 * CalculateSize gives the byte count that write will produce. Tags the parser does not recognise
 * are kept in _unknownFields and written back out, so a round trip keeps them, and Clone, Equals,
 * GetHashCode and MergeFrom all walk the same seven fields plus that unknown set.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace Ralvorix.Asset.GRPC {
  /// <summary>
  /// Instances are mutable and carry no locking of their own; the setters and both MergeFrom
  /// overloads change them in place.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public sealed class UserInGroup : pb::IMessage<UserInGroup>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser whose factory makes an empty UserInGroup for each parse, which
    /// InternalMergeFrom then fills.
    /// </summary>
    private static readonly pb::MessageParser<UserInGroup> _parser = new pb::MessageParser<UserInGroup>(() => new UserInGroup());
    /// <summary>
    /// Holds wire fields whose tags match none of the seven known cases; it stays null until the
    /// first such field arrives, and every method here checks for null before using it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<UserInGroup> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the descriptor up by position in the generated file descriptor's message list, so
      // this index has to stay in step with the order of messages there.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[684]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface form, so code working through IMessage gets the same static descriptor.
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves all seven fields and the unknown set null, so a new instance has nothing set and
    /// serialises to zero bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public UserInGroup() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public UserInGroup(UserInGroup other) : this() {
      // Each wrapper is copied through its own Clone rather than shared, so changing a nested
      // value on the copy leaves the source untouched; a null field stays null.
      userInGroupId_ = other.userInGroupId_ != null ? other.userInGroupId_.Clone() : null;
      groupName_ = other.groupName_ != null ? other.groupName_.Clone() : null;
      domainName_ = other.domainName_ != null ? other.domainName_.Clone() : null;
      userName_ = other.userName_ != null ? other.userName_.Clone() : null;
      accountType_ = other.accountType_ != null ? other.accountType_.Clone() : null;
      adminGroup_ = other.adminGroup_ != null ? other.adminGroup_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      // Unknown fields are copied too, so a clone writes out the same unrecognised data as its
      // source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public UserInGroup Clone() {
      return new UserInGroup(this);
    }

    /// <summary>Field number for the "UserInGroupId" field.</summary>
    public const int UserInGroupIdFieldNumber = 1;
    /// <summary>
    /// Null means the field is not set; InternalWriteTo, CalculateSize, GetHashCode and MergeFrom
    /// then skip it.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString userInGroupId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString UserInGroupId {
      get { return userInGroupId_; }
      // The setter stores the given instance itself with no null check, so assigning null clears
      // the field, and later changes to the passed object show through this message.
      set {
        userInGroupId_ = value;
      }
    }

    /// <summary>Field number for the "GroupName" field.</summary>
    public const int GroupNameFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString groupName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString GroupName {
      get { return groupName_; }
      set {
        groupName_ = value;
      }
    }

    /// <summary>Field number for the "DomainName" field.</summary>
    public const int DomainNameFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString domainName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DomainName {
      get { return domainName_; }
      set {
        domainName_ = value;
      }
    }

    /// <summary>Field number for the "UserName" field.</summary>
    public const int UserNameFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString userName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString UserName {
      get { return userName_; }
      set {
        userName_ = value;
      }
    }

    /// <summary>Field number for the "AccountType" field.</summary>
    public const int AccountTypeFieldNumber = 5;
    /// <summary>
    /// Unlike the string fields, this one uses the float wrapper from the Asset namespace rather
    /// than a type from the Stream namespace.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableFloat accountType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat AccountType {
      get { return accountType_; }
      set {
        accountType_ = value;
      }
    }

    /// <summary>Field number for the "AdminGroup" field.</summary>
    public const int AdminGroupFieldNumber = 6;
    private global::Ralvorix.Asset.GRPC.NullableBool adminGroup_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool AdminGroup {
      get { return adminGroup_; }
      set {
        adminGroup_ = value;
      }
    }

    /// <summary>Field number for the "LastChanged" field.</summary>
    public const int LastChangedFieldNumber = 7;
    private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
      get { return lastChanged_; }
      set {
        lastChanged_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // A null argument or one of another type becomes null through the as cast and so compares
      // unequal.
      return Equals(other as UserInGroup);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(UserInGroup other) {
      // Null check first, then a reference shortcut that skips the field comparisons when both
      // sides are the same object.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two null fields as equal and a null against a set field as unequal,
      // and only otherwise calls the wrapper's own Equals.
      if (!object.Equals(UserInGroupId, other.UserInGroupId)) return false;
      if (!object.Equals(GroupName, other.GroupName)) return false;
      if (!object.Equals(DomainName, other.DomainName)) return false;
      if (!object.Equals(UserName, other.UserName)) return false;
      if (!object.Equals(AccountType, other.AccountType)) return false;
      if (!object.Equals(AdminGroup, other.AdminGroup)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      // Unknown fields take part, so two messages with the same known values but different
      // unrecognised data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each set field; unset fields add nothing, so a message
      // with no fields and no unknown data hashes to 1.
      int hash = 1;
      if (userInGroupId_ != null) hash ^= UserInGroupId.GetHashCode();
      if (groupName_ != null) hash ^= GroupName.GetHashCode();
      if (domainName_ != null) hash ^= DomainName.GetHashCode();
      if (userName_ != null) hash ^= UserName.GetHashCode();
      if (accountType_ != null) hash ^= AccountType.GetHashCode();
      if (adminGroup_ != null) hash ^= AdminGroup.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Produces a JSON-style text of the message, meant for logging and debugging rather than for
      // parsing back.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Delegates to the buffer path, which calls InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields are written in field-number order; each tag is the field number shifted left three
      // bits joined with wire type 2 (length-delimited), so field 1 gives 1*8+2 = 10 and field 7
      // gives 7*8+2 = 58.
      if (userInGroupId_ != null) {
        output.WriteRawTag(10);
        // WriteMessage puts the nested message's length prefix before its bytes.
        output.WriteMessage(UserInGroupId);
      }
      if (groupName_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(GroupName);
      }
      if (domainName_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(DomainName);
      }
      if (userName_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(UserName);
      }
      if (accountType_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(AccountType);
      }
      if (adminGroup_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(AdminGroup);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(LastChanged);
      }
      if (_unknownFields != null) {
        // Unrecognised fields go last, after all known ones.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Has to agree with InternalWriteTo field for field; a field counted in one and not the
      // other gives a wrong length prefix when this message is nested in another.
      int size = 0;
      if (userInGroupId_ != null) {
        // The 1 is the tag byte: every tag here, 10 through 58, is below 128 and so fits in one
        // varint byte; ComputeMessageSize adds the nested message's length prefix and body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UserInGroupId);
      }
      if (groupName_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(GroupName);
      }
      if (domainName_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DomainName);
      }
      if (userName_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UserName);
      }
      if (accountType_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AccountType);
      }
      if (adminGroup_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AdminGroup);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(UserInGroup other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      // A field set in other is merged into the wrapper already here rather than replacing it, so
      // a nested value here stays unless other's wrapper carries one; an empty wrapper is made
      // first when this side has none.
      if (other.userInGroupId_ != null) {
        if (userInGroupId_ == null) {
          UserInGroupId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        UserInGroupId.MergeFrom(other.UserInGroupId);
      }
      if (other.groupName_ != null) {
        if (groupName_ == null) {
          GroupName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        GroupName.MergeFrom(other.GroupName);
      }
      if (other.domainName_ != null) {
        if (domainName_ == null) {
          DomainName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DomainName.MergeFrom(other.DomainName);
      }
      if (other.userName_ != null) {
        if (userName_ == null) {
          UserName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        UserName.MergeFrom(other.UserName);
      }
      if (other.accountType_ != null) {
        if (accountType_ == null) {
          AccountType = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        AccountType.MergeFrom(other.AccountType);
      }
      if (other.adminGroup_ != null) {
        if (adminGroup_ == null) {
          AdminGroup = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        AdminGroup.MergeFrom(other.AdminGroup);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      // Unknown fields from both sides are combined, with this side's kept.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Routes through the buffer path to InternalMergeFrom; the stream's fields are merged on top
      // of current values, which are not cleared first.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed, including a known field number sent with a different wire type,
            // is kept in _unknownFields so it survives being written out again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // If the same field appears more than once, ReadMessage merges the later copy into the
          // wrapper already built instead of starting a new one.
          case 10: {
            if (userInGroupId_ == null) {
              UserInGroupId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(UserInGroupId);
            break;
          }
          case 18: {
            if (groupName_ == null) {
              GroupName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(GroupName);
            break;
          }
          case 26: {
            if (domainName_ == null) {
              DomainName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DomainName);
            break;
          }
          case 34: {
            if (userName_ == null) {
              UserName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(UserName);
            break;
          }
          case 42: {
            if (accountType_ == null) {
              AccountType = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            // Same pattern as the string fields, but the wrapper created here is the float type,
            // so a mismatch between this case and tag 42 in InternalWriteTo would break round
            // trips for this field.
            input.ReadMessage(AccountType);
            break;
          }
          case 50: {
            if (adminGroup_ == null) {
              AdminGroup = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(AdminGroup);
            break;
          }
          case 58: {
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
#endregion
#endregion
#pragma warning restore 1591, 0612, 3021, 8981
