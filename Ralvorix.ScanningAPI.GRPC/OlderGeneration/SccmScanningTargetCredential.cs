/*
 * Holds one SCCM scanning target credential as a protobuf message of four int32 fields and two
 * nested NullableString fields, and converts it to and from the binary wire format. Equality,
 * hashing, sizing, writing and both merge paths walk the fields in number order and must change
 * together. Zero integers and null nested values count as absent throughout. Unrecognised tags are
 * kept in _unknownFields and written back after the known fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {

  /// <summary>Describes a Scanning Target Credential used for a SCCM scan</summary>
  public sealed class SccmScanningTargetCredential : pb::IMessage<SccmScanningTargetCredential>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser whose factory creates an empty instance for InternalMergeFrom to fill.
    /// </summary>
    private static readonly pb::MessageParser<SccmScanningTargetCredential> _parser = new pb::MessageParser<SccmScanningTargetCredential>(() => new SccmScanningTargetCredential());
    /// <summary>
    /// Null until an unrecognised field is parsed or merged in; readers treat null as empty.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<SccmScanningTargetCredential> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 39 is this message's position in the scanning file descriptor's message list, so it
      // must follow any reordering there.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[39]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SccmScanningTargetCredential() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SccmScanningTargetCredential(SccmScanningTargetCredential other) : this() {
      // The four integers are copied by value. Each nested NullableString is given its own Clone
      // instead of sharing the source reference, and null stays null.
      scanningTargetCredentialId_ = other.scanningTargetCredentialId_;
      scanningTargetId_ = other.scanningTargetId_;
      credId_ = other.credId_;
      priority_ = other.priority_;
      scanningTargetCloudId_ = other.scanningTargetCloudId_ != null ? other.scanningTargetCloudId_.Clone() : null;
      credentialCloudId_ = other.credentialCloudId_ != null ? other.credentialCloudId_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SccmScanningTargetCredential Clone() {
      // Uses the copy constructor, so nested and unknown-field objects are not shared with this
      // instance.
      return new SccmScanningTargetCredential(this);
    }

    /// <summary>Field number for the "scanning_target_credential_id" field.</summary>
    public const int ScanningTargetCredentialIdFieldNumber = 1;
    /// <summary>
    /// Zero means not set, so it is neither written nor hashed, and merging a zero from another
    /// message keeps the current value.
    /// </summary>
    private int scanningTargetCredentialId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int ScanningTargetCredentialId {
      get { return scanningTargetCredentialId_; }
      set {
        scanningTargetCredentialId_ = value;
      }
    }

    /// <summary>Field number for the "scanning_target_id" field.</summary>
    public const int ScanningTargetIdFieldNumber = 2;
    private int scanningTargetId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int ScanningTargetId {
      get { return scanningTargetId_; }
      set {
        scanningTargetId_ = value;
      }
    }

    /// <summary>Field number for the "cred_id" field.</summary>
    public const int CredIdFieldNumber = 3;
    private int credId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CredId {
      get { return credId_; }
      set {
        credId_ = value;
      }
    }

    /// <summary>Field number for the "priority" field.</summary>
    public const int PriorityFieldNumber = 4;
    /// <summary>
    /// Under the same default rule, a Priority of 0 cannot be told apart from an unset one on the
    /// wire.
    /// </summary>
    private int priority_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Priority {
      get { return priority_; }
      set {
        priority_ = value;
      }
    }

    /// <summary>Field number for the "scanning_target_cloud_id" field.</summary>
    public const int ScanningTargetCloudIdFieldNumber = 5;
    /// <summary>
    /// Null means absent. An empty but non-null NullableString is still written, with a zero length
    /// prefix.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString scanningTargetCloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Ralvorix.Stream.GRPC.NullableString ScanningTargetCloudId {
      get { return scanningTargetCloudId_; }
      set {
        // No null check is made; assigning null removes the field from output and hashing.
        scanningTargetCloudId_ = value;
      }
    }

    /// <summary>Field number for the "credential_cloud_id" field.</summary>
    public const int CredentialCloudIdFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString credentialCloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Ralvorix.Stream.GRPC.NullableString CredentialCloudId {
      get { return credentialCloudId_; }
      set {
        credentialCloudId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // A different type becomes null through 'as' and so compares unequal.
      return Equals(other as SccmScanningTargetCredential);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(SccmScanningTargetCredential other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The integers compare directly. Nested fields use NullableString's Equals through
      // object.Equals, so two nulls match but null and a non-null value do not.
      if (ScanningTargetCredentialId != other.ScanningTargetCredentialId) return false;
      if (ScanningTargetId != other.ScanningTargetId) return false;
      if (CredId != other.CredId) return false;
      if (Priority != other.Priority) return false;
      if (!object.Equals(ScanningTargetCloudId, other.ScanningTargetCloudId)) return false;
      if (!object.Equals(CredentialCloudId, other.CredentialCloudId)) return false;
      // Differing unknown fields make otherwise equal messages unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // XORs each non-zero or non-null field into a start value of 1. Int32 hashes to itself, so
      // CredId 3 with Priority 2 gives 1 ^ 3 ^ 2 = 0.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // JSON text for diagnostics, not the binary encoding.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Routes through the library's WriteContext into InternalWriteTo.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Tags are (field number << 3) | wire type. So 24 is field 3 as a varint (3 << 3 | 0), and
      // 42 is field 5 length-delimited (5 << 3 | 2). Write order and guards must stay identical to
      // CalculateSize.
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
        output.WriteMessage(ScanningTargetCloudId);
      }
      if (credentialCloudId_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(CredentialCloudId);
      }
      // Appended after the known fields so unrecognised data survives a parse and rewrite.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Field numbers are all at most 15, so every tag is a single byte, counted by the leading 1.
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
        // A negative Priority is sign-extended to a 10-byte varint, so the field costs 11 bytes; a
        // Priority of 1 costs 2.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Priority);
      }
      if (scanningTargetCloudId_ != null) {
        // Includes the nested message's length prefix as well as its body.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(SccmScanningTargetCredential other) {
      if (other == null) {
        return;
      }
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
      if (other.scanningTargetCloudId_ != null) {
        // Creates an empty target before merging, so this instance never holds other's nested
        // object.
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
      // Both sets of unknown fields are kept.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      // Merges wire data into the current values without clearing them first.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // A zero tag marks the end of the input or of the enclosing nested message.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unmatched tags, including a known field with an unexpected wire type, are stored in
            // _unknownFields instead of raising an error.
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
            // The last occurrence of a repeated scalar tag wins.
            Priority = input.ReadInt32();
            break;
          }
          case 42: {
            // A repeated nested field is merged into the existing object rather than replacing it.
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

}

#endregion Designer generated code
