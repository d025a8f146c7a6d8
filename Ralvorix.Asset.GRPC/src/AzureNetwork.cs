/*
 * Holds one network record as a protobuf message of twelve optional fields, each an embedded
 * message such as a nullable string, nullable bool or subnet list, and moves it to and from the
 * protobuf binary wire format. Values come in through the property setters, the copy constructor,
 * MergeFrom from another instance, or parsing via Parser and MergeFrom(CodedInputStream), which
 * both end in InternalMergeFrom. They go out through WriteTo, which ends in InternalWriteTo, with
 * CalculateSize giving the byte count beforehand. A null field means absent and is skipped when
 * writing, sizing, hashing and merging. Fields with unrecognized tags are kept in _unknownFields,
 * so they survive a read-then-write round trip.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {
  /// <summary>
  /// Network information from Azure
  /// </summary>
  public sealed class AzureNetwork : pb::IMessage<AzureNetwork>, pb::IBufferMessage {
    /// <summary>
    /// A single shared parser whose factory makes a fresh empty AzureNetwork for each parse, so
    /// parsed results never share state with one another.
    /// </summary>
    private static readonly pb::MessageParser<AzureNetwork> _parser = new pb::MessageParser<AzureNetwork>(() => new AzureNetwork());
    /// <summary>
    /// Holds fields read from the wire whose tags match none of the twelve known fields. It stays
    /// null until such a field is seen, which is why every user of it checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Entry point for parsing bytes or streams into a new instance; it uses the shared _parser
    /// above.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public static pb::MessageParser<AzureNetwork> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the schema up by position in the assembly's descriptor list, so the index must match
      // this message's place in that list or reflection and JSON formatting will describe the
      // wrong type.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[700]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface form that lets code holding only an IMessage reach the same static
      // descriptor.
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every field null, so a new instance writes zero bytes and equals any other empty
    /// instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public AzureNetwork() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public AzureNetwork(AzureNetwork other) : this() {
      // Each of the twelve fields is copied by calling Clone on the source's value when it is set,
      // and a null stays null. The copy therefore keeps the same set of present and absent fields
      // as the source.
      azureNetworkId_ = other.azureNetworkId_ != null ? other.azureNetworkId_.Clone() : null;
      azureResourceGroupId_ = other.azureResourceGroupId_ != null ? other.azureResourceGroupId_.Clone() : null;
      azureId_ = other.azureId_ != null ? other.azureId_.Clone() : null;
      name_ = other.name_ != null ? other.name_.Clone() : null;
      region_ = other.region_ != null ? other.region_.Clone() : null;
      tag_ = other.tag_ != null ? other.tag_.Clone() : null;
      provisioningState_ = other.provisioningState_ != null ? other.provisioningState_.Clone() : null;
      isDdosProtectionEnabled_ = other.isDdosProtectionEnabled_ != null ? other.isDdosProtectionEnabled_.Clone() : null;
      isVmProtectionEnabled_ = other.isVmProtectionEnabled_ != null ? other.isVmProtectionEnabled_.Clone() : null;
      azureNetworkKey_ = other.azureNetworkKey_ != null ? other.azureNetworkKey_.Clone() : null;
      azureResourceGroupKey_ = other.azureResourceGroupKey_ != null ? other.azureResourceGroupKey_.Clone() : null;
      azureSubnets_ = other.azureSubnets_ != null ? other.azureSubnets_.Clone() : null;
      // Unknown fields are carried over as well, so a clone writes the same bytes as its source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public AzureNetwork Clone() {
      // Delegates to the copy constructor; the result compares equal to this instance under
      // Equals.
      return new AzureNetwork(this);
    }

    /// <summary>Field number for the "AzureNetworkId" field.</summary>
    public const int AzureNetworkIdFieldNumber = 1;
    /// <summary>
    /// Null means the field is absent. Setting it to an empty wrapper instance makes it present, so
    /// it is written as a zero-length entry and tested in Equals.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString azureNetworkId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public global::Ralvorix.Stream.GRPC.NullableString AzureNetworkId {
      get { return azureNetworkId_; }
      // No null check is made here, so assigning null clears the field and drops it from the
      // output of WriteTo and CalculateSize.
      set {
        azureNetworkId_ = value;
      }
    }

    /// <summary>Field number for the "AzureResourceGroupId" field.</summary>
    public const int AzureResourceGroupIdFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString azureResourceGroupId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public global::Ralvorix.Stream.GRPC.NullableString AzureResourceGroupId {
      get { return azureResourceGroupId_; }
      set {
        azureResourceGroupId_ = value;
      }
    }

    /// <summary>Field number for the "AzureId" field.</summary>
    public const int AzureIdFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString azureId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public global::Ralvorix.Stream.GRPC.NullableString AzureId {
      get { return azureId_; }
      set {
        azureId_ = value;
      }
    }

    /// <summary>Field number for the "Name" field.</summary>
    public const int NameFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString name_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public global::Ralvorix.Stream.GRPC.NullableString Name {
      get { return name_; }
      set {
        name_ = value;
      }
    }

    /// <summary>Field number for the "Region" field.</summary>
    public const int RegionFieldNumber = 5;
    private global::Ralvorix.Stream.GRPC.NullableString region_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public global::Ralvorix.Stream.GRPC.NullableString Region {
      get { return region_; }
      set {
        region_ = value;
      }
    }

    /// <summary>Field number for the "Tag" field.</summary>
    public const int TagFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString tag_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public global::Ralvorix.Stream.GRPC.NullableString Tag {
      get { return tag_; }
      set {
        tag_ = value;
      }
    }

    /// <summary>Field number for the "ProvisioningState" field.</summary>
    public const int ProvisioningStateFieldNumber = 7;
    private global::Ralvorix.Stream.GRPC.NullableString provisioningState_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public global::Ralvorix.Stream.GRPC.NullableString ProvisioningState {
      get { return provisioningState_; }
      set {
        provisioningState_ = value;
      }
    }

    /// <summary>Field number for the "IsDdosProtectionEnabled" field.</summary>
    public const int IsDdosProtectionEnabledFieldNumber = 8;
    /// <summary>
    /// Unlike the string fields, the two protection flags use a NullableBool wrapper from this
    /// namespace, but they follow the same null-means-absent rule.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableBool isDdosProtectionEnabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public global::Ralvorix.Asset.GRPC.NullableBool IsDdosProtectionEnabled {
      get { return isDdosProtectionEnabled_; }
      set {
        isDdosProtectionEnabled_ = value;
      }
    }

    /// <summary>Field number for the "IsVmProtectionEnabled" field.</summary>
    public const int IsVmProtectionEnabledFieldNumber = 9;
    private global::Ralvorix.Asset.GRPC.NullableBool isVmProtectionEnabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public global::Ralvorix.Asset.GRPC.NullableBool IsVmProtectionEnabled {
      get { return isVmProtectionEnabled_; }
      set {
        isVmProtectionEnabled_ = value;
      }
    }

    /// <summary>Field number for the "AzureNetworkKey" field.</summary>
    public const int AzureNetworkKeyFieldNumber = 10;
    private global::Ralvorix.Stream.GRPC.NullableString azureNetworkKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public global::Ralvorix.Stream.GRPC.NullableString AzureNetworkKey {
      get { return azureNetworkKey_; }
      set {
        azureNetworkKey_ = value;
      }
    }

    /// <summary>Field number for the "AzureResourceGroupKey" field.</summary>
    public const int AzureResourceGroupKeyFieldNumber = 11;
    private global::Ralvorix.Stream.GRPC.NullableString azureResourceGroupKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public global::Ralvorix.Stream.GRPC.NullableString AzureResourceGroupKey {
      get { return azureResourceGroupKey_; }
      set {
        azureResourceGroupKey_ = value;
      }
    }

    /// <summary>Field number for the "AzureSubnets" field.</summary>
    public const int AzureSubnetsFieldNumber = 12;
    /// <summary>
    /// Field 12 holds the subnets as one embedded list message rather than a repeated field. It is
    /// therefore merged into as a single message, not appended element by element.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableAzureSubnetList azureSubnets_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public global::Ralvorix.Asset.GRPC.NullableAzureSubnetList AzureSubnets {
      get { return azureSubnets_; }
      set {
        azureSubnets_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public override bool Equals(object other) {
      // A cast with `as` yields null for any argument of another type, so the typed overload then
      // returns false instead of throwing.
      return Equals(other as AzureNetwork);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public bool Equals(AzureNetwork other) {
      // A null argument is never equal to an existing instance.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same reference is equal at once, which skips the twelve field comparisons.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a null against a set value as unequal, so an
      // absent field and a field set to an empty wrapper compare as different.
      if (!object.Equals(AzureNetworkId, other.AzureNetworkId)) return false;
      if (!object.Equals(AzureResourceGroupId, other.AzureResourceGroupId)) return false;
      if (!object.Equals(AzureId, other.AzureId)) return false;
      if (!object.Equals(Name, other.Name)) return false;
      if (!object.Equals(Region, other.Region)) return false;
      if (!object.Equals(Tag, other.Tag)) return false;
      if (!object.Equals(ProvisioningState, other.ProvisioningState)) return false;
      if (!object.Equals(IsDdosProtectionEnabled, other.IsDdosProtectionEnabled)) return false;
      if (!object.Equals(IsVmProtectionEnabled, other.IsVmProtectionEnabled)) return false;
      if (!object.Equals(AzureNetworkKey, other.AzureNetworkKey)) return false;
      if (!object.Equals(AzureResourceGroupKey, other.AzureResourceGroupKey)) return false;
      if (!object.Equals(AzureSubnets, other.AzureSubnets)) return false;
      // Unknown fields take part as well, so two messages that differ only in fields this type
      // does not recognize are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field. With no fields set and no unknown
      // fields the result stays 1, which matches Equals treating all empty instances as equal.
      int hash = 1;
      // Absent fields add nothing, which keeps the hash consistent with Equals for null fields.
      if (azureNetworkId_ != null) hash ^= AzureNetworkId.GetHashCode();
      if (azureResourceGroupId_ != null) hash ^= AzureResourceGroupId.GetHashCode();
      if (azureId_ != null) hash ^= AzureId.GetHashCode();
      if (name_ != null) hash ^= Name.GetHashCode();
      if (region_ != null) hash ^= Region.GetHashCode();
      if (tag_ != null) hash ^= Tag.GetHashCode();
      if (provisioningState_ != null) hash ^= ProvisioningState.GetHashCode();
      if (isDdosProtectionEnabled_ != null) hash ^= IsDdosProtectionEnabled.GetHashCode();
      if (isVmProtectionEnabled_ != null) hash ^= IsVmProtectionEnabled.GetHashCode();
      if (azureNetworkKey_ != null) hash ^= AzureNetworkKey.GetHashCode();
      if (azureResourceGroupKey_ != null) hash ^= AzureResourceGroupKey.GetHashCode();
      if (azureSubnets_ != null) hash ^= AzureSubnets.GetHashCode();
      // Unknown fields are hashed only when present, matching their part in Equals.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public override string ToString() {
      // Returns a JSON-style text of the message meant for logs and debugging, not a format for
      // round-tripping data.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands the stream to the buffer-based writer, which calls back into InternalWriteTo below.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields are written in field-number order, and only when set. Each tag byte is the field
      // number shifted left by three and joined with wire type 2, length-delimited. For field 1
      // that gives 1 × 8 + 2 = 10.
      if (azureNetworkId_ != null) {
        output.WriteRawTag(10);
        // WriteMessage puts the embedded message's length before its bytes, so a reader can skip
        // it without knowing its type.
        output.WriteMessage(AzureNetworkId);
      }
      if (azureResourceGroupId_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(AzureResourceGroupId);
      }
      if (azureId_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(AzureId);
      }
      if (name_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Name);
      }
      if (region_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Region);
      }
      if (tag_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(Tag);
      }
      if (provisioningState_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(ProvisioningState);
      }
      if (isDdosProtectionEnabled_ != null) {
        // Field 8, the DDoS flag: 8 × 8 + 2 = 66.
        output.WriteRawTag(66);
        output.WriteMessage(IsDdosProtectionEnabled);
      }
      if (isVmProtectionEnabled_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(IsVmProtectionEnabled);
      }
      if (azureNetworkKey_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(AzureNetworkKey);
      }
      if (azureResourceGroupKey_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(AzureResourceGroupKey);
      }
      if (azureSubnets_ != null) {
        // Field 12, the subnet list: 12 × 8 + 2 = 98. This is the highest tag and still fits in
        // one byte.
        output.WriteRawTag(98);
        output.WriteMessage(AzureSubnets);
      }
      // Unknown fields are written last, after all known fields, so a message read and then
      // written again keeps them.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public int CalculateSize() {
      // Must agree with InternalWriteTo byte for byte, since callers use it to size buffers and
      // length prefixes before writing.
      int size = 0;
      if (azureNetworkId_ != null) {
        // The 1 is the tag byte. Every field number here, 1 to 12, gives a tag below 128, which
        // fits in a single varint byte. ComputeMessageSize adds the length prefix and the embedded
        // message's own size.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AzureNetworkId);
      }
      if (azureResourceGroupId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AzureResourceGroupId);
      }
      if (azureId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AzureId);
      }
      if (name_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Name);
      }
      if (region_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Region);
      }
      if (tag_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Tag);
      }
      if (provisioningState_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ProvisioningState);
      }
      if (isDdosProtectionEnabled_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IsDdosProtectionEnabled);
      }
      if (isVmProtectionEnabled_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IsVmProtectionEnabled);
      }
      if (azureNetworkKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AzureNetworkKey);
      }
      if (azureResourceGroupKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AzureResourceGroupKey);
      }
      if (azureSubnets_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AzureSubnets);
      }
      if (_unknownFields != null) {
        // Unknown fields add their full encoded size, tags included, so no extra tag byte is
        // counted for them.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public void MergeFrom(AzureNetwork other) {
      // Merging from null is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Only fields set in the source affect this instance, so absent fields in other leave
      // existing values untouched.
      if (other.azureNetworkId_ != null) {
        // An empty wrapper is created first when this side has none, so the merge below always has
        // a target.
        if (azureNetworkId_ == null) {
          AzureNetworkId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        // Merges into the existing embedded message instead of replacing it. This follows
        // protobuf's rule that embedded messages combine field by field, with the source's set
        // values winning.
        AzureNetworkId.MergeFrom(other.AzureNetworkId);
      }
      if (other.azureResourceGroupId_ != null) {
        if (azureResourceGroupId_ == null) {
          AzureResourceGroupId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AzureResourceGroupId.MergeFrom(other.AzureResourceGroupId);
      }
      if (other.azureId_ != null) {
        if (azureId_ == null) {
          AzureId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AzureId.MergeFrom(other.AzureId);
      }
      if (other.name_ != null) {
        if (name_ == null) {
          Name = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Name.MergeFrom(other.Name);
      }
      if (other.region_ != null) {
        if (region_ == null) {
          Region = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Region.MergeFrom(other.Region);
      }
      if (other.tag_ != null) {
        if (tag_ == null) {
          Tag = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Tag.MergeFrom(other.Tag);
      }
      if (other.provisioningState_ != null) {
        if (provisioningState_ == null) {
          ProvisioningState = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ProvisioningState.MergeFrom(other.ProvisioningState);
      }
      if (other.isDdosProtectionEnabled_ != null) {
        if (isDdosProtectionEnabled_ == null) {
          IsDdosProtectionEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        IsDdosProtectionEnabled.MergeFrom(other.IsDdosProtectionEnabled);
      }
      if (other.isVmProtectionEnabled_ != null) {
        if (isVmProtectionEnabled_ == null) {
          IsVmProtectionEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        IsVmProtectionEnabled.MergeFrom(other.IsVmProtectionEnabled);
      }
      if (other.azureNetworkKey_ != null) {
        if (azureNetworkKey_ == null) {
          AzureNetworkKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AzureNetworkKey.MergeFrom(other.AzureNetworkKey);
      }
      if (other.azureResourceGroupKey_ != null) {
        if (azureResourceGroupKey_ == null) {
          AzureResourceGroupKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AzureResourceGroupKey.MergeFrom(other.AzureResourceGroupKey);
      }
      if (other.azureSubnets_ != null) {
        if (azureSubnets_ == null) {
          AzureSubnets = new global::Ralvorix.Asset.GRPC.NullableAzureSubnetList();
        }
        AzureSubnets.MergeFrom(other.AzureSubnets);
      }
      // Combines both unknown-field sets; the result stays null only when both were null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    public void MergeFrom(pb::CodedInputStream input) {
      // Hands the stream to the buffer-based parser, which calls back into InternalMergeFrom
      // below. Existing field values are merged into, not reset.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "protoc not aware of linux analysers")]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Each other value is one
      // field's tag, read in whatever order the bytes arrive.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed, including a known field number sent with a different wire type,
            // is stored whole in _unknownFields rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // Tag 10 is field 1 with wire type 2, the same value InternalWriteTo writes.
          case 10: {
            // Creating the wrapper only when it is absent means a field that appears twice in the
            // input is merged into one value rather than the later copy replacing the first.
            if (azureNetworkId_ == null) {
              AzureNetworkId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            // ReadMessage reads the length prefix and parses only that many bytes into the
            // embedded message.
            input.ReadMessage(AzureNetworkId);
            break;
          }
          case 18: {
            if (azureResourceGroupId_ == null) {
              AzureResourceGroupId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AzureResourceGroupId);
            break;
          }
          case 26: {
            if (azureId_ == null) {
              AzureId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AzureId);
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
            if (region_ == null) {
              Region = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Region);
            break;
          }
          case 50: {
            if (tag_ == null) {
              Tag = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Tag);
            break;
          }
          case 58: {
            if (provisioningState_ == null) {
              ProvisioningState = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ProvisioningState);
            break;
          }
          case 66: {
            if (isDdosProtectionEnabled_ == null) {
              IsDdosProtectionEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(IsDdosProtectionEnabled);
            break;
          }
          case 74: {
            if (isVmProtectionEnabled_ == null) {
              IsVmProtectionEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(IsVmProtectionEnabled);
            break;
          }
          case 82: {
            if (azureNetworkKey_ == null) {
              AzureNetworkKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AzureNetworkKey);
            break;
          }
          case 90: {
            if (azureResourceGroupKey_ == null) {
              AzureResourceGroupKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AzureResourceGroupKey);
            break;
          }
          // Tag 98 is field 12. The whole subnet list is parsed as one embedded message, merging
          // into any list already present.
          case 98: {
            if (azureSubnets_ == null) {
              AzureSubnets = new global::Ralvorix.Asset.GRPC.NullableAzureSubnetList();
            }
            input.ReadMessage(AzureSubnets);
            break;
          }
        }
      }
    }

  }

}
