/*
 * Defines DesktopMonitor, a Protocol Buffers message for one monitor row with eleven optional
 * sub-message fields: seven NullableString wrappers and four NullableFloat wrappers. A field set
 * to null counts as absent, so writing, sizing and hashing skip it, and parsing or merging creates
 * its wrapper the first time the field appears. Bytes come in through Parser or
 * MergeFrom(CodedInputStream), which lead to InternalMergeFrom, and go out through WriteTo, which
 * leads to InternalWriteTo. CalculateSize must agree exactly with what InternalWriteTo emits. Tags
 * the parser does not match are kept in _unknownFields and written back out, so unrecognised data
 * survives a parse-and-write round trip.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  #region Messages
  /// <summary>
  /// DesktopMonitor_row
  /// </summary>
  public sealed class DesktopMonitor : pb::IMessage<DesktopMonitor>, pb::IBufferMessage {
    /// <summary>
    /// Holds wire fields whose tag matched no case in InternalMergeFrom. It stays null until such a
    /// field is read or merged in, and every method here checks it for null before use.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<DesktopMonitor> Parser { get { return _parser; } }
    /// <summary>
    /// Shared parser whose factory supplies a fresh empty instance for each parse; the input bytes
    /// are then merged into that instance.
    /// </summary>
    private static readonly pb::MessageParser<DesktopMonitor> _parser = new pb::MessageParser<DesktopMonitor>(() => new DesktopMonitor());
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Returns the descriptor at position 543 of the reflection class's message list, looked up
      // on every read rather than cached here.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[543]; }
    }

    /// <summary>
    /// Explicit interface form, so callers holding only an IMessage get the same static descriptor.
    /// </summary>
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every field null, so a new instance writes zero bytes and CalculateSize returns 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DesktopMonitor() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DesktopMonitor(DesktopMonitor other) : this() {
      // Deep copy: each present wrapper is cloned, so later changes to the copy's sub-messages
      // leave the source untouched. Absent fields stay null in the copy.
      desktopMonitorId_ = other.desktopMonitorId_ != null ? other.desktopMonitorId_.Clone() : null;
      availabilityID_ = other.availabilityID_ != null ? other.availabilityID_.Clone() : null;
      caption_ = other.caption_ != null ? other.caption_.Clone() : null;
      deviceId_ = other.deviceId_ != null ? other.deviceId_.Clone() : null;
      monitorManufacturer_ = other.monitorManufacturer_ != null ? other.monitorManufacturer_.Clone() : null;
      pixelsPerXLogicalInch_ = other.pixelsPerXLogicalInch_ != null ? other.pixelsPerXLogicalInch_.Clone() : null;
      pixelsPerYLogicalInch_ = other.pixelsPerYLogicalInch_ != null ? other.pixelsPerYLogicalInch_.Clone() : null;
      screenHeight_ = other.screenHeight_ != null ? other.screenHeight_.Clone() : null;
      screenWidth_ = other.screenWidth_ != null ? other.screenWidth_.Clone() : null;
      lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
      pnpDeviceId_ = other.pnpDeviceId_ != null ? other.pnpDeviceId_.Clone() : null;
      // Unknown fields are copied as well, so a clone writes the same bytes as its source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DesktopMonitor Clone() {
      // Goes through the copy constructor, so the result shares no sub-message objects with this
      // instance.
      return new DesktopMonitor(this);
    }

    /// <summary>Field number for the "DesktopMonitorId" field.</summary>
    public const int DesktopMonitorIdFieldNumber = 1;
    /// <summary>
    /// Field 1. Null means absent, and an absent field is neither written nor counted in the size.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString desktopMonitorId_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DesktopMonitorId {
      get { return desktopMonitorId_; }
      set {
        // There is no null check, so assigning null clears the field. Assigning an instance stores
        // that reference without copying it, so later changes made through that reference show up
        // here.
        desktopMonitorId_ = value;
      }
    }

    /// <summary>Field number for the "AvailabilityID" field.</summary>
    public const int AvailabilityIDFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString availabilityID_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AvailabilityID {
      get { return availabilityID_; }
      set {
        availabilityID_ = value;
      }
    }

    /// <summary>Field number for the "Caption" field.</summary>
    public const int CaptionFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString caption_;
    /// <summary>
    /// 
    /// The Caption property is a short textual description (one-line string) of the
    /// object.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Caption {
      get { return caption_; }
      set {
        caption_ = value;
      }
    }

    /// <summary>Field number for the "DeviceId" field.</summary>
    public const int DeviceIdFieldNumber = 4;
    /// <summary>
    /// Field 4; null here means absent. A present wrapper is always written, even if it carries
    /// nothing inside.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString deviceId_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DeviceId {
      get { return deviceId_; }
      set {
        deviceId_ = value;
      }
    }

    /// <summary>Field number for the "MonitorManufacturer" field.</summary>
    public const int MonitorManufacturerFieldNumber = 5;
    private global::Ralvorix.Stream.GRPC.NullableString monitorManufacturer_;
    /// <summary>
    /// 
    /// The Manufacturer property contains the name of the organization responsible
    /// for producing the physical element.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString MonitorManufacturer {
      get { return monitorManufacturer_; }
      set {
        monitorManufacturer_ = value;
      }
    }

    /// <summary>Field number for the "PixelsPerXLogicalInch" field.</summary>
    public const int PixelsPerXLogicalInchFieldNumber = 6;
    /// <summary>
    /// Field 6. The four float fields use NullableFloat from this namespace, while the string
    /// fields use NullableString from the Stream namespace.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableFloat pixelsPerXLogicalInch_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat PixelsPerXLogicalInch {
      get { return pixelsPerXLogicalInch_; }
      set {
        pixelsPerXLogicalInch_ = value;
      }
    }

    /// <summary>Field number for the "PixelsPerYLogicalInch" field.</summary>
    public const int PixelsPerYLogicalInchFieldNumber = 7;
    private global::Ralvorix.Asset.GRPC.NullableFloat pixelsPerYLogicalInch_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat PixelsPerYLogicalInch {
      get { return pixelsPerYLogicalInch_; }
      set {
        pixelsPerYLogicalInch_ = value;
      }
    }

    /// <summary>Field number for the "ScreenHeight" field.</summary>
    public const int ScreenHeightFieldNumber = 8;
    /// <summary>
    /// Field 8. Like every field here, it is absent only when null; an empty wrapper still counts
    /// as present for Equals, hashing and output.
    /// </summary>
    private global::Ralvorix.Asset.GRPC.NullableFloat screenHeight_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat ScreenHeight {
      get { return screenHeight_; }
      set {
        screenHeight_ = value;
      }
    }

    /// <summary>Field number for the "ScreenWidth" field.</summary>
    public const int ScreenWidthFieldNumber = 9;
    private global::Ralvorix.Asset.GRPC.NullableFloat screenWidth_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Asset.GRPC.NullableFloat ScreenWidth {
      get { return screenWidth_; }
      set {
        screenWidth_ = value;
      }
    }

    /// <summary>Field number for the "LastChanged" field.</summary>
    public const int LastChangedFieldNumber = 10;
    /// <summary>
    /// Field 10 is carried as a string wrapper, and this class applies no format to its contents.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
      get { return lastChanged_; }
      set {
        lastChanged_ = value;
      }
    }

    /// <summary>Field number for the "PnpDeviceId" field.</summary>
    public const int PnpDeviceIdFieldNumber = 11;
    /// <summary>
    /// Field 11 comes last in wire order. Its wire tag is 11 shifted left by three plus wire type
    /// 2, which gives 90.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString pnpDeviceId_;
    /// <summary>
    ///Format: PCI VEN_8086&DEV_2572&SUBSYS_500E1028&REV_02\3&2411E6FE&0&10
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString PnpDeviceId {
      get { return pnpDeviceId_; }
      set {
        pnpDeviceId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, and the typed overload turns null into false.
      return Equals(other as DesktopMonitor);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(DesktopMonitor other) {
      // A null argument is never equal, even though this instance may have every field absent.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same-instance shortcut, which skips the field comparisons.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Each wrapper is compared with object.Equals. Two absent fields count as equal, and an
      // absent field never equals a present one, even if the present one is an empty wrapper.
      if (!object.Equals(DesktopMonitorId, other.DesktopMonitorId)) return false;
      if (!object.Equals(AvailabilityID, other.AvailabilityID)) return false;
      if (!object.Equals(Caption, other.Caption)) return false;
      if (!object.Equals(DeviceId, other.DeviceId)) return false;
      if (!object.Equals(MonitorManufacturer, other.MonitorManufacturer)) return false;
      if (!object.Equals(PixelsPerXLogicalInch, other.PixelsPerXLogicalInch)) return false;
      if (!object.Equals(PixelsPerYLogicalInch, other.PixelsPerYLogicalInch)) return false;
      if (!object.Equals(ScreenHeight, other.ScreenHeight)) return false;
      if (!object.Equals(ScreenWidth, other.ScreenWidth)) return false;
      if (!object.Equals(LastChanged, other.LastChanged)) return false;
      if (!object.Equals(PnpDeviceId, other.PnpDeviceId)) return false;
      // Unknown fields take part too, so two messages that differ only in unrecognised data are
      // not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field; absent fields add nothing. With
      // only Caption set and hash h, the result is 1 ^ h. Because XOR ignores order, messages that
      // swap equal values between fields of the same type can collide; Equals still tells them
      // apart.
      int hash = 1;
      if (desktopMonitorId_ != null) hash ^= DesktopMonitorId.GetHashCode();
      if (availabilityID_ != null) hash ^= AvailabilityID.GetHashCode();
      if (caption_ != null) hash ^= Caption.GetHashCode();
      if (deviceId_ != null) hash ^= DeviceId.GetHashCode();
      if (monitorManufacturer_ != null) hash ^= MonitorManufacturer.GetHashCode();
      if (pixelsPerXLogicalInch_ != null) hash ^= PixelsPerXLogicalInch.GetHashCode();
      if (pixelsPerYLogicalInch_ != null) hash ^= PixelsPerYLogicalInch.GetHashCode();
      if (screenHeight_ != null) hash ^= ScreenHeight.GetHashCode();
      if (screenWidth_ != null) hash ^= ScreenWidth.GetHashCode();
      if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
      if (pnpDeviceId_ != null) hash ^= PnpDeviceId.GetHashCode();
      // Unknown fields feed the hash, which keeps it consistent with Equals.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Renders the message as diagnostic JSON text for logs and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands off to the library's buffer-based writer, which ends up calling InternalWriteTo
      // below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag is the field number shifted left by three, with wire type 2 for a
      // length-delimited sub-message. Field 1 gives 10 and field 2 gives 18, rising in steps of
      // eight. Fields are written in ascending number order.
      if (desktopMonitorId_ != null) {
        output.WriteRawTag(10);
        // WriteMessage emits the sub-message's byte length followed by its encoded body.
        output.WriteMessage(DesktopMonitorId);
      }
      if (availabilityID_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(AvailabilityID);
      }
      if (caption_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Caption);
      }
      if (deviceId_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(DeviceId);
      }
      if (monitorManufacturer_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(MonitorManufacturer);
      }
      if (pixelsPerXLogicalInch_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(PixelsPerXLogicalInch);
      }
      if (pixelsPerYLogicalInch_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(PixelsPerYLogicalInch);
      }
      if (screenHeight_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(ScreenHeight);
      }
      if (screenWidth_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(ScreenWidth);
      }
      if (lastChanged_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(LastChanged);
      }
      if (pnpDeviceId_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(PnpDeviceId);
      }
      // Unknown fields go after all known ones, so their original bytes are re-emitted unchanged.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must match InternalWriteTo byte for byte, because callers use it to size buffers and
      // length prefixes.
      int size = 0;
      if (desktopMonitorId_ != null) {
        // One byte covers the tag, since every tag here is below 128. ComputeMessageSize adds the
        // length prefix and the body, so a 5-byte wrapper costs 1 + 1 + 5 = 7 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DesktopMonitorId);
      }
      if (availabilityID_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AvailabilityID);
      }
      if (caption_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Caption);
      }
      if (deviceId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DeviceId);
      }
      if (monitorManufacturer_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MonitorManufacturer);
      }
      if (pixelsPerXLogicalInch_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PixelsPerXLogicalInch);
      }
      if (pixelsPerYLogicalInch_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PixelsPerYLogicalInch);
      }
      if (screenHeight_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ScreenHeight);
      }
      if (screenWidth_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ScreenWidth);
      }
      if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
      }
      if (pnpDeviceId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PnpDeviceId);
      }
      // Unknown fields add their own encoded size, matching the final step of InternalWriteTo.
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(DesktopMonitor other) {
      // Merging null does nothing rather than throwing.
      if (other == null) {
        return;
      }
      // A field present in other is merged into this instance's wrapper, which is first created
      // empty if needed. Fields absent in other leave this instance's values unchanged.
      if (other.desktopMonitorId_ != null) {
        if (desktopMonitorId_ == null) {
          DesktopMonitorId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        // Merges into the wrapper rather than replacing it, so the result follows the wrapper's
        // own merge rules, and other's wrapper object is never stored here.
        DesktopMonitorId.MergeFrom(other.DesktopMonitorId);
      }
      if (other.availabilityID_ != null) {
        if (availabilityID_ == null) {
          AvailabilityID = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AvailabilityID.MergeFrom(other.AvailabilityID);
      }
      if (other.caption_ != null) {
        if (caption_ == null) {
          Caption = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Caption.MergeFrom(other.Caption);
      }
      if (other.deviceId_ != null) {
        if (deviceId_ == null) {
          DeviceId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DeviceId.MergeFrom(other.DeviceId);
      }
      if (other.monitorManufacturer_ != null) {
        if (monitorManufacturer_ == null) {
          MonitorManufacturer = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        MonitorManufacturer.MergeFrom(other.MonitorManufacturer);
      }
      // The float fields follow the same pattern, creating a NullableFloat before merging into it.
      if (other.pixelsPerXLogicalInch_ != null) {
        if (pixelsPerXLogicalInch_ == null) {
          PixelsPerXLogicalInch = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        PixelsPerXLogicalInch.MergeFrom(other.PixelsPerXLogicalInch);
      }
      if (other.pixelsPerYLogicalInch_ != null) {
        if (pixelsPerYLogicalInch_ == null) {
          PixelsPerYLogicalInch = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        PixelsPerYLogicalInch.MergeFrom(other.PixelsPerYLogicalInch);
      }
      if (other.screenHeight_ != null) {
        if (screenHeight_ == null) {
          ScreenHeight = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        ScreenHeight.MergeFrom(other.ScreenHeight);
      }
      if (other.screenWidth_ != null) {
        if (screenWidth_ == null) {
          ScreenWidth = new global::Ralvorix.Asset.GRPC.NullableFloat();
        }
        ScreenWidth.MergeFrom(other.ScreenWidth);
      }
      if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
          LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
      }
      if (other.pnpDeviceId_ != null) {
        if (pnpDeviceId_ == null) {
          PnpDeviceId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        PnpDeviceId.MergeFrom(other.PnpDeviceId);
      }
      // Combines both unknown-field sets into the one this instance keeps.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Routes through the library's buffer reader into InternalMergeFrom. Existing field values
      // are merged with, not cleared first.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Any tag not listed is kept as an unknown field instead of failing. That includes a
          // known field number sent with another wire type; field 1 as a varint, for example,
          // would be tag 8.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If the same field occurs twice, the second occurrence is read into the existing
            // wrapper and merged with the first.
            if (desktopMonitorId_ == null) {
              DesktopMonitorId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            // ReadMessage reads the length prefix, then parses that many bytes into the wrapper.
            input.ReadMessage(DesktopMonitorId);
            break;
          }
          case 18: {
            if (availabilityID_ == null) {
              AvailabilityID = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AvailabilityID);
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
            if (deviceId_ == null) {
              DeviceId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DeviceId);
            break;
          }
          case 42: {
            if (monitorManufacturer_ == null) {
              MonitorManufacturer = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(MonitorManufacturer);
            break;
          }
          // Tag 50 is field 6 with wire type 2, the first of the four float wrappers.
          case 50: {
            if (pixelsPerXLogicalInch_ == null) {
              PixelsPerXLogicalInch = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(PixelsPerXLogicalInch);
            break;
          }
          case 58: {
            if (pixelsPerYLogicalInch_ == null) {
              PixelsPerYLogicalInch = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(PixelsPerYLogicalInch);
            break;
          }
          case 66: {
            if (screenHeight_ == null) {
              ScreenHeight = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(ScreenHeight);
            break;
          }
          case 74: {
            if (screenWidth_ == null) {
              ScreenWidth = new global::Ralvorix.Asset.GRPC.NullableFloat();
            }
            input.ReadMessage(ScreenWidth);
            break;
          }
          case 82: {
            if (lastChanged_ == null) {
              LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastChanged);
            break;
          }
          // Tag 90 is field 11 with wire type 2, the last known field.
          case 90: {
            if (pnpDeviceId_ == null) {
              PnpDeviceId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(PnpDeviceId);
            break;
          }
        }
      }
    }

  }

  #endregion

}
