/*
 * Represents one Linux user record as a protobuf message with ten optional nested-message fields:
 * nine of type NullableString and one, last_logon, of type NullableLinuxUserLogon; a null
 * reference means the field is absent. Bytes come in through Parser or
 * MergeFrom(CodedInputStream), which hand off to InternalMergeFrom to read tag by tag. Bytes go
 * out through WriteTo, which hands off to InternalWriteTo, and CalculateSize must count exactly
 * what InternalWriteTo emits. Tags that are not recognized are kept in _unknownFields and written
 * back after the known fields. Equals, GetHashCode, the copy constructor and both merge paths each
 * walk the same ten fields plus _unknownFields, so adding a field means updating every one of
 * them.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  /// <summary>
  ///Linux user
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class LinuxUser : pb::IMessage<LinuxUser>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One parser is shared by all callers; its factory supplies an empty LinuxUser, which the
    /// parser then fills by merging the input into it.
    /// </summary>
    private static readonly pb::MessageParser<LinuxUser> _parser = new pb::MessageParser<LinuxUser>(() => new LinuxUser());
    /// <summary>
    /// Stays null until the input contains an unrecognized tag or a merged message carries unknown
    /// fields; the UnknownFieldSet helpers create it on demand.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<LinuxUser> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Picks this message's descriptor by position in the AssetReflection list; the index has to
      // match where this message sits in that list, or reflection and JSON formatting would
      // describe a different message type.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[592]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public LinuxUser() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public LinuxUser(LinuxUser other) : this() {
      // Each present field is replaced by whatever its own Clone returns, and an absent field
      // stays null, so the copy has the same set of present fields as the source.
      linuxUserId_ = other.linuxUserId_ != null ? other.linuxUserId_.Clone() : null;
      userId_ = other.userId_ != null ? other.userId_.Clone() : null;
      groupId_ = other.groupId_ != null ? other.groupId_.Clone() : null;
      type_ = other.type_ != null ? other.type_.Clone() : null;
      userName_ = other.userName_ != null ? other.userName_.Clone() : null;
      comment_ = other.comment_ != null ? other.comment_.Clone() : null;
      homeDirectory_ = other.homeDirectory_ != null ? other.homeDirectory_.Clone() : null;
      loginShell_ = other.loginShell_ != null ? other.loginShell_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      lastLogon_ = other.lastLogon_ != null ? other.lastLogon_.Clone() : null;
      // Unknown fields are carried into the copy as well, so Equals against the source also covers
      // the unrecognized data.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public LinuxUser Clone() {
      // Delegates to the copy constructor, so the clone follows the same per-field rules.
      return new LinuxUser(this);
    }

    /// <summary>Field number for the "linux_user_id" field.</summary>
    public const int LinuxUserIdFieldNumber = 1;
    /// <summary>
    /// All ten fields follow one pattern: a field-number constant, a private reference that is null
    /// when the field is absent, and a property whose setter stores the value as given. Assigning
    /// null therefore removes the field from Equals, hashing, size and output.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString linuxUserId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LinuxUserId {
      get { return linuxUserId_; }
      set {
        linuxUserId_ = value;
      }
    }

    /// <summary>Field number for the "user_id" field.</summary>
    public const int UserIdFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString userId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString UserId {
      get { return userId_; }
      set {
        userId_ = value;
      }
    }

    /// <summary>Field number for the "group_id" field.</summary>
    public const int GroupIdFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString groupId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString GroupId {
      get { return groupId_; }
      set {
        groupId_ = value;
      }
    }

    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString type_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>Field number for the "user_name" field.</summary>
    public const int UserNameFieldNumber = 5;
    private global::Ralvorix.Stream.GRPC.NullableString userName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString UserName {
      get { return userName_; }
      set {
        userName_ = value;
      }
    }

    /// <summary>Field number for the "comment" field.</summary>
    public const int CommentFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString comment_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Comment {
      get { return comment_; }
      set {
        comment_ = value;
      }
    }

    /// <summary>Field number for the "home_directory" field.</summary>
    public const int HomeDirectoryFieldNumber = 7;
    private global::Ralvorix.Stream.GRPC.NullableString homeDirectory_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString HomeDirectory {
      get { return homeDirectory_; }
      set {
        homeDirectory_ = value;
      }
    }

    /// <summary>Field number for the "login_shell" field.</summary>
    public const int LoginShellFieldNumber = 8;
    private global::Ralvorix.Stream.GRPC.NullableString loginShell_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LoginShell {
      get { return loginShell_; }
      set {
        loginShell_ = value;
      }
    }

    /// <summary>Field number for the "last_changed" field.</summary>
    public const int LastChangedFieldNumber = 9;
    private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
      get { return lastChanged_; }
      set {
        lastChanged_ = value;
      }
    }

    /// <summary>Field number for the "last_logon" field.</summary>
    public const int LastLogonFieldNumber = 10;
    /// <summary>
    /// Unlike the other nine fields, this one holds a NullableLinuxUserLogon. It is still written,
    /// sized and merged as a length-delimited nested message, under tag 82.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableLinuxUserLogon lastLogon_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableLinuxUserLogon LastLogon {
      get { return lastLogon_; }
      set {
        lastLogon_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // An argument that is not a LinuxUser becomes null through the as cast, and the typed
      // overload then returns false for it.
      return Equals(other as LinuxUser);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(LinuxUser other) {
      // A null argument can never equal an existing instance.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Comparing an instance with itself skips the per-field walk.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a null against a present value as unequal;
      // otherwise it defers to the field type's own Equals. This means presence matters as well as
      // content.
      if (!object.Equals(LinuxUserId, other.LinuxUserId)) return false;
      if (!object.Equals(UserId, other.UserId)) return false;
      if (!object.Equals(GroupId, other.GroupId)) return false;
      if (!object.Equals(Type, other.Type)) return false;
      if (!object.Equals(UserName, other.UserName)) return false;
      if (!object.Equals(Comment, other.Comment)) return false;
      if (!object.Equals(HomeDirectory, other.HomeDirectory)) return false;
      if (!object.Equals(LoginShell, other.LoginShell)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      if (!object.Equals(LastLogon, other.LastLogon)) return false;
      // Unknown fields take part in equality, so two messages with identical known fields but
      // different unrecognized data compare unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in the hash of each present field; absent fields contribute
      // nothing. For example, if only UserName is set and its hash is 6, the result is 1 ^ 6 = 7.
      // Messages that Equals treats as equal have the same fields present with equal values, so
      // they produce the same hash as long as the field types keep their own hashes consistent
      // with their Equals.
      int hash = 1;
      if (linuxUserId_ != null) hash ^= LinuxUserId.GetHashCode();
      if (userId_ != null) hash ^= UserId.GetHashCode();
      if (groupId_ != null) hash ^= GroupId.GetHashCode();
      if (type_ != null) hash ^= Type.GetHashCode();
      if (userName_ != null) hash ^= UserName.GetHashCode();
      if (comment_ != null) hash ^= Comment.GetHashCode();
      if (homeDirectory_ != null) hash ^= HomeDirectory.GetHashCode();
      if (loginShell_ != null) hash ^= LoginShell.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      if (lastLogon_ != null) hash ^= LastLogon.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Produces JSON text through the library's diagnostic formatter, intended for logs and
      // debugging output.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage drives the buffer-based path, which ends up in InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields are written in field-number order, each only when non-null. Each tag byte is the
      // field number shifted left by three, combined with wire type 2 (length-delimited). For
      // example, field 1 gives 1 * 8 + 2 = 10, field 3 gives 26, and field 10 gives 82.
      // WriteMessage then writes the nested message's length followed by its body.
      if (linuxUserId_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(LinuxUserId);
      }
      if (userId_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(UserId);
      }
      if (groupId_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(GroupId);
      }
      if (type_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Type);
      }
      if (userName_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(UserName);
      }
      if (comment_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(Comment);
      }
      if (homeDirectory_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(HomeDirectory);
      }
      if (loginShell_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(LoginShell);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(LastChanged);
      }
      if (lastLogon_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(LastLogon);
      }
      // Unknown fields are written after all known fields, so data this type does not recognize
      // still survives a read-then-write round trip.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Must total exactly the bytes InternalWriteTo emits. Every tag here is below 128, so it
      // fits in a single varint byte, which is the 1 added for each field. ComputeMessageSize adds
      // the length prefix plus the nested body. For example, a present field whose nested message
      // is 5 bytes costs 1 + 1 + 5 = 7.
      int size = 0;
      if (linuxUserId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LinuxUserId);
      }
      if (userId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UserId);
      }
      if (groupId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(GroupId);
      }
      if (type_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Type);
      }
      if (userName_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UserName);
      }
      if (comment_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Comment);
      }
      if (homeDirectory_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(HomeDirectory);
      }
      if (loginShell_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LoginShell);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      if (lastLogon_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastLogon);
      }
      if (_unknownFields != null) {
        // Counted only when present, matching the condition under which InternalWriteTo writes
        // them.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(LinuxUser other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      if (other.linuxUserId_ != null) {
        // Only fields present in other are touched. A missing target is first created empty and
        // then merged, so a value already present here is merged into rather than replaced. Fields
        // absent from other keep their current value.
        if (linuxUserId_ == null) {
          LinuxUserId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LinuxUserId.MergeFrom(other.LinuxUserId);
      }
      if (other.userId_ != null) {
        if (userId_ == null) {
          UserId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        UserId.MergeFrom(other.UserId);
      }
      if (other.groupId_ != null) {
        if (groupId_ == null) {
          GroupId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        GroupId.MergeFrom(other.GroupId);
      }
      if (other.type_ != null) {
        if (type_ == null) {
          Type = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Type.MergeFrom(other.Type);
      }
      if (other.userName_ != null) {
        if (userName_ == null) {
          UserName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        UserName.MergeFrom(other.UserName);
      }
      if (other.comment_ != null) {
        if (comment_ == null) {
          Comment = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Comment.MergeFrom(other.Comment);
      }
      if (other.homeDirectory_ != null) {
        if (homeDirectory_ == null) {
          HomeDirectory = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        HomeDirectory.MergeFrom(other.HomeDirectory);
      }
      if (other.loginShell_ != null) {
        if (loginShell_ == null) {
          LoginShell = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LoginShell.MergeFrom(other.LoginShell);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      if (other.lastLogon_ != null) {
        if (lastLogon_ == null) {
          LastLogon = new global::Ralvorix.Asset.GRPC.NullableLinuxUserLogon();
        }
        LastLogon.MergeFrom(other.LastLogon);
      }
      // Unknown fields from other are combined with this message's own, using the library helper.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage drives the buffer-based parser into InternalMergeFrom. Because parsing
      // merges, reading into a message that already holds data combines the two rather than
      // starting fresh.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 once the input is exhausted, which ends the loop; any other value is
      // dispatched on its full tag, field number and wire type together.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed is kept in _unknownFields instead of being dropped. This includes
            // a known field number arriving under another wire type, such as tag 8, which is field
            // 1 sent as a varint.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // The nested message is created only when absent. If the same field appears twice in
            // the input, the second occurrence merges into the first, as protobuf does for
            // embedded messages.
            if (linuxUserId_ == null) {
              LinuxUserId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LinuxUserId);
            break;
          }
          case 18: {
            if (userId_ == null) {
              UserId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(UserId);
            break;
          }
          case 26: {
            if (groupId_ == null) {
              GroupId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(GroupId);
            break;
          }
          case 34: {
            if (type_ == null) {
              Type = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Type);
            break;
          }
          case 42: {
            if (userName_ == null) {
              UserName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(UserName);
            break;
          }
          case 50: {
            if (comment_ == null) {
              Comment = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Comment);
            break;
          }
          case 58: {
            if (homeDirectory_ == null) {
              HomeDirectory = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(HomeDirectory);
            break;
          }
          case 66: {
            if (loginShell_ == null) {
              LoginShell = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LoginShell);
            break;
          }
          case 74: {
            if (lastChanged_ == null) {
              LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastChanged);
            break;
          }
          // Field 10 follows the same create-then-read pattern, but builds a
          // NullableLinuxUserLogon instead of a NullableString.
          case 82: {
            if (lastLogon_ == null) {
              LastLogon = new global::Ralvorix.Asset.GRPC.NullableLinuxUserLogon();
            }
            input.ReadMessage(LastLogon);
            break;
          }
        }
      }
    }
  }

}

#endregion Designer generated code
