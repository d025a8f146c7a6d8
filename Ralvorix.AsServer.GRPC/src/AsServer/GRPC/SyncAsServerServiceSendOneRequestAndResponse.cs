/*
 * Defines the two protobuf messages used by SyncAsServerService. The request carries an optional
 * AsServer inside the "Entity" oneof, an EntityName string and a Headers message; the response
 * carries a single Message string. Each class sizes itself with CalculateSize, writes itself with
 * InternalWriteTo and parses with a tag-driven loop in InternalMergeFrom. Fields at their default
 * value (empty string, null message, oneof case None) are skipped on the wire, so an all-default
 * message serializes to zero bytes. Tags the class does not recognize are kept in _unknownFields
 * and written back out, so they survive a parse-and-resend round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.AsServer.GRPC {
#region Messages
/// <summary>
///Generated request.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
public sealed class SyncAsServerServiceSendOneRequest : pb::IMessage<SyncAsServerServiceSendOneRequest>
    , pb::IBufferMessage
{
  /// <summary>
  /// A single shared parser whose factory creates a fresh request instance for each parse.
  /// </summary>
  private static readonly pb::MessageParser<SyncAsServerServiceSendOneRequest> _parser = new pb::MessageParser<SyncAsServerServiceSendOneRequest>(() => new SyncAsServerServiceSendOneRequest());
  /// <summary>
  /// Stays null until a field with an unrecognized tag is parsed or merged in. Every method that
  /// uses it checks for null first.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>Field number for the "AsServer" field.</summary>
  public const int AsServerFieldNumber = 1;
  /// <summary>Field number for the "EntityName" field.</summary>
  public const int EntityNameFieldNumber = 2;
  /// <summary>Field number for the "Headers" field.</summary>
  public const int HeadersFieldNumber = 3;

  /// <summary>
  /// Null means Headers is unset, which is distinct from a present but empty Headers message. Only
  /// a non-null value is serialized.
  /// </summary>
  private global::Ralvorix.Stream.GRPC.Headers headers_;

  /// <summary>
  /// Holds the current value of the Entity oneof. entityCase_ records which field it is, and the
  /// typed getter checks that case before casting.
  /// </summary>
  private object entity_;
  /// <summary>Enum of possible cases for the "Entity" oneof.</summary>
  public enum EntityOneofCase {
    /// <summary>
    /// No Entity field is set, and entity_ is null.
    /// </summary>
    None = 0,
    /// <summary>
    /// This value equals AsServerFieldNumber, so the case number matches the field's wire number.
    /// </summary>
    AsServer = 1,
  }
  private EntityOneofCase entityCase_ = EntityOneofCase.None;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public EntityOneofCase EntityCase {
    get { return entityCase_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void ClearEntity() {
    // Resets the case and the value together, so the getter cannot return a stale object.
    entityCase_ = EntityOneofCase.None;
    entity_ = null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<SyncAsServerServiceSendOneRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Looks the request up at position 4 among the message types of the AsserverReflection file
    // descriptor.
    get { return global::Ralvorix.AsServer.GRPC.AsserverReflection.Descriptor.MessageTypes[4]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public SyncAsServerServiceSendOneRequest() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public SyncAsServerServiceSendOneRequest(SyncAsServerServiceSendOneRequest other) : this() {
    // Strings are immutable, so EntityName is shared between copies, while Headers and AsServer
    // are cloned so the copy can be changed independently.
    entityName_ = other.entityName_;
    headers_ = other.headers_ != null ? other.headers_.Clone() : null;
    switch (other.EntityCase) {
      // AsServer is cloned only when it is the active case. Otherwise the copy keeps
      // EntityOneofCase.None.
      case EntityOneofCase.AsServer:
        AsServer = other.AsServer.Clone();
        break;
    }

    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public SyncAsServerServiceSendOneRequest Clone() {
    return new SyncAsServerServiceSendOneRequest(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.AsServer.GRPC.AsServer AsServer {
    // Returns null whenever another case or no case is active, so reading this property never
    // throws.
    get { return entityCase_ == EntityOneofCase.AsServer ? (global::Ralvorix.AsServer.GRPC.AsServer) entity_ : null; }
    set {
      entity_ = value;
      // Assigning null switches the case to None, which makes null the way to unset the oneof
      // through this setter.
      entityCase_ = value == null ? EntityOneofCase.None : EntityOneofCase.AsServer;
    }
  }

  private string entityName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string EntityName {
    get { return entityName_; }
    set {
      // Rejects null with ArgumentNullException. To clear the field, assign "", its default.
      entityName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Stream.GRPC.Headers Headers {
    get { return headers_; }
    set {
      // Accepts null, which removes Headers from the serialized output.
      headers_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as SyncAsServerServiceSendOneRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(SyncAsServerServiceSendOneRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Compares values rather than references. Two requests built separately with equal contents
    // compare equal.
    if (!object.Equals(AsServer, other.AsServer)) return false;
    if (EntityName != other.EntityName) return false;
    if (!object.Equals(Headers, other.Headers)) return false;
    if (EntityCase != other.EntityCase) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    // XORs the hash of each set field into a seed of 1. An empty EntityName and a null Headers
    // contribute nothing, which keeps the hash consistent with Equals for default values.
    int hash = 1;
    if (entityCase_ == EntityOneofCase.AsServer) hash ^= AsServer.GetHashCode();
    if (EntityName.Length != 0) hash ^= EntityName.GetHashCode();
    if (headers_ != null) hash ^= Headers.GetHashCode();
    // Folds in the oneof case number itself, for example 1 when AsServer is set.
    hash ^= (int) entityCase_;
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
    // Routes through WriteRawMessage, which ends in InternalWriteTo, so the two write paths
    // produce the same bytes.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (entityCase_ == EntityOneofCase.AsServer) {
      // The tag is the field number shifted left by three, OR'ed with wire type 2
      // (length-delimited). Field 1 gives 1*8+2 = 10, field 2 gives 18 and field 3 gives 26.
      output.WriteRawTag(10);
      output.WriteMessage(AsServer);
    }
    // An empty string is the proto3 default and is not written. A receiver therefore reads it back
    // as "".
    if (EntityName.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(EntityName);
    }
    if (headers_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(Headers);
    }
    if (_unknownFields != null) {
      // Unknown fields are written after the known ones, which keeps bytes received from a sender
      // with a newer schema.
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    int size = 0;
    if (entityCase_ == EntityOneofCase.AsServer) {
      // Each set field costs one tag byte plus its length-prefixed body. For example, EntityName
      // "abc" adds 1 + (1 length byte + 3) = 5 bytes.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(AsServer);
    }
    if (EntityName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(EntityName);
    }
    if (headers_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Headers);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(SyncAsServerServiceSendOneRequest other) {
    // Merging from null leaves this message unchanged.
    if (other == null) {
      return;
    }
    // An empty EntityName in other does not overwrite a non-empty one here. Only set fields
    // transfer.
    if (other.EntityName.Length != 0) {
      EntityName = other.EntityName;
    }
    if (other.headers_ != null) {
      // Headers are merged field by field into the existing object. A new one is created only when
      // none is present, so existing header fields not in other are kept.
      if (headers_ == null) {
        Headers = new global::Ralvorix.Stream.GRPC.Headers();
      }
      Headers.MergeFrom(other.Headers);
    }
    // When other has AsServer set, it is merged into any AsServer already here instead of
    // replacing it. When other has no case, the oneof here is left as it is.
    switch (other.EntityCase) {
      case EntityOneofCase.AsServer:
        if (AsServer == null) {
          AsServer = new global::Ralvorix.AsServer.GRPC.AsServer();
        }
        AsServer.MergeFrom(other.AsServer);
        break;
    }

    // Appends other's unknown fields to this message's set. Either side may be null.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // Reuses the same tag loop as InternalMergeFrom, so this method merges parsed values into the
    // existing state instead of resetting it.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Unrecognized tags, including known field numbers with an unexpected wire type, are
          // stored rather than dropped.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          global::Ralvorix.AsServer.GRPC.AsServer subBuilder = new global::Ralvorix.AsServer.GRPC.AsServer();
          // If field 1 appears again, or AsServer was already set before parsing, the new data
          // merges into the existing value, as protobuf requires for embedded messages.
          if (entityCase_ == EntityOneofCase.AsServer) {
            subBuilder.MergeFrom(AsServer);
          }
          input.ReadMessage(subBuilder);
          // Going through the setter also sets entityCase_ to AsServer.
          AsServer = subBuilder;
          break;
        }
        case 18: {
          // If field 2 appears more than once, the last value wins.
          EntityName = input.ReadString();
          break;
        }
        case 26: {
          // A repeated field 3 merges into the same Headers object instead of replacing it.
          if (headers_ == null) {
            Headers = new global::Ralvorix.Stream.GRPC.Headers();
          }
          input.ReadMessage(Headers);
          break;
        }
      }
    }
  }

}

/// <summary>
///Generated response.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
public sealed class SyncAsServerServiceSendOneResponse : pb::IMessage<SyncAsServerServiceSendOneResponse>
    , pb::IBufferMessage
{
  /// <summary>
  /// A shared parser that builds a new response for each parse.
  /// </summary>
  private static readonly pb::MessageParser<SyncAsServerServiceSendOneResponse> _parser = new pb::MessageParser<SyncAsServerServiceSendOneResponse>(() => new SyncAsServerServiceSendOneResponse());
  /// <summary>
  /// Null until an unrecognized tag appears, then carried through copy, merge and write.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>Field number for the "Message" field.</summary>
  public const int MessageFieldNumber = 1;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<SyncAsServerServiceSendOneResponse> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Looks the response up at position 3 among the AsserverReflection message types.
    get { return global::Ralvorix.AsServer.GRPC.AsserverReflection.Descriptor.MessageTypes[3]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public SyncAsServerServiceSendOneResponse() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public SyncAsServerServiceSendOneResponse(SyncAsServerServiceSendOneResponse other) : this() {
    // The string is shared rather than copied, since strings cannot change.
    message_ = other.message_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public SyncAsServerServiceSendOneResponse Clone() {
    return new SyncAsServerServiceSendOneResponse(this);
  }

  private string message_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public string Message {
    get { return message_; }
    set {
      // Null is rejected, so Message is never null and the Length checks below are always safe.
      message_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as SyncAsServerServiceSendOneResponse);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(SyncAsServerServiceSendOneResponse other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // String equality is ordinal, so messages that differ only in case are unequal.
    if (Message != other.Message) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    // An empty Message adds nothing, so a default response hashes to 1 unless it has unknown
    // fields.
    if (Message.Length != 0) hash ^= Message.GetHashCode();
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
    if (Message.Length != 0) {
      // Field 1, wire type 2: 1*8+2 = 10.
      output.WriteRawTag(10);
      output.WriteString(Message);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    int size = 0;
    if (Message.Length != 0) {
      // For example, Message "ok" takes 1 tag byte + 1 length byte + 2 bytes = 4.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Message);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(SyncAsServerServiceSendOneResponse other) {
    if (other == null) {
      return;
    }
    // An empty Message in other never clears a non-empty Message here.
    if (other.Message.Length != 0) {
      Message = other.Message;
    }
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
    // Loops until ReadTag returns 0 at the end of input.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          // A repeated field 1 keeps only the last string read.
          Message = input.ReadString();
          break;
        }
      }
    }
  }

}

#endregion

}

#endregion Designer generated code
