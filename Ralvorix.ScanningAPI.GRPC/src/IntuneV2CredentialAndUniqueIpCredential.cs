/*
 * Defines two protobuf message classes for the scanning gRPC API, each built from integer fields
 * and optional NullableString submessages, and UniqueIpCredential also has an IP address string.
 * Each class follows the same cycle: InternalMergeFrom fills fields from tagged wire data,
 * CalculateSize predicts the encoded length, and InternalWriteTo emits the same fields in
 * field-number order. Zero integers, empty strings and null submessages count as unset, so they
 * are never written, never hashed and never merged over existing values. Tags that no case matches
 * are kept in _unknownFields and written back out unchanged, so data from a newer schema survives
 * a parse-and-write round trip.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using Ralvorix.Stream.GRPC;
namespace Ralvorix.ScanningAPI.GRPC {

  #region Message types

  /// <summary>
  /// Carries four int32 fields (numbers 1 to 4) and two optional NullableString submessages
  /// (numbers 5 and 6). A null submessage reference means the field is absent, which is distinct
  /// from a present submessage, even an empty one.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class IntuneV2ScanningTargetCredential : pb::IMessage<IntuneV2ScanningTargetCredential>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory builds a fresh empty instance for every parse, so parsed data
    /// never lands in a shared object.
    /// </summary>
    private static readonly pb::MessageParser<IntuneV2ScanningTargetCredential> _parser = new pb::MessageParser<IntuneV2ScanningTargetCredential>(() => new IntuneV2ScanningTargetCredential());
    /// <summary>
    /// Holds wire fields whose tags this class does not recognise; it stays null until the first
    /// such field is read, and null means nothing extra is written, hashed or compared.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<IntuneV2ScanningTargetCredential> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position in the reflection descriptor's message
      // list, so the index has to match the order of message types held there.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[43]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public IntuneV2ScanningTargetCredential() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public IntuneV2ScanningTargetCredential(IntuneV2ScanningTargetCredential other) : this() {
      // Integers are copied by value, while the two submessages are cloned so the copy and the
      // source can be changed independently; a null submessage stays null in the copy.
      scanningTargetCredentialId_ = other.scanningTargetCredentialId_;
      scanningTargetId_ = other.scanningTargetId_;
      credId_ = other.credId_;
      priority_ = other.priority_;
      scanningTargetCloudId_ = other.scanningTargetCloudId_ != null ? other.scanningTargetCloudId_.Clone() : null;
      credentialCloudId_ = other.credentialCloudId_ != null ? other.credentialCloudId_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public IntuneV2ScanningTargetCredential Clone() {
      // Deep copy through the copy constructor, including a cloned unknown-field set.
      return new IntuneV2ScanningTargetCredential(this);
    }

    /// <summary>Field number for the "ScanningTargetCredentialId" field.</summary>
    public const int ScanningTargetCredentialIdFieldNumber = 1;
    /// <summary>
    /// Zero is the default and means unset: InternalWriteTo skips it, and MergeFrom never copies a
    /// zero over a nonzero value; the same holds for the other three int32 fields.
    /// </summary>
    private int scanningTargetCredentialId_;
    /// <summary>
    ///&lt;summary&gt;The ID of the ScanningTargetCredential entity&lt;/summary&gt;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int ScanningTargetCredentialId {
      get { return scanningTargetCredentialId_; }
      set {
        scanningTargetCredentialId_ = value;
      }
    }

    /// <summary>Field number for the "ScanningTargetId" field.</summary>
    public const int ScanningTargetIdFieldNumber = 2;
    private int scanningTargetId_;
    /// <summary>
    ///&lt;summary&gt;The ID of the scanning target entity&lt;/summary&gt;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int ScanningTargetId {
      get { return scanningTargetId_; }
      set {
        scanningTargetId_ = value;
      }
    }

    /// <summary>Field number for the "CredId" field.</summary>
    public const int CredIdFieldNumber = 3;
    private int credId_;
    /// <summary>
    ///&lt;summary&gt;The ID of the credential entity&lt;/summary&gt;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CredId {
      get { return credId_; }
      set {
        credId_ = value;
      }
    }

    /// <summary>Field number for the "Priority" field.</summary>
    public const int PriorityFieldNumber = 4;
    private int priority_;
    /// <summary>
    ///&lt;summary&gt;The priority of the credential&lt;/summary&gt;
    /// </summary>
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
    /// Null until assigned, merged or parsed; the setter accepts null, which clears the field so it
    /// is neither written, sized nor hashed.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString scanningTargetCloudId_;
    /// <summary>
    ///&lt;summary&gt;Cloud ID of the scanning target&lt;/summary&gt;
    /// </summary>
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
    /// <summary>
    ///&lt;summary&gt;Cloud ID of the credential&lt;/summary&gt;
    /// </summary>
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
      return Equals(other as IntuneV2ScanningTargetCredential);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(IntuneV2ScanningTargetCredential other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares every field plus the unknown-field set; object.Equals treats two null submessages
      // as equal and a null against a present one as unequal.
      if (ScanningTargetCredentialId != other.ScanningTargetCredentialId) return false;
      if (ScanningTargetId != other.ScanningTargetId) return false;
      if (CredId != other.CredId) return false;
      if (Priority != other.Priority) return false;
      if (!object.Equals(ScanningTargetCloudId, other.ScanningTargetCloudId)) return false;
      if (!object.Equals(CredentialCloudId, other.CredentialCloudId)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, so any two instances that Equals accepts
      // produce the same hash; a field at zero or null contributes nothing, just as if it were
      // absent.
      int hash = 1;
      if (ScanningTargetCredentialId != 0) hash ^= ScanningTargetCredentialId.GetHashCode();
      if (ScanningTargetId != 0) hash ^= ScanningTargetId.GetHashCode();
      if (CredId != 0) hash ^= CredId.GetHashCode();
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
      // Renders the message as JSON text for logging and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands off to InternalWriteTo through the buffer-message interface.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag is the field number shifted left three bits ORed with the wire type: field 1 as a
      // varint gives 1<<3|0 = 8, field 4 gives 32, and field 5 as length-delimited gives 5<<3|2 =
      // 42. Fields go out in number order and only when not default.
      if (ScanningTargetCredentialId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ScanningTargetCredentialId);
      }
      if (ScanningTargetId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ScanningTargetId);
      }
      if (CredId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(CredId);
      }
      if (Priority != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Priority);
      }
      if (scanningTargetCloudId_ != null) {
        output.WriteRawTag(42);
        // WriteMessage puts the submessage's length prefix before its bytes, using the size that
        // the submessage's CalculateSize reports.
        output.WriteMessage(ScanningTargetCloudId);
      }
      if (credentialCloudId_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(CredentialCloudId);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Has to count exactly the bytes InternalWriteTo emits, because a parent writing this as a
      // submessage uses the result as its length prefix, and a mismatch corrupts the stream. Every
      // tag costs 1 byte since all field numbers here are below 16. Example:
      // ScanningTargetCredentialId = 300 adds 1 + 2 = 3 bytes; a negative value adds 1 + 10
      // because int32 varints are sign-extended to 64 bits.
      int size = 0;
      if (ScanningTargetCredentialId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScanningTargetCredentialId);
      }
      if (ScanningTargetId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScanningTargetId);
      }
      if (CredId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CredId);
      }
      if (Priority != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Priority);
      }
      if (scanningTargetCloudId_ != null) {
        // ComputeMessageSize covers the submessage's own length prefix plus its CalculateSize
        // result.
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
    public void MergeFrom(IntuneV2ScanningTargetCredential other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Scalars are overwritten only when the source value is nonzero, so merging cannot reset a
      // field to zero; merging a source with Priority 0 into one with Priority 3 keeps 3.
      if (other.ScanningTargetCredentialId != 0) {
        ScanningTargetCredentialId = other.ScanningTargetCredentialId;
      }
      if (other.ScanningTargetId != 0) {
        ScanningTargetId = other.ScanningTargetId;
      }
      if (other.CredId != 0) {
        CredId = other.CredId;
      }
      if (other.Priority != 0) {
        Priority = other.Priority;
      }
      // A present source submessage is merged into the existing one field by field, creating an
      // empty target first when needed, instead of the reference being shared.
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
      // Unknown fields from both messages are combined into this one's set.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Parses from the stream through InternalMergeFrom; existing values stay unless the input
      // carries a field that overrides them.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. A repeated scalar tag
      // overwrites the earlier value, so the last occurrence wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags not listed, including a known field number arriving with an unexpected wire
            // type, are stored in _unknownFields rather than rejected.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            ScanningTargetCredentialId = input.ReadInt32();
            break;
          }
          case 16: {
            ScanningTargetId = input.ReadInt32();
            break;
          }
          case 24: {
            CredId = input.ReadInt32();
            break;
          }
          case 32: {
            Priority = input.ReadInt32();
            break;
          }
          case 42: {
            // A repeated tag 42 merges into the same submessage instead of replacing it, because a
            // new instance is created only when none exists yet.
            if (scanningTargetCloudId_ == null) {
              ScanningTargetCloudId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ScanningTargetCloudId);
            break;
          }
          case 50: {
            // Same merge-into-existing behaviour as field 5, for field 6 with tag 6<<3|2 = 50.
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
  /// Carries an IP address string (field 1), three int32 fields (numbers 2 to 4) and one optional
  /// NullableString submessage (field 5).
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class UniqueIpCredential : pb::IMessage<UniqueIpCredential>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory builds a fresh empty instance for every parse.
    /// </summary>
    private static readonly pb::MessageParser<UniqueIpCredential> _parser = new pb::MessageParser<UniqueIpCredential>(() => new UniqueIpCredential());
    /// <summary>
    /// Unrecognised wire fields, null until the first one is read and written back on
    /// serialization.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<UniqueIpCredential> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Descriptor lookup by position 44 in the same reflection list, directly after the previous
      // class's entry.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[44]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public UniqueIpCredential() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public UniqueIpCredential(UniqueIpCredential other) : this() {
      // Strings are immutable, so sharing the address reference is enough; only the submessage
      // needs cloning.
      ipaddress_ = other.ipaddress_;
      credentialId_ = other.credentialId_;
      priority_ = other.priority_;
      uniqueIPCredentialsId_ = other.uniqueIPCredentialsId_;
      credentialCloudId_ = other.credentialCloudId_ != null ? other.credentialCloudId_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public UniqueIpCredential Clone() {
      return new UniqueIpCredential(this);
    }

    /// <summary>Field number for the "ipaddress" field.</summary>
    public const int IpaddressFieldNumber = 1;
    /// <summary>
    /// Starts as an empty string rather than null, so the Length checks in hashing, sizing, writing
    /// and merging never meet null.
    /// </summary>
    private string ipaddress_ = "";
    /// <summary>
    ///&lt;summary&gt;The IP address to use this credential on&lt;/summary&gt;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string Ipaddress {
      get { return ipaddress_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, keeping the field non-null;
        // assigning an empty string is how to clear it.
        ipaddress_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "CredentialId" field.</summary>
    public const int CredentialIdFieldNumber = 2;
    /// <summary>
    /// Zero means unset here and in the next two int32 fields: it is not written, and MergeFrom
    /// never copies it over a nonzero value.
    /// </summary>
    private int credentialId_;
    /// <summary>
    ///&lt;summary&gt;ID of the credential&lt;/summary&gt;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CredentialId {
      get { return credentialId_; }
      set {
        credentialId_ = value;
      }
    }

    /// <summary>Field number for the "Priority" field.</summary>
    public const int PriorityFieldNumber = 3;
    private int priority_;
    /// <summary>
    ///&lt;summary&gt;Priority of the credential, 1 means highest&lt;/summary&gt;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int Priority {
      get { return priority_; }
      set {
        priority_ = value;
      }
    }

    /// <summary>Field number for the "UniqueIPCredentialsId" field.</summary>
    public const int UniqueIPCredentialsIdFieldNumber = 4;
    private int uniqueIPCredentialsId_;
    /// <summary>
    ///&lt;summary&gt;ID of the unique IP credentials&lt;/summary&gt;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int UniqueIPCredentialsId {
      get { return uniqueIPCredentialsId_; }
      set {
        uniqueIPCredentialsId_ = value;
      }
    }

    /// <summary>Field number for the "CredentialCloudId" field.</summary>
    public const int CredentialCloudIdFieldNumber = 5;
    /// <summary>
    /// Null until assigned, merged or parsed; setting null clears the field so it is not written.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString credentialCloudId_;
    /// <summary>
    ///&lt;summary&gt;Cloud id of the credential&lt;/summary&gt;
    /// </summary>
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
      return Equals(other as UniqueIpCredential);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(UniqueIpCredential other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The string comparison is ordinal and case-sensitive, so two texts for the same address,
      // such as one with extra leading zeros, are not equal.
      if (Ipaddress != other.Ipaddress) return false;
      if (CredentialId != other.CredentialId) return false;
      if (Priority != other.Priority) return false;
      if (UniqueIPCredentialsId != other.UniqueIPCredentialsId) return false;
      if (!object.Equals(CredentialCloudId, other.CredentialCloudId)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // An empty address is skipped, matching how it is treated as unset when writing, so equal
      // instances still hash alike.
      if (Ipaddress.Length != 0) hash ^= Ipaddress.GetHashCode();
      if (CredentialId != 0) hash ^= CredentialId.GetHashCode();
      if (Priority != 0) hash ^= Priority.GetHashCode();
      if (UniqueIPCredentialsId != 0) hash ^= UniqueIPCredentialsId.GetHashCode();
      if (credentialCloudId_ != null) hash ^= CredentialCloudId.GetHashCode();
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
      // Field 1 as length-delimited gives tag 1<<3|2 = 10; the string goes out as UTF-8 bytes
      // after a varint length.
      if (Ipaddress.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Ipaddress);
      }
      if (CredentialId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(CredentialId);
      }
      if (Priority != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Priority);
      }
      if (UniqueIPCredentialsId != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(UniqueIPCredentialsId);
      }
      // Field 5 as length-delimited gives tag 42, written only when the submessage is present.
      if (credentialCloudId_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(CredentialCloudId);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (Ipaddress.Length != 0) {
        // ComputeStringSize counts the UTF-8 byte length plus its varint length prefix; an
        // 11-character ASCII address costs 1 + 1 + 11 = 13 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Ipaddress);
      }
      if (CredentialId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CredentialId);
      }
      if (Priority != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Priority);
      }
      if (UniqueIPCredentialsId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(UniqueIPCredentialsId);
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
    public void MergeFrom(UniqueIpCredential other) {
      if (other == null) {
        return;
      }
      // An empty source address never overwrites an address that is already set.
      if (other.Ipaddress.Length != 0) {
        Ipaddress = other.Ipaddress;
      }
      if (other.CredentialId != 0) {
        CredentialId = other.CredentialId;
      }
      if (other.Priority != 0) {
        Priority = other.Priority;
      }
      if (other.UniqueIPCredentialsId != 0) {
        UniqueIPCredentialsId = other.UniqueIPCredentialsId;
      }
      // The source submessage is merged into this one's instance, which is created empty first
      // when absent.
      if (other.credentialCloudId_ != null) {
        if (credentialCloudId_ == null) {
          CredentialCloudId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CredentialCloudId.MergeFrom(other.CredentialCloudId);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Parses from the stream through InternalMergeFrom, keeping any existing values the input
      // does not override.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input; for a repeated scalar or string tag the last
      // occurrence wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unmatched tags, including a known field number with an unexpected wire type, are
            // kept in _unknownFields.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // ReadString decodes UTF-8 and the result passes through the property setter, so the
            // field stays non-null.
            Ipaddress = input.ReadString();
            break;
          }
          case 16: {
            CredentialId = input.ReadInt32();
            break;
          }
          case 24: {
            Priority = input.ReadInt32();
            break;
          }
          case 32: {
            UniqueIPCredentialsId = input.ReadInt32();
            break;
          }
          case 42: {
            // A repeated tag 42 merges into the same submessage, since a new instance is created
            // only when none exists.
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

  #endregion

}

#endregion Designer generated code
