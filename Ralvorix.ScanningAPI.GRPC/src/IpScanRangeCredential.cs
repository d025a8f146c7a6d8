/*
 * Holds one protobuf message with four numeric fields and two optional NullableString
 * sub-messages, and converts it to and from the binary wire format. Reading goes through Parser or
 * MergeFrom(CodedInputStream), which hand off to InternalMergeFrom; writing goes through WriteTo,
 * which hands off to InternalWriteTo, and CalculateSize has to agree byte for byte with what
 * InternalWriteTo emits. Numeric fields left at zero and null sub-messages are skipped in writing,
 * sizing, hashing and merging, so a zero cannot be told apart from a field never set. Tags not
 * recognised while reading are kept in _unknownFields and written back out, so a round trip does
 * not drop them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {

[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
public sealed partial class IpScanRangeCredential : Google.Protobuf.IMessage<IpScanRangeCredential>, pb::IBufferMessage {
  /// <summary>
  /// Shared, stateless factory: each parse starts from a fresh instance built by the lambda and
  /// fills it through InternalMergeFrom.
  /// </summary>
  private static readonly pb::MessageParser<IpScanRangeCredential> _parser = new pb::MessageParser<IpScanRangeCredential>(() => new IpScanRangeCredential());
  /// <summary>
  /// Holds fields read under tags this class does not handle; it stays null until the first such
  /// field arrives, and every writer, sizer, hasher and comparer below checks for null before using
  /// it.
  /// </summary>
  private Google.Protobuf.UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<IpScanRangeCredential> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Looks the descriptor up by position in ScanningReflection's message list, so this index is
    // tied to where the message sits in that list; reflection-based code such as JsonFormatter in
    // ToString reads field names and types from it.
    get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[34]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public IpScanRangeCredential() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public IpScanRangeCredential(IpScanRangeCredential other) : this() {
    // Scalars are copied by value, while the two NullableString fields are cloned, so changing the
    // copy's sub-messages leaves the source untouched; a null sub-message stays null.
    ipScanRangeId_ = other.ipScanRangeId_;
    credentialId_ = other.credentialId_;
    ipRangeCredentialsId_ = other.ipRangeCredentialsId_;
    priority_ = other.priority_;
    scanningTargetCloudId_ = other.scanningTargetCloudId_ != null ? other.scanningTargetCloudId_.Clone() : null;
    credentialCloudId_ = other.credentialCloudId_ != null ? other.credentialCloudId_.Clone() : null;
    // Unknown fields are cloned as well, so the copy serialises to the same bytes the source
    // would.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public IpScanRangeCredential Clone() {
    return new IpScanRangeCredential(this);
  }

  /// <summary>Field number for the "ip_scan_range_id" field.</summary>
  public const int IpScanRangeIdFieldNumber = 1;
  private int ipScanRangeId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int IpScanRangeId {
    get { return ipScanRangeId_; }
    set {
      ipScanRangeId_ = value;
    }
  }

  /// <summary>Field number for the "credential_id" field.</summary>
  public const int CredentialIdFieldNumber = 2;
  private int credentialId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CredentialId {
    get { return credentialId_; }
    set {
      credentialId_ = value;
    }
  }

  /// <summary>Field number for the "ip_range_credentials_id" field.</summary>
  public const int IpRangeCredentialsIdFieldNumber = 3;
  /// <summary>
  /// The only 64-bit field here, so it is written and read as an int64 varint under tag 24 rather
  /// than an int32.
  /// </summary>
  private long ipRangeCredentialsId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public long IpRangeCredentialsId {
    get { return ipRangeCredentialsId_; }
    set {
      ipRangeCredentialsId_ = value;
    }
  }

  /// <summary>Field number for the "priority" field.</summary>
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

  /// <summary>Field number for the "scanning_target_cloud_id" field.</summary>
  public const int ScanningTargetCloudIdFieldNumber = 5;
  /// <summary>
  /// Null means absent. An empty NullableString instance is not the same thing: it is still written
  /// as a tag plus a zero length byte, and it compares unequal to null in Equals.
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

  /// <summary>Field number for the "credential_cloud_id" field.</summary>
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
    return Equals(other as IpScanRangeCredential);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(IpScanRangeCredential other) {
    // Null is never equal and the same reference always is; only after these two shortcuts are the
    // fields compared one by one.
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
    // object.Equals is true when both are null, false when only one is, and otherwise defers to
    // NullableString's own Equals.
    if (!object.Equals(ScanningTargetCloudId, other.ScanningTargetCloudId)) return false;
    if (!object.Equals(CredentialCloudId, other.CredentialCloudId)) return false;
    // Two messages whose known fields all match still differ if they carried different unknown
    // fields.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    // Fields at their default add nothing, which keeps the hash in line with Equals. Example:
    // IpScanRangeId 5 with all else default gives 1 ^ 5 = 4, since an int's hash code is its own
    // value.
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
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override string ToString() {
    // Produces JSON text meant for logs and debugging, not for parsing back.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // Hands the stream's buffer over to InternalWriteTo below.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Each field goes out as a one-byte tag, (field number << 3) | wire type, then its value, in
    // ascending field order; zero values are skipped. Tag 8 is field 1 as a varint, 1 << 3 | 0.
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
      // 42 is field 5 with wire type 2, 5 << 3 | 2: a length-prefixed sub-message.
      output.WriteRawTag(42);
      output.WriteMessage(ScanningTargetCloudId);
    }
    if (credentialCloudId_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(CredentialCloudId);
    }
    if (_unknownFields != null) {
      // Unknown fields go last, after all the known ones.
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    // Mirrors InternalWriteTo field for field, since the library uses this figure for length
    // prefixes. The 1 is the tag byte, enough for field numbers up to 15. Example: IpScanRangeId =
    // 300 needs a 2-byte varint, so it adds 3; a negative int32 is sign-extended and takes 10
    // bytes plus the tag.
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
      // ComputeMessageSize counts the length prefix as well as the body of the sub-message.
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
  public void MergeFrom(IpScanRangeCredential other) {
    // Merging null changes nothing.
    if (other == null) {
      return;
    }
    // Scalars are overwritten only when the source is non-zero, so a merge can never reset a value
    // back to zero.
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
    // Sub-messages are merged field by field into the existing instance rather than replaced; an
    // empty one is created first when this side is null.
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
    // Unknown fields from both sides are combined rather than replaced.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // Reads to the end of the stream, merging into the current values instead of clearing them
    // first.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop. A field seen twice keeps the
    // last scalar value, while a sub-message seen twice is merged into one.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag not matched below, including a known field number arriving with an unexpected
          // wire type, is kept here instead of being dropped.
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
          // Creates the sub-message on first sight so ReadMessage has an instance to fill; a later
          // occurrence merges into the same one.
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

#endregion


#pragma warning restore 1591, 0612, 3021
