/*
 * Carries one display configuration record as a protobuf message with eleven optional fields, each
 * a reference to a NullableString or NullableFloat sub-message that is null when absent, and
 * implements copying, equality, hashing, sizing, writing and parsing over them. Every method
 * treats a null field as not present: it is skipped when writing, sizing and hashing, and left
 * untouched when merging unless the other side has it. Writing runs from WriteTo to
 * WriteRawMessage to InternalWriteTo, and reading runs from MergeFrom(CodedInputStream) to
 * ReadRawMessage to InternalMergeFrom. Unrecognized input is kept in _unknownFields and written
 * back out after the known fields.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  /// <summary>
  ///DisplayConfiguration: Information about a device that initializes the driver for the Display Configuration. Corresponds to the Win32_DisplayConfiguration class.
  /// </summary>
  public sealed class DisplayConfiguration : pb::IMessage<DisplayConfiguration>
      , pb::IBufferMessage
       {
    /// <summary>
    /// Shared parser; each parse builds a fresh, empty instance through the factory lambda and then
    /// fills it from the input.
    /// </summary>
    private static readonly pb::MessageParser<DisplayConfiguration> _parser = new pb::MessageParser<DisplayConfiguration>(() => new DisplayConfiguration());
    /// <summary>
    /// Stays null until InternalMergeFrom meets a tag it does not recognize, or until a merge or
    /// copy brings unknown fields in; it is written, sized and hashed only when non-null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "displayConfigurationId" field.</summary>
    public const int DisplayConfigurationIdFieldNumber = 1;
    /// <summary>
    /// Null means field 1 is absent; field number 1 with the length-delimited wire type gives tag
    /// byte 10, so the number and type together fix this field's identity on the wire and cannot
    /// change without breaking data already encoded.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString displayConfigurationId_;

    /// <summary>Field number for the "BitsPerPel" field.</summary>
    public const int BitsPerPelFieldNumber = 2;
    private global::Ralvorix.Asset.GRPC.NullableFloat bitsPerPel_;

    /// <summary>Field number for the "Caption" field.</summary>
    public const int CaptionFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString caption_;

    /// <summary>Field number for the "DisplayFlags" field.</summary>
    public const int DisplayFlagsFieldNumber = 4;
    private global::Ralvorix.Asset.GRPC.NullableFloat displayFlags_;

    /// <summary>Field number for the "DisplayFrequency" field.</summary>
    public const int DisplayFrequencyFieldNumber = 5;
    private global::Ralvorix.Asset.GRPC.NullableFloat displayFrequency_;

    /// <summary>Field number for the "DriverVersion" field.</summary>
    public const int DriverVersionFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString driverVersion_;

    /// <summary>Field number for the "LogPixels" field.</summary>
    public const int LogPixelsFieldNumber = 7;
    private global::Ralvorix.Asset.GRPC.NullableFloat logPixels_;

    /// <summary>Field number for the "PelsHeight" field.</summary>
    public const int PelsHeightFieldNumber = 8;
    private global::Ralvorix.Asset.GRPC.NullableFloat pelsHeight_;

    /// <summary>Field number for the "PelsWidth" field.</summary>
    public const int PelsWidthFieldNumber = 9;
    private global::Ralvorix.Asset.GRPC.NullableFloat pelsWidth_;

    /// <summary>Field number for the "SpecificationVersion" field.</summary>
    public const int SpecificationVersionFieldNumber = 10;
    private global::Ralvorix.Asset.GRPC.NullableFloat specificationVersion_;

    /// <summary>Field number for the "last_changed" field.</summary>
    public const int LastChangedFieldNumber = 11;
    /// <summary>
    /// The highest field number, 11, gives the highest tag, 11 &lt;&lt; 3 | 2 = 90, which is still
    /// below 128, so every tag in this message fits in one byte.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;

    /// <summary>
    /// Static entry point for parsing, for example Parser.ParseFrom(bytes), which returns a new
    /// instance rather than filling an existing one.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<DisplayConfiguration> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks this message up by the fixed position 548 in the AssetReflection descriptor's
      // message list, so that position has to agree with where this message sits in that list.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[548]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Instance form of Descriptor for code that holds only the IMessage interface; it returns
      // the same static object.
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every field and _unknownFields null, so a new instance is empty: CalculateSize
    /// returns 0 and nothing is written.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DisplayConfiguration() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DisplayConfiguration(DisplayConfiguration other) : this() {
      // Calls Clone on each present sub-message instead of sharing the source's reference, and
      // keeps absent fields null, so the copy has the same presence pattern as the source.
      displayConfigurationId_ = other.displayConfigurationId_ != null ? other.displayConfigurationId_.Clone() : null;
      bitsPerPel_ = other.bitsPerPel_ != null ? other.bitsPerPel_.Clone() : null;
      caption_ = other.caption_ != null ? other.caption_.Clone() : null;
      displayFlags_ = other.displayFlags_ != null ? other.displayFlags_.Clone() : null;
      displayFrequency_ = other.displayFrequency_ != null ? other.displayFrequency_.Clone() : null;
      driverVersion_ = other.driverVersion_ != null ? other.driverVersion_.Clone() : null;
      logPixels_ = other.logPixels_ != null ? other.logPixels_.Clone() : null;
      pelsHeight_ = other.pelsHeight_ != null ? other.pelsHeight_.Clone() : null;
      pelsWidth_ = other.pelsWidth_ != null ? other.pelsWidth_.Clone() : null;
      specificationVersion_ = other.specificationVersion_ != null ? other.specificationVersion_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      // Unknown fields are copied too, so a clone writes out the same unrecognized data the source
      // would.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DisplayConfiguration Clone() {
      // Delegates to the copy constructor, which does all the field-by-field work.
      return new DisplayConfiguration(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DisplayConfigurationId {
      get { return displayConfigurationId_; }
      // Stores the given reference as is, with no copy and no null check: assigning null clears
      // the field, and the caller keeps sharing the assigned object, so changing that object later
      // also changes this message.
      set {
        displayConfigurationId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat BitsPerPel {
      get { return bitsPerPel_; }
      set {
        bitsPerPel_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Caption {
      get { return caption_; }
      set {
        caption_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat DisplayFlags {
      get { return displayFlags_; }
      set {
        displayFlags_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat DisplayFrequency {
      get { return displayFrequency_; }
      set {
        displayFrequency_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DriverVersion {
      get { return driverVersion_; }
      set {
        driverVersion_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat LogPixels {
      get { return logPixels_; }
      set {
        logPixels_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat PelsHeight {
      get { return pelsHeight_; }
      set {
        pelsHeight_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat PelsWidth {
      get { return pelsWidth_; }
      set {
        pelsWidth_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat SpecificationVersion {
      get { return specificationVersion_; }
      set {
        specificationVersion_ = value;
      }
    }

    /// <summary>
    /// Human-use text indicating when this data element was
    /// last updated.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
      get { return lastChanged_; }
      set {
        lastChanged_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // A null argument or an object of another type becomes null after the as cast, and the typed
      // overload returns false for it.
      return Equals(other as DisplayConfiguration);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(DisplayConfiguration other) {
      // Reference checks come first: null is never equal, and the same instance is equal without
      // comparing any fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Static object.Equals compares the fields pairwise: two nulls count as equal and null
      // against a present value counts as unequal, so presence is part of equality, while two
      // present values are compared by the sub-message's own Equals.
      if (!object.Equals(DisplayConfigurationId, other.DisplayConfigurationId)) return false;
      if (!object.Equals(BitsPerPel, other.BitsPerPel)) return false;
      if (!object.Equals(Caption, other.Caption)) return false;
      if (!object.Equals(DisplayFlags, other.DisplayFlags)) return false;
      if (!object.Equals(DisplayFrequency, other.DisplayFrequency)) return false;
      if (!object.Equals(DriverVersion, other.DriverVersion)) return false;
      if (!object.Equals(LogPixels, other.LogPixels)) return false;
      if (!object.Equals(PelsHeight, other.PelsHeight)) return false;
      if (!object.Equals(PelsWidth, other.PelsWidth)) return false;
      if (!object.Equals(SpecificationVersion, other.SpecificationVersion)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      // Unknown fields take part as well, so two messages with the same known fields but different
      // unrecognized data are not equal; two null sets compare equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts from 1 and XORs in the hash of each present field, so absent fields and a null
      // _unknownFields add nothing and a fully empty message hashes to 1; because Equals and this
      // method look at the same twelve members, equal messages give equal hashes as long as the
      // sub-messages' hashes agree with their Equals.
      int hash = 1;
      if (displayConfigurationId_ != null) {
        hash ^= DisplayConfigurationId.GetHashCode();
      }
      if (bitsPerPel_ != null) {
        hash ^= BitsPerPel.GetHashCode();
      }
      if (caption_ != null) {
        hash ^= Caption.GetHashCode();
      }
      if (displayFlags_ != null) {
        hash ^= DisplayFlags.GetHashCode();
      }
      if (displayFrequency_ != null) {
        hash ^= DisplayFrequency.GetHashCode();
      }
      if (driverVersion_ != null) {
        hash ^= DriverVersion.GetHashCode();
      }
      if (logPixels_ != null) {
        hash ^= LogPixels.GetHashCode();
      }
      if (pelsHeight_ != null) {
        hash ^= PelsHeight.GetHashCode();
      }
      if (pelsWidth_ != null) {
        hash ^= PelsWidth.GetHashCode();
      }
      if (specificationVersion_ != null) {
        hash ^= SpecificationVersion.GetHashCode();
      }
      if (lastChanged_ != null) {
        hash ^= LastChanged.GetHashCode();
      }
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Formats the message as JSON through the library's diagnostic formatter, which is meant for
      // logs and debugging rather than for parsing back.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage passes control to InternalWriteTo below, so all field encoding lives
      // there.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields go out in ascending field number, each only if non-null, as a one-byte tag followed
      // by WriteMessage's length prefix and the sub-message bytes; the tag is field number << 3 |
      // 2 for length-delimited data, so field 1 gives 8 + 2 = 10 and field 4 gives 32 + 2 = 34.
      if (displayConfigurationId_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(DisplayConfigurationId);
      }
      if (bitsPerPel_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(BitsPerPel);
      }
      if (caption_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Caption);
      }
      if (displayFlags_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(DisplayFlags);
      }
      if (displayFrequency_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(DisplayFrequency);
      }
      if (driverVersion_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(DriverVersion);
      }
      if (logPixels_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(LogPixels);
      }
      if (pelsHeight_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(PelsHeight);
      }
      if (pelsWidth_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(PelsWidth);
      }
      if (specificationVersion_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(SpecificationVersion);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(LastChanged);
      }
      // Unknown fields go last, after all known ones, in the form in which they were read.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must count exactly the bytes InternalWriteTo emits, because the library relies on it for
      // length prefixes and buffer sizing; each present field costs 1 tag byte plus
      // ComputeMessageSize, which is the length varint plus the body, so a Caption whose body is 5
      // bytes adds 1 + 1 + 5 = 7.
      int size = 0;
      if (displayConfigurationId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DisplayConfigurationId);
      }
      if (bitsPerPel_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BitsPerPel);
      }
      if (caption_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Caption);
      }
      if (displayFlags_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DisplayFlags);
      }
      if (displayFrequency_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DisplayFrequency);
      }
      if (driverVersion_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DriverVersion);
      }
      if (logPixels_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LogPixels);
      }
      if (pelsHeight_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PelsHeight);
      }
      if (pelsWidth_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PelsWidth);
      }
      if (specificationVersion_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SpecificationVersion);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      // Unknown fields add their own encoded size, tags included.
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(DisplayConfiguration other) {
      // A null source is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // A present source field is merged into this message's sub-message, and an empty one is
      // created first if needed, instead of the reference being replaced; a null source field
      // leaves this field as it is, so merging never clears a known field.
      if (other.displayConfigurationId_ != null) {
        if (displayConfigurationId_ == null) {
          DisplayConfigurationId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        // How the two sub-messages combine is decided by NullableString's own MergeFrom.
        DisplayConfigurationId.MergeFrom(other.DisplayConfigurationId);
      }
      if (other.bitsPerPel_ != null) {
        if (bitsPerPel_ == null) {
          BitsPerPel = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        BitsPerPel.MergeFrom(other.BitsPerPel);
      }
      if (other.caption_ != null) {
        if (caption_ == null) {
          Caption = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Caption.MergeFrom(other.Caption);
      }
      if (other.displayFlags_ != null) {
        if (displayFlags_ == null) {
          DisplayFlags = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        DisplayFlags.MergeFrom(other.DisplayFlags);
      }
      if (other.displayFrequency_ != null) {
        if (displayFrequency_ == null) {
          DisplayFrequency = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        DisplayFrequency.MergeFrom(other.DisplayFrequency);
      }
      if (other.driverVersion_ != null) {
        if (driverVersion_ == null) {
          DriverVersion = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DriverVersion.MergeFrom(other.DriverVersion);
      }
      if (other.logPixels_ != null) {
        if (logPixels_ == null) {
          LogPixels = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        LogPixels.MergeFrom(other.LogPixels);
      }
      if (other.pelsHeight_ != null) {
        if (pelsHeight_ == null) {
          PelsHeight = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        PelsHeight.MergeFrom(other.PelsHeight);
      }
      if (other.pelsWidth_ != null) {
        if (pelsWidth_ == null) {
          PelsWidth = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        PelsWidth.MergeFrom(other.PelsWidth);
      }
      if (other.specificationVersion_ != null) {
        if (specificationVersion_ == null) {
          SpecificationVersion = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        SpecificationVersion.MergeFrom(other.SpecificationVersion);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      // The source's unknown fields are added to this message's set, which the library creates if
      // it was null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage drives InternalMergeFrom, so reading into an instance that already holds
      // values merges onto them rather than starting from empty.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Reads tags until ReadTag returns 0, which marks the end of the input or of the current
      // length-limited sub-message.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed below is kept in _unknownFields, including a known field number
            // sent with another wire type; for example, field 2 encoded as a varint arrives as tag
            // 16 rather than 18 and lands here.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // When field 1 occurs more than once, the existing sub-message is reused and ReadMessage
          // merges the later occurrence into it, which matches both
          // MergeFrom(DisplayConfiguration) and the protobuf rule for repeated singular message
          // fields.
          case 10: {
            if (displayConfigurationId_ == null) {
              DisplayConfigurationId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            // ReadMessage reads the length prefix and parses only that many bytes into the
            // sub-message.
            input.ReadMessage(DisplayConfigurationId);
            break;
          }
          case 18: {
            if (bitsPerPel_ == null) {
              BitsPerPel = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(BitsPerPel);
            break;
          }
          case 26: {
            if (caption_ == null) {
              Caption = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Caption);
            break;
          }
          case 34: {
            if (displayFlags_ == null) {
              DisplayFlags = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(DisplayFlags);
            break;
          }
          case 42: {
            if (displayFrequency_ == null) {
              DisplayFrequency = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(DisplayFrequency);
            break;
          }
          case 50: {
            if (driverVersion_ == null) {
              DriverVersion = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DriverVersion);
            break;
          }
          case 58: {
            if (logPixels_ == null) {
              LogPixels = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(LogPixels);
            break;
          }
          case 66: {
            if (pelsHeight_ == null) {
              PelsHeight = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(PelsHeight);
            break;
          }
          case 74: {
            if (pelsWidth_ == null) {
              PelsWidth = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(PelsWidth);
            break;
          }
          case 82: {
            if (specificationVersion_ == null) {
              SpecificationVersion = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(SpecificationVersion);
            break;
          }
          // Tag 90 is field 11, the last known field; every case in this switch follows the same
          // pattern of creating the sub-message if it is null and then reading into it.
          case 90: {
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

}

#endregion Designer generated code
