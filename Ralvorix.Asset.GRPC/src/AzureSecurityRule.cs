/*
 * Holds one security-rule record as a protobuf message with fourteen optional fields: thirteen
 * NullableString wrappers and a NullableInt64 for Priority. A null field means the field is absent
 * and is never written. Parsing runs from MergeFrom(CodedInputStream) through ReadRawMessage into
 * InternalMergeFrom, which fills fields by tag. Writing runs from WriteTo through WriteRawMessage
 * into InternalWriteTo, and CalculateSize must predict exactly the bytes that method emits. Fields
 * the parser does not recognise are kept in _unknownFields, written back out, and counted in
 * equality, hashing, cloning and merging.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  public sealed class AzureSecurityRule : pb::IMessage<AzureSecurityRule>, pb::IDeepCloneable<AzureSecurityRule>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser whose factory builds an empty instance; parsing through it fills that instance
    /// by calling the stream MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<AzureSecurityRule> _parser = new pb::MessageParser<AzureSecurityRule>(() => new AzureSecurityRule());
    /// <summary>
    /// Stays null until an unrecognised tag is parsed or merged in. Every method that touches it
    /// checks for null or uses the null-tolerant UnknownFieldSet helpers.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)] public static pb::MessageParser<AzureSecurityRule> Parser { get { return _parser; } }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)] public static pbr::MessageDescriptor Descriptor {
      // Looks the descriptor up by position in the generated file descriptor's message list. The
      // index only matches this class while that list keeps the same order.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[472]; }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface form that returns the same static descriptor, so reflection through
      // IMessage and direct static access agree.
      get { return Descriptor; }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)] public AzureSecurityRule() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)] public AzureSecurityRule(AzureSecurityRule other) : this() {
      azureSecurityRuleId_ = other.azureSecurityRuleId_ != null ? other.azureSecurityRuleId_.Clone() : null;
      azureId_ = other.azureId_ != null ? other.azureId_.Clone() : null;
      ruleType_ = other.ruleType_ != null ? other.ruleType_.Clone() : null;
      name_ = other.name_ != null ? other.name_.Clone() : null;
      provisioningState_ = other.provisioningState_ != null ? other.provisioningState_.Clone() : null;
      access_ = other.access_ != null ? other.access_.Clone() : null;
      priority_ = other.priority_ != null ? other.priority_.Clone() : null;
      description_ = other.description_ != null ? other.description_.Clone() : null;
      directIon_ = other.directIon_ != null ? other.directIon_.Clone() : null;
      protocol_ = other.protocol_ != null ? other.protocol_.Clone() : null;
      destinationPortRange_ = other.destinationPortRange_ != null ? other.destinationPortRange_.Clone() : null;
      sourcePortRange_ = other.sourcePortRange_ != null ? other.sourcePortRange_.Clone() : null;
      destinationAddressPrefix_ = other.destinationAddressPrefix_ != null ? other.destinationAddressPrefix_.Clone() : null;
      sourceAddressPrefix_ = other.sourceAddressPrefix_ != null ? other.sourceAddressPrefix_.Clone() : null;
      // UnknownFieldSet.Clone returns null for a null set, so a message with no unknown fields
      // produces a copy with none.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)] public AzureSecurityRule Clone() {
      // Returns an independent deep copy built by the copy constructor.
      return new AzureSecurityRule(this);
    }

    /// <summary>Field number for the "azureSecurityRuleId" field.</summary>
    public const int AzureSecurityRuleIdFieldNumber = 1;
    /// <summary>
    /// Field 1, written with wire tag 10, which is (1 &lt;&lt; 3) | 2, the length-delimited wire
    /// type used for nested messages.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString azureSecurityRuleId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AzureSecurityRuleId {
      get { return azureSecurityRuleId_; }
      set {
        // Stores the given reference without copying. Caller and message then share one wrapper
        // instance, and assigning null removes the field from output.
        azureSecurityRuleId_ = value;
      }
    }

    /// <summary>Field number for the "azureId" field.</summary>
    public const int AzureIdFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString azureId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AzureId {
      get { return azureId_; }
      set {
        azureId_ = value;
      }
    }

    /// <summary>Field number for the "ruleType" field.</summary>
    public const int RuleTypeFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString ruleType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString RuleType {
      get { return ruleType_; }
      set {
        ruleType_ = value;
      }
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString name_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Name {
      get { return name_; }
      set {
        name_ = value;
      }
    }

    /// <summary>Field number for the "provisioningState" field.</summary>
    public const int ProvisioningStateFieldNumber = 5;
    private global::Ralvorix.Stream.GRPC.NullableString provisioningState_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ProvisioningState {
      get { return provisioningState_; }
      set {
        provisioningState_ = value;
      }
    }

    /// <summary>Field number for the "access" field.</summary>
    public const int AccessFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString access_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Access {
      get { return access_; }
      set {
        access_ = value;
      }
    }

    /// <summary>Field number for the "priority" field.</summary>
    public const int PriorityFieldNumber = 7;
    /// <summary>
    /// Unlike the other thirteen fields, this one is a NullableInt64 wrapper. It is still a nested
    /// message, with tag 58 = (7 &lt;&lt; 3) | 2.
    /// </summary>
    private NullableInt64 priority_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public NullableInt64 Priority {
      get { return priority_; }
      set {
        // Like the string fields, a null here means "not set" rather than zero, so a priority of 0
        // can still be told apart from a missing priority.
        priority_ = value;
      }
    }

    /// <summary>Field number for the "description" field.</summary>
    public const int DescriptionFieldNumber = 8;
    private global::Ralvorix.Stream.GRPC.NullableString description_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Description {
      get { return description_; }
      set {
        description_ = value;
      }
    }

    /// <summary>Field number for the "directIon" field.</summary>
    public const int DirectIonFieldNumber = 9;
    /// <summary>
    /// Field 9, tag 74 = (9 &lt;&lt; 3) | 2. The property name DirectIon matches the field name in
    /// the descriptor.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString directIon_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DirectIon {
      get { return directIon_; }
      set {
        directIon_ = value;
      }
    }

    /// <summary>Field number for the "protocol" field.</summary>
    public const int ProtocolFieldNumber = 10;
    private global::Ralvorix.Stream.GRPC.NullableString protocol_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Protocol {
      get { return protocol_; }
      set {
        protocol_ = value;
      }
    }

    /// <summary>Field number for the "destinationPortRange" field.</summary>
    public const int DestinationPortRangeFieldNumber = 11;
    private global::Ralvorix.Stream.GRPC.NullableString destinationPortRange_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DestinationPortRange {
      get { return destinationPortRange_; }
      set {
        destinationPortRange_ = value;
      }
    }

    /// <summary>Field number for the "sourcePortRange" field.</summary>
    public const int SourcePortRangeFieldNumber = 12;
    private global::Ralvorix.Stream.GRPC.NullableString sourcePortRange_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString SourcePortRange {
      get { return sourcePortRange_; }
      set {
        sourcePortRange_ = value;
      }
    }

    /// <summary>Field number for the "destinationAddressPrefix" field.</summary>
    public const int DestinationAddressPrefixFieldNumber = 13;
    private global::Ralvorix.Stream.GRPC.NullableString destinationAddressPrefix_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DestinationAddressPrefix {
      get { return destinationAddressPrefix_; }
      set {
        destinationAddressPrefix_ = value;
      }
    }

    /// <summary>Field number for the "sourceAddressPrefix" field.</summary>
    public const int SourceAddressPrefixFieldNumber = 14;
    /// <summary>
    /// Field 14 has the highest number, 14, and tag 114, which is still below 128. That is why
    /// every tag in this class fits in one byte.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString sourceAddressPrefix_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString SourceAddressPrefix {
      get { return sourceAddressPrefix_; }
      set {
        sourceAddressPrefix_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // The as-cast yields null for any other type, and the typed Equals returns false for null,
      // so mixed-type comparisons are unequal.
      return Equals(other as AzureSecurityRule);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(AzureSecurityRule other) {
      // A null argument is never equal, even to an empty message.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same instance short-circuits to true without comparing fields.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and one null as unequal, otherwise it defers to
      // the wrapper's Equals. So an unset field differs from a field set to an empty wrapper.
      if (!object.Equals(AzureSecurityRuleId, other.AzureSecurityRuleId)) return false;
      if (!object.Equals(AzureId, other.AzureId)) return false;
      if (!object.Equals(RuleType, other.RuleType)) return false;
      if (!object.Equals(Name, other.Name)) return false;
      if (!object.Equals(ProvisioningState, other.ProvisioningState)) return false;
      if (!object.Equals(Access, other.Access)) return false;
      if (!object.Equals(Priority, other.Priority)) return false;
      if (!object.Equals(Description, other.Description)) return false;
      if (!object.Equals(DirectIon, other.DirectIon)) return false;
      if (!object.Equals(Protocol, other.Protocol)) return false;
      if (!object.Equals(DestinationPortRange, other.DestinationPortRange)) return false;
      if (!object.Equals(SourcePortRange, other.SourcePortRange)) return false;
      if (!object.Equals(DestinationAddressPrefix, other.DestinationAddressPrefix)) return false;
      if (!object.Equals(SourceAddressPrefix, other.SourceAddressPrefix)) return false;
      // Unknown fields take part in equality, so two messages with identical known fields but
      // different unrecognised data compare unequal.
      return Equals(_unknownFields, other._unknownFields);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field. A field left null contributes
      // nothing, so equal messages, which have the same present fields, get equal hashes.
      int hash = 1;
      if (azureSecurityRuleId_ != null) hash ^= AzureSecurityRuleId.GetHashCode();
      if (azureId_ != null) hash ^= AzureId.GetHashCode();
      if (ruleType_ != null) hash ^= RuleType.GetHashCode();
      if (name_ != null) hash ^= Name.GetHashCode();
      if (provisioningState_ != null) hash ^= ProvisioningState.GetHashCode();
      if (access_ != null) hash ^= Access.GetHashCode();
      if (priority_ != null) hash ^= Priority.GetHashCode();
      if (description_ != null) hash ^= Description.GetHashCode();
      if (directIon_ != null) hash ^= DirectIon.GetHashCode();
      if (protocol_ != null) hash ^= Protocol.GetHashCode();
      if (destinationPortRange_ != null) hash ^= DestinationPortRange.GetHashCode();
      if (sourcePortRange_ != null) hash ^= SourcePortRange.GetHashCode();
      if (destinationAddressPrefix_ != null) hash ^= DestinationAddressPrefix.GetHashCode();
      if (sourceAddressPrefix_ != null) hash ^= SourceAddressPrefix.GetHashCode();
      // Included so the hash stays consistent with Equals, which also compares unknown fields.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Produces the protobuf JSON-style diagnostic text of the message, meant for logging and
      // debugging rather than as a wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands off to the buffer-based writer, which calls InternalWriteTo on this message.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields go out in ascending field-number order. Each present field writes a one-byte tag
      // followed by its length-prefixed nested message, while absent fields write nothing at all.
      if (azureSecurityRuleId_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(AzureSecurityRuleId);
      }
      if (azureId_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(AzureId);
      }
      if (ruleType_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(RuleType);
      }
      if (name_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Name);
      }
      if (provisioningState_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(ProvisioningState);
      }
      if (access_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(Access);
      }
      if (priority_ != null) {
        // Tag 58 marks field 7 as length-delimited. The NullableInt64 wrapper is therefore a
        // nested message, not a raw varint.
        output.WriteRawTag(58);
        output.WriteMessage(Priority);
      }
      if (description_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(Description);
      }
      if (directIon_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(DirectIon);
      }
      if (protocol_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(Protocol);
      }
      if (destinationPortRange_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(DestinationPortRange);
      }
      if (sourcePortRange_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(SourcePortRange);
      }
      if (destinationAddressPrefix_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(DestinationAddressPrefix);
      }
      if (sourceAddressPrefix_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(SourceAddressPrefix);
      }
      // Unrecognised fields from earlier parsing are written last, after all known fields, so a
      // parse-then-write round trip keeps data this schema does not describe.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Must equal the byte count InternalWriteTo writes, or length prefixes computed by an
      // enclosing message will be wrong. Each present field costs 1 tag byte plus
      // ComputeMessageSize. That value is the nested length varint plus the nested body, so a
      // wrapper whose body is 5 bytes adds 1 + (1 + 5) = 7.
      int size = 0;
      if (azureSecurityRuleId_ != null) {
        // The constant 1 holds because every tag here, up to 114, is below 128 and encodes as a
        // single varint byte. A field numbered 16 or higher would need a two-byte tag.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AzureSecurityRuleId);
      }
      if (azureId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AzureId);
      }
      if (ruleType_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RuleType);
      }
      if (name_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Name);
      }
      if (provisioningState_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ProvisioningState);
      }
      if (access_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Access);
      }
      if (priority_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Priority);
      }
      if (description_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
      }
      if (directIon_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DirectIon);
      }
      if (protocol_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Protocol);
      }
      if (destinationPortRange_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DestinationPortRange);
      }
      if (sourcePortRange_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SourcePortRange);
      }
      if (destinationAddressPrefix_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DestinationAddressPrefix);
      }
      if (sourceAddressPrefix_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SourceAddressPrefix);
      }
      // Adds the exact encoded size of the preserved unknown fields, matching what InternalWriteTo
      // appends at the end.
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(AzureSecurityRule other) {
      // Merging from null is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Present fields are merged recursively rather than replaced. When this side is empty, a
      // fresh wrapper is created and merged into, so it receives other's content without sharing
      // other's instance. Fields absent in other leave this message unchanged, so merging can add
      // or overwrite values but never clear a field.
      if (other.azureSecurityRuleId_ != null) {
        if (azureSecurityRuleId_ == null) {
          AzureSecurityRuleId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AzureSecurityRuleId.MergeFrom(other.AzureSecurityRuleId);
      }
      if (other.azureId_ != null) {
        if (azureId_ == null) {
          AzureId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AzureId.MergeFrom(other.AzureId);
      }
      if (other.ruleType_ != null) {
        if (ruleType_ == null) {
          RuleType = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        RuleType.MergeFrom(other.RuleType);
      }
      if (other.name_ != null) {
        if (name_ == null) {
          Name = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Name.MergeFrom(other.Name);
      }
      if (other.provisioningState_ != null) {
        if (provisioningState_ == null) {
          ProvisioningState = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ProvisioningState.MergeFrom(other.ProvisioningState);
      }
      if (other.access_ != null) {
        if (access_ == null) {
          Access = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Access.MergeFrom(other.Access);
      }
      if (other.priority_ != null) {
        if (priority_ == null) {
          Priority = new NullableInt64();
        }
        // Priority follows the same create-then-merge pattern with a fresh NullableInt64 wrapper.
        Priority.MergeFrom(other.Priority);
      }
      if (other.description_ != null) {
        if (description_ == null) {
          Description = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Description.MergeFrom(other.Description);
      }
      if (other.directIon_ != null) {
        if (directIon_ == null) {
          DirectIon = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DirectIon.MergeFrom(other.DirectIon);
      }
      if (other.protocol_ != null) {
        if (protocol_ == null) {
          Protocol = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Protocol.MergeFrom(other.Protocol);
      }
      if (other.destinationPortRange_ != null) {
        if (destinationPortRange_ == null) {
          DestinationPortRange = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DestinationPortRange.MergeFrom(other.DestinationPortRange);
      }
      if (other.sourcePortRange_ != null) {
        if (sourcePortRange_ == null) {
          SourcePortRange = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        SourcePortRange.MergeFrom(other.SourcePortRange);
      }
      if (other.destinationAddressPrefix_ != null) {
        if (destinationAddressPrefix_ == null) {
          DestinationAddressPrefix = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DestinationAddressPrefix.MergeFrom(other.DestinationAddressPrefix);
      }
      if (other.sourceAddressPrefix_ != null) {
        if (sourceAddressPrefix_ == null) {
          SourceAddressPrefix = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        SourceAddressPrefix.MergeFrom(other.SourceAddressPrefix);
      }
      // Combines both unknown-field sets, so unrecognised data from both sides survives the merge.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Hands off to the buffer-based reader, which calls InternalMergeFrom.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or at the end of the current length-limited
      // nested scope, which ends the loop. Parsing into a message that already has values merges
      // into them rather than resetting.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Position in the switch does not affect matching. Any tag not listed lands here,
          // including a known field number sent with the wrong wire type. For example, field 1
          // sent as a varint arrives as tag 8, not 10, so it is kept as an unknown field.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If the field is already set, by an earlier occurrence or by prior state, ReadMessage
            // merges into the existing wrapper. Repeated occurrences of the same field therefore
            // combine rather than the last one replacing the others.
            if (azureSecurityRuleId_ == null) {
              AzureSecurityRuleId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AzureSecurityRuleId);
            break;
          }
          case 18: {
            if (azureId_ == null) {
              AzureId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AzureId);
            break;
          }
          case 26: {
            if (ruleType_ == null) {
              RuleType = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(RuleType);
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
            if (provisioningState_ == null) {
              ProvisioningState = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ProvisioningState);
            break;
          }
          case 50: {
            if (access_ == null) {
              Access = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Access);
            break;
          }
          case 58: {
            // Tag 58 reads Priority into a NullableInt64, creating the wrapper only when it is
            // missing.
            if (priority_ == null) {
              Priority = new NullableInt64();
            }
            input.ReadMessage(Priority);
            break;
          }
          case 66: {
            if (description_ == null) {
              Description = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Description);
            break;
          }
          case 74: {
            if (directIon_ == null) {
              DirectIon = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DirectIon);
            break;
          }
          case 82: {
            if (protocol_ == null) {
              Protocol = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Protocol);
            break;
          }
          case 90: {
            if (destinationPortRange_ == null) {
              DestinationPortRange = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DestinationPortRange);
            break;
          }
          case 98: {
            if (sourcePortRange_ == null) {
              SourcePortRange = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(SourcePortRange);
            break;
          }
          case 106: {
            if (destinationAddressPrefix_ == null) {
              DestinationAddressPrefix = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DestinationAddressPrefix);
            break;
          }
          // Tag 114 is the last known field. Any higher or unlisted tag falls to the default
          // branch and is preserved.
          case 114: {
            if (sourceAddressPrefix_ == null) {
              SourceAddressPrefix = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(SourceAddressPrefix);
            break;
          }
        }
      }
    }
  }

}

#endregion
