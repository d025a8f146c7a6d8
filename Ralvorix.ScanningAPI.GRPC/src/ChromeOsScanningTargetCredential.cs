/*
 * Defines a protobuf message that links a scanning target to a credential with four int32
 * ids/priority fields and two optional NullableString sub-messages. Callers build or copy
 * instances, then encode them through WriteTo and CalculateSize, or decode them with Parser or
 * MergeFrom, which feed the buffer-based InternalWriteTo and InternalMergeFrom. Those two paths
 * must stay in step: the tags written for each field number are the same ones the parse switch
 * matches. Any tag it does not recognise is kept in _unknownFields and written back out, so fields
 * from a newer schema survive a read-then-write round trip.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public sealed class ChromeOsScanningTargetCredential : pb::IMessage<ChromeOsScanningTargetCredential>
      , pb::IBufferMessage
  {
    /// <summary>
    /// A single parser is shared by all callers; its factory lambda gives each parse a fresh empty
    /// instance to merge into.
    /// </summary>
    private static readonly pb::MessageParser<ChromeOsScanningTargetCredential> _parser = new pb::MessageParser<ChromeOsScanningTargetCredential>(() => new ChromeOsScanningTargetCredential());
    /// <summary>
    /// Stays null until parsing or merging meets an unrecognised field; Equals, GetHashCode,
    /// CalculateSize and InternalWriteTo all include it when present.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<ChromeOsScanningTargetCredential> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up the schema description by position in the reflection class's message list, so
      // this index must match where the message sits in that list.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[25]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ChromeOsScanningTargetCredential() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ChromeOsScanningTargetCredential(ChromeOsScanningTargetCredential other) : this() {
      // The int fields are value types, so plain assignment already gives the copy its own values.
      scanningTargetCredentialId_ = other.scanningTargetCredentialId_;
      scanningTargetId_ = other.scanningTargetId_;
      credId_ = other.credId_;
      priority_ = other.priority_;
      // Sub-messages are cloned rather than shared, so changing the copy's cloud ids cannot affect
      // the source; null stays null.
      scanningTargetCloudId_ = other.scanningTargetCloudId_ != null ? other.scanningTargetCloudId_.Clone() : null;
      credentialCloudId_ = other.credentialCloudId_ != null ? other.credentialCloudId_.Clone() : null;
      // Unknown fields are cloned as well, so the copy re-emits them exactly as the source would.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ChromeOsScanningTargetCredential Clone() {
      return new ChromeOsScanningTargetCredential(this);
    }

    /// <summary>Field number for the "scanningTargetCredentialId" field.</summary>
    public const int ScanningTargetCredentialIdFieldNumber = 1;
    /// <summary>
    /// A value of 0 is the proto3 default and is treated as absent: it is skipped on write, left
    /// out of the hash and never overwrites a value in MergeFrom.
    /// </summary>
    private int scanningTargetCredentialId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int ScanningTargetCredentialId {
      get { return scanningTargetCredentialId_; }
      set {
        scanningTargetCredentialId_ = value;
      }
    }

    /// <summary>Field number for the "scanningTargetId" field.</summary>
    public const int ScanningTargetIdFieldNumber = 2;
    private int scanningTargetId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int ScanningTargetId {
      get { return scanningTargetId_; }
      set {
        scanningTargetId_ = value;
      }
    }

    /// <summary>Field number for the "credId" field.</summary>
    public const int CredIdFieldNumber = 3;
    private int credId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CredId {
      get { return credId_; }
      set {
        credId_ = value;
      }
    }

    /// <summary>Field number for the "priority" field.</summary>
    public const int PriorityFieldNumber = 4;
    private int priority_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int Priority {
      get { return priority_; }
      set {
        priority_ = value;
      }
    }

    /// <summary>Field number for the "scanningTargetCloudId" field.</summary>
    public const int ScanningTargetCloudIdFieldNumber = 5;
    /// <summary>
    /// Null here means the field is absent, which differs from a present but empty NullableString:
    /// only a non-null value is written, hashed or merged.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString scanningTargetCloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ScanningTargetCloudId {
      get { return scanningTargetCloudId_; }
      set {
        scanningTargetCloudId_ = value;
      }
    }

    /// <summary>Field number for the "credentialCloudId" field.</summary>
    public const int CredentialCloudIdFieldNumber = 6;
    private global::Ralvorix.Stream.GRPC.NullableString credentialCloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CredentialCloudId {
      get { return credentialCloudId_; }
      set {
        credentialCloudId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as ChromeOsScanningTargetCredential);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(ChromeOsScanningTargetCredential other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Scalar fields are compared first, as cheap early exits before the sub-message comparisons.
      if (ScanningTargetCredentialId != other.ScanningTargetCredentialId) return false;
      if (ScanningTargetId != other.ScanningTargetId) return false;
      if (CredId != other.CredId) return false;
      if (Priority != other.Priority) return false;
      // object.Equals returns true when both sides are null and calls the sub-message's own Equals
      // otherwise, so absent matches only absent.
      if (!object.Equals(ScanningTargetCloudId, other.ScanningTargetCloudId)) return false;
      if (!object.Equals(CredentialCloudId, other.CredentialCloudId)) return false;
      // Two messages with equal known fields still differ if one carries unknown fields the other
      // lacks.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Hashes are combined with XOR, and Int32.GetHashCode returns the value itself, so
      // ScanningTargetCredentialId 1 and ScanningTargetId 1 turn hash 1 into 0 and back into 1;
      // equal values can cancel out.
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
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Produces JSON text meant for logs and debugging, not for wire exchange.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage hands encoding to InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (ScanningTargetCredentialId != 0) {
        // Tag 8 is field number 1 shifted left three bits with wire type 0 (varint): 1 << 3 | 0.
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
        // Tag 42 is field 5 with wire type 2 (length-delimited): 5 << 3 | 2. WriteMessage puts the
        // sub-message's length before its bytes.
        output.WriteRawTag(42);
        output.WriteMessage(ScanningTargetCloudId);
      }
      if (credentialCloudId_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(CredentialCloudId);
      }
      if (_unknownFields != null) {
        // Unknown fields are written last, after the known fields in field-number order.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must count exactly the bytes that InternalWriteTo emits, field for field, because the
      // result is used as the length prefix when this message is nested in another.
      int size = 0;
      if (ScanningTargetCredentialId != 0) {
        // One byte for the tag plus the varint value; for example 300 encodes as 2 varint bytes,
        // giving 3, while any negative int32 takes 10 varint bytes, giving 11.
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
        // ComputeMessageSize includes the length prefix as well as the sub-message body.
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
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(ChromeOsScanningTargetCredential other) {
      // A null source leaves this instance unchanged instead of throwing.
      if (other == null) {
        return;
      }
      // Non-zero scalars from the source overwrite this instance's values; zeros count as unset
      // and keep the current value.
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
        // A missing sub-message is created first, so the source's fields are merged into it field
        // by field instead of replacing a whole existing value.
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
      // Unknown fields from both messages are combined, so neither set is lost.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage hands decoding to InternalMergeFrom below; fields already set are kept
      // unless the input overwrites them.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or at the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags, including a known field number sent with an unexpected wire type,
            // are stored, not dropped, so they can be written back out.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // When a scalar field occurs more than once in the input, the last value wins.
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
            // The sub-message is created only on first sight; if the field appears again,
            // ReadMessage merges into the same instance, matching MergeFrom's behaviour.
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
