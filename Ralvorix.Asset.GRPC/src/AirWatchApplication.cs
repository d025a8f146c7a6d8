/*
 * Defines a protobuf message with ten optional fields. Each field is held as a wrapper message
 * (nine NullableString and one NullableBool), so a missing field is a null reference rather than a
 * default value. Data comes in through the static Parser or MergeFrom, which read tagged fields
 * from a stream into these wrappers. It goes out through WriteTo, which writes each non-null field
 * in field-number order, and CalculateSize gives the byte count of that same output. Cloning,
 * equality, hashing and merging all walk the same ten fields plus a set of unrecognised fields,
 * kept so that parsing and rewriting does not lose data.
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
/// Sealed message type. IBufferMessage supplies the InternalWriteTo and InternalMergeFrom methods
/// that WriteTo and MergeFrom(CodedInputStream) hand their work to.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
[global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
public sealed class AirWatchApplication : pb::IMessage<AirWatchApplication>
    , pb::IBufferMessage
{
  /// <summary>
  /// Shared parser. Its factory creates an empty instance for each parse, and InternalMergeFrom
  /// then fills that instance from the input.
  /// </summary>
  private static readonly pb::MessageParser<AirWatchApplication> _parser = new pb::MessageParser<AirWatchApplication>(() => new AirWatchApplication());
  /// <summary>
  /// Holds fields read from input whose tags match none of the ten known cases. It stays null until
  /// such a field appears, and is then written, sized, compared, hashed and merged along with the
  /// known fields.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<AirWatchApplication> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Returns entry 458 of the message type list in AssetReflection.Descriptor, so this index must
    // stay in step with the order of messages in that list.
    get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[458]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Explicit interface member returning the same static descriptor, so code that reaches this
    // message through IMessage sees the same type data.
    get { return Descriptor; }
  }

  /// <summary>
  /// Leaves every field null, meaning nothing is set; CalculateSize then returns 0 and WriteTo
  /// writes no bytes.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public AirWatchApplication() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public AirWatchApplication(AirWatchApplication other) : this() {
    // Deep copy: each non-null wrapper is cloned rather than shared, so later changes to the
    // copy's sub-messages do not reach the source, and null fields stay null.
    airWatchApplicationId_ = other.airWatchApplicationId_ != null ? other.airWatchApplicationId_.Clone() : null;
    name_ = other.name_ != null ? other.name_.Clone() : null;
    version_ = other.version_ != null ? other.version_.Clone() : null;
    buildVersion_ = other.buildVersion_ != null ? other.buildVersion_.Clone() : null;
    status_ = other.status_ != null ? other.status_.Clone() : null;
    size_ = other.size_ != null ? other.size_.Clone() : null;
    applicationIdentifier_ = other.applicationIdentifier_ != null ? other.applicationIdentifier_.Clone() : null;
    type_ = other.type_ != null ? other.type_.Clone() : null;
    isManaged_ = other.isManaged_ != null ? other.isManaged_.Clone() : null;
    lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
    // Unknown fields are copied as well, so the clone serialises to the same fields as the source.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public AirWatchApplication Clone() {
    // Goes through the copy constructor, so it is exactly as deep as that constructor.
    return new AirWatchApplication(this);
  }

  /// <summary>Field number for the "air_watch_application_id" field.</summary>
  public const int AirWatchApplicationIdFieldNumber = 1;
  /// <summary>
  /// Field 1; null means not set. The property is marked obsolete, yet the class still reads,
  /// writes, compares and merges it like every other field, and the disabled warning 0612 keeps
  /// those uses from raising build warnings.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString airWatchApplicationId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  [global::System.ObsoleteAttribute]
  public global::Ralvorix.Stream.GRPC.NullableString AirWatchApplicationId {
    get { return airWatchApplicationId_; }
    set {
      // Setters store the given reference without copying, so the caller and this message share
      // the wrapper. Assigning null removes the field from the serialised output.
      airWatchApplicationId_ = value;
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

  /// <summary>Field number for the "version" field.</summary>
  public const int VersionFieldNumber = 3;
  private global::Ralvorix.Stream.GRPC.NullableString version_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Version {
    get { return version_; }
    set {
      version_ = value;
    }
  }

  /// <summary>Field number for the "build_version" field.</summary>
  public const int BuildVersionFieldNumber = 4;
  private global::Ralvorix.Stream.GRPC.NullableString buildVersion_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString BuildVersion {
    get { return buildVersion_; }
    set {
      buildVersion_ = value;
    }
  }

  /// <summary>Field number for the "status" field.</summary>
  public const int StatusFieldNumber = 5;
  private global::Ralvorix.Stream.GRPC.NullableString status_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Status {
    get { return status_; }
    set {
      status_ = value;
    }
  }

  /// <summary>Field number for the "size" field.</summary>
  public const int SizeFieldNumber = 6;
  private global::Ralvorix.Stream.GRPC.NullableString size_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Size {
    get { return size_; }
    set {
      size_ = value;
    }
  }

  /// <summary>Field number for the "application_identifier" field.</summary>
  public const int ApplicationIdentifierFieldNumber = 7;
  private global::Ralvorix.Stream.GRPC.NullableString applicationIdentifier_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString ApplicationIdentifier {
    get { return applicationIdentifier_; }
    set {
      applicationIdentifier_ = value;
    }
  }

  /// <summary>Field number for the "type" field.</summary>
  public const int TypeFieldNumber = 8;
  private global::Ralvorix.Stream.GRPC.NullableString type_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Type {
    get { return type_; }
    set {
      type_ = value;
    }
  }

  /// <summary>Field number for the "is_managed" field.</summary>
  public const int IsManagedFieldNumber = 9;
  /// <summary>
  /// Field 9 is the only field that uses the NullableBool wrapper from this namespace; all the
  /// others use NullableString from Ralvorix.Stream.GRPC.
  /// </summary>
  private global::Ralvorix.Asset.GRPC.NullableBool isManaged_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Asset.GRPC.NullableBool IsManaged {
    get { return isManaged_; }
    set {
      isManaged_ = value;
    }
  }

  /// <summary>Field number for the "last_changed" field.</summary>
  public const int LastChangedFieldNumber = 10;
  /// <summary>
  /// Field 10 has the highest number, so it is written last, and its tag is 10 &lt;&lt; 3 | 2 = 82.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
    get { return lastChanged_; }
    set {
      lastChanged_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    // Any object that is not an AirWatchApplication, including null, becomes null through the as
    // cast and so compares unequal.
    return Equals(other as AirWatchApplication);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(AirWatchApplication other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    // Same-instance shortcut: a message equals itself without walking its fields.
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Each field is compared with object.Equals, which treats two nulls as equal and otherwise
    // calls the wrapper's own Equals. So a field that is null on one side and set on the other
    // (even to an empty wrapper) makes the messages unequal.
    if (!object.Equals(AirWatchApplicationId, other.AirWatchApplicationId)) return false;
    if (!object.Equals(Name, other.Name)) return false;
    if (!object.Equals(Version, other.Version)) return false;
    if (!object.Equals(BuildVersion, other.BuildVersion)) return false;
    if (!object.Equals(Status, other.Status)) return false;
    if (!object.Equals(Size, other.Size)) return false;
    if (!object.Equals(ApplicationIdentifier, other.ApplicationIdentifier)) return false;
    if (!object.Equals(Type, other.Type)) return false;
    if (!object.Equals(IsManaged, other.IsManaged)) return false;
    if (!object.Equals(LastChanged, other.LastChanged)) return false;
    // Unknown fields also count, so two messages with equal known fields but different
    // unrecognised input are not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of every non-null field. Because XOR is order-independent,
    // the order in which fields are folded in does not change the result.
    int hash = 1;
    if (airWatchApplicationId_ != null) hash ^= AirWatchApplicationId.GetHashCode();
    if (name_ != null) hash ^= Name.GetHashCode();
    if (version_ != null) hash ^= Version.GetHashCode();
    if (buildVersion_ != null) hash ^= BuildVersion.GetHashCode();
    if (status_ != null) hash ^= Status.GetHashCode();
    if (size_ != null) hash ^= Size.GetHashCode();
    if (applicationIdentifier_ != null) hash ^= ApplicationIdentifier.GetHashCode();
    if (type_ != null) hash ^= Type.GetHashCode();
    if (isManaged_ != null) hash ^= IsManaged.GetHashCode();
    if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
    // Unknown fields affect the hash only once any have been read or merged in.
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override string ToString() {
    // Produces the diagnostic JSON text from Google.Protobuf's JsonFormatter; this is for logging,
    // not the wire format.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // Passes this message back to the output stream, which then calls InternalWriteTo.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Each field is written only when set: first the tag byte, then the wrapper as a
    // length-prefixed sub-message. The tag is the field number shifted left three bits, OR wire
    // type 2 (length-delimited); for example, field 1 gives 1 << 3 | 2 = 10 and field 5 gives 40 |
    // 2 = 42.
    if (airWatchApplicationId_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(AirWatchApplicationId);
    }
    if (name_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(Name);
    }
    if (version_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(Version);
    }
    if (buildVersion_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(BuildVersion);
    }
    if (status_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(Status);
    }
    if (size_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(Size);
    }
    if (applicationIdentifier_ != null) {
      output.WriteRawTag(58);
      output.WriteMessage(ApplicationIdentifier);
    }
    if (type_ != null) {
      output.WriteRawTag(66);
      output.WriteMessage(Type);
    }
    if (isManaged_ != null) {
      output.WriteRawTag(74);
      output.WriteMessage(IsManaged);
    }
    if (lastChanged_ != null) {
      output.WriteRawTag(82);
      output.WriteMessage(LastChanged);
    }
    // Unrecognised fields are written after the known ones, so anything read is kept even when its
    // meaning is not known here.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    // Mirrors InternalWriteTo field for field. A change to one must be made in the other, or the
    // computed size will not match the bytes written.
    int size = 0;
    if (airWatchApplicationId_ != null) {
      // Adds 1 byte for the tag, since every tag here is below 128 and fits in one varint byte,
      // plus ComputeMessageSize, which counts the length prefix and the wrapper's body. For
      // example, a wrapper with a 5-byte body adds 1 + 1 + 5 = 7.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(AirWatchApplicationId);
    }
    if (name_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Name);
    }
    if (version_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Version);
    }
    if (buildVersion_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(BuildVersion);
    }
    if (status_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Status);
    }
    if (size_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Size);
    }
    if (applicationIdentifier_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ApplicationIdentifier);
    }
    if (type_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Type);
    }
    if (isManaged_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(IsManaged);
    }
    if (lastChanged_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
    }
    // Adds the encoded size of the unknown fields, matching what InternalWriteTo writes after the
    // known fields.
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(AirWatchApplication other) {
    // Merging from null leaves this message unchanged.
    if (other == null) {
      return;
    }
    if (other.airWatchApplicationId_ != null) {
      // A field set in other is merged into this message's own wrapper, which is created empty
      // first if absent, instead of taking other's instance. So the two messages never share a
      // wrapper, and a field that is null in other never clears one here.
      if (airWatchApplicationId_ == null) {
        AirWatchApplicationId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      AirWatchApplicationId.MergeFrom(other.AirWatchApplicationId);
    }
    if (other.name_ != null) {
      if (name_ == null) {
        Name = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Name.MergeFrom(other.Name);
    }
    if (other.version_ != null) {
      if (version_ == null) {
        Version = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Version.MergeFrom(other.Version);
    }
    if (other.buildVersion_ != null) {
      if (buildVersion_ == null) {
        BuildVersion = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      BuildVersion.MergeFrom(other.BuildVersion);
    }
    if (other.status_ != null) {
      if (status_ == null) {
        Status = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Status.MergeFrom(other.Status);
    }
    if (other.size_ != null) {
      if (size_ == null) {
        Size = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Size.MergeFrom(other.Size);
    }
    if (other.applicationIdentifier_ != null) {
      if (applicationIdentifier_ == null) {
        ApplicationIdentifier = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      ApplicationIdentifier.MergeFrom(other.ApplicationIdentifier);
    }
    if (other.type_ != null) {
      if (type_ == null) {
        Type = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Type.MergeFrom(other.Type);
    }
    if (other.isManaged_ != null) {
      if (isManaged_ == null) {
        IsManaged = new global::Ralvorix.Asset.GRPC.NullableBool();
      }
      IsManaged.MergeFrom(other.IsManaged);
    }
    if (other.lastChanged_ != null) {
      if (lastChanged_ == null) {
        LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      LastChanged.MergeFrom(other.LastChanged);
    }
    // Combines the unknown fields of both messages into this one.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // Reads the stream through InternalMergeFrom. Existing values are merged into, not cleared, so
    // parsing into a used instance mixes old and new data.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop; each pass reads one field.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Any tag not listed below, including a known field number sent with a different wire
          // type, is kept in _unknownFields.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        // Tag 10 is field 1 with wire type 2. If the same field appears again later in the input,
        // that occurrence is read into the same wrapper rather than a new one.
        case 10: {
          if (airWatchApplicationId_ == null) {
            AirWatchApplicationId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(AirWatchApplicationId);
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
          if (version_ == null) {
            Version = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Version);
          break;
        }
        case 34: {
          if (buildVersion_ == null) {
            BuildVersion = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(BuildVersion);
          break;
        }
        case 42: {
          if (status_ == null) {
            Status = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Status);
          break;
        }
        case 50: {
          if (size_ == null) {
            Size = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Size);
          break;
        }
        case 58: {
          if (applicationIdentifier_ == null) {
            ApplicationIdentifier = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(ApplicationIdentifier);
          break;
        }
        case 66: {
          if (type_ == null) {
            Type = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Type);
          break;
        }
        case 74: {
          // Unlike the other cases, field 9 (tag 9 << 3 | 2 = 74) reads into a NullableBool.
          if (isManaged_ == null) {
            IsManaged = new global::Ralvorix.Asset.GRPC.NullableBool();
          }
          input.ReadMessage(IsManaged);
          break;
        }
        case 82: {
          if (lastChanged_ == null) {
            LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          // Tag 82 is field 10; like every other case, it creates the wrapper only on first sight
          // and reads the length-prefixed body into it.
          input.ReadMessage(LastChanged);
          break;
        }
      }
    }
  }
}

#endregion
}

#endregion Designer generated code
