/*
 * Holds a display controller's settings as a protobuf message with eleven optional fields, each a
 * wrapper submessage: four NullableString and seven NullableFloat. Each field is either null,
 * meaning absent, or a wrapper instance, and every method below branches on that null check.
 * Writing goes from WriteTo through WriteRawMessage into InternalWriteTo, which emits present
 * fields in field-number order and then unknown fields, while CalculateSize mirrors the same
 * branches to predict the byte count. Reading goes from Parser or MergeFrom(CodedInputStream) into
 * InternalMergeFrom, which fills fields by tag and keeps unrecognized tags so they survive a round
 * trip.
 */
using pb = global::Google.Protobuf;
using st = global::Ralvorix.Stream.GRPC;
#pragma warning disable 0612, 1591, 3021

namespace Ralvorix.Asset.GRPC {
  public sealed class DisplayControllerConfiguration : pb::IMessage<DisplayControllerConfiguration>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Parser creates each instance through this factory as an empty message and then merges stream
    /// data into it, so a message read from bytes starts with every field null.
    /// </summary>
    private static readonly pb::MessageParser<DisplayControllerConfiguration> _parser = new pb::MessageParser<DisplayControllerConfiguration>(() => new DisplayControllerConfiguration());
    /// <summary>
    /// Holds tags the parser did not recognize and stays null until one arrives; it is written
    /// after the known fields, counted in CalculateSize and compared in Equals.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "displayControllerConfigurationId" field.</summary>
    public const int DisplayControllerConfigurationIdFieldNumber = 1;
    /// <summary>
    /// Null means absent: the field is skipped when writing, sizing, hashing and merging. A
    /// non-null wrapper is written even if it carries no value, so an empty wrapper and null encode
    /// differently.
    /// </summary>
    private st::NullableString displayControllerConfigurationId_;

    /// <summary>Field number for the "bitsPerPixel" field.</summary>
    public const int BitsPerPixelFieldNumber = 2;
    private NullableFloat bitsPerPixel_;

    /// <summary>Field number for the "caption" field.</summary>
    public const int CaptionFieldNumber = 3;
    private st::NullableString caption_;

    /// <summary>Field number for the "colorPlanes" field.</summary>
    public const int ColorPlanesFieldNumber = 4;
    private NullableFloat colorPlanes_;

    /// <summary>Field number for the "deviceEntriesInAColorTable" field.</summary>
    public const int DeviceEntriesInAColorTableFieldNumber = 5;
    private NullableFloat deviceEntriesInAColorTable_;

    /// <summary>Field number for the "deviceSpecificPens" field.</summary>
    public const int DeviceSpecificPensFieldNumber = 6;
    private NullableFloat deviceSpecificPens_;

    /// <summary>Field number for the "horizontalResolution" field.</summary>
    public const int HorizontalResolutionFieldNumber = 7;
    private NullableFloat horizontalResolution_;

    /// <summary>Field number for the "refreshRate" field.</summary>
    public const int RefreshRateFieldNumber = 8;
    private NullableFloat refreshRate_;

    /// <summary>Field number for the "verticalResolution" field.</summary>
    public const int VerticalResolutionFieldNumber = 9;
    private NullableFloat verticalResolution_;

    /// <summary>Field number for the "videoMode" field.</summary>
    public const int VideoModeFieldNumber = 10;
    private st::NullableString videoMode_;

    /// <summary>Field number for the "lastChanged" field.</summary>
    public const int LastChangedFieldNumber = 11;
    private st::NullableString lastChanged_;

    /// <summary>
    /// Parser for messages of this kind.
    /// </summary>
    public static pb::MessageParser<DisplayControllerConfiguration> Parser { get { return _parser; } }

    /// <summary>
    /// Descriptor for messages of this message type.
    /// </summary>
    public static pb::Reflection.MessageDescriptor Descriptor {
      // Looks up this type's descriptor by position in the message types of AssetReflection's file
      // descriptor, so the index has to match where this message sits there.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[549]; }
    }

    /// <summary>
    /// Descriptor for this message. Provides access to the metadata for this message type.
    /// </summary>
    pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Constructs a new instance of this message type, without any contents.
    /// </summary>
    public DisplayControllerConfiguration() {
    }

    /// <summary>
    /// Copies the entire message.
    /// </summary>
    /// <param name="other">The message to copy from.</param>
    public DisplayControllerConfiguration(DisplayControllerConfiguration other) : this() {
      // Calls Clone on each non-null wrapper instead of copying the reference, and null stays
      // null, so absent fields stay absent in the copy.
      displayControllerConfigurationId_ = other.displayControllerConfigurationId_ != null ? other.displayControllerConfigurationId_.Clone() : null;
      bitsPerPixel_ = other.bitsPerPixel_ != null ? other.bitsPerPixel_.Clone() : null;
      caption_ = other.caption_ != null ? other.caption_.Clone() : null;
      colorPlanes_ = other.colorPlanes_ != null ? other.colorPlanes_.Clone() : null;
      deviceEntriesInAColorTable_ = other.deviceEntriesInAColorTable_ != null ? other.deviceEntriesInAColorTable_.Clone() : null;
      deviceSpecificPens_ = other.deviceSpecificPens_ != null ? other.deviceSpecificPens_.Clone() : null;
      horizontalResolution_ = other.horizontalResolution_ != null ? other.horizontalResolution_.Clone() : null;
      refreshRate_ = other.refreshRate_ != null ? other.refreshRate_.Clone() : null;
      verticalResolution_ = other.verticalResolution_ != null ? other.verticalResolution_.Clone() : null;
      videoMode_ = other.videoMode_ != null ? other.videoMode_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      // Unknown fields are carried into the copy through the library's static Clone, so
      // unrecognized data from a parse survives cloning.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Creates a deep clone of this object.
    /// </summary>
    public DisplayControllerConfiguration Clone() {
      // Delegates to the copy constructor, so every field and the unknown set are handled the same
      // way as there.
      return new DisplayControllerConfiguration(this);
    }

    /// <summary>
    /// The setter stores the reference as given, with no copy or null check. Assigning null removes
    /// the field from the encoding, and a wrapper assigned to two messages is shared, so changing
    /// it through one changes the other.
    /// </summary>
    public st::NullableString DisplayControllerConfigurationId {
      get { return displayControllerConfigurationId_; }
      set {
        displayControllerConfigurationId_ = value;
      }
    }

    public NullableFloat BitsPerPixel {
      get { return bitsPerPixel_; }
      set {
        bitsPerPixel_ = value;
      }
    }

    public st::NullableString Caption {
      get { return caption_; }
      set {
        caption_ = value;
      }
    }

    public NullableFloat ColorPlanes {
      get { return colorPlanes_; }
      set {
        colorPlanes_ = value;
      }
    }

    public NullableFloat DeviceEntriesInAColorTable {
      get { return deviceEntriesInAColorTable_; }
      set {
        deviceEntriesInAColorTable_ = value;
      }
    }

    public NullableFloat DeviceSpecificPens {
      get { return deviceSpecificPens_; }
      set {
        deviceSpecificPens_ = value;
      }
    }

    /// <summary>
    /// Like every numeric field here, the value travels inside a NullableFloat wrapper, and this
    /// class applies no range check to it.
    /// </summary>
    public NullableFloat HorizontalResolution {
      get { return horizontalResolution_; }
      set {
        horizontalResolution_ = value;
      }
    }

    public NullableFloat RefreshRate {
      get { return refreshRate_; }
      set {
        refreshRate_ = value;
      }
    }

    public NullableFloat VerticalResolution {
      get { return verticalResolution_; }
      set {
        verticalResolution_ = value;
      }
    }

    public st::NullableString VideoMode {
      get { return videoMode_; }
      set {
        videoMode_ = value;
      }
    }

    public st::NullableString LastChanged {
      get { return lastChanged_; }
      set {
        lastChanged_ = value;
      }
    }

    /// <summary>
    /// Returns true if the given object is an equal message.
    /// </summary>
    public override bool Equals(object other) {
      // The as cast turns null or any object of another type into null, which the typed overload
      // reports as unequal.
      return Equals(other as DisplayControllerConfiguration);
    }

    /// <summary>
    /// Returns true if the given message has the same contents as this one.
    /// </summary>
    public bool Equals(DisplayControllerConfiguration other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same reference is equal at once, which skips the field walk.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two null fields as equal and null against non-null as unequal;
      // otherwise it defers to the wrapper's Equals, and the first mismatch returns false.
      if (!object.Equals(DisplayControllerConfigurationId, other.DisplayControllerConfigurationId)) return false;
      if (!object.Equals(BitsPerPixel, other.BitsPerPixel)) return false;
      if (!object.Equals(Caption, other.Caption)) return false;
      if (!object.Equals(ColorPlanes, other.ColorPlanes)) return false;
      if (!object.Equals(DeviceEntriesInAColorTable, other.DeviceEntriesInAColorTable)) return false;
      if (!object.Equals(DeviceSpecificPens, other.DeviceSpecificPens)) return false;
      if (!object.Equals(HorizontalResolution, other.HorizontalResolution)) return false;
      if (!object.Equals(RefreshRate, other.RefreshRate)) return false;
      if (!object.Equals(VerticalResolution, other.VerticalResolution)) return false;
      if (!object.Equals(VideoMode, other.VideoMode)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      // Unknown fields count too, so two messages with identical known fields but different
      // unrecognized data are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Returns the hash code of this object.
    /// </summary>
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field. Absent fields add nothing, so
      // messages that Equals accepts get the same hash. XOR also makes the result independent of
      // field order.
      int hash = 1;
      if (displayControllerConfigurationId_ != null) hash ^= DisplayControllerConfigurationId.GetHashCode();
      if (bitsPerPixel_ != null) hash ^= BitsPerPixel.GetHashCode();
      if (caption_ != null) hash ^= Caption.GetHashCode();
      if (colorPlanes_ != null) hash ^= ColorPlanes.GetHashCode();
      if (deviceEntriesInAColorTable_ != null) hash ^= DeviceEntriesInAColorTable.GetHashCode();
      if (deviceSpecificPens_ != null) hash ^= DeviceSpecificPens.GetHashCode();
      if (horizontalResolution_ != null) hash ^= HorizontalResolution.GetHashCode();
      if (refreshRate_ != null) hash ^= RefreshRate.GetHashCode();
      if (verticalResolution_ != null) hash ^= VerticalResolution.GetHashCode();
      if (videoMode_ != null) hash ^= VideoMode.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Returns the string representation of this object.
    /// </summary>
    public override string ToString() {
      // Renders the message through the library's diagnostic JSON formatter, meant for logs and
      // debugging output.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes the data to the given coded output stream.
    /// </summary>
    /// <param name="output">Coded output stream to write the data to.</param>
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage calls back into InternalWriteTo below, so all of the encoding logic lives
      // there.
      output.WriteRawMessage(this);
    }

    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (displayControllerConfigurationId_ != null) {
        // The tag is (field number << 3) | 2, where 2 is the length-delimited wire type that every
        // submessage uses. Field 1 gives 8 + 2 = 10, field 2 gives 18, and field 11 gives 88 + 2 =
        // 90.
        output.WriteRawTag(10);
        // WriteMessage writes a length prefix and then the wrapper's own bytes, so a reader can
        // skip or bound the nested message.
        output.WriteMessage(DisplayControllerConfigurationId);
      }
      if (bitsPerPixel_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(BitsPerPixel);
      }
      if (caption_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Caption);
      }
      if (colorPlanes_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(ColorPlanes);
      }
      if (deviceEntriesInAColorTable_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(DeviceEntriesInAColorTable);
      }
      if (deviceSpecificPens_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(DeviceSpecificPens);
      }
      if (horizontalResolution_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(HorizontalResolution);
      }
      if (refreshRate_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(RefreshRate);
      }
      if (verticalResolution_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(VerticalResolution);
      }
      if (videoMode_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(VideoMode);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(LastChanged);
      }
      // Unknown fields go out last, after the known fields, wherever they appeared in the original
      // input.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    /// <summary>
    /// Gets the number of bytes required to encode this message.
    /// </summary>
    public int CalculateSize() {
      // Must agree with InternalWriteTo branch for branch, because the library uses this count to
      // write the length prefix when this message is nested in another.
      int size = 0;
      if (displayControllerConfigurationId_ != null) {
        // The 1 is the tag byte, since every tag here is below 128 and fits in one varint byte.
        // ComputeMessageSize adds the length prefix plus the body, so an empty wrapper costs 1 + 1
        // = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DisplayControllerConfigurationId);
      }
      if (bitsPerPixel_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BitsPerPixel);
      }
      if (caption_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Caption);
      }
      if (colorPlanes_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ColorPlanes);
      }
      if (deviceEntriesInAColorTable_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DeviceEntriesInAColorTable);
      }
      if (deviceSpecificPens_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DeviceSpecificPens);
      }
      if (horizontalResolution_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(HorizontalResolution);
      }
      if (refreshRate_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RefreshRate);
      }
      if (verticalResolution_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(VerticalResolution);
      }
      if (videoMode_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(VideoMode);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Merges the given message into this one.
    /// </summary>
    /// <param name="other">The message to merge into this one.</param>
    public void MergeFrom(DisplayControllerConfiguration other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      // A field present in other is merged into this field rather than replacing it. A field only
      // this side has is kept, so a merge never clears a field.
      if (other.displayControllerConfigurationId_ != null) {
        if (displayControllerConfigurationId_ == null) {
          // Creating an empty wrapper first gives MergeFrom a target when this side lacks the
          // field, so the result matches other's field.
          DisplayControllerConfigurationId = new st::NullableString();
        }
        DisplayControllerConfigurationId.MergeFrom(other.DisplayControllerConfigurationId);
      }
      if (other.bitsPerPixel_ != null) {
        if (bitsPerPixel_ == null) {
          BitsPerPixel = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        BitsPerPixel.MergeFrom(other.BitsPerPixel);
      }
      if (other.caption_ != null) {
        if (caption_ == null) {
          Caption = new st::NullableString();
        }
        Caption.MergeFrom(other.Caption);
      }
      if (other.colorPlanes_ != null) {
        if (colorPlanes_ == null) {
          ColorPlanes = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        ColorPlanes.MergeFrom(other.ColorPlanes);
      }
      if (other.deviceEntriesInAColorTable_ != null) {
        if (deviceEntriesInAColorTable_ == null) {
          DeviceEntriesInAColorTable = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        DeviceEntriesInAColorTable.MergeFrom(other.DeviceEntriesInAColorTable);
      }
      if (other.deviceSpecificPens_ != null) {
        if (deviceSpecificPens_ == null) {
          DeviceSpecificPens = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        DeviceSpecificPens.MergeFrom(other.DeviceSpecificPens);
      }
      if (other.horizontalResolution_ != null) {
        if (horizontalResolution_ == null) {
          HorizontalResolution = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        HorizontalResolution.MergeFrom(other.HorizontalResolution);
      }
      if (other.refreshRate_ != null) {
        if (refreshRate_ == null) {
          RefreshRate = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        RefreshRate.MergeFrom(other.RefreshRate);
      }
      if (other.verticalResolution_ != null) {
        if (verticalResolution_ == null) {
          VerticalResolution = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        VerticalResolution.MergeFrom(other.VerticalResolution);
      }
      if (other.videoMode_ != null) {
        if (videoMode_ == null) {
          VideoMode = new st::NullableString();
        }
        VideoMode.MergeFrom(other.VideoMode);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new st::NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      // Combines both unknown sets, keeping this message's unknown data and adding other's.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Merges data from the given coded input stream.
    /// </summary>
    /// <param name="input">Coded input stream to merge the data from.</param>
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage drives InternalMergeFrom. Calling this on a message that already has data
      // merges the stream into it instead of starting fresh.
      input.ReadRawMessage(this);
    }

    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop, and each nonzero tag
      // selects one case.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed, including a known field number sent with another wire type, is
            // stored in _unknownFields so that WriteTo emits it again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If field 1 occurs more than once in the stream, later occurrences are read into the
            // same wrapper and merge with the earlier one rather than replacing it.
            if (displayControllerConfigurationId_ == null) {
              DisplayControllerConfigurationId = new st::NullableString();
            }
            input.ReadMessage(DisplayControllerConfigurationId);
            break;
          }
          case 18: {
            if (bitsPerPixel_ == null) {
              BitsPerPixel = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(BitsPerPixel);
            break;
          }
          case 26: {
            if (caption_ == null) {
              Caption = new st::NullableString();
            }
            input.ReadMessage(Caption);
            break;
          }
          case 34: {
            if (colorPlanes_ == null) {
              ColorPlanes = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(ColorPlanes);
            break;
          }
          case 42: {
            if (deviceEntriesInAColorTable_ == null) {
              DeviceEntriesInAColorTable = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(DeviceEntriesInAColorTable);
            break;
          }
          case 50: {
            if (deviceSpecificPens_ == null) {
              DeviceSpecificPens = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(DeviceSpecificPens);
            break;
          }
          case 58: {
            if (horizontalResolution_ == null) {
              HorizontalResolution = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(HorizontalResolution);
            break;
          }
          case 66: {
            if (refreshRate_ == null) {
              RefreshRate = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(RefreshRate);
            break;
          }
          case 74: {
            if (verticalResolution_ == null) {
              VerticalResolution = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(VerticalResolution);
            break;
          }
          case 82: {
            if (videoMode_ == null) {
              VideoMode = new st::NullableString();
            }
            input.ReadMessage(VideoMode);
            break;
          }
          // Tag 90 is field 11 and the highest tag handled; anything beyond it falls to the
          // default case.
          case 90: {
            if (lastChanged_ == null) {
              LastChanged = new st::NullableString();
            }
            input.ReadMessage(LastChanged);
            break;
          }
        }
      }
    }

  }

}
