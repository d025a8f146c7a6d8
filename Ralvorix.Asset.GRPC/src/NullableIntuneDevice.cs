/*
 * Wraps an optional IntuneDevice in a oneof named "kind" that has a single member, so a message
 * can carry either a device or an explicit absence, which KindCase tells apart. The Data setter
 * keeps the value field kind_ and the case field kindCase_ in step. Copying, merging, equality,
 * hashing, sizing and writing all branch on kindCase_ rather than on whether kind_ is null.
 * Parsing runs from Parser through MergeFrom(CodedInputStream) into InternalMergeFrom, which
 * merges repeated device fields into one. Unrecognised fields are kept in _unknownFields and
 * written back out, so they survive a round trip.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {

#region Messages
/// <summary>
///Data container with a null option
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
public sealed partial class NullableIntuneDevice : pb::IMessage<NullableIntuneDevice>
    , pb::IBufferMessage
{
  /// <summary>
  /// The factory builds each parsed instance through the public constructor, so OnConstruction runs
  /// for parsed messages too.
  /// </summary>
  private static readonly pb::MessageParser<NullableIntuneDevice> _parser = new pb::MessageParser<NullableIntuneDevice>(() => new NullableIntuneDevice());
  /// <summary>
  /// Stays null until an unrecognised field is read or merged in, which is why hashing, sizing and
  /// writing check it for null first.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<NullableIntuneDevice> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Picks this message's descriptor by its position among the message types of the generated
    // file descriptor.
    get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[37]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public NullableIntuneDevice() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public NullableIntuneDevice(NullableIntuneDevice other) : this() {
    // The device is cloned, so the copy and the source never share one IntuneDevice instance. When
    // the case is None, both oneof fields keep their defaults.
    switch (other.KindCase) {
      case KindOneofCase.Data:
        Data = other.Data.Clone();
        break;
    }

    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public NullableIntuneDevice Clone() {
    return new NullableIntuneDevice(this);
  }

  /// <summary>Field number for the "data" field.</summary>
  public const int DataFieldNumber = 1;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Asset.GRPC.IntuneDevice Data {
    // When no device is set, reading Data returns null instead of throwing.
    get { return kindCase_ == KindOneofCase.Data ? (global::Ralvorix.Asset.GRPC.IntuneDevice) kind_ : null; }
    set {
      kind_ = value;
      // Assigning null has the same effect as ClearKind: the case drops back to None.
      kindCase_ = value == null ? KindOneofCase.None : KindOneofCase.Data;
    }
  }

  /// <summary>
  /// Holds the current oneof value as an untyped object, and only the Data property casts it back.
  /// </summary>
  private object kind_;
  /// <summary>Enum of possible cases for the "kind" oneof.</summary>
  public enum KindOneofCase {
    None = 0,
    Data = 1,
  }
  private KindOneofCase kindCase_ = KindOneofCase.None;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public KindOneofCase KindCase {
    get { return kindCase_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void ClearKind() {
    kindCase_ = KindOneofCase.None;
    kind_ = null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as NullableIntuneDevice);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(NullableIntuneDevice other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // When both sides are None, Data is null on both and compares equal, so the following KindCase
    // check decides the result.
    if (!object.Equals(Data, other.Data)) return false;
    if (KindCase != other.KindCase) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    // The parts are combined with XOR. For example, with no device and no unknown fields the
    // result is 1 ^ 0 = 1.
    if (kindCase_ == KindOneofCase.Data) hash ^= Data.GetHashCode();
    hash ^= (int) kindCase_;
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage routes to InternalWriteTo below through the IBufferMessage interface.
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (kindCase_ == KindOneofCase.Data) {
      // Tag 10 is field number 1 shifted left by three bits (8), OR wire type 2
      // (length-delimited).
      output.WriteRawTag(10);
      output.WriteMessage(Data);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    int size = 0;
    if (kindCase_ == KindOneofCase.Data) {
      // Counts one byte for tag 10 plus the length-prefixed device. For example, a device that
      // encodes to 5 bytes gives 1 + (1 + 5) = 7.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Data);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(NullableIntuneDevice other) {
    if (other == null) {
      return;
    }
    switch (other.KindCase) {
      case KindOneofCase.Data:
        // A device already present is merged field by field instead of being replaced. When none
        // is present, an empty device is created first so that the merge has a target.
        if (Data == null) {
          Data = new global::Ralvorix.Asset.GRPC.IntuneDevice();
        }
        Data.MergeFrom(other.Data);
        break;
    }

    // Unknown fields from the other message are added to this message's own.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // ReadRawMessage routes to InternalMergeFrom below, so both parsing entry points share one
    // decoding loop.
    input.ReadRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or of the enclosing length-limited message, and
    // that ends the loop.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Any tag other than 10 is kept rather than dropped, so a newer sender's fields are
          // written back unchanged.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          global::Ralvorix.Asset.GRPC.IntuneDevice subBuilder = new global::Ralvorix.Asset.GRPC.IntuneDevice();
          // When field 1 appears more than once, the existing device is copied into a fresh
          // builder and the new bytes are merged on top. Assigning the builder then swaps in a new
          // instance, so a reference to the earlier device is not changed.
          if (kindCase_ == KindOneofCase.Data) {
            subBuilder.MergeFrom(Data);
          }
          input.ReadMessage(subBuilder);
          Data = subBuilder;
          break;
        }
      }
    }
  }
}
#endregion

}

#endregion Designer generated code
