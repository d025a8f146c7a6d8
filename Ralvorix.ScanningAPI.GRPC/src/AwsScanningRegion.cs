/*
 * Holds one AwsScanningRegion protobuf message with ten fields: three int ids, two bool flags, one
 * string and four NullableString submessages. Data comes in through the property setters, through
 * MergeFrom from another instance, or from bytes through Parser and InternalMergeFrom. It goes out
 * through InternalWriteTo, and CalculateSize predicts the byte count in advance. A scalar left at
 * its default (0, false or "") and a null submessage count as absent: writing, sizing, hashing and
 * merging all skip them. Tags it does not recognise are kept in _unknownFields and written back
 * out, so they survive a read and write round trip.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {

  #region Messages
  /// <summary>
  /// Implementing IBufferMessage lets the protobuf runtime call InternalWriteTo and
  /// InternalMergeFrom directly with ref contexts. WriteTo and MergeFrom(CodedInputStream) both
  /// forward to those two methods.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public sealed class AwsScanningRegion : pb::IMessage<AwsScanningRegion>
      , pb::IBufferMessage
  {
    /// <summary>
    /// The factory lambda gives each parse a fresh empty instance, which the parser then fills
    /// through InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<AwsScanningRegion> _parser = new pb::MessageParser<AwsScanningRegion>(() => new AwsScanningRegion());
    /// <summary>
    /// Stays null until an unrecognised tag is read or merged in. The hash, size and write paths
    /// test it for null before they use it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<AwsScanningRegion> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Takes entry 19 of ScanningReflection's MessageTypes list, so this message's descriptor
      // depends on the order of that list.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[19]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // The explicit interface member returns the same static descriptor, so code that only holds
      // an IMessage still reaches this type's reflection data.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AwsScanningRegion() {
    }

    /// <summary>
    /// Makes a deep copy. Ints, bools and the immutable string are assigned directly. Each non-null
    /// submessage is cloned, so the copy and the original never share a mutable NullableString, and
    /// a null submessage stays null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AwsScanningRegion(AwsScanningRegion other) : this() {
      awsScanningRegionId_ = other.awsScanningRegionId_;
      awsRegionId_ = other.awsRegionId_;
      awsScheduleId_ = other.awsScheduleId_;
      enabled_ = other.enabled_;
      lastscanned_ = other.lastscanned_ != null ? other.lastscanned_.Clone() : null;
      scannow_ = other.scannow_;
      description_ = other.description_ != null ? other.description_.Clone() : null;
      errortext_ = other.errortext_ != null ? other.errortext_.Clone() : null;
      asserverid_ = other.asserverid_;
      cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
      // Unknown fields are cloned as well, so the copy writes out the same extra bytes as the
      // original.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AwsScanningRegion Clone() {
      // Clone relies on the copy constructor, so any field added to this class must also be copied
      // there.
      return new AwsScanningRegion(this);
    }

    /// <summary>Field number for the "aws_scanning_region_id" field.</summary>
    public const int AwsScanningRegionIdFieldNumber = 1;
    /// <summary>
    /// A value of 0 is both the default and the value that is never written to the wire.
    /// </summary>
    private int awsScanningRegionId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int AwsScanningRegionId {
      get { return awsScanningRegionId_; }
      // No range check, so negative ids are accepted. On the wire a negative int32 takes 10 bytes
      // as a varint, against 1 byte for values 1 to 127.
      set {
        awsScanningRegionId_ = value;
      }
    }

    /// <summary>Field number for the "aws_region_id" field.</summary>
    public const int AwsRegionIdFieldNumber = 2;
    private int awsRegionId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int AwsRegionId {
      get { return awsRegionId_; }
      set {
        awsRegionId_ = value;
      }
    }

    /// <summary>Field number for the "aws_schedule_id" field.</summary>
    public const int AwsScheduleIdFieldNumber = 3;
    private int awsScheduleId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int AwsScheduleId {
      get { return awsScheduleId_; }
      set {
        awsScheduleId_ = value;
      }
    }

    /// <summary>Field number for the "enabled" field.</summary>
    public const int EnabledFieldNumber = 4;
    private bool enabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Enabled {
      get { return enabled_; }
      set {
        enabled_ = value;
      }
    }

    /// <summary>Field number for the "lastscanned" field.</summary>
    public const int LastscannedFieldNumber = 5;
    /// <summary>
    /// Null means absent. An empty NullableString is different: it is still written, as a tag plus
    /// a zero length.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString lastscanned_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Lastscanned {
      get { return lastscanned_; }
      // Null is accepted here and simply clears the field, unlike the Asserverid setter.
      set {
        lastscanned_ = value;
      }
    }

    /// <summary>Field number for the "scannow" field.</summary>
    public const int ScannowFieldNumber = 6;
    private bool scannow_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Scannow {
      get { return scannow_; }
      set {
        scannow_ = value;
      }
    }

    /// <summary>Field number for the "description" field.</summary>
    public const int DescriptionFieldNumber = 7;
    private global::Ralvorix.Stream.GRPC.NullableString description_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Description {
      get { return description_; }
      set {
        description_ = value;
      }
    }

    /// <summary>Field number for the "errortext" field.</summary>
    public const int ErrortextFieldNumber = 8;
    private global::Ralvorix.Stream.GRPC.NullableString errortext_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Errortext {
      get { return errortext_; }
      set {
        errortext_ = value;
      }
    }

    /// <summary>Field number for the "asserverid" field.</summary>
    public const int AsserveridFieldNumber = 9;
    /// <summary>
    /// Starts as "" and can never become null, because the setter rejects null. That is why other
    /// members test Asserverid.Length without a null check.
    /// </summary>
    private string asserverid_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Asserverid {
      get { return asserverid_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so an absent value must be set as "".
        asserverid_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "cloudId" field.</summary>
    public const int CloudIdFieldNumber = 10;
    private global::Ralvorix.Stream.GRPC.NullableString cloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CloudId {
      get { return cloudId_; }
      set {
        cloudId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // The `as` cast turns any object that is not an AwsScanningRegion into null, and the typed
      // Equals then returns false.
      return Equals(other as AwsScanningRegion);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(AwsScanningRegion other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Comparing an instance with itself returns true early, before any field is compared.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (AwsScanningRegionId != other.AwsScanningRegionId) return false;
      if (AwsRegionId != other.AwsRegionId) return false;
      if (AwsScheduleId != other.AwsScheduleId) return false;
      if (Enabled != other.Enabled) return false;
      // object.Equals treats two nulls as equal and null against non-null as unequal; when both
      // are set it falls through to NullableString's own Equals.
      if (!object.Equals(Lastscanned, other.Lastscanned)) return false;
      if (Scannow != other.Scannow) return false;
      if (!object.Equals(Description, other.Description)) return false;
      if (!object.Equals(Errortext, other.Errortext)) return false;
      if (Asserverid != other.Asserverid) return false;
      if (!object.Equals(CloudId, other.CloudId)) return false;
      // Unknown fields take part as well, so two messages with identical known fields but
      // different unrecognised data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field. Default fields add nothing,
      // which keeps the hash consistent with Equals. XOR does not depend on order, so
      // AwsRegionId=1 with AwsScheduleId=2 hashes the same as 2 with 1; that is a collision, not
      // an inequality.
      int hash = 1;
      if (AwsScanningRegionId != 0) hash ^= AwsScanningRegionId.GetHashCode();
      if (AwsRegionId != 0) hash ^= AwsRegionId.GetHashCode();
      if (AwsScheduleId != 0) hash ^= AwsScheduleId.GetHashCode();
      if (Enabled != false) hash ^= Enabled.GetHashCode();
      if (lastscanned_ != null) hash ^= Lastscanned.GetHashCode();
      if (Scannow != false) hash ^= Scannow.GetHashCode();
      if (description_ != null) hash ^= Description.GetHashCode();
      if (errortext_ != null) hash ^= Errortext.GetHashCode();
      if (Asserverid.Length != 0) hash ^= Asserverid.GetHashCode();
      if (cloudId_ != null) hash ^= CloudId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Produces JSON text for logs and debugging, not the binary wire form.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage leads back to InternalWriteTo, the only place where the field bytes are
      // produced.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag is (field number << 3) | wire type. For example, 8 = 1<<3|0 is a varint, and 42 =
      // 5<<3|2 is length-delimited. Fields go out in ascending number order, and unknown fields
      // come last.
      if (AwsScanningRegionId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(AwsScanningRegionId);
      }
      if (AwsRegionId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(AwsRegionId);
      }
      if (AwsScheduleId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(AwsScheduleId);
      }
      if (Enabled != false) {
        output.WriteRawTag(32);
        output.WriteBool(Enabled);
      }
      // A submessage is written whenever the reference is non-null, even if it is empty.
      // WriteMessage writes a length prefix and then the submessage's own bytes.
      if (lastscanned_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Lastscanned);
      }
      if (Scannow != false) {
        output.WriteRawTag(48);
        output.WriteBool(Scannow);
      }
      if (description_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(Description);
      }
      if (errortext_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(Errortext);
      }
      // An empty string is skipped, so "" and never-set cannot be told apart after a round trip.
      if (Asserverid.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(Asserverid);
      }
      if (cloudId_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(CloudId);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // The conditions must match InternalWriteTo exactly, or the predicted size will not match
      // the bytes written. Every field number here is at most 15, so each tag fits in 1 byte. For
      // example, AwsScanningRegionId=300 adds 1 + 2 = 3 bytes, because 300 needs a two-byte
      // varint.
      int size = 0;
      if (AwsScanningRegionId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AwsScanningRegionId);
      }
      if (AwsRegionId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AwsRegionId);
      }
      if (AwsScheduleId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AwsScheduleId);
      }
      if (Enabled != false) {
        // A bool field costs one tag byte plus one value byte.
        size += 1 + 1;
      }
      if (lastscanned_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Lastscanned);
      }
      if (Scannow != false) {
        size += 1 + 1;
      }
      if (description_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
      }
      if (errortext_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Errortext);
      }
      if (Asserverid.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes. "abc" gives 1 + 3 = 4,
        // and 5 with the tag.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Asserverid);
      }
      if (cloudId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CloudId);
      }
      if (_unknownFields != null) {
        // Unknown fields are kept as raw tag and value data, and their size is added unchanged.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(AwsScanningRegion other) {
      // A null argument is ignored and leaves this instance unchanged.
      if (other == null) {
        return;
      }
      // A scalar is copied only when the source value is non-default. Merging therefore can never
      // reset a field here back to 0, false or "".
      if (other.AwsScanningRegionId != 0) {
        AwsScanningRegionId = other.AwsScanningRegionId;
      }
      if (other.AwsRegionId != 0) {
        AwsRegionId = other.AwsRegionId;
      }
      if (other.AwsScheduleId != 0) {
        AwsScheduleId = other.AwsScheduleId;
      }
      if (other.Enabled != false) {
        Enabled = other.Enabled;
      }
      if (other.lastscanned_ != null) {
        // An empty target submessage is created first, so the merge below always has a non-null
        // receiver.
        if (lastscanned_ == null) {
          Lastscanned = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        // This merges rather than replaces, so parts of the existing Lastscanned that the source
        // leaves unset are kept.
        Lastscanned.MergeFrom(other.Lastscanned);
      }
      if (other.Scannow != false) {
        Scannow = other.Scannow;
      }
      if (other.description_ != null) {
        if (description_ == null) {
          Description = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Description.MergeFrom(other.Description);
      }
      if (other.errortext_ != null) {
        if (errortext_ == null) {
          Errortext = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Errortext.MergeFrom(other.Errortext);
      }
      if (other.Asserverid.Length != 0) {
        Asserverid = other.Asserverid;
      }
      if (other.cloudId_ != null) {
        if (cloudId_ == null) {
          CloudId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CloudId.MergeFrom(other.CloudId);
      }
      // The source's unknown fields are added to this instance's set, which is created if it was
      // null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads into the existing values without clearing them first, so parsing into a populated
      // instance behaves like MergeFrom.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, or at the end of the current nested message's
      // length, and that ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed below is kept here. This includes a known field number sent with
            // an unexpected wire type; field 1 arriving as tag 10 (1<<3|2) lands here and does not
            // set AwsScanningRegionId.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // If the same scalar field appears more than once, each read overwrites the last, so
            // the final occurrence wins.
            AwsScanningRegionId = input.ReadInt32();
            break;
          }
          case 16: {
            AwsRegionId = input.ReadInt32();
            break;
          }
          case 24: {
            AwsScheduleId = input.ReadInt32();
            break;
          }
          case 32: {
            Enabled = input.ReadBool();
            break;
          }
          case 42: {
            // Repeated occurrences of a submessage field are merged into one instance rather than
            // replacing each other.
            if (lastscanned_ == null) {
              Lastscanned = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Lastscanned);
            break;
          }
          case 48: {
            Scannow = input.ReadBool();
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
            if (errortext_ == null) {
              Errortext = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Errortext);
            break;
          }
          case 74: {
            // ReadString never returns null, so the CheckNotNull in the setter always passes on
            // this path.
            Asserverid = input.ReadString();
            break;
          }
          case 82: {
            if (cloudId_ == null) {
              CloudId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            // The submessage is read from its length-prefixed bytes, and the tag loop then resumes
            // right after them.
            input.ReadMessage(CloudId);
            break;
          }
        }
      }
    }
  }
  #endregion
}

#endregion Designer generated code
