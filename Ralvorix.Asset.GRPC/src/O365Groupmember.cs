/*
 * Holds one group-member record made of five optional string-wrapper sub-messages: an id, a group
 * id, a user id, a member key and a group key. It can be copied, compared, hashed, merged and read
 * from or written to the protobuf binary wire format. Each field is stored as a reference, and
 * null means the field is absent, so every write, size, hash and merge step checks for null first.
 * Serialization goes through the public WriteTo and MergeFrom(CodedInputStream), which pass
 * control to the buffer-based InternalWriteTo and InternalMergeFrom. Unrecognised wire data is
 * kept in an unknown-field set, so it survives a read-then-write round trip.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace Ralvorix.Asset.GRPC {
    [global::System.ObsoleteAttribute]
    public sealed class O365Groupmember : pb::IMessage<O365Groupmember>
        , pb::IBufferMessage
    {
        /// <summary>
        /// Shared parser whose factory makes an empty instance for each parse, so parsed messages
        /// never share state.
        /// </summary>
        private static readonly pb::MessageParser<O365Groupmember> _parser = new pb::MessageParser<O365Groupmember>(() => new O365Groupmember());

        /// <summary>
        /// Collects tags this type does not recognise while parsing; it stays null until one
        /// appears, and it is written back after the known fields.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        /// <summary>Field number for the "O365GroupmemberId" field.</summary>
        public const int O365GroupmemberIdFieldNumber = 1;
        /// <summary>
        /// Null means "not set": such a field is left out of output, size, hash and merge.
        /// </summary>
        private global::Ralvorix.Stream.GRPC.NullableString o365GroupmemberId_;

        /// <summary>Field number for the "O365GroupId" field.</summary>
        public const int O365GroupIdFieldNumber = 2;
        private global::Ralvorix.Stream.GRPC.NullableString o365GroupId_;

        /// <summary>Field number for the "O365UserId" field.</summary>
        public const int O365UserIdFieldNumber = 3;
        private global::Ralvorix.Stream.GRPC.NullableString o365UserId_;

        /// <summary>Field number for the "O365GroupmemberKey" field.</summary>
        public const int O365GroupmemberKeyFieldNumber = 4;
        private global::Ralvorix.Stream.GRPC.NullableString o365GroupmemberKey_;

        /// <summary>Field number for the "O365GroupKey" field.</summary>
        public const int O365GroupKeyFieldNumber = 5;
        private global::Ralvorix.Stream.GRPC.NullableString o365GroupKey_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public static pb::MessageParser<O365Groupmember> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
            // Taken by position from the message-type list of AssetReflection's file descriptor,
            // so this index must stay in step with that list's order.
            get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[715]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public O365Groupmember() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public O365Groupmember(O365Groupmember other) : this() {
            // Each present sub-message is cloned rather than shared, so later changes to the
            // copy's field objects do not reach the source.
            o365GroupmemberId_ = other.o365GroupmemberId_ != null ? other.o365GroupmemberId_.Clone() : null;
            o365GroupId_ = other.o365GroupId_ != null ? other.o365GroupId_.Clone() : null;
            o365UserId_ = other.o365UserId_ != null ? other.o365UserId_.Clone() : null;
            o365GroupmemberKey_ = other.o365GroupmemberKey_ != null ? other.o365GroupmemberKey_.Clone() : null;
            o365GroupKey_ = other.o365GroupKey_ != null ? other.o365GroupKey_.Clone() : null;
            // Unknown fields are copied too, so a clone serializes to the same bytes as the
            // original.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public O365Groupmember Clone() {
            return new O365Groupmember(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString O365GroupmemberId {
            get { return o365GroupmemberId_; }
            // Accepts null, which clears the field; no copy is taken, so the caller's instance
            // becomes this message's field.
            set {
                o365GroupmemberId_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString O365GroupId {
            get { return o365GroupId_; }
            set {
                o365GroupId_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString O365UserId {
            get { return o365UserId_; }
            set {
                o365UserId_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString O365GroupmemberKey {
            get { return o365GroupmemberKey_; }
            set {
                o365GroupmemberKey_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString O365GroupKey {
            get { return o365GroupKey_; }
            set {
                o365GroupKey_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public override bool Equals(object other) {
            // A cast that fails yields null, so any non-O365Groupmember object compares unequal
            // through the typed overload.
            return Equals(other as O365Groupmember);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public bool Equals(O365Groupmember other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // object.Equals treats two nulls as equal and a null against a non-null as unequal;
            // otherwise it defers to the sub-message's own Equals.
            if (!object.Equals(O365GroupmemberId, other.O365GroupmemberId)) return false;
            if (!object.Equals(O365GroupId, other.O365GroupId)) return false;
            if (!object.Equals(O365UserId, other.O365UserId)) return false;
            if (!object.Equals(O365GroupmemberKey, other.O365GroupmemberKey)) return false;
            if (!object.Equals(O365GroupKey, other.O365GroupKey)) return false;
            // Unknown fields take part in equality, so two records with the same known fields but
            // different preserved extra data are not equal.
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public override int GetHashCode() {
            // Hashes of the set fields are XOR-combined starting from 1, so an all-absent message
            // hashes to 1; XOR ignores order, and two equal field hashes cancel each other out.
            int hash = 1;
            if (o365GroupmemberId_ != null) hash ^= O365GroupmemberId.GetHashCode();
            if (o365GroupId_ != null) hash ^= O365GroupId.GetHashCode();
            if (o365UserId_ != null) hash ^= O365UserId.GetHashCode();
            if (o365GroupmemberKey_ != null) hash ^= O365GroupmemberKey.GetHashCode();
            if (o365GroupKey_ != null) hash ^= O365GroupKey.GetHashCode();
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public override string ToString() {
            // Gives JSON text for diagnostics, not the binary form that WriteTo produces.
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
          // The stream calls back into InternalWriteTo below through IBufferMessage.
          output.WriteRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          // Fields are written in field-number order, and absent ones are skipped entirely.
          if (o365GroupmemberId_ != null) {
            // A tag is (field number << 3) | wire type; every field here is length-delimited (type
            // 2), so field 1 gives 8+2=10, field 2 gives 18, and so on up to 42 for field 5.
            output.WriteRawTag(10);
            output.WriteMessage(O365GroupmemberId);
          }
          if (o365GroupId_ != null) {
            output.WriteRawTag(18);
            output.WriteMessage(O365GroupId);
          }
          if (o365UserId_ != null) {
            output.WriteRawTag(26);
            output.WriteMessage(O365UserId);
          }
          if (o365GroupmemberKey_ != null) {
            output.WriteRawTag(34);
            output.WriteMessage(O365GroupmemberKey);
          }
          if (o365GroupKey_ != null) {
            output.WriteRawTag(42);
            output.WriteMessage(O365GroupKey);
          }
          // Preserved unknown data goes last, after all known fields.
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public int CalculateSize() {
            // Must match exactly what InternalWriteTo emits, because the result is used as a
            // length prefix when this message is nested.
            int size = 0;
            if (o365GroupmemberId_ != null) {
                // Each tag here is under 128, so it takes one varint byte; ComputeMessageSize adds
                // the sub-message's length prefix to its body size.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(O365GroupmemberId);
            }
            if (o365GroupId_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(O365GroupId);
            }
            if (o365UserId_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(O365UserId);
            }
            if (o365GroupmemberKey_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(O365GroupmemberKey);
            }
            if (o365GroupKey_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(O365GroupKey);
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public void MergeFrom(O365Groupmember other) {
            // A null source is ignored rather than treated as an error.
            if (other == null) {
                return;
            }
            // Only fields set in the source are touched, and fields absent there keep their
            // current value here.
            if (other.o365GroupmemberId_ != null) {
                if (o365GroupmemberId_ == null) {
                    // An empty target is created first so the source's contents merge into it
                    // instead of replacing the reference; this also keeps the source's instance
                    // from being shared.
                    O365GroupmemberId = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                O365GroupmemberId.MergeFrom(other.O365GroupmemberId);
            }
            if (other.o365GroupId_ != null) {
                if (o365GroupId_ == null) {
                    O365GroupId = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                O365GroupId.MergeFrom(other.O365GroupId);
            }
            if (other.o365UserId_ != null) {
                if (o365UserId_ == null) {
                    O365UserId = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                O365UserId.MergeFrom(other.O365UserId);
            }
            if (other.o365GroupmemberKey_ != null) {
                if (o365GroupmemberKey_ == null) {
                    O365GroupmemberKey = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                O365GroupmemberKey.MergeFrom(other.O365GroupmemberKey);
            }
            if (other.o365GroupKey_ != null) {
                if (o365GroupKey_ == null) {
                    O365GroupKey = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                O365GroupKey.MergeFrom(other.O365GroupKey);
            }
            // Merges the source's unknown fields into this set, creating it if needed.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
          // Reads until the input ends, merging into the current values rather than resetting
          // them; parsing happens in InternalMergeFrom.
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
                // Any tag not matched below, including a known field number that arrives with an
                // unexpected wire type, is kept rather than dropped.
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 10: {
                // Reuses an existing sub-message, so a field that appears more than once in the
                // input is merged across occurrences, as protobuf requires for embedded messages.
                if (o365GroupmemberId_ == null) {
                  O365GroupmemberId = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                input.ReadMessage(O365GroupmemberId);
                break;
              }
              case 18: {
                if (o365GroupId_ == null) {
                  O365GroupId = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                input.ReadMessage(O365GroupId);
                break;
              }
              case 26: {
                if (o365UserId_ == null) {
                  O365UserId = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                input.ReadMessage(O365UserId);
                break;
              }
              case 34: {
                if (o365GroupmemberKey_ == null) {
                  O365GroupmemberKey = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                input.ReadMessage(O365GroupmemberKey);
                break;
              }
              case 42: {
                // Field 5, tag 42, follows the same create-if-absent-then-merge pattern as the
                // four fields above.
                if (o365GroupKey_ == null) {
                  O365GroupKey = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                input.ReadMessage(O365GroupKey);
                break;
              }
            }
          }
        }

    }

}
