/*
 * Represents one record as a Protocol Buffers message with seven optional NullableString fields
 * numbered 1 to 7. A null backing field means the field is absent, so writing, sizing, hashing and
 * merging all skip it. Bytes come in through Parser or MergeFrom(CodedInputStream), which the
 * library routes to InternalMergeFrom, and go out through WriteTo, which routes to
 * InternalWriteTo; CalculateSize must count exactly what InternalWriteTo emits. Tags this type
 * does not handle are kept in _unknownFields on reading and written back after the known fields,
 * so they survive a parse and re-serialize round trip.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  /// <summary>
  /// The aws_elastic_gpu table
  /// </summary>
  public sealed class AwsElasticGpu : pb::IMessage<AwsElasticGpu>
      , pb::IBufferMessage
   {
    /// <summary>
    /// Shared parser whose factory lambda creates a fresh empty instance for each parse, which the
    /// library then fills through InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<AwsElasticGpu> _parser = new pb::MessageParser<AwsElasticGpu>(() => new AwsElasticGpu());
    /// <summary>
    /// Holds data read under tags that InternalMergeFrom has no case for. It stays null until such
    /// a tag is read, or a clone or merge copies one in, which is why every use below tests it for
    /// null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public static pb::MessageParser<AwsElasticGpu> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position, 464, in the message list of
      // AssetReflection's file descriptor. JsonFormatter in ToString reads field names and types
      // through it.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[464]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface member, so code holding only an IMessage reaches the same static
      // descriptor.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public AwsElasticGpu() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public AwsElasticGpu(AwsElasticGpu other) : this() {
      // Each NullableString is cloned rather than shared, so later changes to the copy's
      // sub-messages do not reach the source. A null field stays null, so a field absent in the
      // source is also absent in the copy.
      awsElasticGpuId_ = other.awsElasticGpuId_ != null ? other.awsElasticGpuId_.Clone() : null;
      elasticGpuId_ = other.elasticGpuId_ != null ? other.elasticGpuId_.Clone() : null;
      health_ = other.health_ != null ? other.health_.Clone() : null;
      state_ = other.state_ != null ? other.state_.Clone() : null;
      type_ = other.type_ != null ? other.type_.Clone() : null;
      availabilityZone_ = other.availabilityZone_ != null ? other.availabilityZone_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      // Unknown fields are cloned too, so the copy keeps and re-writes data this type cannot
      // interpret, just as the source would.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public AwsElasticGpu Clone() {
      return new AwsElasticGpu(this);
    }

    /// <summary>Field number for the "aws_elasticgpu_id" field.</summary>
    public const int AwsElasticGpuIdFieldNumber = 1;
    /// <summary>
    /// Backing field for field 1. Null means not set, and the write, size, hash and merge paths
    /// test this field directly rather than the property.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString awsElasticGpuId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public global::Ralvorix.Stream.GRPC.NullableString AwsElasticGpuId {
      get { return awsElasticGpuId_; }
      set {
        // Stores the reference as given, with no copy and no null check, so the caller and this
        // message share the instance. Assigning null removes field 1 from the serialized output.
        awsElasticGpuId_ = value;
      }
    }

    /// <summary>Field number for the "elasticgpu_id" field.</summary>
    public const int ElasticGpuIdFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString elasticGpuId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public global::Ralvorix.Stream.GRPC.NullableString ElasticGpuId {
      get { return elasticGpuId_; }
      set {
        // Follows the same sharing rule as AwsElasticGpuId: the caller's instance is kept, and
        // null clears field 2.
        elasticGpuId_ = value;
      }
    }

    /// <summary>Field number for the "health" field.</summary>
    public const int HealthFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString health_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public global::Ralvorix.Stream.GRPC.NullableString Health {
      get { return health_; }
      set {
        health_ = value;
      }
    }

    /// <summary>Field number for the "state" field.</summary>
    public const int StateFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString state_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public global::Ralvorix.Stream.GRPC.NullableString State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 5;
    /// <summary>
    /// Backing field for field 5, written under tag 42, which is (5 &lt;&lt; 3) | 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString type_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public global::Ralvorix.Stream.GRPC.NullableString Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>Field number for the "availability_zone" field.</summary>
    public const int AvailabilityZoneFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString availabilityZone_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public global::Ralvorix.Stream.GRPC.NullableString AvailabilityZone {
      get { return availabilityZone_; }
      set {
        availabilityZone_ = value;
      }
    }

    /// <summary>Field number for the "lastChanged" field.</summary>
    public const int LastChangedFieldNumber = 7;
    /// <summary>
    /// Field 7 is the highest known field. Its tag, 58, is (7 &lt;&lt; 3) | 2, the largest tag
    /// InternalMergeFrom has a case for.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
      get { return lastChanged_; }
      set {
        lastChanged_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public override bool Equals(object other) {
      // The as cast turns any argument that is not an AwsElasticGpu into null, and the typed
      // overload answers null with false.
      return Equals(other as AwsElasticGpu);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public bool Equals(AwsElasticGpu other) {
      // Null never equals an instance, and the same reference is equal without comparing any
      // fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and one null as unequal, so a field set on only
      // one side makes the messages differ. When both sides are set, NullableString's own Equals
      // decides.
      if (!object.Equals(AwsElasticGpuId, other.AwsElasticGpuId)) return false;
      if (!object.Equals(ElasticGpuId, other.ElasticGpuId)) return false;
      if (!object.Equals(Health, other.Health)) return false;
      if (!object.Equals(State, other.State)) return false;
      if (!object.Equals(Type, other.Type)) return false;
      if (!object.Equals(AvailabilityZone, other.AvailabilityZone)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      // Unknown fields count as well, so two messages with the same known fields but different
      // unrecognized data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each set field and of the unknown fields. Every
      // instance that Equals accepts therefore gets the same hash, and absent fields add nothing.
      int hash = 1;
      if (awsElasticGpuId_ != null) hash ^= AwsElasticGpuId.GetHashCode();
      if (elasticGpuId_ != null) hash ^= ElasticGpuId.GetHashCode();
      if (health_ != null) hash ^= Health.GetHashCode();
      if (state_ != null) hash ^= State.GetHashCode();
      if (type_ != null) hash ^= Type.GetHashCode();
      if (availabilityZone_ != null) hash ^= AvailabilityZone.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public override string ToString() {
      // Produces JSON text of the set fields for display, using the descriptor for field names.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public void WriteTo(pb::CodedOutputStream output) {
      // The library forwards this call to InternalWriteTo below through the IBufferMessage
      // interface.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each set field is written as a tag byte followed by a length-prefixed sub-message. Tag 10
      // is field 1 with wire type 2, since (1 << 3) | 2 = 10, and tags 18 to 58 apply the same
      // rule to fields 2 to 7. Fields are written in ascending field-number order.
      if (awsElasticGpuId_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(AwsElasticGpuId);
      }
      if (elasticGpuId_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(ElasticGpuId);
      }
      if (health_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Health);
      }
      if (state_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(State);
      }
      if (type_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Type);
      }
      if (availabilityZone_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(AvailabilityZone);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(LastChanged);
      }
      // Unknown fields are appended after all known fields, so data from unhandled tags is passed
      // on rather than lost.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public int CalculateSize() {
      // The total must match what InternalWriteTo writes. Each set field costs 1 tag byte, because
      // field numbers up to 15 fit in a one-byte tag, plus ComputeMessageSize, which adds the
      // length prefix to the sub-message size. For example, a 5-byte NullableString gives 1 + 1 +
      // 5 = 7 bytes.
      int size = 0;
      if (awsElasticGpuId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AwsElasticGpuId);
      }
      if (elasticGpuId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ElasticGpuId);
      }
      if (health_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Health);
      }
      if (state_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(State);
      }
      if (type_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Type);
      }
      if (availabilityZone_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AvailabilityZone);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      if (_unknownFields != null) {
        // Adds the encoded size of the preserved unknown fields, which InternalWriteTo writes
        // last.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public void MergeFrom(AwsElasticGpu other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Only fields set in other change this message. When this side is unset, an empty
      // NullableString is created first and other's data is merged into it, so other's instance is
      // never adopted. When a field is set on both sides, NullableString.MergeFrom combines the
      // two values rather than this code replacing one with the other.
      if (other.awsElasticGpuId_ != null) {
        if (awsElasticGpuId_ == null) {
          AwsElasticGpuId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AwsElasticGpuId.MergeFrom(other.AwsElasticGpuId);
      }
      if (other.elasticGpuId_ != null) {
        if (elasticGpuId_ == null) {
          ElasticGpuId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ElasticGpuId.MergeFrom(other.ElasticGpuId);
      }
      if (other.health_ != null) {
        if (health_ == null) {
          Health = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Health.MergeFrom(other.Health);
      }
      if (other.state_ != null) {
        if (state_ == null) {
          State = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        State.MergeFrom(other.State);
      }
      if (other.type_ != null) {
        if (type_ == null) {
          Type = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Type.MergeFrom(other.Type);
      }
      if (other.availabilityZone_ != null) {
        if (availabilityZone_ == null) {
          AvailabilityZone = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AvailabilityZone.MergeFrom(other.AvailabilityZone);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      // Adds other's unknown fields to this message's set, and creates the set when this side has
      // none.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    public void MergeFrom(pb::CodedInputStream input) {
      // The library parses the stream by calling InternalMergeFrom below. Values already present
      // are merged into; they are not cleared first.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "IDE doesn't properly detect obsolete members when used for explicitly specified default values.")]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag without a case below, including a known field number arriving with a
            // different wire type, is stored in _unknownFields rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // When a field appears more than once in the input, the first occurrence creates the
            // instance and later occurrences read into that same instance, merging their contents.
            if (awsElasticGpuId_ == null) {
              AwsElasticGpuId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AwsElasticGpuId);
            break;
          }
          case 18: {
            if (elasticGpuId_ == null) {
              ElasticGpuId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ElasticGpuId);
            break;
          }
          case 26: {
            if (health_ == null) {
              Health = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Health);
            break;
          }
          case 34: {
            if (state_ == null) {
              State = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(State);
            break;
          }
          case 42: {
            if (type_ == null) {
              Type = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Type);
            break;
          }
          case 50: {
            if (availabilityZone_ == null) {
              AvailabilityZone = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AvailabilityZone);
            break;
          }
          // Tag 58 is field 7, since (7 << 3) | 2 = 58.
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

  #region Messages
  #endregion
}

#endregion Designer generated code
