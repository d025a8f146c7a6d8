/*
 * Defines a protocol buffer message that holds ten optional sub-message fields and keeps any
 * unrecognised fields it reads from the wire. Nine fields are NullableString and one is
 * NullableAwsSecurityGroupPermissionList. A null field counts as absent, so it is skipped when
 * writing, sizing, hashing and merging. Writing goes from WriteTo into InternalWriteTo, and
 * reading goes from Parser or MergeFrom(CodedInputStream) into InternalMergeFrom; both use the
 * same tag values and follow field-number order. CalculateSize must match InternalWriteTo byte for
 * byte, so any field change has to be made there, in the copy constructor, Equals, GetHashCode and
 * both MergeFrom overloads.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Designer generated code

using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Ralvorix.Asset.GRPC {

  /// <summary>
  /// Every field holds a reference to another message rather than a scalar, so a field can be
  /// absent (null) or present but empty, and the methods below tell these two cases apart.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class AwsSecurityGroup : pb::IMessage<AwsSecurityGroup>
      , pb::IBufferMessage
  {
    /// <summary>
    /// The factory makes a new empty instance for each parse, so messages read through Parser never
    /// share field objects.
    /// </summary>
    private static readonly pb::MessageParser<AwsSecurityGroup> _parser = new pb::MessageParser<AwsSecurityGroup>(() => new AwsSecurityGroup());
    /// <summary>
    /// Stays null until an unrecognised tag is read or merged in; it is written back out after the
    /// known fields so data from a newer schema survives a round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "AwsSecurityGroupId" field.</summary>
    public const int AwsSecurityGroupIdFieldNumber = 1;
    /// <summary>
    /// Each field number N goes on the wire with tag N*8+2, where 2 is the length-delimited wire
    /// type; for field 1 that gives 8+2 = 10, the value used in InternalWriteTo and
    /// InternalMergeFrom.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString awsSecurityGroupId_;

    /// <summary>Field number for the "AwsContainerId" field.</summary>
    public const int AwsContainerIdFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString awsContainerId_;

    /// <summary>Field number for the "GroupId" field.</summary>
    public const int GroupIdFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString groupId_;

    /// <summary>Field number for the "Name" field.</summary>
    public const int NameFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString name_;

    /// <summary>Field number for the "LastChanged" field.</summary>
    public const int LastChangedFieldNumber = 5;
    private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;

    /// <summary>Field number for the "OwnerId" field.</summary>
    public const int OwnerIdFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString ownerId_;

    /// <summary>Field number for the "Description" field.</summary>
    public const int DescriptionFieldNumber = 7;
    private global::Ralvorix.Stream.GRPC.NullableString description_;

    /// <summary>Field number for the "AwsSecurityGroupKey" field.</summary>
    public const int AwsSecurityGroupKeyFieldNumber = 8;
    private global::Ralvorix.Stream.GRPC.NullableString awsSecurityGroupKey_;

    /// <summary>Field number for the "AwsContainerKey" field.</summary>
    public const int AwsContainerKeyFieldNumber = 9;
    private global::Ralvorix.Stream.GRPC.NullableString awsContainerKey_;

    /// <summary>Field number for the "AwsSecurityGroupPermissions" field.</summary>
    public const int AwsSecurityGroupPermissionsFieldNumber = 10;
    /// <summary>
    /// The only field whose type is not NullableString; it is handled the same way, as a single
    /// nested message.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableAwsSecurityGroupPermissionList awsSecurityGroupPermissions_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<AwsSecurityGroup> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position in AssetReflection's message list;
      // reflection-based tools such as JsonFormatter in ToString rely on it.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[696]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AwsSecurityGroup() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AwsSecurityGroup(AwsSecurityGroup other) : this() {
      // Makes a deep copy: each present sub-message is cloned, so later changes to the copy's
      // nested values don't reach the source, and an absent field stays null.
      awsSecurityGroupId_ = other.awsSecurityGroupId_ != null ? other.awsSecurityGroupId_.Clone() : null;
      awsContainerId_ = other.awsContainerId_ != null ? other.awsContainerId_.Clone() : null;
      groupId_ = other.groupId_ != null ? other.groupId_.Clone() : null;
      name_ = other.name_ != null ? other.name_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      ownerId_ = other.ownerId_ != null ? other.ownerId_.Clone() : null;
      description_ = other.description_ != null ? other.description_.Clone() : null;
      awsSecurityGroupKey_ = other.awsSecurityGroupKey_ != null ? other.awsSecurityGroupKey_.Clone() : null;
      awsContainerKey_ = other.awsContainerKey_ != null ? other.awsContainerKey_.Clone() : null;
      awsSecurityGroupPermissions_ = other.awsSecurityGroupPermissions_ != null ? other.awsSecurityGroupPermissions_.Clone() : null;
      // Unknown fields are copied too, so a clone serializes to the same bytes as the original.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AwsSecurityGroup Clone() {
      // Goes through the copy constructor, so the result shares no nested messages with this
      // instance.
      return new AwsSecurityGroup(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AwsSecurityGroupId {
      get { return awsSecurityGroupId_; }
      set {
        // Stores the given reference with no copy and no null check; assigning null clears the
        // field, and an instance shared with another message is seen by both.
        awsSecurityGroupId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AwsContainerId {
      get { return awsContainerId_; }
      set {
        awsContainerId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString GroupId {
      get { return groupId_; }
      set {
        groupId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Name {
      get { return name_; }
      set {
        name_ = value;
      }
    }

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
    public global::Ralvorix.Stream.GRPC.NullableString OwnerId {
      get { return ownerId_; }
      set {
        ownerId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Description {
      get { return description_; }
      set {
        description_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AwsSecurityGroupKey {
      get { return awsSecurityGroupKey_; }
      set {
        awsSecurityGroupKey_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AwsContainerKey {
      get { return awsContainerKey_; }
      set {
        awsContainerKey_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableAwsSecurityGroupPermissionList AwsSecurityGroupPermissions {
      get { return awsSecurityGroupPermissions_; }
      set {
        // Like the other setters, this keeps the caller's list object, so changing it later also
        // changes this message.
        awsSecurityGroupPermissions_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // The as cast gives null for any other type, and the typed overload then returns false.
      return Equals(other as AwsSecurityGroup);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(AwsSecurityGroup other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals counts two nulls as equal and a null against a set value as unequal, and
      // otherwise uses the sub-message's Equals; so an absent field and an empty present one
      // compare as different.
      if (!object.Equals(AwsSecurityGroupId, other.AwsSecurityGroupId)) return false;
      if (!object.Equals(AwsContainerId, other.AwsContainerId)) return false;
      if (!object.Equals(GroupId, other.GroupId)) return false;
      if (!object.Equals(Name, other.Name)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      if (!object.Equals(OwnerId, other.OwnerId)) return false;
      if (!object.Equals(Description, other.Description)) return false;
      if (!object.Equals(AwsSecurityGroupKey, other.AwsSecurityGroupKey)) return false;
      if (!object.Equals(AwsContainerKey, other.AwsContainerKey)) return false;
      if (!object.Equals(AwsSecurityGroupPermissions, other.AwsSecurityGroupPermissions)) return false;
      // Unknown fields count as well, so two messages with equal known fields but different extra
      // data are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field; with every field null and no
      // unknown fields the result is 1. Because XOR ignores order, swapping equal values between
      // two fields gives the same hash, which is allowed since only equal messages must hash
      // alike.
      int hash = 1;
      if (awsSecurityGroupId_ != null) hash ^= AwsSecurityGroupId.GetHashCode();
      if (awsContainerId_ != null) hash ^= AwsContainerId.GetHashCode();
      if (groupId_ != null) hash ^= GroupId.GetHashCode();
      if (name_ != null) hash ^= Name.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      if (ownerId_ != null) hash ^= OwnerId.GetHashCode();
      if (description_ != null) hash ^= Description.GetHashCode();
      if (awsSecurityGroupKey_ != null) hash ^= AwsSecurityGroupKey.GetHashCode();
      if (awsContainerKey_ != null) hash ^= AwsContainerKey.GetHashCode();
      if (awsSecurityGroupPermissions_ != null) hash ^= AwsSecurityGroupPermissions.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage calls back into InternalWriteTo through IBufferMessage.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (awsSecurityGroupId_ != null) {
        // Tag 10 is field 1 with wire type 2; WriteMessage then writes the sub-message's length
        // followed by its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(AwsSecurityGroupId);
      }
      if (awsContainerId_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(AwsContainerId);
      }
      if (groupId_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(GroupId);
      }
      if (name_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Name);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(LastChanged);
      }
      if (ownerId_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(OwnerId);
      }
      if (description_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(Description);
      }
      if (awsSecurityGroupKey_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(AwsSecurityGroupKey);
      }
      if (awsContainerKey_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(AwsContainerKey);
      }
      if (awsSecurityGroupPermissions_ != null) {
        // Tag 82 is field 10 times 8 plus 2, the largest tag here, and it still fits in one byte.
        output.WriteRawTag(82);
        output.WriteMessage(AwsSecurityGroupPermissions);
      }
      if (_unknownFields != null) {
        // Unknown fields go last, after all known fields in ascending order.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Must add up exactly what InternalWriteTo writes, because the size is used to set length
      // prefixes and buffer sizes.
      int size = 0;
      if (awsSecurityGroupId_ != null) {
        // The 1 is the tag byte, since every tag here is below 128 and fits in a single varint
        // byte; ComputeMessageSize adds the length prefix and the body, so a 5-byte sub-message
        // costs 1 + 1 + 5 = 7 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AwsSecurityGroupId);
      }
      if (awsContainerId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AwsContainerId);
      }
      if (groupId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(GroupId);
      }
      if (name_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Name);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      if (ownerId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(OwnerId);
      }
      if (description_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
      }
      if (awsSecurityGroupKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AwsSecurityGroupKey);
      }
      if (awsContainerKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AwsContainerKey);
      }
      if (awsSecurityGroupPermissions_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AwsSecurityGroupPermissions);
      }
      if (_unknownFields != null) {
        // Adds the bytes that _unknownFields.WriteTo will write at the end of InternalWriteTo.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(AwsSecurityGroup other) {
      // Merging from null does nothing and leaves every field as it was.
      if (other == null) {
        return;
      }
      if (other.awsSecurityGroupId_ != null) {
        // An absent field gets an empty instance first, and the other's value is then merged into
        // it rather than assigned, so this message never shares a nested object with other.
        if (awsSecurityGroupId_ == null) {
          AwsSecurityGroupId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        // When both sides have the field, the result follows NullableString's own MergeFrom rules
        // instead of simply replacing the value.
        AwsSecurityGroupId.MergeFrom(other.AwsSecurityGroupId);
      }
      if (other.awsContainerId_ != null) {
        if (awsContainerId_ == null) {
          AwsContainerId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AwsContainerId.MergeFrom(other.AwsContainerId);
      }
      if (other.groupId_ != null) {
        if (groupId_ == null) {
          GroupId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        GroupId.MergeFrom(other.GroupId);
      }
      if (other.name_ != null) {
        if (name_ == null) {
          Name = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Name.MergeFrom(other.Name);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      if (other.ownerId_ != null) {
        if (ownerId_ == null) {
          OwnerId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        OwnerId.MergeFrom(other.OwnerId);
      }
      if (other.description_ != null) {
        if (description_ == null) {
          Description = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Description.MergeFrom(other.Description);
      }
      if (other.awsSecurityGroupKey_ != null) {
        if (awsSecurityGroupKey_ == null) {
          AwsSecurityGroupKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AwsSecurityGroupKey.MergeFrom(other.AwsSecurityGroupKey);
      }
      if (other.awsContainerKey_ != null) {
        if (awsContainerKey_ == null) {
          AwsContainerKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AwsContainerKey.MergeFrom(other.AwsContainerKey);
      }
      if (other.awsSecurityGroupPermissions_ != null) {
        if (awsSecurityGroupPermissions_ == null) {
          AwsSecurityGroupPermissions = new global::Ralvorix.Asset.GRPC.NullableAwsSecurityGroupPermissionList();
        }
        // The permission list is merged the same way, by NullableAwsSecurityGroupPermissionList's
        // MergeFrom, so what happens to existing entries depends on that type.
        AwsSecurityGroupPermissions.MergeFrom(other.AwsSecurityGroupPermissions);
      }
      // Unknown fields from other are added to this message's own set; with neither set present
      // the field stays null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage routes to InternalMergeFrom, which merges the input into the current fields
      // rather than clearing them first.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any unmatched tag goes here, including a known field number sent with another wire
            // type; for example field 1 as a varint has tag 8, so it is kept as unknown data.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If a field appears more than once in the input, later occurrences are read into the
            // same instance, so their contents are merged rather than the field being replaced.
            if (awsSecurityGroupId_ == null) {
              AwsSecurityGroupId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            // ReadMessage reads the length prefix and parses exactly that many bytes into the
            // sub-message, then returns to this loop.
            input.ReadMessage(AwsSecurityGroupId);
            break;
          }
          case 18: {
            if (awsContainerId_ == null) {
              AwsContainerId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AwsContainerId);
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
            if (name_ == null) {
              Name = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Name);
            break;
          }
          case 42: {
            if (lastChanged_ == null) {
              LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastChanged);
            break;
          }
          case 50: {
            if (ownerId_ == null) {
              OwnerId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(OwnerId);
            break;
          }
          case 58: {
            if (description_ == null) {
              Description = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Description);
            break;
          }
          case 66: {
            if (awsSecurityGroupKey_ == null) {
              AwsSecurityGroupKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AwsSecurityGroupKey);
            break;
          }
          case 74: {
            if (awsContainerKey_ == null) {
              AwsContainerKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AwsContainerKey);
            break;
          }
          case 82: {
            if (awsSecurityGroupPermissions_ == null) {
              // The permission list follows the same create-then-read rule, so repeated
              // occurrences of tag 82 merge into one instance.
              AwsSecurityGroupPermissions = new global::Ralvorix.Asset.GRPC.NullableAwsSecurityGroupPermissionList();
            }
            input.ReadMessage(AwsSecurityGroupPermissions);
            break;
          }
        }
      }
    }

  }

}

#endregion
