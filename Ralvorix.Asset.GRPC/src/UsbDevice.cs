/*
 * Holds a USB device record as a protobuf message whose twelve fields are each a wrapper message
 * (NullableString, or NullableBool for present), so a field left unset (null) can be told apart
 * from one holding a value. Bytes come in through Parser or MergeFrom(CodedInputStream), which
 * hand off to InternalMergeFrom; that method reads tags and fills fields. Output goes through
 * WriteTo to InternalWriteTo, and CalculateSize gives the matching byte count. Tags the switch
 * does not match are kept in _unknownFields and written back out, so they survive a
 * parse-and-write round trip. Equality, hashing, cloning and merging all walk the same fields,
 * including those unknown fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {
#region Messages
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
public sealed class UsbDevice : pb::IMessage<UsbDevice>
    , pb::IBufferMessage
{
  /// <summary>
  /// Shared parser whose factory builds a fresh empty UsbDevice for each parse, so one parse never
  /// sees state left by another.
  /// </summary>
  private static readonly pb::MessageParser<UsbDevice> _parser = new pb::MessageParser<UsbDevice>(() => new UsbDevice());
  /// <summary>
  /// Stays null until an unrecognised tag is read or merged in; every method that touches it checks
  /// for null or goes through UnknownFieldSet helpers that accept null.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  /// <summary>Field number for the "usbDeviceId" field.</summary>
  public const int UsbDeviceIdFieldNumber = 1;
  /// <summary>
  /// Null means the field is absent: it is skipped on write, adds nothing to the size, and is
  /// ignored by the hash.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString usbDeviceId_;

  /// <summary>Field number for the "name" field.</summary>
  public const int NameFieldNumber = 2;
  private global::Ralvorix.Stream.GRPC.NullableString name_;

  /// <summary>Field number for the "manufacturer" field.</summary>
  public const int ManufacturerFieldNumber = 3;
  private global::Ralvorix.Stream.GRPC.NullableString manufacturer_;

  /// <summary>Field number for the "deviceId" field.</summary>
  public const int DeviceIdFieldNumber = 4;
  private global::Ralvorix.Stream.GRPC.NullableString deviceId_;

  /// <summary>Field number for the "pnpDeviceId" field.</summary>
  public const int PnpDeviceIdFieldNumber = 6;
  private global::Ralvorix.Stream.GRPC.NullableString pnpDeviceId_;

  /// <summary>Field number for the "pnpClass" field.</summary>
  public const int PnpClassFieldNumber = 7;
  private global::Ralvorix.Stream.GRPC.NullableString pnpClass_;

  /// <summary>Field number for the "status" field.</summary>
  public const int StatusFieldNumber = 8;
  private global::Ralvorix.Stream.GRPC.NullableString status_;

  /// <summary>Field number for the "service" field.</summary>
  public const int ServiceFieldNumber = 9;
  private global::Ralvorix.Stream.GRPC.NullableString service_;

  /// <summary>Field number for the "caption" field.</summary>
  public const int CaptionFieldNumber = 10;
  private global::Ralvorix.Stream.GRPC.NullableString caption_;

  /// <summary>Field number for the "description" field.</summary>
  public const int DescriptionFieldNumber = 11;
  private global::Ralvorix.Stream.GRPC.NullableString description_;

  /// <summary>Field number for the "present" field.</summary>
  public const int PresentFieldNumber = 12;
  /// <summary>
  /// Referenced without the Ralvorix.Stream.GRPC qualifier that the string wrappers use, and
  /// handled the same way: null means absent.
  /// </summary>
  private NullableBool present_;

  /// <summary>Field number for the "lastChanged" field.</summary>
  public const int LastChangedFieldNumber = 5;
  /// <summary>
  /// Declared last but carries field number 5, so it is written and parsed between deviceId (4) and
  /// pnpDeviceId (6), not at the end.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<UsbDevice> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Position 683 in the file descriptor's message list must match this message's place there, or
    // reflection and JSON formatting would describe a different type.
    get { return AssetReflection.Descriptor.MessageTypes[683]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public UsbDevice() {
  }

  /// <summary>
  /// Deep copy: each non-null wrapper is cloned rather than shared, so changing a field of the copy
  /// leaves the source alone. Null fields stay null, and the unknown fields are cloned as well.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public UsbDevice(UsbDevice other) : this() {
    usbDeviceId_ = other.usbDeviceId_ != null ? other.usbDeviceId_.Clone() : null;
    name_ = other.name_ != null ? other.name_.Clone() : null;
    manufacturer_ = other.manufacturer_ != null ? other.manufacturer_.Clone() : null;
    deviceId_ = other.deviceId_ != null ? other.deviceId_.Clone() : null;
    pnpDeviceId_ = other.pnpDeviceId_ != null ? other.pnpDeviceId_.Clone() : null;
    pnpClass_ = other.pnpClass_ != null ? other.pnpClass_.Clone() : null;
    status_ = other.status_ != null ? other.status_.Clone() : null;
    service_ = other.service_ != null ? other.service_.Clone() : null;
    caption_ = other.caption_ != null ? other.caption_.Clone() : null;
    description_ = other.description_ != null ? other.description_.Clone() : null;
    present_ = other.present_ != null ? other.present_.Clone() : null;
    lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public UsbDevice Clone() {
    // Same deep copy as the copy constructor; the result equals this message but shares no field
    // objects with it.
    return new UsbDevice(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString UsbDeviceId {
    get { return usbDeviceId_; }
    // No null check: assigning null clears the field, so it is not serialised. Assigning an
    // existing wrapper stores that object itself, so later changes through either reference show
    // in both.
    set {
      usbDeviceId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Name {
    get { return name_; }
    set {
      name_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Manufacturer {
    get { return manufacturer_; }
    set {
      manufacturer_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString DeviceId {
    get { return deviceId_; }
    set {
      deviceId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString PnpDeviceId {
    get { return pnpDeviceId_; }
    set {
      pnpDeviceId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString PnpClass {
    get { return pnpClass_; }
    set {
      pnpClass_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Status {
    get { return status_; }
    set {
      status_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Service {
    get { return service_; }
    set {
      service_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Caption {
    get { return caption_; }
    set {
      caption_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString Description {
    get { return description_; }
    set {
      description_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public NullableBool Present {
    get { return present_; }
    set {
      present_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
    get { return lastChanged_; }
    set {
      lastChanged_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    // The as cast turns any object that is not a UsbDevice into null, and the typed overload then
    // returns false.
    return Equals(other as UsbDevice);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(UsbDevice other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two nulls as equal and one null as unequal; otherwise it defers to the
    // wrapper's own Equals. So an absent field and a present one holding a default value still
    // compare unequal.
    if (!object.Equals(UsbDeviceId, other.UsbDeviceId)) return false;
    if (!object.Equals(Name, other.Name)) return false;
    if (!object.Equals(Manufacturer, other.Manufacturer)) return false;
    if (!object.Equals(DeviceId, other.DeviceId)) return false;
    if (!object.Equals(PnpDeviceId, other.PnpDeviceId)) return false;
    if (!object.Equals(PnpClass, other.PnpClass)) return false;
    if (!object.Equals(Status, other.Status)) return false;
    if (!object.Equals(Service, other.Service)) return false;
    if (!object.Equals(Caption, other.Caption)) return false;
    if (!object.Equals(Description, other.Description)) return false;
    if (!object.Equals(Present, other.Present)) return false;
    if (!object.Equals(LastChanged, other.LastChanged)) return false;
    // Unknown fields take part in equality, so two devices with the same known fields but
    // different unrecognised data are not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    // Starts at 1 and XORs in each non-null field's hash. Equal messages have equal fields and so
    // equal hashes, which keeps this consistent with Equals. Because XOR ignores order, swapping
    // values between two fields can give the same hash.
    int hash = 1;
    if (usbDeviceId_ != null) hash ^= UsbDeviceId.GetHashCode();
    if (name_ != null) hash ^= Name.GetHashCode();
    if (manufacturer_ != null) hash ^= Manufacturer.GetHashCode();
    if (deviceId_ != null) hash ^= DeviceId.GetHashCode();
    if (pnpDeviceId_ != null) hash ^= PnpDeviceId.GetHashCode();
    if (pnpClass_ != null) hash ^= PnpClass.GetHashCode();
    if (status_ != null) hash ^= Status.GetHashCode();
    if (service_ != null) hash ^= Service.GetHashCode();
    if (caption_ != null) hash ^= Caption.GetHashCode();
    if (description_ != null) hash ^= Description.GetHashCode();
    if (present_ != null) hash ^= Present.GetHashCode();
    if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override string ToString() {
    // Renders the message as JSON through the library's diagnostic formatter, meant for logging
    // and debugging rather than for exchange.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage routes the stream into InternalWriteTo through the IBufferMessage interface,
    // so the field-by-field logic lives in one place.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Each present field is written as a one-byte tag and then a length-delimited sub-message. The
    // tag is field number shifted left three bits, ORed with wire type 2: field 1 gives 1*8+2 =
    // 10.
    if (usbDeviceId_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(UsbDeviceId);
    }
    if (name_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(Name);
    }
    if (manufacturer_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(Manufacturer);
    }
    if (deviceId_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(DeviceId);
    }
    // Field 5 is written here to keep the output in field-number order. Worked tag: 5*8+2 = 42.
    if (lastChanged_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(LastChanged);
    }
    if (pnpDeviceId_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(PnpDeviceId);
    }
    if (pnpClass_ != null) {
      output.WriteRawTag(58);
      output.WriteMessage(PnpClass);
    }
    if (status_ != null) {
      output.WriteRawTag(66);
      output.WriteMessage(Status);
    }
    if (service_ != null) {
      output.WriteRawTag(74);
      output.WriteMessage(Service);
    }
    if (caption_ != null) {
      output.WriteRawTag(82);
      output.WriteMessage(Caption);
    }
    if (description_ != null) {
      output.WriteRawTag(90);
      output.WriteMessage(Description);
    }
    // Field 12 uses tag 12*8+2 = 98, which is still below 128, so it fits in one byte like every
    // other tag here.
    if (present_ != null) {
      output.WriteRawTag(98);
      output.WriteMessage(Present);
    }
    // Unrecognised data read earlier goes out after all known fields, so a message parsed and
    // written again keeps it.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    // A message with every field null and no unknown fields has size 0, so it serialises to no
    // bytes.
    int size = 0;
    if (usbDeviceId_ != null) {
      // The 1 counts the tag byte: every field number here is at most 12, so every tag is below
      // 128 and takes one varint byte. ComputeMessageSize adds the length prefix plus the
      // wrapper's own encoded size. This must stay in step with InternalWriteTo, or the length
      // prefix written by an enclosing message would be wrong.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(UsbDeviceId);
    }
    if (name_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Name);
    }
    if (manufacturer_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Manufacturer);
    }
    if (deviceId_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(DeviceId);
    }
    if (pnpDeviceId_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(PnpDeviceId);
    }
    if (pnpClass_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(PnpClass);
    }
    if (status_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Status);
    }
    if (service_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Service);
    }
    if (caption_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Caption);
    }
    if (description_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
    }
    if (present_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Present);
    }
    if (lastChanged_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(UsbDevice other) {
    // A null source merges nothing and leaves this message unchanged.
    if (other == null) {
      return;
    }
    // A present source field is merged into the existing wrapper, not swapped in for it; an empty
    // wrapper is created first when this side is null, so MergeFrom has a target. The existing
    // wrapper object is changed in place, and the source's wrapper is never shared.
    if (other.usbDeviceId_ != null) {
      if (usbDeviceId_ == null) {
        UsbDeviceId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      UsbDeviceId.MergeFrom(other.UsbDeviceId);
    }
    if (other.name_ != null) {
      if (name_ == null) {
        Name = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Name.MergeFrom(other.Name);
    }
    if (other.manufacturer_ != null) {
      if (manufacturer_ == null) {
        Manufacturer = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Manufacturer.MergeFrom(other.Manufacturer);
    }
    if (other.deviceId_ != null) {
      if (deviceId_ == null) {
        DeviceId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      DeviceId.MergeFrom(other.DeviceId);
    }
    if (other.pnpDeviceId_ != null) {
      if (pnpDeviceId_ == null) {
        PnpDeviceId = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      PnpDeviceId.MergeFrom(other.PnpDeviceId);
    }
    if (other.pnpClass_ != null) {
      if (pnpClass_ == null) {
        PnpClass = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      PnpClass.MergeFrom(other.PnpClass);
    }
    if (other.status_ != null) {
      if (status_ == null) {
        Status = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Status.MergeFrom(other.Status);
    }
    if (other.service_ != null) {
      if (service_ == null) {
        Service = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Service.MergeFrom(other.Service);
    }
    if (other.caption_ != null) {
      if (caption_ == null) {
        Caption = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Caption.MergeFrom(other.Caption);
    }
    if (other.description_ != null) {
      if (description_ == null) {
        Description = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      Description.MergeFrom(other.Description);
    }
    if (other.present_ != null) {
      if (present_ == null) {
        Present = new NullableBool();
      }
      Present.MergeFrom(other.Present);
    }
    if (other.lastChanged_ != null) {
      if (lastChanged_ == null) {
        LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
      }
      LastChanged.MergeFrom(other.LastChanged);
    }
    // Unknown fields from both sides are combined, so unrecognised data from the source is carried
    // over too.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // ReadRawMessage drives InternalMergeFrom through IBufferMessage. Reading into a message that
    // already has fields merges into it rather than resetting it.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or the current length limit, which ends the loop.
    // Fields may arrive in any order and may repeat.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // The switch matches the whole tag, so a known field number sent with an unexpected wire
          // type also lands here and is kept as unknown, not read into the typed field.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        // Tag 10 is field 1 with wire type 2 (1*8+2).
        case 10: {
          // Creating the wrapper only when it is null means a second occurrence of the same field
          // merges into the first, as protobuf requires for embedded messages, instead of
          // replacing it.
          if (usbDeviceId_ == null) {
            UsbDeviceId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(UsbDeviceId);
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
          if (manufacturer_ == null) {
            Manufacturer = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Manufacturer);
          break;
        }
        case 34: {
          if (deviceId_ == null) {
            DeviceId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(DeviceId);
          break;
        }
        // Tag 42 is field 5 (5*8+2), lastChanged, which arrives between deviceId and pnpDeviceId
        // when the sender writes fields in number order.
        case 42: {
          if (lastChanged_ == null) {
            LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(LastChanged);
          break;
        }
        case 50: {
          if (pnpDeviceId_ == null) {
            PnpDeviceId = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(PnpDeviceId);
          break;
        }
        case 58: {
          if (pnpClass_ == null) {
            PnpClass = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(PnpClass);
          break;
        }
        case 66: {
          if (status_ == null) {
            Status = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Status);
          break;
        }
        case 74: {
          if (service_ == null) {
            Service = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Service);
          break;
        }
        case 82: {
          if (caption_ == null) {
            Caption = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Caption);
          break;
        }
        case 90: {
          if (description_ == null) {
            Description = new global::Ralvorix.Stream.GRPC.NullableString();
          }
          input.ReadMessage(Description);
          break;
        }
        // Tag 98 is field 12 (12*8+2), which fills the NullableBool wrapper rather than a string
        // wrapper.
        case 98: {
          if (present_ == null) {
            Present = new NullableBool();
          }
          input.ReadMessage(Present);
          break;
        }
      }
    }
  }

}

#endregion

}

#endregion Designer generated code
