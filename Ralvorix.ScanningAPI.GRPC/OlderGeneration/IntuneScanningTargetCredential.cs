/*
 * Defines a protobuf message of four int32 fields and two optional NullableString sub-messages,
 * and converts it to and from the wire format. It follows the same paths as the target message:
 * WriteTo goes through InternalWriteTo, sized by CalculateSize, and MergeFrom(CodedInputStream)
 * goes through the tag switch in InternalMergeFrom. Zero integers and null sub-messages are left
 * off the wire, so a zero Priority or id reads back the same as one never set. Unrecognised tags
 * are kept in _unknownFields and written back.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {

#region Messages
/// <summary>
/// Settings for target Intune
/// </summary>
public sealed class IntuneScanningTargetCredential : pb::IMessage<IntuneScanningTargetCredential>
    , pb::IBufferMessage
{
  /// <summary>
  /// Shared parser whose factory creates the empty instance that parsing fills through MergeFrom.
  /// </summary>
  private static readonly pb::MessageParser<IntuneScanningTargetCredential> _parser = new pb::MessageParser<IntuneScanningTargetCredential>(() => new IntuneScanningTargetCredential());
  /// <summary>
  /// Holds data read under unhandled tags; null until such a tag is parsed, and included in
  /// copying, equality, hashing, sizing and writing.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<IntuneScanningTargetCredential> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 31 picks this type out of the file descriptor's message list and must stay in step
    // with it.
    get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[31]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public IntuneScanningTargetCredential() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public IntuneScanningTargetCredential(IntuneScanningTargetCredential other) : this() {
    // The four integers are copied by value; each cloud id sub-message is cloned, so the copy owns
    // separate instances, and null stays null.
    intuneScanningTargetCredentialId_ = other.intuneScanningTargetCredentialId_;
    scanningTargetId_ = other.scanningTargetId_;
    credId_ = other.credId_;
    priority_ = other.priority_;
    scanningTargetCloudId_ = other.scanningTargetCloudId_ != null ? other.scanningTargetCloudId_.Clone() : null;
    credentialCloudId_ = other.credentialCloudId_ != null ? other.credentialCloudId_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public IntuneScanningTargetCredential Clone() {
    // Deep copy through the copy constructor.
    return new IntuneScanningTargetCredential(this);
  }

  /// <summary>Field number for the "IntuneScanningTargetCredentialId" field.</summary>
  public const int IntuneScanningTargetCredentialIdFieldNumber = 1;
  private int intuneScanningTargetCredentialId_;
  /// <summary>
  /// id this scanning target
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int IntuneScanningTargetCredentialId {
    get { return intuneScanningTargetCredentialId_; }
    set {
      intuneScanningTargetCredentialId_ = value;
    }
  }

  /// <summary>Field number for the "ScanningTargetId" field.</summary>
  public const int ScanningTargetIdFieldNumber = 2;
  private int scanningTargetId_;
  /// <summary>
  /// Scanning target for this IORC target
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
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
  /// credential used for this target, should be managed cred.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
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
  /// Ordering number for this target, used to test credentials in the right order
  /// </summary>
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
  /// Null means absent and leaves the field off the wire; an empty but non-null NullableString is
  /// still written, with length 0.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.NullableString scanningTargetCloudId_;
  /// <summary>
  /// The azure cloud id for the scanning target
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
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
  /// The azure cloud id for the credential
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Ralvorix.Stream.GRPC.NullableString CredentialCloudId {
    get { return credentialCloudId_; }
    set {
      credentialCloudId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The as cast turns null or a different type into null, which then compares unequal.
    return Equals(other as IntuneScanningTargetCredential);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(IntuneScanningTargetCredential other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // The integers are compared first, then both sub-messages, with the first mismatch returning
    // false.
    if (IntuneScanningTargetCredentialId != other.IntuneScanningTargetCredentialId) return false;
    if (ScanningTargetId != other.ScanningTargetId) return false;
    if (CredId != other.CredId) return false;
    if (Priority != other.Priority) return false;
    // object.Equals makes two nulls equal and null against non-null unequal, and otherwise calls
    // NullableString.Equals.
    if (!object.Equals(ScanningTargetCloudId, other.ScanningTargetCloudId)) return false;
    if (!object.Equals(CredentialCloudId, other.CredentialCloudId)) return false;
    // Messages that differ only in unrecognised tags still compare unequal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // XORs the hashes of non-default fields into a seed of 1. Example: CredId 3 and Priority 3
    // cancel to 1 ^ 3 ^ 3 = 1, matching an empty message, and Equals still tells them apart.
    int hash = 1;
    if (IntuneScanningTargetCredentialId != 0) hash ^= IntuneScanningTargetCredentialId.GetHashCode();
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
  public override string ToString() {
    // JSON text for diagnostics and logging.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage hands control back to InternalWriteTo.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Tags are (field number << 3) | wire type: 8, 16, 24 and 32 are fields 1 to 4 as varints,
    // while 42 = (5 << 3) | 2 and 50 = (6 << 3) | 2 mark the length-delimited sub-messages.
    if (IntuneScanningTargetCredentialId != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(IntuneScanningTargetCredentialId);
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
    // The backing field is tested, so a null sub-message is skipped rather than written.
    if (scanningTargetCloudId_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(ScanningTargetCloudId);
    }
    if (credentialCloudId_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(CredentialCloudId);
    }
    if (_unknownFields != null) {
      // Unknown fields follow the known ones so they survive a round trip.
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must match InternalWriteTo byte for byte; every field number is below 16, so each tag costs
    // one byte.
    int size = 0;
    if (IntuneScanningTargetCredentialId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(IntuneScanningTargetCredentialId);
    }
    if (ScanningTargetId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScanningTargetId);
    }
    if (CredId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CredId);
    }
    if (Priority != 0) {
      // Example: Priority 1 costs 1 + 1 = 2 bytes, Priority 200 costs 1 + 2 = 3, and a negative
      // Priority costs 1 + 10 because int32 varints are sign-extended.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Priority);
    }
    if (scanningTargetCloudId_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ScanningTargetCloudId);
    }
    if (credentialCloudId_ != null) {
      // The computed message size covers the length prefix as well as the contents.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(CredentialCloudId);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(IntuneScanningTargetCredential other) {
    // Merging from null is a no-op.
    if (other == null) {
      return;
    }
    // Only non-zero source values overwrite, so a merge cannot set an id or Priority back to 0.
    if (other.IntuneScanningTargetCredentialId != 0) {
      IntuneScanningTargetCredentialId = other.IntuneScanningTargetCredentialId;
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
      // Creates the sub-message only when this side has none, then merges into it, so existing
      // inner values stay unless the source sets them.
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
    // Unknown fields from the source are appended to this message's set.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    // Parses through ReadRawMessage into InternalMergeFrom, layering the input's fields over the
    // current values.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // The loop ends when ReadTag returns 0 at the end of the input or of the enclosing length
    // limit.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Tags outside the cases, including a known field number sent with the wrong wire type,
          // are kept in _unknownFields.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 8: {
          IntuneScanningTargetCredentialId = input.ReadInt32();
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
          // If the same tag appears more than once, the last value read wins.
          Priority = input.ReadInt32();
          break;
        }
        case 42: {
          // A repeated tag 42 or 50 merges into the sub-message already read instead of replacing
          // it.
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

#endregion

}

#endregion Designer generated code
