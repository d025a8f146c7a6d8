/*
 * Holds 36 optional fields as one Protocol Buffers message and moves them to and from the binary
 * wire format. Each field is a reference to a small wrapper message (float, bool, 64-bit integer
 * or string), and null means the field is absent, so it is skipped by writing, sizing, hashing and
 * merging. Writing goes WriteTo → InternalWriteTo, and CalculateSize must count exactly the bytes
 * that InternalWriteTo emits. Reading goes Parser or MergeFrom(CodedInputStream) →
 * InternalMergeFrom, which dispatches on decoded tag values. Tags without a case go into
 * _unknownFields, which is written back out, so such data survives a read-then-write round trip.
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
  /// The debugger shows an instance through ToString without surrounding quotes, so inspecting one
  /// in a debugger displays the JSON diagnostic text of its set fields. The class is sealed, and
  /// every field except _unknownFields is backed by a wrapper message reference that starts as
  /// null.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class MonitorData : pb::IMessage<MonitorData>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Holds tag/value pairs read from input whose tag matched no case in InternalMergeFrom, for
    /// example data for field numbers 1 or 35, which this class does not declare. It stays null
    /// until such a tag is seen. Clone, Equals, GetHashCode, CalculateSize, InternalWriteTo and
    /// both MergeFrom paths all carry it along, so unrecognised data is kept rather than dropped.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Shared parser whose factory lambda creates a fresh, empty MonitorData for every parse, which
    /// is then filled through InternalMergeFrom. Parsed instances therefore never share state with
    /// each other or with this static property.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public static pb::MessageParser<MonitorData> Parser { get; } = new pb::MessageParser<MonitorData>(() => new MonitorData());

    /// <summary>
    /// Looks the schema description up by position in the message type list of
    /// AssetReflection.Descriptor. The index only stays correct while the message types there keep
    /// their order, so it must change together with that list.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[741]; }
    }

    /// <summary>
    /// Explicit interface implementation that returns the same static Descriptor. Code holding only
    /// an IMessage reference, such as reflection-based formatters, can reach the schema without
    /// knowing the concrete type.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every wrapper field and _unknownFields null, so a new instance has no fields set: it
    /// writes zero bytes, CalculateSize returns 0, and it equals any other instance that also has
    /// nothing set.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public MonitorData() {
    }

    /// <summary>
    /// Copy constructor used by Clone. It runs the empty constructor first, then copies each of the
    /// 36 wrapper fields and the unknown-field set from other. other must not be null, because its
    /// fields are read without a null check.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public MonitorData(MonitorData other) : this() {
      // Calls Clone on the source wrapper instead of assigning its reference, so later changes
      // made through one instance's wrapper objects do not reach the other. An absent (null) field
      // stays absent in the copy rather than becoming an empty wrapper, which keeps Equals true
      // between the original and the copy.
      sizeInInch_ = other.sizeInInch_ != null ? other.sizeInInch_.Clone() : null;
      maxResolution_ = other.maxResolution_ != null ? other.maxResolution_.Clone() : null;
      aspectRatio_ = other.aspectRatio_ != null ? other.aspectRatio_.Clone() : null;
      responseTimeInMs_ = other.responseTimeInMs_ != null ? other.responseTimeInMs_.Clone() : null;
      hdType_ = other.hdType_ != null ? other.hdType_.Clone() : null;
      displayTech_ = other.displayTech_ != null ? other.displayTech_.Clone() : null;
      refreshRate_ = other.refreshRate_ != null ? other.refreshRate_.Clone() : null;
      panel_ = other.panel_ != null ? other.panel_.Clone() : null;
      heightInCm_ = other.heightInCm_ != null ? other.heightInCm_.Clone() : null;
      widthInCm_ = other.widthInCm_ != null ? other.widthInCm_.Clone() : null;
      diagonalInCm_ = other.diagonalInCm_ != null ? other.diagonalInCm_.Clone() : null;
      hasSpeakers_ = other.hasSpeakers_ != null ? other.hasSpeakers_.Clone() : null;
      hasCamera_ = other.hasCamera_ != null ? other.hasCamera_.Clone() : null;
      hasUsbHub_ = other.hasUsbHub_ != null ? other.hasUsbHub_.Clone() : null;
      usbUpstream_ = other.usbUpstream_ != null ? other.usbUpstream_.Clone() : null;
      nrOfUsbUpstream_ = other.nrOfUsbUpstream_ != null ? other.nrOfUsbUpstream_.Clone() : null;
      usbTypeADownstream_ = other.usbTypeADownstream_ != null ? other.usbTypeADownstream_.Clone() : null;
      nrOfVga_ = other.nrOfVga_ != null ? other.nrOfVga_.Clone() : null;
      nrOfDvi_ = other.nrOfDvi_ != null ? other.nrOfDvi_.Clone() : null;
      nrOfHdmi_ = other.nrOfHdmi_ != null ? other.nrOfHdmi_.Clone() : null;
      hdmiVersion_ = other.hdmiVersion_ != null ? other.hdmiVersion_.Clone() : null;
      numberOfDisplayPorts_ = other.numberOfDisplayPorts_ != null ? other.numberOfDisplayPorts_.Clone() : null;
      displayPortVersion_ = other.displayPortVersion_ != null ? other.displayPortVersion_.Clone() : null;
      energyClass_ = other.energyClass_ != null ? other.energyClass_.Clone() : null;
      sdrPer1000U_ = other.sdrPer1000U_ != null ? other.sdrPer1000U_.Clone() : null;
      averageWattUsage_ = other.averageWattUsage_ != null ? other.averageWattUsage_.Clone() : null;
      standbyWattUsage_ = other.standbyWattUsage_ != null ? other.standbyWattUsage_.Clone() : null;
      maxWattUsage_ = other.maxWattUsage_ != null ? other.maxWattUsage_.Clone() : null;
      wattUsageWhenOff_ = other.wattUsageWhenOff_ != null ? other.wattUsageWhenOff_.Clone() : null;
      wattPowerSave_ = other.wattPowerSave_ != null ? other.wattPowerSave_.Clone() : null;
      acVoltage_ = other.acVoltage_ != null ? other.acVoltage_.Clone() : null;
      acFreqInHz_ = other.acFreqInHz_ != null ? other.acFreqInHz_.Clone() : null;
      currentInA_ = other.currentInA_ != null ? other.currentInA_.Clone() : null;
      manufacturer_ = other.manufacturer_ != null ? other.manufacturer_.Clone() : null;
      model_ = other.model_ != null ? other.model_.Clone() : null;
      creationDate_ = other.creationDate_ != null ? other.creationDate_.Clone() : null;
      // Unknown fields are copied too, so a cloned instance writes the same unrecognised bytes as
      // the original. UnknownFieldSet.Clone handles a null source, leaving the copy's set null
      // when the original had none.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Returns a new instance built by the copy constructor, so each set field of the result holds
    /// its own cloned wrapper and the result compares equal to this instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public MonitorData Clone() {
      return new MonitorData(this);
    }

    /// <summary>Field number for the "SizeInInch" field.</summary>
    public const int SizeInInchFieldNumber = 2;
    /// <summary>
    /// Backing field for field number 2. Like every wrapper field here it is null when the value is
    /// absent; the write, size, hash and merge code all test this field for null rather than the
    /// property.
    /// </summary>
    private NullableFloat sizeInInch_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableFloat SizeInInch {
      get { return sizeInInch_; }
      // The setter does no validation: assigning null clears the field, after which it is left out
      // of the output, the size and the hash. Assigning a wrapper stores that same reference, so
      // later changes made to the caller's object also show up in this message.
      set {
        sizeInInch_ = value;
      }
    }

    /// <summary>Field number for the "MaxResolution" field.</summary>
    public const int MaxResolutionFieldNumber = 3;
    /// <summary>
    /// String-valued fields use the NullableString wrapper from the Ralvorix.Stream.GRPC namespace,
    /// while float, bool and integer fields use wrapper types from this namespace. All of them are
    /// handled the same way: as length-delimited sub-messages.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString maxResolution_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public global::Ralvorix.Stream.GRPC.NullableString MaxResolution {
      get { return maxResolution_; }
      set {
        maxResolution_ = value;
      }
    }

    /// <summary>Field number for the "AspectRatio" field.</summary>
    public const int AspectRatioFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString aspectRatio_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public global::Ralvorix.Stream.GRPC.NullableString AspectRatio {
      get { return aspectRatio_; }
      set {
        aspectRatio_ = value;
      }
    }

    /// <summary>Field number for the "ResponseTimeInMs" field.</summary>
    public const int ResponseTimeInMsFieldNumber = 5;
    private NullableFloat responseTimeInMs_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableFloat ResponseTimeInMs {
      get { return responseTimeInMs_; }
      set {
        responseTimeInMs_ = value;
      }
    }

    /// <summary>Field number for the "HdType" field.</summary>
    public const int HdTypeFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString hdType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public global::Ralvorix.Stream.GRPC.NullableString HdType {
      get { return hdType_; }
      set {
        hdType_ = value;
      }
    }

    /// <summary>Field number for the "DisplayTech" field.</summary>
    public const int DisplayTechFieldNumber = 7;
    private global::Ralvorix.Stream.GRPC.NullableString displayTech_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public global::Ralvorix.Stream.GRPC.NullableString DisplayTech {
      get { return displayTech_; }
      set {
        displayTech_ = value;
      }
    }

    /// <summary>Field number for the "RefreshRate" field.</summary>
    public const int RefreshRateFieldNumber = 8;
    private NullableFloat refreshRate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableFloat RefreshRate {
      get { return refreshRate_; }
      set {
        refreshRate_ = value;
      }
    }

    /// <summary>Field number for the "Panel" field.</summary>
    public const int PanelFieldNumber = 9;
    private global::Ralvorix.Stream.GRPC.NullableString panel_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public global::Ralvorix.Stream.GRPC.NullableString Panel {
      get { return panel_; }
      set {
        panel_ = value;
      }
    }

    /// <summary>Field number for the "HeightInCm" field.</summary>
    public const int HeightInCmFieldNumber = 10;
    private NullableFloat heightInCm_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableFloat HeightInCm {
      get { return heightInCm_; }
      set {
        heightInCm_ = value;
      }
    }

    /// <summary>Field number for the "WidthInCm" field.</summary>
    public const int WidthInCmFieldNumber = 11;
    private NullableFloat widthInCm_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableFloat WidthInCm {
      get { return widthInCm_; }
      set {
        widthInCm_ = value;
      }
    }

    /// <summary>Field number for the "DiagonalInCm" field.</summary>
    public const int DiagonalInCmFieldNumber = 12;
    private NullableFloat diagonalInCm_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableFloat DiagonalInCm {
      get { return diagonalInCm_; }
      set {
        diagonalInCm_ = value;
      }
    }

    /// <summary>Field number for the "HasSpeakers" field.</summary>
    public const int HasSpeakersFieldNumber = 13;
    /// <summary>
    /// Backing field for field number 13. Boolean fields go through the NullableBool wrapper, so an
    /// absent value (null) and a value explicitly set to false are distinct states that compare
    /// unequal.
    /// </summary>
    private NullableBool hasSpeakers_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableBool HasSpeakers {
      get { return hasSpeakers_; }
      set {
        hasSpeakers_ = value;
      }
    }

    /// <summary>Field number for the "HasCamera" field.</summary>
    public const int HasCameraFieldNumber = 14;
    private NullableBool hasCamera_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableBool HasCamera {
      get { return hasCamera_; }
      set {
        hasCamera_ = value;
      }
    }

    /// <summary>Field number for the "HasUsbHub" field.</summary>
    public const int HasUsbHubFieldNumber = 15;
    private NullableBool hasUsbHub_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableBool HasUsbHub {
      get { return hasUsbHub_; }
      set {
        hasUsbHub_ = value;
      }
    }

    /// <summary>Field number for the "UsbUpstream" field.</summary>
    public const int UsbUpstreamFieldNumber = 16;
    /// <summary>
    /// Backing field for field number 16, the lowest field number whose tag no longer fits in one
    /// byte. From here on InternalWriteTo emits two tag bytes and CalculateSize adds 2 rather than
    /// 1 for each set field.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString usbUpstream_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public global::Ralvorix.Stream.GRPC.NullableString UsbUpstream {
      get { return usbUpstream_; }
      set {
        usbUpstream_ = value;
      }
    }

    /// <summary>Field number for the "NrOfUsbUpstream" field.</summary>
    public const int NrOfUsbUpstreamFieldNumber = 17;
    /// <summary>
    /// Backing field for field number 17. Integer counts use the NullableInt64 wrapper, so "not
    /// known" (null) stays distinct from an explicit count of zero.
    /// </summary>
    private NullableInt64 nrOfUsbUpstream_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableInt64 NrOfUsbUpstream {
      get { return nrOfUsbUpstream_; }
      set {
        nrOfUsbUpstream_ = value;
      }
    }

    /// <summary>Field number for the "UsbTypeADownstream" field.</summary>
    public const int UsbTypeADownstreamFieldNumber = 18;
    private NullableInt64 usbTypeADownstream_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableInt64 UsbTypeADownstream {
      get { return usbTypeADownstream_; }
      set {
        usbTypeADownstream_ = value;
      }
    }

    /// <summary>Field number for the "NrOfVga" field.</summary>
    public const int NrOfVgaFieldNumber = 19;
    private NullableInt64 nrOfVga_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableInt64 NrOfVga {
      get { return nrOfVga_; }
      set {
        nrOfVga_ = value;
      }
    }

    /// <summary>Field number for the "NrOfDvi" field.</summary>
    public const int NrOfDviFieldNumber = 20;
    private NullableInt64 nrOfDvi_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableInt64 NrOfDvi {
      get { return nrOfDvi_; }
      set {
        nrOfDvi_ = value;
      }
    }

    /// <summary>Field number for the "NrOfHdmi" field.</summary>
    public const int NrOfHdmiFieldNumber = 21;
    private NullableInt64 nrOfHdmi_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableInt64 NrOfHdmi {
      get { return nrOfHdmi_; }
      set {
        nrOfHdmi_ = value;
      }
    }

    /// <summary>Field number for the "HdmiVersion" field.</summary>
    public const int HdmiVersionFieldNumber = 22;
    private global::Ralvorix.Stream.GRPC.NullableString hdmiVersion_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public global::Ralvorix.Stream.GRPC.NullableString HdmiVersion {
      get { return hdmiVersion_; }
      set {
        hdmiVersion_ = value;
      }
    }

    /// <summary>Field number for the "NumberOfDisplayPorts" field.</summary>
    public const int NumberOfDisplayPortsFieldNumber = 23;
    private NullableInt64 numberOfDisplayPorts_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableInt64 NumberOfDisplayPorts {
      get { return numberOfDisplayPorts_; }
      set {
        numberOfDisplayPorts_ = value;
      }
    }

    /// <summary>Field number for the "DisplayPortVersion" field.</summary>
    public const int DisplayPortVersionFieldNumber = 24;
    private global::Ralvorix.Stream.GRPC.NullableString displayPortVersion_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public global::Ralvorix.Stream.GRPC.NullableString DisplayPortVersion {
      get { return displayPortVersion_; }
      set {
        displayPortVersion_ = value;
      }
    }

    /// <summary>Field number for the "EnergyClass" field.</summary>
    public const int EnergyClassFieldNumber = 25;
    private global::Ralvorix.Stream.GRPC.NullableString energyClass_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public global::Ralvorix.Stream.GRPC.NullableString EnergyClass {
      get { return energyClass_; }
      set {
        energyClass_ = value;
      }
    }

    /// <summary>Field number for the "SdrPer1000U" field.</summary>
    public const int SdrPer1000UFieldNumber = 26;
    private NullableFloat sdrPer1000U_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableFloat SdrPer1000U {
      get { return sdrPer1000U_; }
      set {
        sdrPer1000U_ = value;
      }
    }

    /// <summary>Field number for the "AverageWattUsage" field.</summary>
    public const int AverageWattUsageFieldNumber = 27;
    private NullableFloat averageWattUsage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableFloat AverageWattUsage {
      get { return averageWattUsage_; }
      set {
        averageWattUsage_ = value;
      }
    }

    /// <summary>Field number for the "StandbyWattUsage" field.</summary>
    public const int StandbyWattUsageFieldNumber = 28;
    private NullableFloat standbyWattUsage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableFloat StandbyWattUsage {
      get { return standbyWattUsage_; }
      set {
        standbyWattUsage_ = value;
      }
    }

    /// <summary>Field number for the "MaxWattUsage" field.</summary>
    public const int MaxWattUsageFieldNumber = 29;
    private NullableFloat maxWattUsage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableFloat MaxWattUsage {
      get { return maxWattUsage_; }
      set {
        maxWattUsage_ = value;
      }
    }

    /// <summary>Field number for the "WattUsageWhenOff" field.</summary>
    public const int WattUsageWhenOffFieldNumber = 30;
    private NullableFloat wattUsageWhenOff_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableFloat WattUsageWhenOff {
      get { return wattUsageWhenOff_; }
      set {
        wattUsageWhenOff_ = value;
      }
    }

    /// <summary>Field number for the "WattPowerSave" field.</summary>
    public const int WattPowerSaveFieldNumber = 31;
    private NullableFloat wattPowerSave_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableFloat WattPowerSave {
      get { return wattPowerSave_; }
      set {
        wattPowerSave_ = value;
      }
    }

    /// <summary>Field number for the "AcVoltage" field.</summary>
    public const int AcVoltageFieldNumber = 32;
    /// <summary>
    /// Backing field for field number 32, whose tag value is 32 &lt;&lt; 3 | 2 = 258. That is the
    /// first tag whose varint encoding needs a second byte of 2, so the write side emits bytes 130,
    /// 2 for it.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString acVoltage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public global::Ralvorix.Stream.GRPC.NullableString AcVoltage {
      get { return acVoltage_; }
      set {
        acVoltage_ = value;
      }
    }

    /// <summary>Field number for the "AcFreqInHz" field.</summary>
    public const int AcFreqInHzFieldNumber = 33;
    private global::Ralvorix.Stream.GRPC.NullableString acFreqInHz_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public global::Ralvorix.Stream.GRPC.NullableString AcFreqInHz {
      get { return acFreqInHz_; }
      set {
        acFreqInHz_ = value;
      }
    }

    /// <summary>Field number for the "CurrentInA" field.</summary>
    public const int CurrentInAFieldNumber = 34;
    private NullableFloat currentInA_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public NullableFloat CurrentInA {
      get { return currentInA_; }
      set {
        currentInA_ = value;
      }
    }

    /// <summary>Field number for the "Manufacturer" field.</summary>
    public const int ManufacturerFieldNumber = 36;
    /// <summary>
    /// Field numbers jump from 34 to 36 here. Input carrying field number 35 has no matching case
    /// in InternalMergeFrom, so it lands in _unknownFields and is written back out unchanged.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString manufacturer_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public global::Ralvorix.Stream.GRPC.NullableString Manufacturer {
      get { return manufacturer_; }
      set {
        manufacturer_ = value;
      }
    }

    /// <summary>Field number for the "Model" field.</summary>
    public const int ModelFieldNumber = 37;
    private global::Ralvorix.Stream.GRPC.NullableString model_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public global::Ralvorix.Stream.GRPC.NullableString Model {
      get { return model_; }
      set {
        model_ = value;
      }
    }

    /// <summary>Field number for the "CreationDate" field.</summary>
    public const int CreationDateFieldNumber = 38;
    /// <summary>
    /// Backing field for field number 38, the highest number this class declares. Its tag is 38
    /// &lt;&lt; 3 | 2 = 306, which is encoded as the two bytes 178, 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString creationDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public global::Ralvorix.Stream.GRPC.NullableString CreationDate {
      get { return creationDate_; }
      set {
        creationDate_ = value;
      }
    }

    /// <summary>
    /// Casts with as, so a null argument or an object of any other type becomes null, and the typed
    /// overload then returns false for it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public override bool Equals(object other) {
      return Equals(other as MonitorData);
    }

    /// <summary>
    /// Two instances are equal when each of the 36 fields compares equal pairwise and their
    /// unknown-field sets also compare equal. The checks run in field-number order and stop at the
    /// first difference.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public bool Equals(MonitorData other) {
      // A null argument is never equal, so x.Equals(null) is false even when x has no fields set.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same instance: returns true at once without comparing any of the fields.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal, a null and a non-null wrapper as unequal, and
      // otherwise defers to the wrapper's own Equals. So an absent field and a field set to an
      // empty wrapper are not equal.
      if (!object.Equals(SizeInInch, other.SizeInInch)) return false;
      if (!object.Equals(MaxResolution, other.MaxResolution)) return false;
      if (!object.Equals(AspectRatio, other.AspectRatio)) return false;
      if (!object.Equals(ResponseTimeInMs, other.ResponseTimeInMs)) return false;
      if (!object.Equals(HdType, other.HdType)) return false;
      if (!object.Equals(DisplayTech, other.DisplayTech)) return false;
      if (!object.Equals(RefreshRate, other.RefreshRate)) return false;
      if (!object.Equals(Panel, other.Panel)) return false;
      if (!object.Equals(HeightInCm, other.HeightInCm)) return false;
      if (!object.Equals(WidthInCm, other.WidthInCm)) return false;
      if (!object.Equals(DiagonalInCm, other.DiagonalInCm)) return false;
      if (!object.Equals(HasSpeakers, other.HasSpeakers)) return false;
      if (!object.Equals(HasCamera, other.HasCamera)) return false;
      if (!object.Equals(HasUsbHub, other.HasUsbHub)) return false;
      if (!object.Equals(UsbUpstream, other.UsbUpstream)) return false;
      if (!object.Equals(NrOfUsbUpstream, other.NrOfUsbUpstream)) return false;
      if (!object.Equals(UsbTypeADownstream, other.UsbTypeADownstream)) return false;
      if (!object.Equals(NrOfVga, other.NrOfVga)) return false;
      if (!object.Equals(NrOfDvi, other.NrOfDvi)) return false;
      if (!object.Equals(NrOfHdmi, other.NrOfHdmi)) return false;
      if (!object.Equals(HdmiVersion, other.HdmiVersion)) return false;
      if (!object.Equals(NumberOfDisplayPorts, other.NumberOfDisplayPorts)) return false;
      if (!object.Equals(DisplayPortVersion, other.DisplayPortVersion)) return false;
      if (!object.Equals(EnergyClass, other.EnergyClass)) return false;
      if (!object.Equals(SdrPer1000U, other.SdrPer1000U)) return false;
      if (!object.Equals(AverageWattUsage, other.AverageWattUsage)) return false;
      if (!object.Equals(StandbyWattUsage, other.StandbyWattUsage)) return false;
      if (!object.Equals(MaxWattUsage, other.MaxWattUsage)) return false;
      if (!object.Equals(WattUsageWhenOff, other.WattUsageWhenOff)) return false;
      if (!object.Equals(WattPowerSave, other.WattPowerSave)) return false;
      if (!object.Equals(AcVoltage, other.AcVoltage)) return false;
      if (!object.Equals(AcFreqInHz, other.AcFreqInHz)) return false;
      if (!object.Equals(CurrentInA, other.CurrentInA)) return false;
      if (!object.Equals(Manufacturer, other.Manufacturer)) return false;
      if (!object.Equals(Model, other.Model)) return false;
      if (!object.Equals(CreationDate, other.CreationDate)) return false;
      // Static object.Equals again, so two null unknown-field sets match. A message that carried
      // even one unrecognised field is unequal to an otherwise identical message that did not.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Combines the hash of every set field with XOR, starting from 1. Absent fields contribute
    /// nothing, so an instance with no fields set and no unknown fields hashes to 1. XOR does not
    /// depend on order, and each term mirrors a comparison in Equals, so equal instances get equal
    /// hashes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public override int GetHashCode() {
      int hash = 1;
      // Only non-null fields are hashed. That keeps the hash consistent with Equals, where two
      // null fields count as equal, and it avoids calling GetHashCode on null.
      if (sizeInInch_ != null) hash ^= SizeInInch.GetHashCode();
      if (maxResolution_ != null) hash ^= MaxResolution.GetHashCode();
      if (aspectRatio_ != null) hash ^= AspectRatio.GetHashCode();
      if (responseTimeInMs_ != null) hash ^= ResponseTimeInMs.GetHashCode();
      if (hdType_ != null) hash ^= HdType.GetHashCode();
      if (displayTech_ != null) hash ^= DisplayTech.GetHashCode();
      if (refreshRate_ != null) hash ^= RefreshRate.GetHashCode();
      if (panel_ != null) hash ^= Panel.GetHashCode();
      if (heightInCm_ != null) hash ^= HeightInCm.GetHashCode();
      if (widthInCm_ != null) hash ^= WidthInCm.GetHashCode();
      if (diagonalInCm_ != null) hash ^= DiagonalInCm.GetHashCode();
      if (hasSpeakers_ != null) hash ^= HasSpeakers.GetHashCode();
      if (hasCamera_ != null) hash ^= HasCamera.GetHashCode();
      if (hasUsbHub_ != null) hash ^= HasUsbHub.GetHashCode();
      if (usbUpstream_ != null) hash ^= UsbUpstream.GetHashCode();
      if (nrOfUsbUpstream_ != null) hash ^= NrOfUsbUpstream.GetHashCode();
      if (usbTypeADownstream_ != null) hash ^= UsbTypeADownstream.GetHashCode();
      if (nrOfVga_ != null) hash ^= NrOfVga.GetHashCode();
      if (nrOfDvi_ != null) hash ^= NrOfDvi.GetHashCode();
      if (nrOfHdmi_ != null) hash ^= NrOfHdmi.GetHashCode();
      if (hdmiVersion_ != null) hash ^= HdmiVersion.GetHashCode();
      if (numberOfDisplayPorts_ != null) hash ^= NumberOfDisplayPorts.GetHashCode();
      if (displayPortVersion_ != null) hash ^= DisplayPortVersion.GetHashCode();
      if (energyClass_ != null) hash ^= EnergyClass.GetHashCode();
      if (sdrPer1000U_ != null) hash ^= SdrPer1000U.GetHashCode();
      if (averageWattUsage_ != null) hash ^= AverageWattUsage.GetHashCode();
      if (standbyWattUsage_ != null) hash ^= StandbyWattUsage.GetHashCode();
      if (maxWattUsage_ != null) hash ^= MaxWattUsage.GetHashCode();
      if (wattUsageWhenOff_ != null) hash ^= WattUsageWhenOff.GetHashCode();
      if (wattPowerSave_ != null) hash ^= WattPowerSave.GetHashCode();
      if (acVoltage_ != null) hash ^= AcVoltage.GetHashCode();
      if (acFreqInHz_ != null) hash ^= AcFreqInHz.GetHashCode();
      if (currentInA_ != null) hash ^= CurrentInA.GetHashCode();
      if (manufacturer_ != null) hash ^= Manufacturer.GetHashCode();
      if (model_ != null) hash ^= Model.GetHashCode();
      if (creationDate_ != null) hash ^= CreationDate.GetHashCode();
      // Unknown fields enter the hash only when present, matching their part in Equals.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Produces the diagnostic JSON text of the message through the library formatter. This is also
    /// what the debugger display at the top of the class shows, so it is meant for inspection, not
    /// for a stable exchange format.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Public write entry point. It hands the whole message to the output stream, which calls back
    /// into InternalWriteTo, so all per-field encoding lives in that one method.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    /// <summary>
    /// Writes each set field as a tag followed by a length-prefixed sub-message, in ascending
    /// field-number order, then any unknown fields. A tag value is field number &lt;&lt; 3 | wire
    /// type 2 (length-delimited), written as a varint; the raw bytes given to WriteRawTag are that
    /// varint already split into bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Null fields are skipped completely, with no tag and no bytes, so absence survives a write
      // and a later read. This check must match the one in CalculateSize, or the computed length
      // would differ from what is written.
      if (sizeInInch_ != null) {
        // Field 2 with wire type 2 gives 2 << 3 | 2 = 18, which is below 128 and so fits in a
        // single varint byte.
        output.WriteRawTag(18);
        output.WriteMessage(SizeInInch);
      }
      if (maxResolution_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(MaxResolution);
      }
      if (aspectRatio_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(AspectRatio);
      }
      if (responseTimeInMs_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(ResponseTimeInMs);
      }
      if (hdType_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(HdType);
      }
      if (displayTech_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(DisplayTech);
      }
      if (refreshRate_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(RefreshRate);
      }
      if (panel_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(Panel);
      }
      if (heightInCm_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(HeightInCm);
      }
      if (widthInCm_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(WidthInCm);
      }
      if (diagonalInCm_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(DiagonalInCm);
      }
      if (hasSpeakers_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(HasSpeakers);
      }
      if (hasCamera_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(HasCamera);
      }
      if (hasUsbHub_ != null) {
        output.WriteRawTag(122);
        output.WriteMessage(HasUsbHub);
      }
      if (usbUpstream_ != null) {
        // Field 16 gives 16 << 3 | 2 = 130, which needs two varint bytes: the low seven bits (2)
        // with the continuation bit set give 130, and 130 >> 7 = 1 gives the second byte, hence
        // 130, 1.
        output.WriteRawTag(130, 1);
        output.WriteMessage(UsbUpstream);
      }
      if (nrOfUsbUpstream_ != null) {
        output.WriteRawTag(138, 1);
        output.WriteMessage(NrOfUsbUpstream);
      }
      if (usbTypeADownstream_ != null) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(UsbTypeADownstream);
      }
      if (nrOfVga_ != null) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(NrOfVga);
      }
      if (nrOfDvi_ != null) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(NrOfDvi);
      }
      if (nrOfHdmi_ != null) {
        output.WriteRawTag(170, 1);
        output.WriteMessage(NrOfHdmi);
      }
      if (hdmiVersion_ != null) {
        output.WriteRawTag(178, 1);
        output.WriteMessage(HdmiVersion);
      }
      if (numberOfDisplayPorts_ != null) {
        output.WriteRawTag(186, 1);
        output.WriteMessage(NumberOfDisplayPorts);
      }
      if (displayPortVersion_ != null) {
        output.WriteRawTag(194, 1);
        output.WriteMessage(DisplayPortVersion);
      }
      if (energyClass_ != null) {
        output.WriteRawTag(202, 1);
        output.WriteMessage(EnergyClass);
      }
      if (sdrPer1000U_ != null) {
        output.WriteRawTag(210, 1);
        output.WriteMessage(SdrPer1000U);
      }
      if (averageWattUsage_ != null) {
        output.WriteRawTag(218, 1);
        output.WriteMessage(AverageWattUsage);
      }
      if (standbyWattUsage_ != null) {
        output.WriteRawTag(226, 1);
        output.WriteMessage(StandbyWattUsage);
      }
      if (maxWattUsage_ != null) {
        output.WriteRawTag(234, 1);
        output.WriteMessage(MaxWattUsage);
      }
      if (wattUsageWhenOff_ != null) {
        output.WriteRawTag(242, 1);
        output.WriteMessage(WattUsageWhenOff);
      }
      if (wattPowerSave_ != null) {
        output.WriteRawTag(250, 1);
        output.WriteMessage(WattPowerSave);
      }
      if (acVoltage_ != null) {
        // Field 32 gives 258. The low seven bits are 2, and with the continuation bit set that is
        // 130; 258 >> 7 = 2 is the second byte, hence 130, 2 rather than 130, 1.
        output.WriteRawTag(130, 2);
        output.WriteMessage(AcVoltage);
      }
      if (acFreqInHz_ != null) {
        output.WriteRawTag(138, 2);
        output.WriteMessage(AcFreqInHz);
      }
      if (currentInA_ != null) {
        output.WriteRawTag(146, 2);
        output.WriteMessage(CurrentInA);
      }
      if (manufacturer_ != null) {
        output.WriteRawTag(162, 2);
        output.WriteMessage(Manufacturer);
      }
      if (model_ != null) {
        output.WriteRawTag(170, 2);
        output.WriteMessage(Model);
      }
      if (creationDate_ != null) {
        output.WriteRawTag(178, 2);
        output.WriteMessage(CreationDate);
      }
      // Unknown fields are written after all known fields, so data of unrecognised field numbers
      // is re-emitted after the declared fields even if it first appeared between them.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    /// <summary>
    /// Returns the exact number of bytes InternalWriteTo will write, so callers can size buffers or
    /// length prefixes ahead of time. Every branch must mirror the matching write branch; if a tag
    /// length or a null check differs, the length written in front of a nested message would not
    /// match its body.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public int CalculateSize() {
      // Starts at 0, so an instance with no fields set and no unknown fields encodes to an empty
      // byte sequence.
      int size = 0;
      if (sizeInInch_ != null) {
        // One byte for the tag (18 fits in one varint byte) plus what ComputeMessageSize returns
        // for the sub-message, which counts its length prefix and its body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SizeInInch);
      }
      if (maxResolution_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MaxResolution);
      }
      if (aspectRatio_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AspectRatio);
      }
      if (responseTimeInMs_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ResponseTimeInMs);
      }
      if (hdType_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(HdType);
      }
      if (displayTech_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DisplayTech);
      }
      if (refreshRate_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RefreshRate);
      }
      if (panel_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Panel);
      }
      if (heightInCm_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(HeightInCm);
      }
      if (widthInCm_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WidthInCm);
      }
      if (diagonalInCm_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DiagonalInCm);
      }
      if (hasSpeakers_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(HasSpeakers);
      }
      if (hasCamera_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(HasCamera);
      }
      if (hasUsbHub_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(HasUsbHub);
      }
      if (usbUpstream_ != null) {
        // Two tag bytes from field 16 on, because every tag from 130 up to 306 is between 128 and
        // 16383 and so takes exactly two varint bytes. For example 130 is written as 130, 1.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(UsbUpstream);
      }
      if (nrOfUsbUpstream_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(NrOfUsbUpstream);
      }
      if (usbTypeADownstream_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(UsbTypeADownstream);
      }
      if (nrOfVga_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(NrOfVga);
      }
      if (nrOfDvi_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(NrOfDvi);
      }
      if (nrOfHdmi_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(NrOfHdmi);
      }
      if (hdmiVersion_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(HdmiVersion);
      }
      if (numberOfDisplayPorts_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(NumberOfDisplayPorts);
      }
      if (displayPortVersion_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DisplayPortVersion);
      }
      if (energyClass_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(EnergyClass);
      }
      if (sdrPer1000U_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SdrPer1000U);
      }
      if (averageWattUsage_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AverageWattUsage);
      }
      if (standbyWattUsage_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(StandbyWattUsage);
      }
      if (maxWattUsage_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MaxWattUsage);
      }
      if (wattUsageWhenOff_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(WattUsageWhenOff);
      }
      if (wattPowerSave_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(WattPowerSave);
      }
      if (acVoltage_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AcVoltage);
      }
      if (acFreqInHz_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AcFreqInHz);
      }
      if (currentInA_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CurrentInA);
      }
      if (manufacturer_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Manufacturer);
      }
      if (model_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Model);
      }
      if (creationDate_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CreationDate);
      }
      // Adds the encoded length of any unknown fields, matching the bytes InternalWriteTo writes
      // for them at the end.
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Field-wise merge: each field set in other is merged into this instance, and fields other
    /// leaves null are left untouched here. A null argument is a no-op. Because absent fields are
    /// skipped, merging can never clear a field that this instance already has set.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public void MergeFrom(MonitorData other) {
      // A null source returns at once and changes nothing, including the unknown fields.
      if (other == null) {
        return;
      }
      // Nested merge rather than replacement: if this instance already holds a wrapper, other's
      // values are merged into it. Otherwise an empty wrapper is created first and then filled
      // from other's, so this instance never ends up sharing other's wrapper object.
      if (other.sizeInInch_ != null) {
        if (sizeInInch_ == null) {
          SizeInInch = new NullableFloat();
        }
        SizeInInch.MergeFrom(other.SizeInInch);
      }
      if (other.maxResolution_ != null) {
        if (maxResolution_ == null) {
          MaxResolution = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        MaxResolution.MergeFrom(other.MaxResolution);
      }
      if (other.aspectRatio_ != null) {
        if (aspectRatio_ == null) {
          AspectRatio = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AspectRatio.MergeFrom(other.AspectRatio);
      }
      if (other.responseTimeInMs_ != null) {
        if (responseTimeInMs_ == null) {
          ResponseTimeInMs = new NullableFloat();
        }
        ResponseTimeInMs.MergeFrom(other.ResponseTimeInMs);
      }
      if (other.hdType_ != null) {
        if (hdType_ == null) {
          HdType = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        HdType.MergeFrom(other.HdType);
      }
      if (other.displayTech_ != null) {
        if (displayTech_ == null) {
          DisplayTech = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DisplayTech.MergeFrom(other.DisplayTech);
      }
      if (other.refreshRate_ != null) {
        if (refreshRate_ == null) {
          RefreshRate = new NullableFloat();
        }
        RefreshRate.MergeFrom(other.RefreshRate);
      }
      if (other.panel_ != null) {
        if (panel_ == null) {
          Panel = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Panel.MergeFrom(other.Panel);
      }
      if (other.heightInCm_ != null) {
        if (heightInCm_ == null) {
          HeightInCm = new NullableFloat();
        }
        HeightInCm.MergeFrom(other.HeightInCm);
      }
      if (other.widthInCm_ != null) {
        if (widthInCm_ == null) {
          WidthInCm = new NullableFloat();
        }
        WidthInCm.MergeFrom(other.WidthInCm);
      }
      if (other.diagonalInCm_ != null) {
        if (diagonalInCm_ == null) {
          DiagonalInCm = new NullableFloat();
        }
        DiagonalInCm.MergeFrom(other.DiagonalInCm);
      }
      if (other.hasSpeakers_ != null) {
        if (hasSpeakers_ == null) {
          HasSpeakers = new NullableBool();
        }
        HasSpeakers.MergeFrom(other.HasSpeakers);
      }
      if (other.hasCamera_ != null) {
        if (hasCamera_ == null) {
          HasCamera = new NullableBool();
        }
        HasCamera.MergeFrom(other.HasCamera);
      }
      if (other.hasUsbHub_ != null) {
        if (hasUsbHub_ == null) {
          HasUsbHub = new NullableBool();
        }
        HasUsbHub.MergeFrom(other.HasUsbHub);
      }
      if (other.usbUpstream_ != null) {
        if (usbUpstream_ == null) {
          UsbUpstream = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        UsbUpstream.MergeFrom(other.UsbUpstream);
      }
      if (other.nrOfUsbUpstream_ != null) {
        if (nrOfUsbUpstream_ == null) {
          NrOfUsbUpstream = new NullableInt64();
        }
        NrOfUsbUpstream.MergeFrom(other.NrOfUsbUpstream);
      }
      if (other.usbTypeADownstream_ != null) {
        if (usbTypeADownstream_ == null) {
          UsbTypeADownstream = new NullableInt64();
        }
        UsbTypeADownstream.MergeFrom(other.UsbTypeADownstream);
      }
      if (other.nrOfVga_ != null) {
        if (nrOfVga_ == null) {
          NrOfVga = new NullableInt64();
        }
        NrOfVga.MergeFrom(other.NrOfVga);
      }
      if (other.nrOfDvi_ != null) {
        if (nrOfDvi_ == null) {
          NrOfDvi = new NullableInt64();
        }
        NrOfDvi.MergeFrom(other.NrOfDvi);
      }
      if (other.nrOfHdmi_ != null) {
        if (nrOfHdmi_ == null) {
          NrOfHdmi = new NullableInt64();
        }
        NrOfHdmi.MergeFrom(other.NrOfHdmi);
      }
      if (other.hdmiVersion_ != null) {
        if (hdmiVersion_ == null) {
          HdmiVersion = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        HdmiVersion.MergeFrom(other.HdmiVersion);
      }
      if (other.numberOfDisplayPorts_ != null) {
        if (numberOfDisplayPorts_ == null) {
          NumberOfDisplayPorts = new NullableInt64();
        }
        NumberOfDisplayPorts.MergeFrom(other.NumberOfDisplayPorts);
      }
      if (other.displayPortVersion_ != null) {
        if (displayPortVersion_ == null) {
          DisplayPortVersion = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DisplayPortVersion.MergeFrom(other.DisplayPortVersion);
      }
      if (other.energyClass_ != null) {
        if (energyClass_ == null) {
          EnergyClass = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        EnergyClass.MergeFrom(other.EnergyClass);
      }
      if (other.sdrPer1000U_ != null) {
        if (sdrPer1000U_ == null) {
          SdrPer1000U = new NullableFloat();
        }
        SdrPer1000U.MergeFrom(other.SdrPer1000U);
      }
      if (other.averageWattUsage_ != null) {
        if (averageWattUsage_ == null) {
          AverageWattUsage = new NullableFloat();
        }
        AverageWattUsage.MergeFrom(other.AverageWattUsage);
      }
      if (other.standbyWattUsage_ != null) {
        if (standbyWattUsage_ == null) {
          StandbyWattUsage = new NullableFloat();
        }
        StandbyWattUsage.MergeFrom(other.StandbyWattUsage);
      }
      if (other.maxWattUsage_ != null) {
        if (maxWattUsage_ == null) {
          MaxWattUsage = new NullableFloat();
        }
        MaxWattUsage.MergeFrom(other.MaxWattUsage);
      }
      if (other.wattUsageWhenOff_ != null) {
        if (wattUsageWhenOff_ == null) {
          WattUsageWhenOff = new NullableFloat();
        }
        WattUsageWhenOff.MergeFrom(other.WattUsageWhenOff);
      }
      if (other.wattPowerSave_ != null) {
        if (wattPowerSave_ == null) {
          WattPowerSave = new NullableFloat();
        }
        WattPowerSave.MergeFrom(other.WattPowerSave);
      }
      if (other.acVoltage_ != null) {
        if (acVoltage_ == null) {
          AcVoltage = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AcVoltage.MergeFrom(other.AcVoltage);
      }
      if (other.acFreqInHz_ != null) {
        if (acFreqInHz_ == null) {
          AcFreqInHz = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AcFreqInHz.MergeFrom(other.AcFreqInHz);
      }
      if (other.currentInA_ != null) {
        if (currentInA_ == null) {
          CurrentInA = new NullableFloat();
        }
        CurrentInA.MergeFrom(other.CurrentInA);
      }
      if (other.manufacturer_ != null) {
        if (manufacturer_ == null) {
          Manufacturer = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Manufacturer.MergeFrom(other.Manufacturer);
      }
      if (other.model_ != null) {
        if (model_ == null) {
          Model = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Model.MergeFrom(other.Model);
      }
      if (other.creationDate_ != null) {
        if (creationDate_ == null) {
          CreationDate = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CreationDate.MergeFrom(other.CreationDate);
      }
      // Unknown fields from both sides are combined. If neither side has any, the helper leaves
      // the result null, so no empty set is created.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Public read entry point. The stream drives InternalMergeFrom over the incoming bytes, and
    /// the data is merged into the current field values instead of starting from an empty message.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    /// <summary>
    /// Reads tags until the input is exhausted and dispatches on the decoded tag value. For a known
    /// field it creates the wrapper if needed and reads the length-prefixed sub-message into it;
    /// any other tag is stored as unknown. Unlike the raw bytes passed to WriteRawTag, each case
    /// value here is the full decoded tag.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "protoc generated code")]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 once the current input or length limit is used up, which ends the loop.
      // A tag of 0 is never a valid field tag, so it cannot be confused with real data.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Any tag without a case, such as field numbers 1 or 35 or a known number arriving with
          // a different wire type, is read and kept in _unknownFields. Parsing therefore does not
          // fail on data this class does not declare.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // Tag 18 is field 2, length-delimited. The wrapper is created only when absent, and
          // ReadMessage merges into the existing one, so if the same field appears twice in the
          // input, the second occurrence is merged into the first rather than replacing it.
          case 18: {
            if (sizeInInch_ == null) {
              SizeInInch = new NullableFloat();
            }
            input.ReadMessage(SizeInInch);
            break;
          }
          case 26: {
            if (maxResolution_ == null) {
              MaxResolution = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(MaxResolution);
            break;
          }
          case 34: {
            if (aspectRatio_ == null) {
              AspectRatio = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AspectRatio);
            break;
          }
          case 42: {
            if (responseTimeInMs_ == null) {
              ResponseTimeInMs = new NullableFloat();
            }
            input.ReadMessage(ResponseTimeInMs);
            break;
          }
          case 50: {
            if (hdType_ == null) {
              HdType = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(HdType);
            break;
          }
          case 58: {
            if (displayTech_ == null) {
              DisplayTech = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DisplayTech);
            break;
          }
          case 66: {
            if (refreshRate_ == null) {
              RefreshRate = new NullableFloat();
            }
            input.ReadMessage(RefreshRate);
            break;
          }
          case 74: {
            if (panel_ == null) {
              Panel = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Panel);
            break;
          }
          case 82: {
            if (heightInCm_ == null) {
              HeightInCm = new NullableFloat();
            }
            input.ReadMessage(HeightInCm);
            break;
          }
          case 90: {
            if (widthInCm_ == null) {
              WidthInCm = new NullableFloat();
            }
            input.ReadMessage(WidthInCm);
            break;
          }
          case 98: {
            if (diagonalInCm_ == null) {
              DiagonalInCm = new NullableFloat();
            }
            input.ReadMessage(DiagonalInCm);
            break;
          }
          case 106: {
            if (hasSpeakers_ == null) {
              HasSpeakers = new NullableBool();
            }
            input.ReadMessage(HasSpeakers);
            break;
          }
          case 114: {
            if (hasCamera_ == null) {
              HasCamera = new NullableBool();
            }
            input.ReadMessage(HasCamera);
            break;
          }
          case 122: {
            if (hasUsbHub_ == null) {
              HasUsbHub = new NullableBool();
            }
            input.ReadMessage(HasUsbHub);
            break;
          }
          // The decoded tag 130 is field 16 (16 << 3 | 2); it was read from the two bytes 130, 1.
          // Case values from here on exceed 127 because each is the combined value, not a single
          // byte.
          case 130: {
            if (usbUpstream_ == null) {
              UsbUpstream = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(UsbUpstream);
            break;
          }
          case 138: {
            if (nrOfUsbUpstream_ == null) {
              NrOfUsbUpstream = new NullableInt64();
            }
            input.ReadMessage(NrOfUsbUpstream);
            break;
          }
          case 146: {
            if (usbTypeADownstream_ == null) {
              UsbTypeADownstream = new NullableInt64();
            }
            input.ReadMessage(UsbTypeADownstream);
            break;
          }
          case 154: {
            if (nrOfVga_ == null) {
              NrOfVga = new NullableInt64();
            }
            input.ReadMessage(NrOfVga);
            break;
          }
          case 162: {
            if (nrOfDvi_ == null) {
              NrOfDvi = new NullableInt64();
            }
            input.ReadMessage(NrOfDvi);
            break;
          }
          case 170: {
            if (nrOfHdmi_ == null) {
              NrOfHdmi = new NullableInt64();
            }
            input.ReadMessage(NrOfHdmi);
            break;
          }
          case 178: {
            if (hdmiVersion_ == null) {
              HdmiVersion = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(HdmiVersion);
            break;
          }
          case 186: {
            if (numberOfDisplayPorts_ == null) {
              NumberOfDisplayPorts = new NullableInt64();
            }
            input.ReadMessage(NumberOfDisplayPorts);
            break;
          }
          case 194: {
            if (displayPortVersion_ == null) {
              DisplayPortVersion = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DisplayPortVersion);
            break;
          }
          case 202: {
            if (energyClass_ == null) {
              EnergyClass = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(EnergyClass);
            break;
          }
          case 210: {
            if (sdrPer1000U_ == null) {
              SdrPer1000U = new NullableFloat();
            }
            input.ReadMessage(SdrPer1000U);
            break;
          }
          case 218: {
            if (averageWattUsage_ == null) {
              AverageWattUsage = new NullableFloat();
            }
            input.ReadMessage(AverageWattUsage);
            break;
          }
          case 226: {
            if (standbyWattUsage_ == null) {
              StandbyWattUsage = new NullableFloat();
            }
            input.ReadMessage(StandbyWattUsage);
            break;
          }
          case 234: {
            if (maxWattUsage_ == null) {
              MaxWattUsage = new NullableFloat();
            }
            input.ReadMessage(MaxWattUsage);
            break;
          }
          case 242: {
            if (wattUsageWhenOff_ == null) {
              WattUsageWhenOff = new NullableFloat();
            }
            input.ReadMessage(WattUsageWhenOff);
            break;
          }
          case 250: {
            if (wattPowerSave_ == null) {
              WattPowerSave = new NullableFloat();
            }
            input.ReadMessage(WattPowerSave);
            break;
          }
          // Decoded tag 258 is field 32, read from the bytes 130, 2. It equals the decoded value
          // of field 16's tag only in its first byte, which is why the switch uses the full value.
          case 258: {
            if (acVoltage_ == null) {
              AcVoltage = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AcVoltage);
            break;
          }
          case 266: {
            if (acFreqInHz_ == null) {
              AcFreqInHz = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AcFreqInHz);
            break;
          }
          case 274: {
            if (currentInA_ == null) {
              CurrentInA = new NullableFloat();
            }
            input.ReadMessage(CurrentInA);
            break;
          }
          // Decoded tag 290 is field 36. No case exists for 282, the tag of field 35, so that
          // number goes through the default branch into the unknown fields.
          case 290: {
            if (manufacturer_ == null) {
              Manufacturer = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Manufacturer);
            break;
          }
          case 298: {
            if (model_ == null) {
              Model = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Model);
            break;
          }
          // Decoded tag 306 is field 38, the last declared field. Any higher field number reaches
          // the default branch.
          case 306: {
            if (creationDate_ == null) {
              CreationDate = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CreationDate);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
