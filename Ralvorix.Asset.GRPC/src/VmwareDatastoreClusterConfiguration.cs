/*
 * Holds one datastore cluster configuration record as a protobuf message with seven optional
 * fields. Each field is an embedded wrapper message, so an absent value is told apart from an
 * empty or default one. Bytes enter through the static Parser or MergeFrom(CodedInputStream), both
 * ending in InternalMergeFrom, and leave through WriteTo, which ends in InternalWriteTo.
 * CalculateSize has to count exactly the bytes InternalWriteTo emits. A field is present only when
 * its backing reference is non-null, and copying, equality, hashing, sizing, writing and merging
 * all key on that check. Tags this schema does not handle are kept in _unknownFields and written
 * back out, so a round trip keeps them.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {
  #region Messages
  /// <summary>
  ///Vmware data store cluster configuration message 
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  public sealed partial class VmwareDatastoreClusterConfiguration : pb::IMessage<VmwareDatastoreClusterConfiguration>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared factory for parsing; each parse starts from a fresh empty instance made by the
    /// lambda, so parsed messages never share field state.
    /// </summary>
    private static readonly pb::MessageParser<VmwareDatastoreClusterConfiguration> _parser = new pb::MessageParser<VmwareDatastoreClusterConfiguration>(() => new VmwareDatastoreClusterConfiguration());
    /// <summary>
    /// Holds wire fields whose tags this class does not handle; it stays null until the first such
    /// field arrives, so code here either guards for null or passes it to the static
    /// UnknownFieldSet helpers.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<VmwareDatastoreClusterConfiguration> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Resolves the schema descriptor by its position in the generated AssetReflection message
      // list; that index binds this class to its schema entry and must stay in step with the list.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[731]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface member, so generic IMessage code reaches the same static descriptor.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public VmwareDatastoreClusterConfiguration() {
    }

    /// <summary>
    /// Deep copy: each wrapper present in other is cloned rather than shared, so later changes to
    /// the copy's wrappers leave other untouched; fields absent in other stay null here, keeping
    /// their absence.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public VmwareDatastoreClusterConfiguration(VmwareDatastoreClusterConfiguration other) : this() {
      vmwareDatastoreClusterConfigurationId_ = other.vmwareDatastoreClusterConfigurationId_ != null ? other.vmwareDatastoreClusterConfigurationId_.Clone() : null;
      vmwareDatastoreClusterId_ = other.vmwareDatastoreClusterId_ != null ? other.vmwareDatastoreClusterId_.Clone() : null;
      name_ = other.name_ != null ? other.name_.Clone() : null;
      type_ = other.type_ != null ? other.type_.Clone() : null;
      enabled_ = other.enabled_ != null ? other.enabled_.Clone() : null;
      vmwareDatastoreClusterConfigurationKey_ = other.vmwareDatastoreClusterConfigurationKey_ != null ? other.vmwareDatastoreClusterConfigurationKey_.Clone() : null;
      vmwareDatastoreClusterKey_ = other.vmwareDatastoreClusterKey_ != null ? other.vmwareDatastoreClusterKey_.Clone() : null;
      // Unknown fields are copied too, so serialising the copy emits the same unrecognised data as
      // the source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public VmwareDatastoreClusterConfiguration Clone() {
      // Goes through the copy constructor, so the result is an independent deep copy.
      return new VmwareDatastoreClusterConfiguration(this);
    }

    /// <summary>Field number for the "VmwareDatastoreClusterConfigurationId" field.</summary>
    public const int VmwareDatastoreClusterConfigurationIdFieldNumber = 1;
    /// <summary>
    /// Presence is the reference itself: null means the field was never set or received. This
    /// property and the other id and key properties are marked obsolete, so outside callers get
    /// compiler warnings; warning 0612, disabled at the top, keeps this class's own uses of them
    /// quiet.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString vmwareDatastoreClusterConfigurationId_;
    /// <summary>
    ///vmware datastore cluster configuration id property
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "Required to maintain compatibility across different protobuf generator suppression logic")]
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString VmwareDatastoreClusterConfigurationId {
      get { return vmwareDatastoreClusterConfigurationId_; }
      set {
        // Stores the reference as given, without copying it; assigning null clears the field,
        // which is then skipped by writing, sizing, hashing and merging.
        vmwareDatastoreClusterConfigurationId_ = value;
      }
    }

    /// <summary>Field number for the "VmwareDatastoreClusterId" field.</summary>
    public const int VmwareDatastoreClusterIdFieldNumber = 2;
    /// <summary>
    /// Same presence rule as the field above: a null reference means the cluster id is absent.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString vmwareDatastoreClusterId_;
    /// <summary>
    ///vmware datastore cluster id property
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "Required to maintain compatibility across different protobuf generator suppression logic")]
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString VmwareDatastoreClusterId {
      get { return vmwareDatastoreClusterId_; }
      set {
        vmwareDatastoreClusterId_ = value;
      }
    }

    /// <summary>Field number for the "Name" field.</summary>
    public const int NameFieldNumber = 3;
    /// <summary>
    /// Name, Type and Enabled carry no ObsoleteAttribute, so callers can use them without warnings.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString name_;
    /// <summary>
    ///name property
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Name {
      get { return name_; }
      set {
        name_ = value;
      }
    }

    /// <summary>Field number for the "Type" field.</summary>
    public const int TypeFieldNumber = 4;
    /// <summary>
    /// Uses the asset-side NullableInt64 wrapper, unlike the string fields, which come from
    /// Ralvorix.Stream.GRPC; merging and parsing must build this exact type.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableInt64 type_;
    /// <summary>
    ///type property
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableInt64 Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>Field number for the "Enabled" field.</summary>
    public const int EnabledFieldNumber = 5;
    /// <summary>
    /// A wrapper rather than a bool, so "not set" stays distinct from false.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableBool enabled_;
    /// <summary>
    ///enabled property
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableBool Enabled {
      get { return enabled_; }
      set {
        enabled_ = value;
      }
    }

    /// <summary>Field number for the "VmwareDatastoreClusterConfigurationKey" field.</summary>
    public const int VmwareDatastoreClusterConfigurationKeyFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString vmwareDatastoreClusterConfigurationKey_;
    /// <summary>
    ///vmware datastore cluster configuration key property
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "Required to maintain compatibility across different protobuf generator suppression logic")]
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString VmwareDatastoreClusterConfigurationKey {
      get { return vmwareDatastoreClusterConfigurationKey_; }
      set {
        vmwareDatastoreClusterConfigurationKey_ = value;
      }
    }

    /// <summary>Field number for the "VmwareDatastoreClusterKey" field.</summary>
    public const int VmwareDatastoreClusterKeyFieldNumber = 7;
    private global::Ralvorix.Stream.GRPC.NullableString vmwareDatastoreClusterKey_;
    /// <summary>
    ///vmware datastore cluster key property
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "Required to maintain compatibility across different protobuf generator suppression logic")]
    [global::System.ObsoleteAttribute]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString VmwareDatastoreClusterKey {
      get { return vmwareDatastoreClusterKey_; }
      set {
        vmwareDatastoreClusterKey_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("ApiDesign", "RS0030:Do not use banned APIs", Justification = "Configured in accompanying analyzers.txt file.")]
    public override bool Equals(object other) {
      // Falls through to the typed overload; an object of another type becomes null through "as"
      // and so compares unequal.
      return Equals(other as VmwareDatastoreClusterConfiguration);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("ApiDesign", "RS0030:Do not use banned APIs", Justification = "Configured in accompanying analyzers.txt file.")]
    public bool Equals(VmwareDatastoreClusterConfiguration other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and one null as unequal, so an unset field differs
      // from a field holding an empty wrapper.
      if (!object.Equals(VmwareDatastoreClusterConfigurationId, other.VmwareDatastoreClusterConfigurationId)) return false;
      if (!object.Equals(VmwareDatastoreClusterId, other.VmwareDatastoreClusterId)) return false;
      if (!object.Equals(Name, other.Name)) return false;
      if (!object.Equals(Type, other.Type)) return false;
      if (!object.Equals(Enabled, other.Enabled)) return false;
      if (!object.Equals(VmwareDatastoreClusterConfigurationKey, other.VmwareDatastoreClusterConfigurationKey)) return false;
      if (!object.Equals(VmwareDatastoreClusterKey, other.VmwareDatastoreClusterKey)) return false;
      // Unknown fields count as well: two messages with identical known fields but different
      // unrecognised data are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("ApiDesign", "RS0030:Do not use banned APIs", Justification = "Configured in accompanying analyzers.txt file.")]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each present field's hash; unset fields add nothing, so every
      // empty message hashes to 1, which agrees with Equals treating two empty messages as equal.
      int hash = 1;
      if (vmwareDatastoreClusterConfigurationId_ != null) hash ^= VmwareDatastoreClusterConfigurationId.GetHashCode();
      if (vmwareDatastoreClusterId_ != null) hash ^= VmwareDatastoreClusterId.GetHashCode();
      if (name_ != null) hash ^= Name.GetHashCode();
      if (type_ != null) hash ^= Type.GetHashCode();
      if (enabled_ != null) hash ^= Enabled.GetHashCode();
      if (vmwareDatastoreClusterConfigurationKey_ != null) hash ^= VmwareDatastoreClusterConfigurationKey.GetHashCode();
      if (vmwareDatastoreClusterKey_ != null) hash ^= VmwareDatastoreClusterKey.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Renders the message as JSON through protobuf's diagnostic formatter, for logs and
      // debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands off to the buffer-based writer, which calls InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("ApiDesign", "RS0030:Do not use banned APIs", Justification = "Configured in accompanying analyzers.txt file.")]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields are written only when present and in ascending field-number order.
      if (vmwareDatastoreClusterConfigurationId_ != null) {
        // Each tag is (field number << 3) | 2, the length-delimited wire type for an embedded
        // message: field 1 gives 8 + 2 = 10, and field 7 gives 56 + 2 = 58. WriteMessage then
        // writes a length prefix followed by the wrapper's bytes.
        output.WriteRawTag(10);
        output.WriteMessage(VmwareDatastoreClusterConfigurationId);
      }
      if (vmwareDatastoreClusterId_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(VmwareDatastoreClusterId);
      }
      if (name_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Name);
      }
      if (type_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Type);
      }
      if (enabled_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Enabled);
      }
      if (vmwareDatastoreClusterConfigurationKey_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(VmwareDatastoreClusterConfigurationKey);
      }
      if (vmwareDatastoreClusterKey_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(VmwareDatastoreClusterKey);
      }
      // Unrecognised data goes after the known fields, so it survives a parse and re-serialise
      // round trip.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (vmwareDatastoreClusterConfigurationId_ != null) {
        // Each present field costs one tag byte, since every tag here is below 128 and fits in one
        // varint byte, plus ComputeMessageSize, which counts the length prefix and the payload.
        // Example: a wrapper with a 5-byte payload adds 1 + 1 + 5 = 7 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(VmwareDatastoreClusterConfigurationId);
      }
      if (vmwareDatastoreClusterId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(VmwareDatastoreClusterId);
      }
      if (name_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Name);
      }
      if (type_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Type);
      }
      if (enabled_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Enabled);
      }
      if (vmwareDatastoreClusterConfigurationKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(VmwareDatastoreClusterConfigurationKey);
      }
      if (vmwareDatastoreClusterKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(VmwareDatastoreClusterKey);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      // Must equal the bytes InternalWriteTo produces; adding or changing a field means updating
      // both methods and their tags together.
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(VmwareDatastoreClusterConfiguration other) {
      // A null source is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Only fields present in other are applied. An existing wrapper here is merged into rather
      // than replaced, and a missing one is first created empty so that MergeFrom has a target.
      if (other.vmwareDatastoreClusterConfigurationId_ != null) {
        if (vmwareDatastoreClusterConfigurationId_ == null) {
          VmwareDatastoreClusterConfigurationId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        VmwareDatastoreClusterConfigurationId.MergeFrom(other.VmwareDatastoreClusterConfigurationId);
      }
      if (other.vmwareDatastoreClusterId_ != null) {
        if (vmwareDatastoreClusterId_ == null) {
          VmwareDatastoreClusterId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        VmwareDatastoreClusterId.MergeFrom(other.VmwareDatastoreClusterId);
      }
      if (other.name_ != null) {
        if (name_ == null) {
          Name = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Name.MergeFrom(other.Name);
      }
      if (other.type_ != null) {
        if (type_ == null) {
          Type = new global::Ralvorix.Asset.GRPC.NullableInt64();
        }
        Type.MergeFrom(other.Type);
      }
      if (other.enabled_ != null) {
        if (enabled_ == null) {
          Enabled = new global::Ralvorix.Asset.GRPC.NullableBool();
        }
        Enabled.MergeFrom(other.Enabled);
      }
      if (other.vmwareDatastoreClusterConfigurationKey_ != null) {
        if (vmwareDatastoreClusterConfigurationKey_ == null) {
          VmwareDatastoreClusterConfigurationKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        VmwareDatastoreClusterConfigurationKey.MergeFrom(other.VmwareDatastoreClusterConfigurationKey);
      }
      if (other.vmwareDatastoreClusterKey_ != null) {
        if (vmwareDatastoreClusterKey_ == null) {
          VmwareDatastoreClusterKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        VmwareDatastoreClusterKey.MergeFrom(other.VmwareDatastoreClusterKey);
      }
      // Unknown fields from other are combined with this instance's set, and the helper's result
      // is stored back, since this set may still be null before the call.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Delegates to ReadRawMessage, which drives InternalMergeFrom; reading merges into the
      // current contents rather than clearing them first.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("ApiDesign", "RS0030:Do not use banned APIs", Justification = "Configured in accompanying analyzers.txt file.")]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag yields 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not matched below is kept in _unknownFields instead of being dropped or
            // rejected. That covers an unknown field number, or a known number with an unexpected
            // wire type, such as tag 8, which is field 1 sent as a varint.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // A repeated occurrence of the same field merges into the existing wrapper instead of
            // replacing it, matching what MergeFrom(other) does.
            if (vmwareDatastoreClusterConfigurationId_ == null) {
              VmwareDatastoreClusterConfigurationId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(VmwareDatastoreClusterConfigurationId);
            break;
          }
          case 18: {
            if (vmwareDatastoreClusterId_ == null) {
              VmwareDatastoreClusterId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(VmwareDatastoreClusterId);
            break;
          }
          case 26: {
            if (name_ == null) {
              Name = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Name);
            break;
          }
          // Field 4 is read into NullableInt64, so its type has to match what InternalWriteTo
          // wrote for tag 34.
          case 34: {
            if (type_ == null) {
              Type = new global::Ralvorix.Asset.GRPC.NullableInt64();
            }
            input.ReadMessage(Type);
            break;
          }
          case 42: {
            if (enabled_ == null) {
              Enabled = new global::Ralvorix.Asset.GRPC.NullableBool();
            }
            input.ReadMessage(Enabled);
            break;
          }
          case 50: {
            if (vmwareDatastoreClusterConfigurationKey_ == null) {
              VmwareDatastoreClusterConfigurationKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(VmwareDatastoreClusterConfigurationKey);
            break;
          }
          // Field 7: tag 58 = (7 << 3) | 2, the same length-delimited form used for every field in
          // this message.
          case 58: {
            if (vmwareDatastoreClusterKey_ == null) {
              VmwareDatastoreClusterKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(VmwareDatastoreClusterKey);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
