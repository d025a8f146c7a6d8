/*
 * Stores a protobuf message with three scalar fields (a string Context, a 64-bit Total and a
 * string SyncedAt) and implements the Google.Protobuf message contract for it. WriteTo hands off
 * to InternalWriteTo, which writes only fields that are not at their default value. CalculateSize
 * applies the same skip rules to predict the encoded byte count. Parser and
 * MergeFrom(CodedInputStream) lead to InternalMergeFrom, which dispatches on wire tags.
 * Unrecognised fields are kept in _unknownFields, and equality, hashing, cloning and merging all
 * count them as message state so they survive a round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Sync.GRPC {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class PendingChanges : pb::IMessage<PendingChanges>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One shared parser whose factory creates an empty instance for each parse.
    /// </summary>
    private static readonly pb::MessageParser<PendingChanges> _parser = new pb::MessageParser<PendingChanges>(() => new PendingChanges());
    /// <summary>
    /// Stays null until an unrecognised tag is read or merged in, so every use below checks for
    /// null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<PendingChanges> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 14 is this message's position among the message types in the generated file
      // descriptor.
      get { return global::Ralvorix.Sync.GRPC.SyncReflection.Descriptor.MessageTypes[14]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public PendingChanges() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public PendingChanges(PendingChanges other) : this() {
      context_ = other.context_;
      total_ = other.total_;
      syncedAt_ = other.syncedAt_;
      // The string fields can be shared because strings are immutable, but the unknown-field set
      // is cloned so the copy does not alias it.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public PendingChanges Clone() {
      return new PendingChanges(this);
    }

    /// <summary>Field number for the "context" field.</summary>
    public const int ContextFieldNumber = 1;
    private string context_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string Context {
      get { return context_; }
      set {
        // CheckNotNull throws on null, so context_ is never null and the Length checks elsewhere
        // need no null guard.
        context_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "total" field.</summary>
    public const int TotalFieldNumber = 2;
    private long total_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public long Total {
      get { return total_; }
      set {
        total_ = value;
      }
    }

    /// <summary>Field number for the "synced_at" field.</summary>
    public const int SyncedAtFieldNumber = 3;
    private string syncedAt_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string SyncedAt {
      get { return syncedAt_; }
      set {
        // Same rule as Context: a null assignment throws rather than being stored.
        syncedAt_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as PendingChanges);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(PendingChanges other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Context != other.Context) return false;
      if (Total != other.Total) return false;
      if (SyncedAt != other.SyncedAt) return false;
      // Two messages with equal known fields still differ if their preserved unknown fields
      // differ.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Default values are skipped, so a field left at "" or 0 contributes nothing; this keeps the
      // hash consistent with Equals, since equal messages hash the same.
      if (Context.Length != 0) hash ^= Context.GetHashCode();
      if (Total != 0L) hash ^= Total.GetHashCode();
      if (SyncedAt.Length != 0) hash ^= SyncedAt.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (Context.Length != 0) {
        // Tag 10 is field 1 with wire type 2 (length-delimited), computed as (1 << 3) | 2.
        output.WriteRawTag(10);
        output.WriteString(Context);
      }
      if (Total != 0L) {
        // Tag 16 is field 2 with wire type 0 (varint), computed as (2 << 3) | 0.
        output.WriteRawTag(16);
        output.WriteInt64(Total);
      }
      if (SyncedAt.Length != 0) {
        // Tag 26 is field 3 with wire type 2, computed as (3 << 3) | 2.
        output.WriteRawTag(26);
        output.WriteString(SyncedAt);
      }
      if (_unknownFields != null) {
        // Unknown fields are written last, after the known fields, in their preserved form.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (Context.Length != 0) {
        // Each tag here fits in one byte because the field numbers are below 16. For example,
        // Context "abc" costs 1 + (1 length byte + 3) = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Context);
      }
      if (Total != 0L) {
        // Int64 is a plain varint, so Total 300 costs 1 + 2 = 3 bytes, and any negative value
        // takes 10 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Total);
      }
      if (SyncedAt.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SyncedAt);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(PendingChanges other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so an empty string or zero in other can never clear a
      // value already set here.
      if (other.Context.Length != 0) {
        Context = other.Context;
      }
      if (other.Total != 0L) {
        Total = other.Total;
      }
      if (other.SyncedAt.Length != 0) {
        SyncedAt = other.SyncedAt;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not matched below, including a known field number arriving with a different
            // wire type, is kept rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If a field appears more than once in the input, the last occurrence wins because
            // each read simply assigns.
            Context = input.ReadString();
            break;
          }
          case 16: {
            Total = input.ReadInt64();
            break;
          }
          case 26: {
            SyncedAt = input.ReadString();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
