/*
 * Defines four protobuf message types: two wrappers whose single field sits in a oneof, and two
 * lists holding repeated MacDiscBurning and MacDisplay messages. In the wrappers, a value that is
 * present but empty can be told apart from an absent one. NullableDalteLorAsset wraps a
 * DalteLorAsset, and NullableMacDiscBurningList wraps a MacDiscBurningList. Each type serializes
 * through WriteTo and parses through its static Parser or MergeFrom; both hand off to the library,
 * which calls back into InternalWriteTo or InternalMergeFrom. CalculateSize must agree byte for
 * byte with what InternalWriteTo emits, because the library uses it for length prefixes. Fields
 * this schema does not know are kept in _unknownFields and written back out after the known field.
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
/// Wraps one optional DalteLorAsset in a one-member oneof. Whether Data is set is tracked by
/// kindCase_ rather than by the content, so a set but empty DalteLorAsset is still written and read
/// back as set.
/// </summary>
public sealed class NullableDalteLorAsset : pb::IMessage<NullableDalteLorAsset>
    , pb::IBufferMessage
{
  /// <summary>
  /// Shared, stateless parser. Its factory makes a fresh empty instance for each parse, which the
  /// library then fills through InternalMergeFrom.
  /// </summary>
  private static readonly pb::MessageParser<NullableDalteLorAsset> _parser = new pb::MessageParser<NullableDalteLorAsset>(() => new NullableDalteLorAsset());
  /// <summary>
  /// Holds fields read from the wire that this type has no case for. It stays null until the first
  /// such field arrives, so every use below either null-checks it or passes it to an
  /// UnknownFieldSet helper.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<NullableDalteLorAsset> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Looks up this type's descriptor by fixed position 176 in the reflection data's message list,
    // so the position must stay in step with that list. Reflection-based code such as the JSON
    // formatter used by ToString goes through it.
    get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[176]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Lets code that holds only the IMessage interface reach the same static descriptor.
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public NullableDalteLorAsset() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public NullableDalteLorAsset(NullableDalteLorAsset other) : this() {
    // Copies the oneof only when it is set. With KindCase None, the new instance keeps its default
    // None case and null kind_.
    switch (other.KindCase) {
      case KindOneofCase.Data:
        // Clones the wrapped message rather than sharing it, so later edits to either copy's Data
        // do not show in the other. Assigning through the Data setter also sets kindCase_ to Data.
        Data = other.Data.Clone();
        break;
    }

    // Keeps the source's unrecognised fields as well, so the copy re-serializes them too.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public NullableDalteLorAsset Clone() {
    // Deep copy through the copy constructor above.
    return new NullableDalteLorAsset(this);
  }

  /// <summary>Field number for the "data" field.</summary>
  public const int DataFieldNumber = 1;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Asset.GRPC.DalteLorAsset Data {
    // Checks kindCase_ before casting kind_, so the getter yields null whenever the oneof is unset
    // rather than failing the cast.
    get { return kindCase_ == KindOneofCase.Data ? (global::Ralvorix.Asset.GRPC.DalteLorAsset) kind_ : null; }
    set {
      kind_ = value;
      // Assigning null clears the oneof instead of storing a null Data case, while assigning any
      // instance, even an empty one, marks it set. For example, after Data = new DalteLorAsset(),
      // InternalWriteTo emits two bytes, tag 10 and length 0. Leaving Data unset emits nothing.
      kindCase_ = value == null ? KindOneofCase.None : KindOneofCase.Data;
    }
  }

  /// <summary>
  /// Storage for the set oneof member. It is meaningful only together with kindCase_, which says
  /// whether it holds a DalteLorAsset; the Data getter's cast relies on that.
  /// </summary>
  private object kind_;
  /// <summary>
  /// Case values line up with the oneof members' field numbers: None is 0 for unset, and Data is 1,
  /// matching DataFieldNumber.
  /// </summary>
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
    // Resets both halves of the oneof state together, so kindCase_ and kind_ never disagree.
    kindCase_ = KindOneofCase.None;
    kind_ = null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    // Anything that is not a NullableDalteLorAsset, including null, becomes null through the
    // as-cast and so compares unequal.
    return Equals(other as NullableDalteLorAsset);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(NullableDalteLorAsset other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Compares the wrapped messages by value. When both are unset, both getters return null and
    // object.Equals(null, null) is true, so the check falls through to the case comparison.
    if (!object.Equals(Data, other.Data)) return false;
    if (KindCase != other.KindCase) return false;
    // Unknown fields take part in equality, so two instances with equal Data still differ if only
    // one carried unrecognised wire fields.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    // Mixes in Data's hash only when set. With case None and no unknown fields, the hash is 1 ^ 0
    // = 1.
    if (kindCase_ == KindOneofCase.Data) hash ^= Data.GetHashCode();
    // Folds in the case number, 0 for None or 1 for Data, in line with Equals, which also compares
    // the case.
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
    // Produces a JSON rendering through the descriptor, meant for logs and debugging.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // Hands off to the library, which calls back into InternalWriteTo below with a buffer-based
    // write context.
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (kindCase_ == KindOneofCase.Data) {
      // Tag 10 is field 1 with wire type 2 (length-delimited): (1 << 3) | 2 = 10.
      output.WriteRawTag(10);
      // Writes Data's length as a varint followed by its bytes. The length comes from Data's own
      // CalculateSize.
      output.WriteMessage(Data);
    }
    if (_unknownFields != null) {
      // Unknown fields go after the known field, so fields this schema lacks survive a
      // read-modify-write round trip.
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    int size = 0;
    if (kindCase_ == KindOneofCase.Data) {
      // Counts one byte for tag 10 plus ComputeMessageSize, which includes both the length prefix
      // and the body. For a 5-byte DalteLorAsset that is 1 + (1 + 5) = 7. This must stay in step
      // with InternalWriteTo.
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
  public void MergeFrom(NullableDalteLorAsset other) {
    // A null source is ignored; it does not clear anything.
    if (other == null) {
      return;
    }
    // Only a set oneof in other changes this instance. If other is unset, this instance's Data is
    // left as it was.
    switch (other.KindCase) {
      case KindOneofCase.Data:
        if (Data == null) {
          // Creates an empty target when none is set, so the merge below always has an object to
          // go into. Assigning it also switches kindCase_ to Data.
          Data = new global::Ralvorix.Asset.GRPC.DalteLorAsset();
        }
        // Merges into the existing Data object in place instead of replacing it, following
        // DalteLorAsset's own MergeFrom rules for each of its fields.
        Data.MergeFrom(other.Data);
        break;
    }

    // Unrecognised fields from both instances are combined.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // Routes through the library to InternalMergeFrom. Existing state is merged with, not reset,
    // so call this on a fresh instance to get a plain parse.
    input.ReadRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or of the current length-limited message, which
    // ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      if (tag == 10) {
        // Builds a new message instead of reading into Data directly, so the object already held
        // in Data is not changed in place.
        global::Ralvorix.Asset.GRPC.DalteLorAsset subBuilder = new global::Ralvorix.Asset.GRPC.DalteLorAsset();
        if (kindCase_ == KindOneofCase.Data) {
          // Seeding from the current Data means a field 1 that appears twice on the wire merges
          // both occurrences rather than keeping only the last.
          subBuilder.MergeFrom(Data);
        }
        input.ReadMessage(subBuilder);
        // Assigning through the setter sets kindCase_ to Data even when the message read was
        // empty.
        Data = subBuilder;
      }
      else {
        // Any other tag is stored in _unknownFields rather than dropped, so it is written back out
        // by InternalWriteTo.
        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
      }
    }
  }

}

/// <summary>
/// Holds an ordered list of MacDiscBurning messages as repeated field 1. The list has no presence
/// flag of its own, so an empty list and an untouched one both encode as zero bytes.
/// </summary>
public sealed class MacDiscBurningList : pb::IMessage<MacDiscBurningList>
    , pb::IBufferMessage
{
  /// <summary>
  /// Shared parser; its factory returns an empty list for the library to fill.
  /// </summary>
  private static readonly pb::MessageParser<MacDiscBurningList> _parser = new pb::MessageParser<MacDiscBurningList>(() => new MacDiscBurningList());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<MacDiscBurningList> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Fixed position 177 in the reflection data's message list, next after NullableDalteLorAsset's
    // 176.
    get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[177]; }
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
  public MacDiscBurningList() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public MacDiscBurningList(MacDiscBurningList other) : this() {
    // Replaces the freshly created list with a clone of the other's, so the two instances never
    // share one list object. Assigning items_ here is allowed despite readonly because this is a
    // constructor.
    items_ = other.items_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public MacDiscBurningList Clone() {
    return new MacDiscBurningList(this);
  }

  /// <summary>Field number for the "items" field.</summary>
  public const int ItemsFieldNumber = 1;
  /// <summary>
  /// Codec for field 1: tag 10 (field 1, length-delimited) with MacDiscBurning's parser. Writing,
  /// sizing and reading all use it, so the three stay consistent.
  /// </summary>
  private static readonly pb::FieldCodec<global::Ralvorix.Asset.GRPC.MacDiscBurning> _repeated_items_codec
      = pb::FieldCodec.ForMessage(10, global::Ralvorix.Asset.GRPC.MacDiscBurning.Parser);
  /// <summary>
  /// Never null. Outside the copy constructor it is never replaced, and Items hands out this same
  /// object.
  /// </summary>
  private readonly pbc::RepeatedField<global::Ralvorix.Asset.GRPC.MacDiscBurning> items_ = new pbc::RepeatedField<global::Ralvorix.Asset.GRPC.MacDiscBurning>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public pbc::RepeatedField<global::Ralvorix.Asset.GRPC.MacDiscBurning> Items {
    // Returns the live list, so edits through it go straight into this message; there is no
    // setter.
    get { return items_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as MacDiscBurningList);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(MacDiscBurningList other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Compares element by element in order, so the same items in a different order are not equal.
    if(!items_.Equals(other.items_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    hash ^= items_.GetHashCode();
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
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Each element is written as its own tag 10 plus a length-prefixed body; an empty list writes
    // nothing.
    items_.WriteTo(ref output, _repeated_items_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    int size = 0;
    // Sums one tag byte plus ComputeMessageSize per element. Two items of 3 and 4 bytes give (1 +
    // 1 + 3) + (1 + 1 + 4) = 11.
    size += items_.CalculateSize(_repeated_items_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(MacDiscBurningList other) {
    // A null source leaves this list untouched.
    if (other == null) {
      return;
    }
    // Appends other's items after the existing ones instead of replacing them, so order is kept
    // and duplicates stay.
    items_.Add(other.items_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      if (tag == 10) {
        // Appends the parsed element at this tag in wire order, after any items already in the
        // list.
        items_.AddEntriesFrom(ref input, _repeated_items_codec);
      }
      else {
        // Tags other than 10 are kept as unknown fields.
        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
      }
    }
  }

}

/// <summary>
/// Wraps an optional MacDiscBurningList in a one-member oneof, the same pattern as
/// NullableDalteLorAsset. A set but empty list, written as tag 10 and length 0, is thus told apart
/// from no list at all.
/// </summary>
public sealed class NullableMacDiscBurningList : pb::IMessage<NullableMacDiscBurningList>
    , pb::IBufferMessage
{
  private static readonly pb::MessageParser<NullableMacDiscBurningList> _parser = new pb::MessageParser<NullableMacDiscBurningList>(() => new NullableMacDiscBurningList());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<NullableMacDiscBurningList> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Fixed position 178 in the reflection data's message list, next after MacDiscBurningList's
    // 177.
    get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[178]; }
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
  public NullableMacDiscBurningList() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public NullableMacDiscBurningList(NullableMacDiscBurningList other) : this() {
    // Copies only when set; an unset source leaves the copy with case None.
    switch (other.KindCase) {
      case KindOneofCase.Data:
        // The inner Clone goes through MacDiscBurningList's copy constructor, which clones its
        // list too, so items added to either wrapper later do not appear in the other.
        Data = other.Data.Clone();
        break;
    }

    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public NullableMacDiscBurningList Clone() {
    return new NullableMacDiscBurningList(this);
  }

  /// <summary>Field number for the "data" field.</summary>
  public const int DataFieldNumber = 1;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public global::Ralvorix.Asset.GRPC.MacDiscBurningList Data {
    // Yields null whenever the case is not Data instead of attempting the cast.
    get { return kindCase_ == KindOneofCase.Data ? (global::Ralvorix.Asset.GRPC.MacDiscBurningList) kind_ : null; }
    set {
      kind_ = value;
      // Null clears the case, while an empty MacDiscBurningList still marks it set.
      kindCase_ = value == null ? KindOneofCase.None : KindOneofCase.Data;
    }
  }

  private object kind_;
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
    // Clears the case and the stored object together so they cannot disagree.
    kindCase_ = KindOneofCase.None;
    kind_ = null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as NullableMacDiscBurningList);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(NullableMacDiscBurningList other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Delegates to MacDiscBurningList.Equals, so two set wrappers are equal only if their lists
    // match item by item in order.
    if (!object.Equals(Data, other.Data)) return false;
    if (KindCase != other.KindCase) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    if (kindCase_ == KindOneofCase.Data) hash ^= Data.GetHashCode();
    // Case number 0 or 1 folded in, in line with the case check in Equals.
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
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (kindCase_ == KindOneofCase.Data) {
      // Same tag 10 as in NullableDalteLorAsset: field 1, length-delimited.
      output.WriteRawTag(10);
      // The nested list's size, from its CalculateSize, is written as the length prefix before its
      // elements.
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
      // Counts a tag byte plus the length-prefixed list body. A set but empty list costs 1 + 1 = 2
      // bytes; an unset one costs 0.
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
  public void MergeFrom(NullableMacDiscBurningList other) {
    if (other == null) {
      return;
    }
    // An unset source leaves this wrapper's state as it was.
    switch (other.KindCase) {
      case KindOneofCase.Data:
        // An unset target gets an empty list first, so merging a set source always leaves this
        // wrapper set.
        if (Data == null) {
          Data = new global::Ralvorix.Asset.GRPC.MacDiscBurningList();
        }
        // Through MacDiscBurningList.MergeFrom, other's items are appended to this wrapper's
        // existing list rather than replacing it.
        Data.MergeFrom(other.Data);
        break;
    }

    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      if (tag == 10) {
        // A new list is built so the object already in Data is not modified in place during the
        // parse.
        global::Ralvorix.Asset.GRPC.MacDiscBurningList subBuilder = new global::Ralvorix.Asset.GRPC.MacDiscBurningList();
        if (kindCase_ == KindOneofCase.Data) {
          // Seeds the new list with the current items, so a field 1 repeated on the wire
          // concatenates the lists instead of keeping only the last.
          subBuilder.MergeFrom(Data);
        }
        input.ReadMessage(subBuilder);
        // The setter marks the case set even if the parsed list was empty.
        Data = subBuilder;
      }
      else {
        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
      }
    }
  }

}

/// <summary>
///Monitor specific asset
///</summary>
public sealed class MacDisplayList : pb::IMessage<MacDisplayList>
    , pb::IBufferMessage
{
  /// <summary>
  /// Same list layout as MacDiscBurningList, with MacDisplay elements. An empty list encodes as
  /// zero bytes, the same as never touching it.
  /// </summary>
  private static readonly pb::MessageParser<MacDisplayList> _parser = new pb::MessageParser<MacDisplayList>(() => new MacDisplayList());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pb::MessageParser<MacDisplayList> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Fixed position 179 in the reflection data's message list.
    get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[179]; }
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
  public MacDisplayList() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public MacDisplayList(MacDisplayList other) : this() {
    // Clones the source list into a separate object instead of sharing it, as in
    // MacDiscBurningList.
    items_ = other.items_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public MacDisplayList Clone() {
    return new MacDisplayList(this);
  }

  /// <summary>Field number for the "items" field.</summary>
  public const int ItemsFieldNumber = 1;
  /// <summary>
  /// Tag 10 with MacDisplay's parser, shared by the write, size and read paths.
  /// </summary>
  private static readonly pb::FieldCodec<global::Ralvorix.Asset.GRPC.MacDisplay> _repeated_items_codec
      = pb::FieldCodec.ForMessage(10, global::Ralvorix.Asset.GRPC.MacDisplay.Parser);
  /// <summary>
  /// Never null and only replaced in the copy constructor; Items returns this same object.
  /// </summary>
  private readonly pbc::RepeatedField<global::Ralvorix.Asset.GRPC.MacDisplay> items_ = new pbc::RepeatedField<global::Ralvorix.Asset.GRPC.MacDisplay>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public pbc::RepeatedField<global::Ralvorix.Asset.GRPC.MacDisplay> Items {
    get { return items_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as MacDisplayList);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public bool Equals(MacDisplayList other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Order-sensitive, element-by-element comparison.
    if(!items_.Equals(other.items_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    hash ^= items_.GetHashCode();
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
    output.WriteRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // One tag 10 plus length-prefixed body per item; an empty list writes nothing.
    items_.WriteTo(ref output, _repeated_items_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public int CalculateSize() {
    int size = 0;
    // Per item, one tag byte plus the length prefix and body, the same sum InternalWriteTo
    // produces.
    size += items_.CalculateSize(_repeated_items_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(MacDisplayList other) {
    if (other == null) {
      return;
    }
    // Appends other's items after the existing ones; nothing is replaced or removed.
    items_.Add(other.items_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      if (tag == 10) {
        // Appends parsed elements in wire order after the existing items, so parsing into a
        // non-empty list adds to it.
        items_.AddEntriesFrom(ref input, _repeated_items_codec);
      }
      else {
        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
      }
    }
  }

}

#endregion

}

#endregion Designer generated code
