/*
 * Holds one protobuf message made of six optional sub-messages of type NullableString, with field
 * numbers 1 to 6, where a null reference means the field is absent. Writing goes WriteTo to
 * WriteRawMessage to InternalWriteTo, and the buffer size comes from CalculateSize. Reading goes
 * Parser or MergeFrom(CodedInputStream) to InternalMergeFrom, which fills the same backing fields.
 * Tags the type does not recognize are kept in _unknownFields and written back out, so a
 * parse-then-write round trip does not drop them. Field 1 is marked Obsolete, and the disabled
 * warning 0612 stops this file's own uses of it from raising warnings.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public sealed partial class CitrixHostPatch : pb::IMessage<CitrixHostPatch>
      , pb::IBufferMessage
  {
    /// <summary>
    /// The factory builds a fresh empty instance for each parse, so the shared static parser never
    /// reuses message state between calls.
    /// </summary>
    private static readonly pb::MessageParser<CitrixHostPatch> _parser = new pb::MessageParser<CitrixHostPatch>(() => new CitrixHostPatch());
    /// <summary>
    /// Stays null until an unrecognized tag is read or merged in, and every method that touches it
    /// checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<CitrixHostPatch> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the descriptor up by position in the shared reflection descriptor's message list, so
      // the index has to match that list's order.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[488]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CitrixHostPatch() {
      // If no other partial part implements OnConstruction, the language removes this call
      // entirely.
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CitrixHostPatch(CitrixHostPatch other) : this() {
      // Each present sub-message is cloned rather than shared, so changing the copy's fields never
      // changes the source; null stays null.
      citrixHostPatchId_ = other.citrixHostPatchId_ != null ? other.citrixHostPatchId_.Clone() : null;
      name_ = other.name_ != null ? other.name_.Clone() : null;
      description_ = other.description_ != null ? other.description_.Clone() : null;
      size_ = other.size_ != null ? other.size_.Clone() : null;
      version_ = other.version_ != null ? other.version_.Clone() : null;
      applied_ = other.applied_ != null ? other.applied_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
      // OnConstruction runs twice for a copy: once through this() before the fields are set, and
      // again here after they are copied.
      OnConstruction();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CitrixHostPatch Clone() {
      return new CitrixHostPatch(this);
    }

    /// <summary>Field number for the "citrix_host_patch_id" field.</summary>
    public const int CitrixHostPatchIdFieldNumber = 1;
    private global::Ralvorix.Stream.GRPC.NullableString citrixHostPatchId_;
    /// <summary>
    /// Reads and writes of this property still work normally; Obsolete only raises warning 0612 at
    /// call sites.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    [global::System.Obsolete]
    public global::Ralvorix.Stream.GRPC.NullableString CitrixHostPatchId {
      get { return citrixHostPatchId_; }
      set {
        citrixHostPatchId_ = value;
      }
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString name_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Name {
      get { return name_; }
      set {
        name_ = value;
      }
    }

    /// <summary>Field number for the "description" field.</summary>
    public const int DescriptionFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString description_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Description {
      get { return description_; }
      set {
        description_ = value;
      }
    }

    /// <summary>Field number for the "size" field.</summary>
    public const int SizeFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString size_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Size {
      get { return size_; }
      set {
        size_ = value;
      }
    }

    /// <summary>Field number for the "version" field.</summary>
    public const int VersionFieldNumber = 5;
    private global::Ralvorix.Stream.GRPC.NullableString version_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Version {
      get { return version_; }
      set {
        version_ = value;
      }
    }

    /// <summary>Field number for the "applied" field.</summary>
    public const int AppliedFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString applied_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Applied {
      get { return applied_; }
      set {
        applied_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // A non-CitrixHostPatch argument turns into null through the cast, and the typed overload
      // returns false for it.
      return Equals(other as CitrixHostPatch);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(CitrixHostPatch other) {
      // Reports null as unequal and a reference to itself as equal before comparing any field.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a null against a present value as unequal. An
      // absent field and a present but empty NullableString therefore compare unequal, which
      // matches their different encodings.
      if (!object.Equals(CitrixHostPatchId, other.CitrixHostPatchId)) return false;
      if (!object.Equals(Name, other.Name)) return false;
      if (!object.Equals(Description, other.Description)) return false;
      if (!object.Equals(Size, other.Size)) return false;
      if (!object.Equals(Version, other.Version)) return false;
      if (!object.Equals(Applied, other.Applied)) return false;
      // Unknown fields take part in equality, so two messages with the same known fields still
      // differ if one carries extra unrecognized data.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only present fields, so a message with every field null and no
      // unknown fields hashes to 1. Equal messages hash the same because the same fields are
      // skipped in both.
      int hash = 1;
      if (citrixHostPatchId_ != null) hash ^= CitrixHostPatchId.GetHashCode();
      if (name_ != null) hash ^= Name.GetHashCode();
      if (description_ != null) hash ^= Description.GetHashCode();
      if (size_ != null) hash ^= Size.GetHashCode();
      if (version_ != null) hash ^= Version.GetHashCode();
      if (applied_ != null) hash ^= Applied.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Gives a JSON rendering for diagnostics, and it is not meant as a stable wire or storage
      // format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands off to the buffer-based InternalWriteTo below and does not write anything itself.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag is field number shifted left by 3, OR wire type 2 for length-delimited. For
      // example, field 1 gives 1<<3|2 = 10 and field 6 gives 6<<3|2 = 50. A present but empty
      // sub-message still writes its tag and a zero length.
      if (citrixHostPatchId_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(CitrixHostPatchId);
      }
      if (name_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Name);
      }
      if (description_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Description);
      }
      if (size_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Size);
      }
      if (version_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Version);
      }
      if (applied_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(Applied);
      }
      // Writes preserved unrecognized fields after the known ones, so data read from a newer
      // schema survives re-serialization.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (citrixHostPatchId_ != null) {
        // The 1 is the tag byte: field numbers below 16 with wire type 2 fit in a single varint
        // byte. ComputeMessageSize adds the length prefix plus the body. An empty NullableString
        // therefore costs 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CitrixHostPatchId);
      }
      if (name_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Name);
      }
      if (description_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
      }
      if (size_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Size);
      }
      if (version_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Version);
      }
      if (applied_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Applied);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(CitrixHostPatch other) {
      // Merging from null does nothing and leaves this message unchanged.
      if (other == null) {
        return;
      }
      // A field present in other is merged into the existing sub-message instead of replacing it.
      // A fresh instance is created first when this side is null, so this message never holds a
      // reference to other's sub-message. Fields absent in other leave this side untouched.
      if (other.citrixHostPatchId_ != null) {
        if (citrixHostPatchId_ == null) {
          CitrixHostPatchId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CitrixHostPatchId.MergeFrom(other.CitrixHostPatchId);
      }
      if (other.name_ != null) {
        if (name_ == null) {
          Name = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Name.MergeFrom(other.Name);
      }
      if (other.description_ != null) {
        if (description_ == null) {
          Description = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Description.MergeFrom(other.Description);
      }
      if (other.size_ != null) {
        if (size_ == null) {
          Size = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Size.MergeFrom(other.Size);
      }
      if (other.version_ != null) {
        if (version_ == null) {
          Version = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Version.MergeFrom(other.Version);
      }
      if (other.applied_ != null) {
        if (applied_ == null) {
          Applied = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Applied.MergeFrom(other.Applied);
      }
      // Combines both unknown-field sets, creating one when only other has them.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Hands off to InternalMergeFrom. Fields already set are merged with the parsed data rather
      // than cleared first.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Any nonzero tag not listed
      // below goes to the default branch.
      while ((tag = input.ReadTag()) != 0) {
        switch (tag) {
          default:
            // Unrecognized tags, including a known field number with an unexpected wire type, are
            // stored raw in _unknownFields instead of failing the parse.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If a field tag repeats in the input, the second occurrence merges into the
            // sub-message built from the first rather than replacing it, following protobuf's
            // embedded-message merge rule.
            if (citrixHostPatchId_ == null) {
              CitrixHostPatchId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CitrixHostPatchId);
            break;
          }
          case 18: {
            if (name_ == null) {
              Name = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Name);
            break;
          }
          case 26: {
            if (description_ == null) {
              Description = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Description);
            break;
          }
          case 34: {
            if (size_ == null) {
              Size = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Size);
            break;
          }
          case 42: {
            if (version_ == null) {
              Version = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Version);
            break;
          }
          case 50: {
            if (applied_ == null) {
              Applied = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Applied);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
