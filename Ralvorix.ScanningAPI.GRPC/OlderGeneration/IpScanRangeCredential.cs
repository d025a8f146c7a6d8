/*
 * Holds one IpScanRangeCredential record as a protobuf message, made of three int fields, one long
 * field, two optional NullableString sub-messages and any fields it does not recognise. Parsing
 * goes through the static Parser or MergeFrom(CodedInputStream), which both end in
 * InternalMergeFrom. Writing goes through WriteTo, which ends in InternalWriteTo, and
 * CalculateSize must predict exactly the bytes that method writes. A scalar field at 0 counts as
 * unset, so it is never written and never copied by a merge, while a sub-message uses null to mean
 * absent.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {

  /// <summary>
  /// IpScanRangeCredential
  /// </summary>
  public sealed class IpScanRangeCredential : pb::IMessage<IpScanRangeCredential>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Holds fields read from the wire whose tags match no case in InternalMergeFrom, so writing
    /// the message back out keeps them. It stays null until the first such field arrives, and
    /// GetHashCode, InternalWriteTo and CalculateSize skip it while it is null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Shared parser whose factory builds a new empty instance for each parse, so parsed messages
    /// never share state.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<IpScanRangeCredential> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this message's schema by its position in ScanningReflection's message list, so the
      // index has to match this message's place there.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[29]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IpScanRangeCredential() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IpScanRangeCredential(IpScanRangeCredential other) : this() {
      ipScanRangeId_ = other.ipScanRangeId_;
      credentialId_ = other.credentialId_;
      ipRangeCredentialsId_ = other.ipRangeCredentialsId_;
      priority_ = other.priority_;
      scanningTargetCloudId_ = other.scanningTargetCloudId_ != null ? other.scanningTargetCloudId_.Clone() : null;
      credentialCloudId_ = other.credentialCloudId_ != null ? other.credentialCloudId_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public IpScanRangeCredential Clone() {
      return new IpScanRangeCredential(this);
    }

    /// <summary>Field number for the "IpScanRangeId" field.</summary>
    public const int IpScanRangeIdFieldNumber = 1;
    /// <summary>
    /// Like the other scalar fields, 0 is the default and means unset, so it is skipped when
    /// writing, sizing and hashing.
    /// </summary>
    private int ipScanRangeId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int IpScanRangeId {
      get { return ipScanRangeId_; }
      set {
        ipScanRangeId_ = value;
      }
    }

    /// <summary>Field number for the "CredentialId" field.</summary>
    public const int CredentialIdFieldNumber = 2;
    private int credentialId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CredentialId {
      get { return credentialId_; }
      set {
        credentialId_ = value;
      }
    }

    /// <summary>Field number for the "IpRangeCredentialsId" field.</summary>
    public const int IpRangeCredentialsIdFieldNumber = 3;
    private long ipRangeCredentialsId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long IpRangeCredentialsId {
      get { return ipRangeCredentialsId_; }
      set {
        ipRangeCredentialsId_ = value;
      }
    }

    /// <summary>Field number for the "Priority" field.</summary>
    public const int PriorityFieldNumber = 4;
    private int priority_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Priority {
      get { return priority_; }
      set {
        priority_ = value;
      }
    }

    /// <summary>Field number for the "ScanningTargetCloudId" field.</summary>
    public const int ScanningTargetCloudIdFieldNumber = 5;
    /// <summary>
    /// Null means absent. An empty non-null instance still counts as present: it is written as tag
    /// 42 followed by a zero length, and Equals treats it as different from null.
    /// </summary>
    private global::Ralvorix.ScanningAPI.GRPC.NullableString scanningTargetCloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString ScanningTargetCloudId {
      get { return scanningTargetCloudId_; }
      set {
        scanningTargetCloudId_ = value;
      }
    }

    /// <summary>Field number for the "CredentialCloudId" field.</summary>
    public const int CredentialCloudIdFieldNumber = 6;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString credentialCloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString CredentialCloudId {
      get { return credentialCloudId_; }
      set {
        credentialCloudId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as IpScanRangeCredential);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(IpScanRangeCredential other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (IpScanRangeId != other.IpScanRangeId) return false;
      if (CredentialId != other.CredentialId) return false;
      if (IpRangeCredentialsId != other.IpRangeCredentialsId) return false;
      if (Priority != other.Priority) return false;
      if (!object.Equals(ScanningTargetCloudId, other.ScanningTargetCloudId)) return false;
      if (!object.Equals(CredentialCloudId, other.CredentialCloudId)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that is not at its default, so a message
      // with all fields at their defaults and no unknown fields hashes to 1.
      int hash = 1;
      if (IpScanRangeId != 0) hash ^= IpScanRangeId.GetHashCode();
      if (CredentialId != 0) hash ^= CredentialId.GetHashCode();
      if (IpRangeCredentialsId != 0L) hash ^= IpRangeCredentialsId.GetHashCode();
      if (Priority != 0) hash ^= Priority.GetHashCode();
      if (scanningTargetCloudId_ != null) hash ^= ScanningTargetCloudId.GetHashCode();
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (IpScanRangeId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(IpScanRangeId);
      }
      if (CredentialId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(CredentialId);
      }
      if (IpRangeCredentialsId != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(IpRangeCredentialsId);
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
      // Unknown fields are written last, after all known fields, so their bytes pass through
      // unchanged.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (IpScanRangeId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(IpScanRangeId);
      }
      if (CredentialId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CredentialId);
      }
      if (IpRangeCredentialsId != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(IpRangeCredentialsId);
      }
      if (Priority != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Priority);
      }
      if (scanningTargetCloudId_ != null) {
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
    public void MergeFrom(IpScanRangeCredential other) {
      if (other == null) {
        return;
      }
      if (other.IpScanRangeId != 0) {
        IpScanRangeId = other.IpScanRangeId;
      }
      if (other.CredentialId != 0) {
        CredentialId = other.CredentialId;
      }
      if (other.IpRangeCredentialsId != 0L) {
        IpRangeCredentialsId = other.IpRangeCredentialsId;
      }
      if (other.Priority != 0) {
        Priority = other.Priority;
      }
      // Merges field by field into the existing sub-message rather than replacing it, and creates
      // one first when this side has none.
      if (other.scanningTargetCloudId_ != null) {
        if (scanningTargetCloudId_ == null) {
          ScanningTargetCloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        ScanningTargetCloudId.MergeFrom(other.ScanningTargetCloudId);
      }
      if (other.credentialCloudId_ != null) {
        if (credentialCloudId_ == null) {
          CredentialCloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        CredentialCloudId.MergeFrom(other.CredentialCloudId);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Values are merged into the
      // current ones, so parsing into a message that already has data keeps any field the input
      // lacks.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Any tag not matched below is stored as an unknown field rather than rejected. This
          // includes a known field number with the wrong wire type, such as field 1 arriving as
          // tag 10.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            IpScanRangeId = input.ReadInt32();
            break;
          }
          case 16: {
            CredentialId = input.ReadInt32();
            break;
          }
          case 24: {
            IpRangeCredentialsId = input.ReadInt64();
            break;
          }
          case 32: {
            Priority = input.ReadInt32();
            break;
          }
          case 42: {
            // If field 5 occurs more than once, each occurrence merges into the instance already
            // read rather than replacing it.
            if (scanningTargetCloudId_ == null) {
              ScanningTargetCloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(ScanningTargetCloudId);
            break;
          }
          case 50: {
            if (credentialCloudId_ == null) {
              CredentialCloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(CredentialCloudId);
            break;
          }
        }
      }
    }

    private static readonly pb::MessageParser<IpScanRangeCredential> _parser = new pb::MessageParser<IpScanRangeCredential>(() => new IpScanRangeCredential());
  }

}

#endregion Designer generated code
