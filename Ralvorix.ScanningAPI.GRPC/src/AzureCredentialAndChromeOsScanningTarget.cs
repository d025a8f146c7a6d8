/*
 * Defines two protocol buffer message types that carry 32-bit integers, booleans, a string and
 * nested NullableString messages, each able to copy, compare, hash, print, serialize and parse
 * itself. Serialization goes from WriteTo through the buffer writer into InternalWriteTo, which
 * emits each field that is not at its default value in field-number order. Parsing goes from the
 * shared Parser or MergeFrom(CodedInputStream) into InternalMergeFrom, which reads tags until the
 * input ends. CalculateSize must give the same byte count that InternalWriteTo writes. Tags that a
 * class does not recognise are kept in its _unknownFields and written back out, so such data
 * survives a read and write cycle.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {

  #region Messages
  /// <summary>
  /// Holds fields 1 to 4 as int32 values, where 0 means unset, and fields 5 and 6 as NullableString
  /// sub-messages, where null means unset.
  /// </summary>
  public sealed class AzureScanningTargetCredential : pb::IMessage<AzureScanningTargetCredential>
      , pb::IBufferMessage {
    /// <summary>
    /// One parser is shared by every caller. Its factory builds an empty instance for each parse,
    /// so parsed messages start with every field at its default.
    /// </summary>
    private static readonly pb::MessageParser<AzureScanningTargetCredential> _parser = new pb::MessageParser<AzureScanningTargetCredential>(() => new AzureScanningTargetCredential());
    /// <summary>
    /// Stays null until an unrecognised tag is read or merged in. InternalWriteTo appends these
    /// fields after the known ones.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<AzureScanningTargetCredential> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up position 23 in the schema descriptor's message list. This index has to match
      // where the message is declared in that descriptor, or reflection and JSON printing would
      // describe a different type.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[23]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AzureScanningTargetCredential() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AzureScanningTargetCredential(AzureScanningTargetCredential other) : this() {
      // Scalars are copied by value. The two sub-messages are cloned rather than shared, so later
      // changes to one copy do not reach the other, and a null stays null.
      azureScanningTargetCredentialId_ = other.azureScanningTargetCredentialId_;
      azureScanningTargetId_ = other.azureScanningTargetId_;
      credentialId_ = other.credentialId_;
      priority_ = other.priority_;
      scanningTargetCloudId_ = other.scanningTargetCloudId_ != null ? other.scanningTargetCloudId_.Clone() : null;
      credentialCloudId_ = other.credentialCloudId_ != null ? other.credentialCloudId_.Clone() : null;
      // Unknown fields are cloned as well, so the copy serializes to the same bytes as the
      // original.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public AzureScanningTargetCredential Clone() {
      // Delegates to the copy constructor, so the clone is deep for its sub-messages.
      return new AzureScanningTargetCredential(this);
    }

    /// <summary>Field number for the "AzureScanningTargetCredentialId" field.</summary>
    public const int AzureScanningTargetCredentialIdFieldNumber = 1;
    private int azureScanningTargetCredentialId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int AzureScanningTargetCredentialId {
      get { return azureScanningTargetCredentialId_; }
      set {
        azureScanningTargetCredentialId_ = value;
      }
    }

    /// <summary>Field number for the "AzureScanningTargetId" field.</summary>
    public const int AzureScanningTargetIdFieldNumber = 2;
    private int azureScanningTargetId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int AzureScanningTargetId {
      get { return azureScanningTargetId_; }
      set {
        azureScanningTargetId_ = value;
      }
    }

    /// <summary>Field number for the "CredentialId" field.</summary>
    public const int CredentialIdFieldNumber = 3;
    private int credentialId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CredentialId {
      get { return credentialId_; }
      set {
        credentialId_ = value;
      }
    }

    /// <summary>Field number for the "Priority" field.</summary>
    public const int PriorityFieldNumber = 4;
    private int priority_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int Priority {
      get { return priority_; }
      set {
        priority_ = value;
      }
    }

    /// <summary>Field number for the "ScanningTargetCloudId" field.</summary>
    public const int ScanningTargetCloudIdFieldNumber = 5;
    /// <summary>
    /// Stores the NullableString reference passed to the setter without copying it, and a null
    /// clears the field. Null means the field is not written at all. A non-null but empty instance
    /// is still written as a present field.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString scanningTargetCloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ScanningTargetCloudId {
      get { return scanningTargetCloudId_; }
      set {
        scanningTargetCloudId_ = value;
      }
    }

    /// <summary>Field number for the "CredentialCloudId" field.</summary>
    public const int CredentialCloudIdFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString credentialCloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CredentialCloudId {
      get { return credentialCloudId_; }
      set {
        credentialCloudId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as AzureScanningTargetCredential);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(AzureScanningTargetCredential other) {
      // A null argument gives false and the same reference gives true, before any field is
      // compared.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (AzureScanningTargetCredentialId != other.AzureScanningTargetCredentialId) return false;
      if (AzureScanningTargetId != other.AzureScanningTargetId) return false;
      if (CredentialId != other.CredentialId) return false;
      if (Priority != other.Priority) return false;
      // object.Equals treats two nulls as equal and null against non-null as unequal. Otherwise it
      // defers to NullableString's own Equals.
      if (!object.Equals(ScanningTargetCloudId, other.ScanningTargetCloudId)) return false;
      if (!object.Equals(CredentialCloudId, other.CredentialCloudId)) return false;
      // Unknown fields take part in equality, so two messages with the same known fields but
      // different unrecognised data compare unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that is not at its default. A message with
      // every field at its default hashes to 1. Int32.GetHashCode returns the value itself, so
      // CredentialId 3 with Priority 5 gives 1 ^ 3 ^ 5 = 7.
      int hash = 1;
      if (AzureScanningTargetCredentialId != 0) hash ^= AzureScanningTargetCredentialId.GetHashCode();
      if (AzureScanningTargetId != 0) hash ^= AzureScanningTargetId.GetHashCode();
      if (CredentialId != 0) hash ^= CredentialId.GetHashCode();
      if (Priority != 0) hash ^= Priority.GetHashCode();
      if (scanningTargetCloudId_ != null) hash ^= ScanningTargetCloudId.GetHashCode();
      if (credentialCloudId_ != null) hash ^= CredentialCloudId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Produces the JSON diagnostic form through the descriptor. It does not produce the binary
      // wire form.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage routes to InternalWriteTo through the buffer-based writer.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag byte is (field number << 3) | wire type. Varint fields 1 to 4 therefore get 8,
      // 16, 24 and 32, and length-delimited fields 5 and 6 get 42 (5 << 3 | 2) and 50. A zero int
      // is skipped, so on the wire a zero and an absent value look the same.
      if (AzureScanningTargetCredentialId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(AzureScanningTargetCredentialId);
      }
      if (AzureScanningTargetId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(AzureScanningTargetId);
      }
      if (CredentialId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(CredentialId);
      }
      if (Priority != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Priority);
      }
      // The test is on the backing field, so an empty NullableString is still written as its tag
      // plus a zero length. The reader then recreates it as present rather than null.
      if (scanningTargetCloudId_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(ScanningTargetCloudId);
      }
      if (credentialCloudId_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(CredentialCloudId);
      }
      // Unknown fields go last, whatever their field numbers.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Must mirror InternalWriteTo field for field. Each tag costs 1 byte because every field
      // number here is below 16. For example, Priority = 300 is a 2-byte varint, adding 1 + 2 = 3
      // bytes, while a negative int32 takes 10 varint bytes.
      int size = 0;
      if (AzureScanningTargetCredentialId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AzureScanningTargetCredentialId);
      }
      if (AzureScanningTargetId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AzureScanningTargetId);
      }
      if (CredentialId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CredentialId);
      }
      if (Priority != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Priority);
      }
      if (scanningTargetCloudId_ != null) {
        // ComputeMessageSize counts the sub-message body plus its length prefix. The leading 1 is
        // the tag byte.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ScanningTargetCloudId);
      }
      if (credentialCloudId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CredentialCloudId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(AzureScanningTargetCredential other) {
      // A null source does nothing. Scalars are copied only when non-zero in the source, so
      // merging can never reset a field to 0.
      if (other == null) {
        return;
      }
      if (other.AzureScanningTargetCredentialId != 0) {
        AzureScanningTargetCredentialId = other.AzureScanningTargetCredentialId;
      }
      if (other.AzureScanningTargetId != 0) {
        AzureScanningTargetId = other.AzureScanningTargetId;
      }
      if (other.CredentialId != 0) {
        CredentialId = other.CredentialId;
      }
      if (other.Priority != 0) {
        Priority = other.Priority;
      }
      // A missing target sub-message is created empty and then merged into. This way the source's
      // instance is never shared, and a target that is already set is combined with the source
      // field by field.
      if (other.scanningTargetCloudId_ != null) {
        if (scanningTargetCloudId_ == null) {
          ScanningTargetCloudId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ScanningTargetCloudId.MergeFrom(other.ScanningTargetCloudId);
      }
      if (other.credentialCloudId_ != null) {
        if (credentialCloudId_ == null) {
          CredentialCloudId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CredentialCloudId.MergeFrom(other.CredentialCloudId);
      }
      // Unknown fields from the source are added to this message's set instead of replacing it.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads into this existing instance through InternalMergeFrom. Values already set stay in
      // place unless the input carries those fields.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. A case runs only when both
      // field number and wire type match. Any other tag, including a known field number sent with
      // a different wire type, goes to the default branch and is kept as an unknown field.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // If a scalar tag appears more than once, each read overwrites the last, so the final
          // value wins.
          case 8: {
            AzureScanningTargetCredentialId = input.ReadInt32();
            break;
          }
          case 16: {
            AzureScanningTargetId = input.ReadInt32();
            break;
          }
          case 24: {
            CredentialId = input.ReadInt32();
            break;
          }
          case 32: {
            Priority = input.ReadInt32();
            break;
          }
          case 42: {
            // When the field already holds an instance, ReadMessage merges into it. A second
            // occurrence of tag 42 combines with the first instead of replacing it.
            if (scanningTargetCloudId_ == null) {
              ScanningTargetCloudId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ScanningTargetCloudId);
            break;
          }
          case 50: {
            if (credentialCloudId_ == null) {
              CredentialCloudId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CredentialCloudId);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Holds int32 fields 1 and 2, bool fields 3 and 5, a string field 8, and NullableString
  /// sub-messages in fields 4, 6, 7 and 9. Unset means 0, false, an empty string or null, depending
  /// on the field's type.
  /// </summary>
  public sealed class ChromeOsScanningTarget : pb::IMessage<ChromeOsScanningTarget>
      , pb::IBufferMessage {
    private static readonly pb::MessageParser<ChromeOsScanningTarget> _parser = new pb::MessageParser<ChromeOsScanningTarget>(() => new ChromeOsScanningTarget());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<ChromeOsScanningTarget> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Position 24 in the same descriptor list. It must stay aligned with the schema declaration
      // order in the same way as the index above.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[24]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ChromeOsScanningTarget() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ChromeOsScanningTarget(ChromeOsScanningTarget other) : this() {
      scanningTargetId_ = other.scanningTargetId_;
      scheduleId_ = other.scheduleId_;
      enabled_ = other.enabled_;
      // Sub-messages are cloned, while the Servername string is copied by reference, which is
      // enough because .NET strings are immutable.
      lastscanned_ = other.lastscanned_ != null ? other.lastscanned_.Clone() : null;
      scanNow_ = other.scanNow_;
      description_ = other.description_ != null ? other.description_.Clone() : null;
      errorText_ = other.errorText_ != null ? other.errorText_.Clone() : null;
      servername_ = other.servername_;
      cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public ChromeOsScanningTarget Clone() {
      return new ChromeOsScanningTarget(this);
    }

    /// <summary>Field number for the "ScanningTargetId" field.</summary>
    public const int ScanningTargetIdFieldNumber = 1;
    private int scanningTargetId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int ScanningTargetId {
      get { return scanningTargetId_; }
      set {
        scanningTargetId_ = value;
      }
    }

    /// <summary>Field number for the "ScheduleId" field.</summary>
    public const int ScheduleIdFieldNumber = 2;
    private int scheduleId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int ScheduleId {
      get { return scheduleId_; }
      set {
        scheduleId_ = value;
      }
    }

    /// <summary>Field number for the "Enabled" field.</summary>
    public const int EnabledFieldNumber = 3;
    private bool enabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Enabled {
      get { return enabled_; }
      set {
        enabled_ = value;
      }
    }

    /// <summary>Field number for the "lastscanned" field.</summary>
    public const int LastscannedFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString lastscanned_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Lastscanned {
      get { return lastscanned_; }
      set {
        lastscanned_ = value;
      }
    }

    /// <summary>Field number for the "ScanNow" field.</summary>
    public const int ScanNowFieldNumber = 5;
    private bool scanNow_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool ScanNow {
      get { return scanNow_; }
      set {
        scanNow_ = value;
      }
    }

    /// <summary>Field number for the "description" field.</summary>
    public const int DescriptionFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString description_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Description {
      get { return description_; }
      set {
        description_ = value;
      }
    }

    /// <summary>Field number for the "ErrorText" field.</summary>
    public const int ErrorTextFieldNumber = 7;
    private global::Ralvorix.Stream.GRPC.NullableString errorText_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ErrorText {
      get { return errorText_; }
      set {
        errorText_ = value;
      }
    }

    /// <summary>Field number for the "Servername" field.</summary>
    public const int ServernameFieldNumber = 8;
    /// <summary>
    /// Starts as an empty string and the setter rejects null through CheckNotNull, which throws.
    /// Servername is therefore never null, which lets the Length checks below run without null
    /// guards. An empty string counts as unset.
    /// </summary>
    private string servername_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string Servername {
      get { return servername_; }
      set {
        servername_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "CloudId" field.</summary>
    public const int CloudIdFieldNumber = 9;
    private global::Ralvorix.Stream.GRPC.NullableString cloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CloudId {
      get { return cloudId_; }
      set {
        cloudId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as ChromeOsScanningTarget);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(ChromeOsScanningTarget other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ScanningTargetId != other.ScanningTargetId) return false;
      if (ScheduleId != other.ScheduleId) return false;
      if (Enabled != other.Enabled) return false;
      if (!object.Equals(Lastscanned, other.Lastscanned)) return false;
      if (ScanNow != other.ScanNow) return false;
      if (!object.Equals(Description, other.Description)) return false;
      if (!object.Equals(ErrorText, other.ErrorText)) return false;
      if (Servername != other.Servername) return false;
      if (!object.Equals(CloudId, other.CloudId)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (ScanningTargetId != 0) hash ^= ScanningTargetId.GetHashCode();
      if (ScheduleId != 0) hash ^= ScheduleId.GetHashCode();
      // Only true contributes to the hash, matching the rule that false is the unset value.
      if (Enabled != false) hash ^= Enabled.GetHashCode();
      if (lastscanned_ != null) hash ^= Lastscanned.GetHashCode();
      if (ScanNow != false) hash ^= ScanNow.GetHashCode();
      if (description_ != null) hash ^= Description.GetHashCode();
      if (errorText_ != null) hash ^= ErrorText.GetHashCode();
      // An empty Servername is skipped, the same way a zero int is.
      if (Servername.Length != 0) hash ^= Servername.GetHashCode();
      if (cloudId_ != null) hash ^= CloudId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Bools are varints, so field 3 gets tag 24 and field 5 gets tag 40. Sub-messages and the
      // string are length-delimited: 4 gives 34, 6 gives 50, 7 gives 58, 8 gives 66 and 9 gives 74
      // (9 << 3 | 2).
      if (ScanningTargetId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ScanningTargetId);
      }
      if (ScheduleId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ScheduleId);
      }
      // A false bool is not written. The reader then leaves Enabled at its default of false, so
      // the round trip still holds.
      if (Enabled != false) {
        output.WriteRawTag(24);
        output.WriteBool(Enabled);
      }
      if (lastscanned_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Lastscanned);
      }
      if (ScanNow != false) {
        output.WriteRawTag(40);
        output.WriteBool(ScanNow);
      }
      if (description_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(Description);
      }
      if (errorText_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(ErrorText);
      }
      // The string is written as UTF-8 with a length prefix, and only when non-empty.
      if (Servername.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(Servername);
      }
      if (cloudId_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(CloudId);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (ScanningTargetId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScanningTargetId);
      }
      if (ScheduleId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScheduleId);
      }
      if (Enabled != false) {
        // A true bool always encodes as a single varint byte 1, so tag plus value is a fixed 2
        // bytes.
        size += 1 + 1;
      }
      if (lastscanned_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Lastscanned);
      }
      if (ScanNow != false) {
        size += 1 + 1;
      }
      if (description_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
      }
      if (errorText_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ErrorText);
      }
      if (Servername.Length != 0) {
        // ComputeStringSize counts the UTF-8 byte length plus its varint prefix. For example,
        // "srv" needs 1 + 3 = 4 bytes, and with the tag byte the field costs 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Servername);
      }
      if (cloudId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CloudId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(ChromeOsScanningTarget other) {
      if (other == null) {
        return;
      }
      if (other.ScanningTargetId != 0) {
        ScanningTargetId = other.ScanningTargetId;
      }
      if (other.ScheduleId != 0) {
        ScheduleId = other.ScheduleId;
      }
      // Only a true source value is copied, so a false in the source can never clear a true
      // already set here.
      if (other.Enabled != false) {
        Enabled = other.Enabled;
      }
      if (other.lastscanned_ != null) {
        if (lastscanned_ == null) {
          Lastscanned = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Lastscanned.MergeFrom(other.Lastscanned);
      }
      // Follows the same rule as Enabled: merging can set ScanNow but never clear it.
      if (other.ScanNow != false) {
        ScanNow = other.ScanNow;
      }
      if (other.description_ != null) {
        if (description_ == null) {
          Description = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Description.MergeFrom(other.Description);
      }
      if (other.errorText_ != null) {
        if (errorText_ == null) {
          ErrorText = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ErrorText.MergeFrom(other.ErrorText);
      }
      // An empty source string leaves this Servername unchanged, so merging cannot blank it out.
      if (other.Servername.Length != 0) {
        Servername = other.Servername;
      }
      if (other.cloudId_ != null) {
        if (cloudId_ == null) {
          CloudId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CloudId.MergeFrom(other.CloudId);
      }
      // Combines the unknown fields of both messages, keeping this message's own.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Loops until ReadTag returns 0 at the end of the input. Tags whose number and wire type do
      // not match a case are kept in _unknownFields.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            ScanningTargetId = input.ReadInt32();
            break;
          }
          case 16: {
            ScheduleId = input.ReadInt32();
            break;
          }
          case 24: {
            // ReadBool treats any non-zero varint as true.
            Enabled = input.ReadBool();
            break;
          }
          case 34: {
            if (lastscanned_ == null) {
              Lastscanned = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            // An existing Lastscanned is merged into, not replaced, so repeated tag 34 entries
            // combine.
            input.ReadMessage(Lastscanned);
            break;
          }
          case 40: {
            ScanNow = input.ReadBool();
            break;
          }
          case 50: {
            if (description_ == null) {
              Description = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Description);
            break;
          }
          case 58: {
            if (errorText_ == null) {
              ErrorText = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ErrorText);
            break;
          }
          case 66: {
            // ReadString never returns null, so the null-checking setter never throws here.
            Servername = input.ReadString();
            break;
          }
          case 74: {
            if (cloudId_ == null) {
              CloudId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            // As with the other sub-messages, a CloudId that is already present absorbs each later
            // tag 74 occurrence.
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
