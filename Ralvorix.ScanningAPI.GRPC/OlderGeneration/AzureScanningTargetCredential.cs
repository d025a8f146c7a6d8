/*
 * Holds one link record as a protobuf message: four int32 fields, two optional NullableString
 * sub-messages, and any input the parser did not recognise. Values come in through the property
 * setters, the copy constructor, MergeFrom with another instance, or the static Parser, which
 * fills a fresh instance through InternalMergeFrom. Values go out through InternalWriteTo, and
 * CalculateSize must predict its byte count exactly. Everywhere in the class, an int of zero and a
 * null sub-message count as unset, so they are not written, sized, hashed or merged over existing
 * values.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {

  /// <summary>
  /// Implementing IBufferMessage lets WriteRawMessage and ReadRawMessage call InternalWriteTo and
  /// InternalMergeFrom directly. The public WriteTo and MergeFrom(CodedInputStream) only hand off
  /// to them.
  /// </summary>
  public sealed class AzureScanningTargetCredential : pb::IMessage<AzureScanningTargetCredential>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One parser is shared by all callers. Its factory gives each parse a new empty instance,
    /// which InternalMergeFrom then fills.
    /// </summary>
    private static readonly pb::MessageParser<AzureScanningTargetCredential> _parser = new pb::MessageParser<AzureScanningTargetCredential>(() => new AzureScanningTargetCredential());
    /// <summary>
    /// Collects tags read from input that match no case in InternalMergeFrom. It stays null until
    /// such a tag appears, and it is written, sized, compared and hashed along with the known
    /// fields, so unrecognised data survives a read and write round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AzureScanningTargetCredential> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is found by position 18 in ScanningReflection's message list, so that
      // position must stay in step with the order of messages in the file descriptor.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[18]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AzureScanningTargetCredential() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AzureScanningTargetCredential(AzureScanningTargetCredential other) : this() {
      // The ints are copied by value. The two sub-messages below are deep-cloned, so editing the
      // copy's cloud ids never changes the source. A null stays null rather than becoming an empty
      // message, which keeps "unset" distinct from "set but empty".
      azureScanningTargetCredentialId_ = other.azureScanningTargetCredentialId_;
      azureScanningTargetId_ = other.azureScanningTargetId_;
      credentialId_ = other.credentialId_;
      priority_ = other.priority_;
      ScanningTargetCloudId = other.scanningTargetCloudId_ != null ? other.ScanningTargetCloudId.Clone() : null;
      CredentialCloudId = other.credentialCloudId_ != null ? other.CredentialCloudId.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AzureScanningTargetCredential Clone() {
      return new AzureScanningTargetCredential(this);
    }

    /// <summary>Field number for the "azureScanningTargetCredentialId" field.</summary>
    public const int AzureScanningTargetCredentialIdFieldNumber = 1;
    /// <summary>
    /// Zero is both the default and the unset marker. A value of 0 is left out of the output, so a
    /// receiver cannot tell an explicit 0 from an absent field.
    /// </summary>
    private int azureScanningTargetCredentialId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AzureScanningTargetCredentialId {
      get { return azureScanningTargetCredentialId_; }
      set {
        azureScanningTargetCredentialId_ = value;
      }
    }

    /// <summary>Field number for the "azureScanningTargetId" field.</summary>
    public const int AzureScanningTargetIdFieldNumber = 2;
    private int azureScanningTargetId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AzureScanningTargetId {
      get { return azureScanningTargetId_; }
      set {
        azureScanningTargetId_ = value;
      }
    }

    /// <summary>Field number for the "credentialId" field.</summary>
    public const int CredentialIdFieldNumber = 3;
    private int credentialId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CredentialId {
      get { return credentialId_; }
      set {
        credentialId_ = value;
      }
    }

    /// <summary>Field number for the "priority" field.</summary>
    public const int PriorityFieldNumber = 4;
    private int priority_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Priority {
      get { return priority_; }
      set {
        priority_ = value;
      }
    }

    /// <summary>Field number for the "scanningTargetCloudId" field.</summary>
    public const int ScanningTargetCloudIdFieldNumber = 5;
    /// <summary>
    /// Null means absent. Any instance, even an empty one, is written with its tag and takes part
    /// in Equals and GetHashCode.
    /// </summary>
    private global::Ralvorix.ScanningAPI.GRPC.NullableString scanningTargetCloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString ScanningTargetCloudId {
      get { return scanningTargetCloudId_; }
      set {
        scanningTargetCloudId_ = value;
      }
    }

    /// <summary>Field number for the "credentialCloudId" field.</summary>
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
      // The cast yields null for any other type, and the typed overload turns null into false.
      return Equals(other as AzureScanningTargetCredential);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AzureScanningTargetCredential other) {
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
      // object.Equals returns true when both are null, false when only one is, and otherwise
      // defers to NullableString's own Equals.
      if (!object.Equals(ScanningTargetCloudId, other.ScanningTargetCloudId)) return false;
      if (!object.Equals(CredentialCloudId, other.CredentialCloudId)) return false;
      // Unknown fields must match too, so two messages with the same known values but different
      // unrecognised data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only the fields that are set, so equal messages always hash alike.
      // For example, with only CredentialId = 5 set, the hash is 1 ^ 5 = 4.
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
    public override string ToString() {
      // Produces JSON text meant for logs and debugging, not for the wire.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each field is written as a tag followed by its value, where tag = field number × 8 + wire
      // type. So 8 is field 1 as a varint (type 0), and 42 is field 5 as length-delimited (5 × 8 +
      // 2). Fields go out in ascending number order and only when set.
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
      if (scanningTargetCloudId_ != null) {
        output.WriteRawTag(42);
        // WriteMessage writes the sub-message's length before its bytes.
        output.WriteMessage(ScanningTargetCloudId);
      }
      if (credentialCloudId_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(CredentialCloudId);
      }
      if (_unknownFields != null) {
        // Unknown fields go last, in the form they were read.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must agree byte for byte with InternalWriteTo. Each "1 +" is the one-byte tag, which is
      // enough because every field number here is below 16. For example, Priority = 300 costs 1 +
      // 2 = 3 bytes, since 300 needs two varint bytes; a negative int32 takes 10 value bytes.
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
        // ComputeMessageSize counts the length prefix as well as the sub-message's own bytes.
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
    public void MergeFrom(AzureScanningTargetCredential other) {
      // Merging from null does nothing.
      if (other == null) {
        return;
      }
      // A scalar in other overwrites ours only when it is non-zero, so a merge can never reset a
      // field to 0.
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
      if (other.scanningTargetCloudId_ != null) {
        // The sub-message is merged field by field into our instance rather than replaced. A new
        // instance is made first when ours is null, so other's object is never shared.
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
      // Unknown fields from other are added to ours.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the enclosing length-limited message,
      // which ends the loop. If a scalar tag appears more than once, the last value wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed, including a known field number sent with a different wire type,
            // is kept in the unknown-field set rather than rejected.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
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
            // Repeated occurrences of field 5 merge into the same instance instead of replacing
            // it.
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
  }

}

#endregion Designer generated code
