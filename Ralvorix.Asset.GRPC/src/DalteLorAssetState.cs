/*
 * Holds a protocol buffer message with three optional fields, each a nested NullableString
 * message, and carries along any fields it does not recognise. Encoding goes through WriteTo,
 * which hands off to InternalWriteTo, and decoding goes through MergeFrom(CodedInputStream), which
 * hands off to InternalMergeFrom. CalculateSize has to agree byte for byte with what
 * InternalWriteTo emits. A null field means absent: it is skipped when writing, sizing and
 * hashing, and stays null after a round trip. Equals, GetHashCode, Clone and both merge paths each
 * cover the same three fields plus the unknown-field set, so a new field must be added to all of
 * them.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace Ralvorix.Asset.GRPC
{

    /// <summary>
    /// Implements IBufferMessage so the library can encode and decode through the WriteContext and
    /// ParseContext methods further down.
    /// </summary>
    public sealed class DalteLorAssetState : pb::IMessage<DalteLorAssetState>
        , pb::IBufferMessage
    {
        /// <summary>
        /// Shared parser whose factory builds an empty instance that parsing then fills through the
        /// merge path.
        /// </summary>
        private static readonly pb::MessageParser<DalteLorAssetState> _parser = new pb::MessageParser<DalteLorAssetState>(() => new DalteLorAssetState());
        /// <summary>
        /// Holds fields whose tags this type does not handle, gathered while parsing or merging so
        /// they are written back out; null until the first one arrives.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pb::MessageParser<DalteLorAssetState> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
          // Looked up by position in the message list of AssetReflection's file descriptor, so the
          // index must match this message's place in that list.
          get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[708]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public DalteLorAssetState() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public DalteLorAssetState(DalteLorAssetState other) : this() {
          // Each non-null field goes through its own Clone rather than being shared by reference,
          // and a null field stays null, so absent fields remain absent in the copy.
          dalteLorAssetStateId_ = other.dalteLorAssetStateId_ != null ? other.dalteLorAssetStateId_.Clone() : null;
          stateName_ = other.stateName_ != null ? other.stateName_.Clone() : null;
          dalteLorAssetStateKey_ = other.dalteLorAssetStateKey_ != null ? other.dalteLorAssetStateKey_.Clone() : null;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public DalteLorAssetState Clone() {
          return new DalteLorAssetState(this);
        }

        /// <summary>Field number for the "ls_agent_asset_state_id" field.</summary>
        public const int DalteLorAssetStateIdFieldNumber = 1;
        private global::Ralvorix.Stream.GRPC.NullableString dalteLorAssetStateId_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString DalteLorAssetStateId {
          get { return dalteLorAssetStateId_; }
          set {
            // Null is accepted and marks the field absent, which drops it from InternalWriteTo,
            // CalculateSize and GetHashCode.
            dalteLorAssetStateId_ = value;
          }
        }

        /// <summary>Field number for the "state_name" field.</summary>
        public const int StateNameFieldNumber = 2;
        private global::Ralvorix.Stream.GRPC.NullableString stateName_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString StateName {
          get { return stateName_; }
          set {
            stateName_ = value;
          }
        }

        /// <summary>Field number for the "ls_agent_asset_state_key" field.</summary>
        public const int DalteLorAssetStateKeyFieldNumber = 3;
        private global::Ralvorix.Stream.GRPC.NullableString dalteLorAssetStateKey_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString DalteLorAssetStateKey {
          get { return dalteLorAssetStateKey_; }
          set {
            dalteLorAssetStateKey_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
          return Equals(other as DalteLorAssetState);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(DalteLorAssetState other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // object.Equals treats two nulls as equal but a null against a present NullableString,
          // even an empty one, as unequal, so presence is part of equality.
          if (!object.Equals(DalteLorAssetStateId, other.DalteLorAssetStateId)) return false;
          if (!object.Equals(StateName, other.StateName)) return false;
          if (!object.Equals(DalteLorAssetStateKey, other.DalteLorAssetStateKey)) return false;
          // Unknown fields count too, so two messages that differ only in unrecognised fields
          // compare unequal.
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
          // Starts at 1 and XORs in the hash of each present field, so absent fields contribute
          // nothing.
          int hash = 1;
          if (dalteLorAssetStateId_ != null) hash ^= DalteLorAssetStateId.GetHashCode();
          if (stateName_ != null) hash ^= StateName.GetHashCode();
          if (dalteLorAssetStateKey_ != null) hash ^= DalteLorAssetStateKey.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
          // Renders the message as JSON text for logging and debugging.
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
          // WriteRawMessage routes back into InternalWriteTo below, which does the actual field
          // encoding.
          output.WriteRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          if (dalteLorAssetStateId_ != null) {
            // Tag 10 is field number 1 shifted left three bits combined with wire type 2,
            // length-delimited: (1 << 3) | 2 = 10. Fields 2 and 3 give 18 and 26 the same way.
            output.WriteRawTag(10);
            output.WriteMessage(DalteLorAssetStateId);
          }
          if (stateName_ != null) {
            output.WriteRawTag(18);
            output.WriteMessage(StateName);
          }
          if (dalteLorAssetStateKey_ != null) {
            output.WriteRawTag(26);
            output.WriteMessage(DalteLorAssetStateKey);
          }
          // Unknown fields are written after the known ones, so data read but not understood is
          // passed on.
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
          int size = 0;
          if (dalteLorAssetStateId_ != null) {
            // Each of these tags fits in one byte, hence the 1. ComputeMessageSize adds the length
            // prefix and the nested body, so a 5-byte nested message costs 1 + 1 + 5 = 7 bytes.
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(DalteLorAssetStateId);
          }
          if (stateName_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(StateName);
          }
          if (dalteLorAssetStateKey_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(DalteLorAssetStateKey);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(DalteLorAssetState other) {
          // A null source leaves this instance untouched rather than throwing.
          if (other == null) {
            return;
          }
          if (other.dalteLorAssetStateId_ != null) {
            // A missing field is first created empty so the source can be merged into it. A field
            // that is already present is merged into in place rather than replaced.
            if (dalteLorAssetStateId_ == null) {
              DalteLorAssetStateId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            DalteLorAssetStateId.MergeFrom(other.DalteLorAssetStateId);
          }
          if (other.stateName_ != null) {
            if (stateName_ == null) {
              StateName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            StateName.MergeFrom(other.StateName);
          }
          if (other.dalteLorAssetStateKey_ != null) {
            if (dalteLorAssetStateKey_ == null) {
              DalteLorAssetStateKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            DalteLorAssetStateKey.MergeFrom(other.DalteLorAssetStateKey);
          }
          // Unknown fields from both messages are combined rather than one set overwriting the
          // other.
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
          // ReadRawMessage routes into InternalMergeFrom, so parsing into a non-empty instance
          // merges the input into it instead of resetting it.
          input.ReadRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          // ReadTag returns 0 at the end of the input or of the current length limit, which ends
          // the loop.
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                // Any tag not listed is kept in the unknown-field set instead of being rejected.
                // This includes a known field number sent with a different wire type.
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 10: {
                if (dalteLorAssetStateId_ == null) {
                  DalteLorAssetStateId = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                // If field 1 occurs more than once, each occurrence is read into the same
                // instance, so later data merges over earlier data; the cases for 18 and 26 behave
                // the same.
                input.ReadMessage(DalteLorAssetStateId);
                break;
              }
              case 18: {
                if (stateName_ == null) {
                  StateName = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                input.ReadMessage(StateName);
                break;
              }
              case 26: {
                if (dalteLorAssetStateKey_ == null) {
                  DalteLorAssetStateKey = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                input.ReadMessage(DalteLorAssetStateKey);
                break;
              }
            }
          }
        }
      }
}
