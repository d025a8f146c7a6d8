/*
 * Holds a record of five optional NullableString fields, numbered 1 to 5 and named for a logon's
 * id, time, domain, user name and IP address, and converts it to and from the protocol buffers
 * binary format. Each field is null until set or read, and only non-null fields are written,
 * sized, hashed and merged. Writing goes from WriteTo into InternalWriteTo, and parsing goes from
 * Parser or MergeFrom(CodedInputStream) into InternalMergeFrom. Both paths carry fields this class
 * does not recognize through _unknownFields, so those fields survive a read and write round trip.
 * CalculateSize and InternalWriteTo must cover the same fields in the same way, because a parent
 * message uses the computed size as this message's length prefix.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

  /// <summary>
  /// Implementing IBufferMessage lets the library call the ref-context InternalWriteTo and
  /// InternalMergeFrom directly instead of going through a stream.
  /// </summary>
  public sealed class LogonInfo : pb::IMessage<LogonInfo>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared static parser, where each parse starts from a new empty instance made by the factory
    /// lambda.
    /// </summary>
    private static readonly pb::MessageParser<LogonInfo> _parser = new pb::MessageParser<LogonInfo>(() => new LogonInfo());
    /// <summary>
    /// Keeps the tag and value data for field numbers this class does not handle. It stays null
    /// until such a field is read or merged in, and it is written back after the known fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<LogonInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the schema up by its position in AssetReflection's list of message types, so the
      // index has to match this message's place in that list.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[597]; }
    }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public LogonInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public LogonInfo(LogonInfo other) : this() {
      // Calls Clone on each set field instead of sharing the reference. Unset fields stay null, so
      // the copy writes exactly the same fields as the source.
      logonInfoId_ = other.logonInfoId_ != null ? other.logonInfoId_.Clone() : null;
      logonTime_ = other.logonTime_ != null ? other.logonTime_.Clone() : null;
      domain_ = other.domain_ != null ? other.domain_.Clone() : null;
      userName_ = other.userName_ != null ? other.userName_.Clone() : null;
      ipAddress_ = other.ipAddress_ != null ? other.ipAddress_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public LogonInfo Clone() {
      return new LogonInfo(this);
    }

    /// <summary>Field number for the "logonInfoId" field.</summary>
    public const int LogonInfoIdFieldNumber = 1;
    private global::Ralvorix.Stream.GRPC.NullableString logonInfoId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LogonInfoId {
      get { return logonInfoId_; }
      // There is no null check, so assigning null clears the field, which then drops out of
      // writing, sizing, hashing and merging. The same holds for the other four setters.
      set {
        logonInfoId_ = value;
      }
    }

    /// <summary>Field number for the "logonTime" field.</summary>
    public const int LogonTimeFieldNumber = 2;
    private global::Ralvorix.Stream.GRPC.NullableString logonTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LogonTime {
      get { return logonTime_; }
      set {
        logonTime_ = value;
      }
    }

    /// <summary>Field number for the "domain" field.</summary>
    public const int DomainFieldNumber = 3;
    private global::Ralvorix.Stream.GRPC.NullableString domain_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Domain {
      get { return domain_; }
      set {
        domain_ = value;
      }
    }

    /// <summary>Field number for the "userName" field.</summary>
    public const int UserNameFieldNumber = 4;
    private global::Ralvorix.Stream.GRPC.NullableString userName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString UserName {
      get { return userName_; }
      set {
        userName_ = value;
      }
    }

    /// <summary>Field number for the "ipAddress" field.</summary>
    public const int IpAddressFieldNumber = 5;
    private global::Ralvorix.Stream.GRPC.NullableString ipAddress_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString IpAddress {
      get { return ipAddress_; }
      set {
        ipAddress_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as LogonInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(LogonInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two unset fields as equal, but an unset field and a set, empty
      // NullableString count as different, because presence is part of the value.
      if (!object.Equals(LogonInfoId, other.LogonInfoId)) return false;
      if (!object.Equals(LogonTime, other.LogonTime)) return false;
      if (!object.Equals(Domain, other.Domain)) return false;
      if (!object.Equals(UserName, other.UserName)) return false;
      if (!object.Equals(IpAddress, other.IpAddress)) return false;
      // Unknown fields are compared too, so two messages with the same known fields but different
      // unrecognized data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each set field and of the unknown fields. Unset fields
      // contribute nothing, which keeps the hash in step with Equals treating them as absent.
      int hash = 1;
      if (logonInfoId_ != null) hash ^= LogonInfoId.GetHashCode();
      if (logonTime_ != null) hash ^= LogonTime.GetHashCode();
      if (domain_ != null) hash ^= Domain.GetHashCode();
      if (userName_ != null) hash ^= UserName.GetHashCode();
      if (ipAddress_ != null) hash ^= IpAddress.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Renders the message as JSON text for logs and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage calls InternalWriteTo below with a write context over the stream.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (logonInfoId_ != null) {
        // Each tag is the field number shifted left three bits and ORed with wire type 2
        // (length-delimited), so (1 << 3) | 2 = 10, and likewise 18, 26, 34 and 42 for fields 2 to
        // 5. WriteMessage then writes the nested length followed by the body.
        output.WriteRawTag(10);
        output.WriteMessage(LogonInfoId);
      }
      if (logonTime_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(LogonTime);
      }
      if (domain_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Domain);
      }
      if (userName_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(UserName);
      }
      if (ipAddress_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(IpAddress);
      }
      // Unknown fields go last, after the known fields in field-number order.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // The total must equal the number of bytes InternalWriteTo emits for the same state.
      int size = 0;
      if (logonInfoId_ != null) {
        // Adds one byte for the tag, since tags 10 to 42 are below 128 and fit in one varint byte.
        // ComputeMessageSize supplies the nested length prefix plus the body, so a NullableString
        // with a 5-byte body adds 1 + 1 + 5 = 7.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LogonInfoId);
      }
      if (logonTime_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LogonTime);
      }
      if (domain_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Domain);
      }
      if (userName_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UserName);
      }
      if (ipAddress_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IpAddress);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(LogonInfo other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      if (other.logonInfoId_ != null) {
        // An empty target is created first so the source's values merge into an object this
        // message owns rather than taking the source's instance. A field already set here is
        // merged into, not replaced, and a field unset in the source leaves this side untouched.
        if (logonInfoId_ == null) {
          LogonInfoId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LogonInfoId.MergeFrom(other.LogonInfoId);
      }
      if (other.logonTime_ != null) {
        if (logonTime_ == null) {
          LogonTime = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LogonTime.MergeFrom(other.LogonTime);
      }
      if (other.domain_ != null) {
        if (domain_ == null) {
          Domain = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Domain.MergeFrom(other.Domain);
      }
      if (other.userName_ != null) {
        if (userName_ == null) {
          UserName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        UserName.MergeFrom(other.UserName);
      }
      if (other.ipAddress_ != null) {
        if (ipAddress_ == null) {
          IpAddress = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        IpAddress.MergeFrom(other.IpAddress);
      }
      // Combines both sets of unknown fields so that data from either side is kept.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage routes to InternalMergeFrom. Existing field values are merged into, so
      // reusing an instance combines old and new data rather than resetting it.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag yields 0 at the end of the input or at the limit of the current nested message,
      // which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not matched below is kept in _unknownFields instead of causing a failure.
            // This includes a known field number with another wire type, such as field 1 with wire
            // type 0, which gives (1 << 3) | 0 = 8.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If tag 10 appears twice, the second payload merges into the object built from the
            // first instead of replacing it. The other four cases behave the same way.
            if (logonInfoId_ == null) {
              LogonInfoId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LogonInfoId);
            break;
          }
          case 18: {
            if (logonTime_ == null) {
              LogonTime = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LogonTime);
            break;
          }
          case 26: {
            if (domain_ == null) {
              Domain = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Domain);
            break;
          }
          case 34: {
            if (userName_ == null) {
              UserName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(UserName);
            break;
          }
          case 42: {
            if (ipAddress_ == null) {
              IpAddress = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(IpAddress);
            break;
          }
        }
      }
    }
  }
}

#endregion
