/*
 * Holds one physical CPU record of ten optional string-wrapper fields and moves it to and from the
 * protobuf binary wire format. Each field is a NullableString reference where null means unset,
 * and every method tests that null to decide whether a field is compared, hashed, written, sized,
 * merged or copied. Writing goes WriteTo, then WriteRawMessage, then InternalWriteTo. Reading goes
 * through Parser or MergeFrom(CodedInputStream), then ReadRawMessage, then InternalMergeFrom. Tags
 * the reader does not recognise are kept in _unknownFields so a read-then-write round trip carries
 * them forward, and CalculateSize must count exactly the bytes InternalWriteTo emits.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
#region Messages
namespace Ralvorix.Asset.GRPC {
  public sealed class CitrixHostPhysicalCpu : pb::IMessage<CitrixHostPhysicalCpu>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Stays null until a tag matching none of the ten cases is read. From then on it is written
    /// after the known fields, counted by CalculateSize, compared by Equals, hashed, merged and
    /// copied by the copy constructor.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "CITRIX_HOST_PHYSICAL_CPU_ID" field.</summary>
    public const int CitrixHostPhysicalCpuIdFieldNumber = 1;
    /// <summary>
    /// Field 1, written with tag 10, which is (1 &lt;&lt; 3) | 2, the length-delimited wire type.
    /// Null means absent, and any non-null instance is written even if it holds nothing.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString citrixHostPhysicalCpuId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    [global::System.ObsoleteAttribute]
    public global::Ralvorix.Stream.GRPC.NullableString CitrixHostPhysicalCpuId {
      get { return citrixHostPhysicalCpuId_; }
      // Stores the caller's instance as given with no copy, so later changes to that object show
      // through this message; assigning null unsets the field.
      set {
        citrixHostPhysicalCpuId_ = value;
      }
    }

    /// <summary>Field number for the "FAMILY" field.</summary>
    public const int FamilyFieldNumber = 2;
    /// <summary>
    /// Field 2, tag 18, that is 16 + 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString family_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Family {
      get { return family_; }
      set {
        family_ = value;
      }
    }

    /// <summary>Field number for the "FEATURES" field.</summary>
    public const int FeaturesFieldNumber = 3;
    /// <summary>
    /// Field 3, tag 26, that is 24 + 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString features_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Features {
      get { return features_; }
      set {
        features_ = value;
      }
    }

    /// <summary>Field number for the "FLAGS" field.</summary>
    public const int FlagsFieldNumber = 4;
    /// <summary>
    /// Field 4, tag 34, that is 32 + 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString flags_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Flags {
      get { return flags_; }
      set {
        flags_ = value;
      }
    }

    /// <summary>Field number for the "MODEL" field.</summary>
    public const int ModelFieldNumber = 5;
    /// <summary>
    /// Field 5, tag 42, that is 40 + 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString model_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Model {
      get { return model_; }
      set {
        model_ = value;
      }
    }

    /// <summary>Field number for the "MODEL_NAME" field.</summary>
    public const int ModelNameFieldNumber = 6;
    /// <summary>
    /// Field 6, tag 50, that is 48 + 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString modelName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ModelName {
      get { return modelName_; }
      set {
        modelName_ = value;
      }
    }

    /// <summary>Field number for the "NUMBER_OF_CPUS" field.</summary>
    public const int NumberOfCpusFieldNumber = 7;
    /// <summary>
    /// Field 7, tag 58, that is 56 + 2; the CPU count is carried as a string wrapper, not a number.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString numberOfCpus_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString NumberOfCpus {
      get { return numberOfCpus_; }
      set {
        numberOfCpus_ = value;
      }
    }

    /// <summary>Field number for the "SPEED" field.</summary>
    public const int SpeedFieldNumber = 8;
    /// <summary>
    /// Field 8, tag 66, that is 64 + 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString speed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Speed {
      get { return speed_; }
      set {
        speed_ = value;
      }
    }

    /// <summary>Field number for the "STEPPING" field.</summary>
    public const int SteppingFieldNumber = 9;
    /// <summary>
    /// Field 9, tag 74, that is 72 + 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString stepping_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Stepping {
      get { return stepping_; }
      set {
        stepping_ = value;
      }
    }

    /// <summary>Field number for the "VENDOR" field.</summary>
    public const int VendorFieldNumber = 10;
    /// <summary>
    /// Field 10, tag 82, that is 80 + 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString vendor_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Vendor {
      get { return vendor_; }
      set {
        vendor_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // An argument of any other type becomes null through the as-cast and so compares unequal.
      return Equals(other as CitrixHostPhysicalCpu);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(CitrixHostPhysicalCpu other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same instance is equal to itself without checking any field.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and one null as unequal, and otherwise calls the
      // field type's own Equals. Fields are checked in field-number order, and the first mismatch
      // returns false.
      if (!object.Equals(CitrixHostPhysicalCpuId, other.CitrixHostPhysicalCpuId)) return false;
      if (!object.Equals(Family, other.Family)) return false;
      if (!object.Equals(Features, other.Features)) return false;
      if (!object.Equals(Flags, other.Flags)) return false;
      if (!object.Equals(Model, other.Model)) return false;
      if (!object.Equals(ModelName, other.ModelName)) return false;
      if (!object.Equals(NumberOfCpus, other.NumberOfCpus)) return false;
      if (!object.Equals(Speed, other.Speed)) return false;
      if (!object.Equals(Stepping, other.Stepping)) return false;
      if (!object.Equals(Vendor, other.Vendor)) return false;
      // Unknown fields take part too, so two messages with equal known fields but different
      // unrecognised wire data compare unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each set field. Unset fields add nothing, which keeps
      // the hash in step with Equals, where two nulls match.
      int hash = 1;
      if (citrixHostPhysicalCpuId_ != null) hash ^= CitrixHostPhysicalCpuId.GetHashCode();
      if (family_ != null) hash ^= Family.GetHashCode();
      if (features_ != null) hash ^= Features.GetHashCode();
      if (flags_ != null) hash ^= Flags.GetHashCode();
      if (model_ != null) hash ^= Model.GetHashCode();
      if (modelName_ != null) hash ^= ModelName.GetHashCode();
      if (numberOfCpus_ != null) hash ^= NumberOfCpus.GetHashCode();
      if (speed_ != null) hash ^= Speed.GetHashCode();
      if (stepping_ != null) hash ^= Stepping.GetHashCode();
      if (vendor_ != null) hash ^= Vendor.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Produces JSON text for logs and debugging, not the binary wire form.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Goes through the buffer-based path, which ends in InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Writes each set field in ascending field-number order as its tag, then the nested
      // message's length, then its bytes. Unset fields emit nothing at all.
      if (citrixHostPhysicalCpuId_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(CitrixHostPhysicalCpuId);
      }
      if (family_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Family);
      }
      if (features_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Features);
      }
      if (flags_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Flags);
      }
      if (model_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Model);
      }
      if (modelName_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(ModelName);
      }
      if (numberOfCpus_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(NumberOfCpus);
      }
      if (speed_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(Speed);
      }
      if (stepping_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(Stepping);
      }
      if (vendor_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(Vendor);
      }
      // Unrecognised fields read earlier are written last, in the raw form they were read, so
      // passing a message through does not drop them.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Must total the bytes InternalWriteTo produces. Code that sizes the message first and then
      // writes it relies on the two agreeing.
      int size = 0;
      if (citrixHostPhysicalCpuId_ != null) {
        // Every tag here is below 128 and so fits in one varint byte, hence the 1.
        // ComputeMessageSize adds the length prefix and the nested body, so a 5-byte body costs 1
        // + 1 + 5 = 7.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CitrixHostPhysicalCpuId);
      }
      if (family_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Family);
      }
      if (features_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Features);
      }
      if (flags_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Flags);
      }
      if (model_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Model);
      }
      if (modelName_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ModelName);
      }
      if (numberOfCpus_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(NumberOfCpus);
      }
      if (speed_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Speed);
      }
      if (stepping_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Stepping);
      }
      if (vendor_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Vendor);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(CitrixHostPhysicalCpu other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Only fields set in other affect this message, and fields unset in other keep their current
      // value. A set field is merged into the existing instance, created first if absent, rather
      // than replacing it, so the result inside depends on NullableString's own MergeFrom.
      if (other.citrixHostPhysicalCpuId_ != null) {
        if (citrixHostPhysicalCpuId_ == null) {
          CitrixHostPhysicalCpuId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CitrixHostPhysicalCpuId.MergeFrom(other.CitrixHostPhysicalCpuId);
      }
      if (other.family_ != null) {
        if (family_ == null) {
          Family = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Family.MergeFrom(other.Family);
      }
      if (other.features_ != null) {
        if (features_ == null) {
          Features = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Features.MergeFrom(other.Features);
      }
      if (other.flags_ != null) {
        if (flags_ == null) {
          Flags = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Flags.MergeFrom(other.Flags);
      }
      if (other.model_ != null) {
        if (model_ == null) {
          Model = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Model.MergeFrom(other.Model);
      }
      if (other.modelName_ != null) {
        if (modelName_ == null) {
          ModelName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ModelName.MergeFrom(other.ModelName);
      }
      if (other.numberOfCpus_ != null) {
        if (numberOfCpus_ == null) {
          NumberOfCpus = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        NumberOfCpus.MergeFrom(other.NumberOfCpus);
      }
      if (other.speed_ != null) {
        if (speed_ == null) {
          Speed = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Speed.MergeFrom(other.Speed);
      }
      if (other.stepping_ != null) {
        if (stepping_ == null) {
          Stepping = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Stepping.MergeFrom(other.Stepping);
      }
      if (other.vendor_ != null) {
        if (vendor_ == null) {
          Vendor = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Vendor.MergeFrom(other.Vendor);
      }
      // Combines both unknown-field sets; the result stays null if both were null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Merges into the current contents rather than clearing first, so reading into a used
      // instance keeps fields the input does not mention.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, or of the enclosing length-limited message,
      // which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed is stored raw, including a known field number sent with another
            // wire type. For example, field 1 as a varint has tag 8, which matches no case and
            // lands here.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // The instance is created only when absent, so a second occurrence of tag 10 merges
            // into the value read first instead of replacing it.
            if (citrixHostPhysicalCpuId_ == null) {
              CitrixHostPhysicalCpuId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            // Reads the length prefix and then parses exactly that many bytes into the nested
            // message.
            input.ReadMessage(CitrixHostPhysicalCpuId);
            break;
          }
          case 18: {
            if (family_ == null) {
              Family = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Family);
            break;
          }
          case 26: {
            if (features_ == null) {
              Features = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Features);
            break;
          }
          case 34: {
            if (flags_ == null) {
              Flags = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Flags);
            break;
          }
          case 42: {
            if (model_ == null) {
              Model = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Model);
            break;
          }
          case 50: {
            if (modelName_ == null) {
              ModelName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ModelName);
            break;
          }
          case 58: {
            if (numberOfCpus_ == null) {
              NumberOfCpus = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(NumberOfCpus);
            break;
          }
          case 66: {
            if (speed_ == null) {
              Speed = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Speed);
            break;
          }
          case 74: {
            if (stepping_ == null) {
              Stepping = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Stepping);
            break;
          }
          case 82: {
            if (vendor_ == null) {
              Vendor = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Vendor);
            break;
          }
        }
      }
    }

    /// <summary>
    /// Shared by all callers; its factory hands each parse a fresh empty instance to fill through
    /// InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<CitrixHostPhysicalCpu> _parser = new pb::MessageParser<CitrixHostPhysicalCpu>(() => new CitrixHostPhysicalCpu());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<CitrixHostPhysicalCpu> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Picks this type's descriptor by position in AssetReflection's message list, so the index
      // has to match where this message sits in that list.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[489]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CitrixHostPhysicalCpu() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CitrixHostPhysicalCpu(CitrixHostPhysicalCpu other) : this() {
      // Each set field is cloned rather than shared, so changes to the copy's nested values do not
      // reach the source. Unset fields stay null.
      citrixHostPhysicalCpuId_ = other.citrixHostPhysicalCpuId_ != null ? other.citrixHostPhysicalCpuId_.Clone() : null;
      family_ = other.family_ != null ? other.family_.Clone() : null;
      features_ = other.features_ != null ? other.features_.Clone() : null;
      flags_ = other.flags_ != null ? other.flags_.Clone() : null;
      model_ = other.model_ != null ? other.model_.Clone() : null;
      modelName_ = other.modelName_ != null ? other.modelName_.Clone() : null;
      numberOfCpus_ = other.numberOfCpus_ != null ? other.numberOfCpus_.Clone() : null;
      speed_ = other.speed_ != null ? other.speed_.Clone() : null;
      stepping_ = other.stepping_ != null ? other.stepping_.Clone() : null;
      vendor_ = other.vendor_ != null ? other.vendor_.Clone() : null;
      // Copies the unrecognised wire data as well, so the copy writes the same bytes as the
      // source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CitrixHostPhysicalCpu Clone() {
      // Returns an independent copy through the copy constructor above.
      return new CitrixHostPhysicalCpu(this);
    }
  }

}

#endregion
