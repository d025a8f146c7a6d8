/*
 * Holds one domain credential record as a protobuf message and converts it to and from the wire
 * format. Scalar and string fields sit at their proto3 defaults (0, empty, false) when unset and
 * are then left out of the encoding, while the two wrapper-message fields use null to mean absent.
 * Writing runs from WriteTo into InternalWriteTo, and CalculateSize must count exactly the bytes
 * that method emits; reading runs from MergeFrom(CodedInputStream) into InternalMergeFrom.
 * Equality, hashing, cloning and merging all walk the same six fields plus any unknown fields kept
 * from parsing.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using NullableString = global::Ralvorix.Stream.GRPC.NullableString;
namespace Ralvorix.ScanningAPI.GRPC {
  public sealed class DomainCredential : pb::IMessage<DomainCredential>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser whose factory builds an empty instance that parsing then fills through
    /// InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<DomainCredential> _parser = new pb::MessageParser<DomainCredential>(() => new DomainCredential());
    /// <summary>
    /// Fields read from the wire whose tags this type does not recognize; they stay null until the
    /// first one arrives, are written back out after the known fields, and count toward equality,
    /// hashing and size.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DomainCredential> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looked up by position in the file descriptor's message list, so the index has to stay in
      // step with this message's place there.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[27]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DomainCredential() {
    }

    /// <summary>
    /// Deep copy: strings are immutable and shared, while both wrapper messages and the
    /// unknown-field set are cloned so later edits to the copy never reach the original. A null
    /// wrapper stays null, keeping that field absent.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DomainCredential(DomainCredential other) : this() {
      domainCredentialsId_ = other.domainCredentialsId_;
      domainName_ = other.domainName_;
      credentialId_ = other.credentialId_;
      priority_ = other.priority_ != null ? other.priority_.Clone() : null;
      isWorkGroup_ = other.isWorkGroup_;
      credentialCloudId_ = other.credentialCloudId_ != null ? other.credentialCloudId_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DomainCredential Clone() {
      return new DomainCredential(this);
    }

    /// <summary>Field number for the "DomainCredentialsId" field.</summary>
    public const int DomainCredentialsIdFieldNumber = 1;
    private long domainCredentialsId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long DomainCredentialsId {
      get { return domainCredentialsId_; }
      set {
        domainCredentialsId_ = value;
      }
    }

    /// <summary>Field number for the "DomainName" field.</summary>
    public const int DomainNameFieldNumber = 2;
    /// <summary>
    /// Starts empty rather than null because the setter rejects null through CheckNotNull, which
    /// throws ArgumentNullException; the Length checks in hashing, writing and sizing rely on this
    /// never being null.
    /// </summary>
    private string domainName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DomainName {
      get { return domainName_; }
      set {
        domainName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "CredentialId" field.</summary>
    public const int CredentialIdFieldNumber = 3;
    private int credentialId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CredentialId {
      get { return credentialId_; }
      set {
        credentialId_ = value;
      }
    }

    /// <summary>Field number for the "Priority" field.</summary>
    public const int PriorityFieldNumber = 4;
    /// <summary>
    /// Null means the field is absent and is skipped on write, which keeps "no value" distinct from
    /// a wrapper that is present but holds zero.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableInt32 priority_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.Stream.GRPC.NullableInt32 Priority {
      get { return priority_; }
      set {
        priority_ = value;
      }
    }

    /// <summary>Field number for the "IsWorkGroup" field.</summary>
    public const int IsWorkGroupFieldNumber = 5;
    private bool isWorkGroup_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsWorkGroup {
      get { return isWorkGroup_; }
      set {
        isWorkGroup_ = value;
      }
    }

    /// <summary>Field number for the "CredentialCloudId" field.</summary>
    public const int CredentialCloudIdFieldNumber = 6;
    private NullableString credentialCloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public NullableString CredentialCloudId {
      get { return credentialCloudId_; }
      set {
        credentialCloudId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DomainCredential);
    }

    /// <summary>
    /// Compares field by field and returns at the first difference; the wrapper fields go through
    /// object.Equals, so two nulls match but a null never equals a present wrapper.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DomainCredential other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (DomainCredentialsId != other.DomainCredentialsId) return false;
      if (DomainName != other.DomainName) return false;
      if (CredentialId != other.CredentialId) return false;
      if (!object.Equals(Priority, other.Priority)) return false;
      if (IsWorkGroup != other.IsWorkGroup) return false;
      if (!object.Equals(CredentialCloudId, other.CredentialCloudId)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Starts at 1 and XORs in the hash of each field that differs from its default, skipping
    /// defaults just as the encoder does, so instances that Equals treats as equal produce the same
    /// value.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (DomainCredentialsId != 0L) hash ^= DomainCredentialsId.GetHashCode();
      if (DomainName.Length != 0) hash ^= DomainName.GetHashCode();
      if (CredentialId != 0) hash ^= CredentialId.GetHashCode();
      if (priority_ != null) hash ^= Priority.GetHashCode();
      if (IsWorkGroup != false) hash ^= IsWorkGroup.GetHashCode();
      if (credentialCloudId_ != null) hash ^= CredentialCloudId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    /// <summary>
    /// Emits set fields in field-number order, each preceded by a tag equal to the field number
    /// shifted left by three with the wire type in the low bits: 8 is field 1 as a varint, 18 is
    /// field 2 length-delimited, 24 and 40 are varints for fields 3 and 5, 34 and 50 are the
    /// wrapper messages.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (DomainCredentialsId != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(DomainCredentialsId);
      }
      if (DomainName.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(DomainName);
      }
      if (CredentialId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(CredentialId);
      }
      if (priority_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Priority);
      }
      if (IsWorkGroup != false) {
        output.WriteRawTag(40);
        output.WriteBool(IsWorkGroup);
      }
      if (credentialCloudId_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(CredentialCloudId);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    /// <summary>
    /// Must agree with InternalWriteTo byte for byte. Every tag fits in one byte because all field
    /// numbers are below 16, hence each leading 1. Example: CredentialId 300 needs a two-byte
    /// varint and adds 1 + 2 = 3, while a negative int32 is sign-extended and takes ten bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (DomainCredentialsId != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(DomainCredentialsId);
      }
      if (DomainName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DomainName);
      }
      if (CredentialId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CredentialId);
      }
      if (priority_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Priority);
      }
      if (IsWorkGroup != false) {
        // Tag byte plus a one-byte varint, since a set bool is always encoded as 1.
        size += 1 + 1;
      }
      if (credentialCloudId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CredentialCloudId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Overlays other onto this: a scalar or string is copied only when other holds a non-default
    /// value, so zero, empty or false in other never clears a value here. Wrappers merge
    /// recursively, creating an empty one first when this side has none. A null other changes
    /// nothing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DomainCredential other) {
      if (other == null) {
        return;
      }
      if (other.DomainCredentialsId != 0L) {
        DomainCredentialsId = other.DomainCredentialsId;
      }
      if (other.DomainName.Length != 0) {
        DomainName = other.DomainName;
      }
      if (other.CredentialId != 0) {
        CredentialId = other.CredentialId;
      }
      if (other.priority_ != null) {
        if (priority_ == null) {
          Priority = new global::Ralvorix.Stream.GRPC.NullableInt32();
        }
        Priority.MergeFrom(other.Priority);
      }
      if (other.IsWorkGroup != false) {
        IsWorkGroup = other.IsWorkGroup;
      }
      if (other.credentialCloudId_ != null) {
        if (credentialCloudId_ == null) {
          CredentialCloudId = new NullableString();
        }
        CredentialCloudId.MergeFrom(other.CredentialCloudId);
      }
      // Appends other's unknown fields to this instance's set instead of replacing it.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of the input or of the enclosing
    /// length-limited message. A repeated scalar tag overwrites the earlier value, while a repeated
    /// wrapper tag merges into the existing instance. Any other tag, including a known field number
    /// with an unexpected wire type, falls to default and is kept as an unknown field.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            DomainCredentialsId = input.ReadInt64();
            break;
          }
          case 18: {
            DomainName = input.ReadString();
            break;
          }
          case 24: {
            CredentialId = input.ReadInt32();
            break;
          }
          case 34: {
            if (priority_ == null) {
              Priority = new global::Ralvorix.Stream.GRPC.NullableInt32();
            }
            input.ReadMessage(Priority);
            break;
          }
          case 40: {
            IsWorkGroup = input.ReadBool();
            break;
          }
          case 50: {
            if (credentialCloudId_ == null) {
              CredentialCloudId = new NullableString();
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
