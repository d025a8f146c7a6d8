/*
 * Defines four protobuf message types for lists. MonitorList and NetworkAdapterList each carry a
 * repeated field 1 of Monitor or NetworkAdapter entries. NullableMappedDriveList and
 * NullableMonitorList wrap a MappedDriveList or a MonitorList in a one-member oneof, so a reader
 * can tell an unset value from a set but empty list. Every type writes through WriteTo, then
 * WriteRawMessage, then InternalWriteTo, with CalculateSize giving the matching byte count. Every
 * type reads through Parser or MergeFrom(CodedInputStream), then ReadRawMessage, then
 * InternalMergeFrom, which loops over tags. Fields with unrecognized tags are kept per instance in
 * _unknownFields and written back after the known field, and only the parsers and codecs are
 * static and shared.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb    = global::Google.Protobuf;
using pbc   = global::Google.Protobuf.Collections;
using pbr   = global::Google.Protobuf.Reflection;

namespace Ralvorix.Asset.GRPC
{

  /// <summary>
  /// Holds at most one MappedDriveList through the kind oneof. KindCase None means nothing is set,
  /// while Data means a list is present even if it has no entries.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class NullableMappedDriveList : pb::IMessage<NullableMappedDriveList>
    , pb::IBufferMessage {
    /// <summary>
    /// Shared parser whose factory makes a new empty instance for each parse; Parser exposes it.
    /// </summary>
    private static readonly pb::MessageParser<NullableMappedDriveList> _parser = new pb::MessageParser<NullableMappedDriveList>(() => new NullableMappedDriveList());
    /// <summary>
    /// Fields read with tags this type doesn't handle. It stays null until one arrives, and each
    /// method that uses it checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<NullableMappedDriveList> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Picks this message's descriptor by its position in the AssetReflection file descriptor, so
      // the index has to match the message's place there; the other three types here use 196, 197
      // and 198.
      get { return AssetReflection.Descriptor.MessageTypes[195]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public NullableMappedDriveList() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public NullableMappedDriveList(NullableMappedDriveList other) : this() {
      // Only the Data case has a value to copy, so with KindCase None the switch does nothing and
      // the copy stays unset. Data.Clone gives the copy its own MappedDriveList rather than
      // sharing the source's object.
      switch (other.KindCase) {
        case KindOneofCase.Data:
          Data = other.Data.Clone();
          break;
      }

      // Unknown fields are copied as well, so a clone writes the same unrecognized bytes as its
      // source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public NullableMappedDriveList Clone() {
      return new NullableMappedDriveList(this);
    }

    /// <summary>Field number for the "Data" field.</summary>
    public const int DataFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public MappedDriveList Data {
      // Returns null unless the case is Data. The cast holds because only the setter stores into
      // kind_, and it sets the case to Data at the same time.
      get { return kindCase_ == KindOneofCase.Data ? (MappedDriveList) kind_ : null; }
      set {
        // Assigning null clears the oneof: kind_ becomes null and the case goes back to None, the
        // same end state as ClearKind.
        kind_ = value;
        kindCase_ = value == null ? KindOneofCase.None : KindOneofCase.Data;
      }
    }

    /// <summary>
    /// Holder for whichever oneof member is set; with this single member it is either null or a
    /// MappedDriveList.
    /// </summary>
    private object kind_;
    /// <summary>Enum of possible cases for the "kind" oneof.</summary>
    public enum KindOneofCase {
      None = 0,
      Data = 1,
    }
    private KindOneofCase kindCase_ = KindOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public KindOneofCase KindCase {
      get { return kindCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void ClearKind() {
      // Resets the case and the value together so the Data getter and KindCase keep agreeing.
      kindCase_ = KindOneofCase.None;
      kind_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // The as-cast turns an object of any other type into null, which the typed overload then
      // rejects.
      return Equals(other as NullableMappedDriveList);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(NullableMappedDriveList other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // An empty list and an unset value already differ here, since object.Equals of a list and
      // null is false; two nulls compare equal.
      if (!object.Equals(Data, other.Data)) return false;
      if (KindCase != other.KindCase) return false;
      // Unknown fields count too, so two messages with equal Data but different unrecognized bytes
      // are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each part, including the case number; an unset message with no
      // unknown fields hashes to 1 ^ 0 = 1.
      int hash = 1;
      if (kindCase_ == KindOneofCase.Data) hash ^= Data.GetHashCode();
      hash ^= (int) kindCase_;
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Renders the message as JSON text through the library's diagnostic formatter.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage calls back into InternalWriteTo below, which holds the actual encoding.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (kindCase_ == KindOneofCase.Data) {
        // Tag 10 is field 1 with the length-delimited wire type 2, since (1 << 3) | 2 = 10;
        // WriteMessage then writes the length of Data and its bytes. For case None nothing is
        // written, so an unset value takes zero bytes.
        output.WriteRawTag(10);
        output.WriteMessage(Data);
      }
      // Unrecognized fields are written last, after the known field.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (kindCase_ == KindOneofCase.Data) {
        // One byte for tag 10 plus ComputeMessageSize, which covers both the length prefix and the
        // body; this must match what InternalWriteTo emits.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Data);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(NullableMappedDriveList other) {
      // A null source is ignored rather than throwing.
      if (other == null) {
        return;
      }
      switch (other.KindCase) {
        case KindOneofCase.Data:
          // When no list is set yet, an empty one is created first so the source can be merged
          // into it. When one exists, the source is merged into that same object, which changes it
          // for any caller holding a reference to it.
          if (Data == null) {
            Data = new global::Ralvorix.Asset.GRPC.MappedDriveList();
          }
          Data.MergeFrom(other.Data);
          break;
      }

      // UnknownFieldSet.MergeFrom returns the combined set, creating one when this side is null,
      // so the result has to be assigned back.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage drives InternalMergeFrom below, so content already in this message is
      // merged with what is read, not replaced by it.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length-limited message, which
      // ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag other than 10, including field 1 with another wire type, is kept as an
            // unknown field so it survives being written out again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // A fresh list is built, and any Data already set is merged into it before reading, so
            // a second occurrence of field 1 on the wire is combined with the first instead of
            // replacing it. Assigning subBuilder afterwards leaves the earlier Data object as it
            // was.
            global::Ralvorix.Asset.GRPC.MappedDriveList subBuilder = new global::Ralvorix.Asset.GRPC.MappedDriveList();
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

  /// <summary>
  /// Plain repeated list of Monitor messages in field 1 with no oneof, so on the wire an empty list
  /// and an absent one look the same: both encode to zero bytes.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class MonitorList : pb::IMessage<MonitorList>
    , pb::IBufferMessage {
    private static readonly pb::MessageParser<MonitorList> _parser = new pb::MessageParser<MonitorList>(() => new MonitorList());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<MonitorList> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return AssetReflection.Descriptor.MessageTypes[196]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public MonitorList() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public MonitorList(MonitorList other) : this() {
      // items_ is readonly but can still be assigned in a constructor. The cloned field gives the
      // copy its own list, so adding or removing entries on one does not change the other.
      items_ = other.items_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public MonitorList Clone() {
      return new MonitorList(this);
    }

    /// <summary>Field number for the "Items" field.</summary>
    public const int ItemsFieldNumber = 1;
    /// <summary>
    /// Codec for field 1 with tag 10 that reads each entry with Monitor.Parser. WriteTo,
    /// CalculateSize and AddEntriesFrom all take it, so they agree on tag and element format.
    /// </summary>
    private static readonly pb::FieldCodec<global::Ralvorix.Asset.GRPC.Monitor> _repeated_items_codec
        = pb::FieldCodec.ForMessage(10, global::Ralvorix.Asset.GRPC.Monitor.Parser);
    /// <summary>
    /// Items returns this same list, so callers fill the message by adding to it; there is no
    /// setter.
    /// </summary>
    private readonly pbc::RepeatedField<global::Ralvorix.Asset.GRPC.Monitor> items_ = new pbc::RepeatedField<global::Ralvorix.Asset.GRPC.Monitor>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public pbc::RepeatedField<global::Ralvorix.Asset.GRPC.Monitor> Items {
      get { return items_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as MonitorList);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(MonitorList other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares counts and then each entry in order, so the same monitors
      // in another order make the messages unequal.
      if(!items_.Equals(other.items_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // The list's own hash folds in every entry, so changing any entry after using the message as
      // a dictionary key changes its hash.
      hash ^= items_.GetHashCode();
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
      // Writes one tag-10 record per entry in list order; an empty list writes nothing.
      items_.WriteTo(ref output, _repeated_items_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      // Sums, for each entry, one tag byte plus its length prefix and body, giving 0 for an empty
      // list.
      size += items_.CalculateSize(_repeated_items_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(MonitorList other) {
      if (other == null) {
        return;
      }
      // Appends the source's entries after the existing ones with no deduplication: a list of 2
      // merged with a clone of itself holds 4.
      items_.Add(other.items_);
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
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // Reads the entry at the current tag and appends it, so every tag-10 record adds one
            // more Monitor and repeats accumulate instead of overwriting.
            items_.AddEntriesFrom(ref input, _repeated_items_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Same shape as NullableMappedDriveList but wrapping a MonitorList. Case Data with an empty
  /// MonitorList still writes field 1, while case None writes nothing.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class NullableMonitorList : pb::IMessage<NullableMonitorList>
    , pb::IBufferMessage {
    private static readonly pb::MessageParser<NullableMonitorList> _parser = new pb::MessageParser<NullableMonitorList>(() => new NullableMonitorList());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<NullableMonitorList> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return AssetReflection.Descriptor.MessageTypes[197]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public NullableMonitorList() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public NullableMonitorList(NullableMonitorList other) : this() {
      switch (other.KindCase) {
        case KindOneofCase.Data:
          // Cloning the MonitorList also gives the copy its own list of entries, through
          // MonitorList's copy constructor above.
          Data = other.Data.Clone();
          break;
      }

      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public NullableMonitorList Clone() {
      return new NullableMonitorList(this);
    }

    /// <summary>Field number for the "Data" field.</summary>
    public const int DataFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public MonitorList Data {
      // Null for any case other than Data; the cast holds because only the setter fills kind_.
      get { return kindCase_ == KindOneofCase.Data ? (MonitorList) kind_ : null; }
      set {
        kind_ = value;
        // Setting null puts the case back to None, the same as ClearKind.
        kindCase_ = value == null ? KindOneofCase.None : KindOneofCase.Data;
      }
    }

    private object kind_;
    /// <summary>Enum of possible cases for the "kind" oneof.</summary>
    public enum KindOneofCase {
      None = 0,
      Data = 1,
    }
    private KindOneofCase kindCase_ = KindOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public KindOneofCase KindCase {
      get { return kindCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void ClearKind() {
      kindCase_ = KindOneofCase.None;
      kind_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as NullableMonitorList);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(NullableMonitorList other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Comparing Data runs MonitorList.Equals, which compares entries in order.
      if (!object.Equals(Data, other.Data)) return false;
      if (KindCase != other.KindCase) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Data is read only in case Data, where it is never null, so GetHashCode is not called on
      // null.
      if (kindCase_ == KindOneofCase.Data) hash ^= Data.GetHashCode();
      hash ^= (int) kindCase_;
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
      if (kindCase_ == KindOneofCase.Data) {
        // Tag 10 again marks field 1 with the length-delimited wire type; a set but empty
        // MonitorList still writes this tag and a zero length.
        output.WriteRawTag(10);
        output.WriteMessage(Data);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (kindCase_ == KindOneofCase.Data) {
        // For an empty MonitorList, ComputeMessageSize gives 1 (a zero length prefix and no body),
        // so the field costs 1 + 1 = 2 bytes; an unset value costs 0.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Data);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(NullableMonitorList other) {
      if (other == null) {
        return;
      }
      switch (other.KindCase) {
        case KindOneofCase.Data:
          // If this message already holds a list, the source's monitors are appended to that same
          // object through MonitorList.MergeFrom: 2 here and 3 in the source give 5, and a caller
          // sharing the object sees all of them.
          if (Data == null) {
            Data = new global::Ralvorix.Asset.GRPC.MonitorList();
          }
          Data.MergeFrom(other.Data);
          break;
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
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // Existing monitors are copied into the fresh list before reading, so if field 1
            // appears twice, with 2 and then 3 monitors, Data ends with 5 in wire order.
            global::Ralvorix.Asset.GRPC.MonitorList subBuilder = new global::Ralvorix.Asset.GRPC.MonitorList();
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

  /// <summary>
  /// Repeated NetworkAdapter entries in field 1, built and encoded the same way as MonitorList; it
  /// has no wrapper to mark absence.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class NetworkAdapterList : pb::IMessage<NetworkAdapterList>
    , pb::IBufferMessage {
    private static readonly pb::MessageParser<NetworkAdapterList> _parser = new pb::MessageParser<NetworkAdapterList>(() => new NetworkAdapterList());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<NetworkAdapterList> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return AssetReflection.Descriptor.MessageTypes[198]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public NetworkAdapterList() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public NetworkAdapterList(NetworkAdapterList other) : this() {
      // The cloned field gives the copy its own list, so later adds and removes on either side
      // stay separate.
      items_ = other.items_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public NetworkAdapterList Clone() {
      return new NetworkAdapterList(this);
    }

    /// <summary>Field number for the "Items" field.</summary>
    public const int ItemsFieldNumber = 1;
    /// <summary>
    /// Tag 10 codec reading each entry with NetworkAdapter.Parser, shared by writing, sizing and
    /// reading.
    /// </summary>
    private static readonly pb::FieldCodec<global::Ralvorix.Asset.GRPC.NetworkAdapter> _repeated_items_codec
        = pb::FieldCodec.ForMessage(10, global::Ralvorix.Asset.GRPC.NetworkAdapter.Parser);
    /// <summary>
    /// Exposed through Items with no setter, so callers change the message by editing this list.
    /// </summary>
    private readonly pbc::RepeatedField<global::Ralvorix.Asset.GRPC.NetworkAdapter> items_ = new pbc::RepeatedField<global::Ralvorix.Asset.GRPC.NetworkAdapter>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public pbc::RepeatedField<global::Ralvorix.Asset.GRPC.NetworkAdapter> Items {
      get { return items_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as NetworkAdapterList);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(NetworkAdapterList other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Order-sensitive, entry-by-entry comparison of the two lists, then of unknown fields.
      if(!items_.Equals(other.items_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      hash ^= items_.GetHashCode();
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
      // One tag-10 record per adapter in list order; nothing for an empty list.
      items_.WriteTo(ref output, _repeated_items_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      // Each entry costs one tag byte plus its length prefix and body; an empty list costs 0.
      size += items_.CalculateSize(_repeated_items_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(NetworkAdapterList other) {
      if (other == null) {
        return;
      }
      // Appends rather than replaces, and keeps duplicates: 1 adapter here merged with 2 in the
      // source gives 3.
      items_.Add(other.items_);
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
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // Each tag-10 record parses one NetworkAdapter and appends it, so entries spread
            // across the input all end up in the list in wire order.
            items_.AddEntriesFrom(ref input, _repeated_items_codec);
            break;
          }
        }
      }
    }
  }

}

#endregion Designer generated code
