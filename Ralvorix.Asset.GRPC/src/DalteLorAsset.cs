/*
 * Holds nine optional fields, numbered 1 to 9, each a NullableString sub-message, and converts the
 * message to and from the protobuf binary wire format. Reading goes through Parser or
 * MergeFrom(CodedInputStream), which hand off to InternalMergeFrom. Writing goes through WriteTo,
 * which hands off to InternalWriteTo, and CalculateSize has to agree with that writer byte for
 * byte. A field left null is neither written nor counted, and any tag the reader does not
 * recognise is kept in _unknownFields, so it is written back out, compared in Equals and copied by
 * the copy constructor. Merging, from another instance or from bytes, folds values into an
 * existing sub-message instead of replacing it.
 */
using System;
using System.IO;

using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using Google.Protobuf.WellKnownTypes;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace Ralvorix.Asset.GRPC {
    /// <summary>
    /// Implementing IBufferMessage lets the library call InternalWriteTo and InternalMergeFrom
    /// directly, while WriteTo and MergeFrom(CodedInputStream) act only as entry points into those
    /// methods.
    /// </summary>
    public sealed class DalteLorAsset : pb::IMessage<DalteLorAsset>, pb::IBufferMessage {
        /// <summary>
        /// The factory returns an empty instance, so every parse through this parser starts from a
        /// fresh object with all fields null before input is merged in.
        /// </summary>
        private static readonly pb::MessageParser<DalteLorAsset> _parser = new pb::MessageParser<DalteLorAsset>(() => new DalteLorAsset());
        /// <summary>
        /// Stays null until an unrecognised field is read or merged in; null means there are none,
        /// and every method below checks for null before using it.
        /// </summary>
        private UnknownFieldSet _unknownFields;

        /// <summary>
        /// One parser shared by all callers, because it holds nothing but the factory above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public static pb::MessageParser<DalteLorAsset> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
            // The descriptor is picked by its position in AssetReflection's message list. This
            // index has to match where this message sits in that list, or reflection-based code
            // such as ToString's JSON output would describe the wrong fields.
            get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[598]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            // The interface property returns the same static descriptor, so code that holds only
            // an IMessage sees the same schema as code using the type directly.
            get { return Descriptor; }
        }

        /// <summary>Field number for the "dalteLorAssetId" field.</summary>
        public const int DalteLorAssetIdFieldNumber = 1;
        /// <summary>
        /// All nine fields follow the same rule: null means the field is absent. Absent fields are
        /// skipped by the writer, the size count, the hash and merging, and Equals compares them as
        /// null.
        /// </summary>
        private global::Ralvorix.Stream.GRPC.NullableString dalteLorAssetId_;

        /// <summary>Field number for the "dalteLorAssetStateId" field.</summary>
        public const int DalteLorAssetStateIdFieldNumber = 2;
        private global::Ralvorix.Stream.GRPC.NullableString dalteLorAssetStateId_;

        /// <summary>Field number for the "ComputerUnique" field.</summary>
        public const int ComputerUniqueFieldNumber = 3;
        private global::Ralvorix.Stream.GRPC.NullableString computerUnique_;

        /// <summary>Field number for the "Created" field.</summary>
        public const int CreatedFieldNumber = 4;
        private global::Ralvorix.Stream.GRPC.NullableString created_;

        /// <summary>Field number for the "LastChanged" field.</summary>
        public const int LastChangedFieldNumber = 5;
        private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;

        /// <summary>Field number for the "Deleteddate" field.</summary>
        public const int DeleteddateFieldNumber = 6;
        private global::Ralvorix.Stream.GRPC.NullableString deleteddate_;

        /// <summary>Field number for the "dalteLorGroupId" field.</summary>
        public const int DalteLorGroupIdFieldNumber = 7;
        private global::Ralvorix.Stream.GRPC.NullableString dalteLorGroupId_;

        /// <summary>Field number for the "dalteLorAssetStateKey" field.</summary>
        public const int DalteLorAssetStateKeyFieldNumber = 8;
        private global::Ralvorix.Stream.GRPC.NullableString dalteLorAssetStateKey_;

        /// <summary>Field number for the "dalteLorGroupKey" field.</summary>
        public const int DalteLorGroupKeyFieldNumber = 9;
        private global::Ralvorix.Stream.GRPC.NullableString dalteLorGroupKey_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public DalteLorAsset() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public DalteLorAsset(DalteLorAsset other) : this() {
            // Each non-null sub-message is cloned rather than shared, so later changes to the copy
            // do not reach the original. A null field stays null through the ?. operator.
            dalteLorAssetId_ = other.dalteLorAssetId_?.Clone();
            dalteLorAssetStateId_ = other.dalteLorAssetStateId_?.Clone();
            computerUnique_ = other.computerUnique_?.Clone();
            created_ = other.created_?.Clone();
            lastChanged_ = other.lastChanged_?.Clone();
            deleteddate_ = other.deleteddate_?.Clone();
            dalteLorGroupId_ = other.dalteLorGroupId_?.Clone();
            dalteLorAssetStateKey_ = other.dalteLorAssetStateKey_?.Clone();
            dalteLorGroupKey_ = other.dalteLorGroupKey_?.Clone();
            // Unrecognised data is copied as well, so a clone writes out the same bytes as its
            // source.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public DalteLorAsset Clone() {
            // The result is a deep copy because it goes through the copy constructor above.
            return new DalteLorAsset(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString DalteLorAssetId {
            get { return dalteLorAssetId_; }
            // The setter stores the reference it is given without copying it, so a NullableString
            // assigned to two messages is shared by both. Assigning null clears the field, and it
            // then drops out of the output.
            set {
                dalteLorAssetId_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString DalteLorAssetStateId {
            get { return dalteLorAssetStateId_; }
            set {
                dalteLorAssetStateId_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString ComputerUnique {
            get { return computerUnique_; }
            set {
                computerUnique_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString Created {
            get { return created_; }
            set {
                created_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
            get { return lastChanged_; }
            set {
                lastChanged_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString Deleteddate {
            get { return deleteddate_; }
            set {
                deleteddate_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString DalteLorGroupId {
            get { return dalteLorGroupId_; }
            set {
                dalteLorGroupId_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString DalteLorAssetStateKey {
            get { return dalteLorAssetStateKey_; }
            set {
                dalteLorAssetStateKey_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString DalteLorGroupKey {
            get { return dalteLorGroupKey_; }
            set {
                dalteLorGroupKey_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public override bool Equals(object other) {
            // The as-cast turns any other type into null, and the typed overload then returns
            // false for it.
            return Equals(other as DalteLorAsset);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public bool Equals(DalteLorAsset other) {
            // A null argument is never equal, and the same instance is equal at once without any
            // field being compared.
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // object.Equals counts two nulls as equal and a null against an instance as unequal,
            // and otherwise calls NullableString's own Equals. An absent field and a field holding
            // an empty NullableString therefore compare unequal.
            if (!object.Equals(DalteLorAssetId, other.DalteLorAssetId)) return false;
            if (!object.Equals(DalteLorAssetStateId, other.DalteLorAssetStateId)) return false;
            if (!object.Equals(ComputerUnique, other.ComputerUnique)) return false;
            if (!object.Equals(Created, other.Created)) return false;
            if (!object.Equals(LastChanged, other.LastChanged)) return false;
            if (!object.Equals(Deleteddate, other.Deleteddate)) return false;
            if (!object.Equals(DalteLorGroupId, other.DalteLorGroupId)) return false;
            if (!object.Equals(DalteLorAssetStateKey, other.DalteLorAssetStateKey)) return false;
            if (!object.Equals(DalteLorGroupKey, other.DalteLorGroupKey)) return false;
            // Unrecognised data takes part in the comparison. Two messages with identical known
            // fields but different unknown fields are not equal.
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public override int GetHashCode() {
            // The hash starts at 1 and XORs in the hash of each present field, and unset fields
            // add nothing. For example, with only DalteLorAssetId set to a value whose hash is h,
            // the result is 1 ^ h. Because Equals requires the same fields to be null, equal
            // messages produce equal hashes.
            int hash = 1;
            if (dalteLorAssetId_ != null) hash ^= DalteLorAssetId.GetHashCode();
            if (dalteLorAssetStateId_ != null) hash ^= DalteLorAssetStateId.GetHashCode();
            if (computerUnique_ != null) hash ^= ComputerUnique.GetHashCode();
            if (created_ != null) hash ^= Created.GetHashCode();
            if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
            if (deleteddate_ != null) hash ^= Deleteddate.GetHashCode();
            if (dalteLorGroupId_ != null) hash ^= DalteLorGroupId.GetHashCode();
            if (dalteLorAssetStateKey_ != null) hash ^= DalteLorAssetStateKey.GetHashCode();
            if (dalteLorGroupKey_ != null) hash ^= DalteLorGroupKey.GetHashCode();
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public override string ToString() {
            // Renders the message as JSON through its descriptor, which makes the descriptor index
            // above matter for readable output.
            return JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
            // WriteRawMessage routes to InternalWriteTo below through the IBufferMessage
            // interface.
            output.WriteRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
            // Each tag byte is the field number shifted left three bits, ORed with wire type 2 for
            // a length-delimited value. Field 1 gives 8 | 2 = 10, and field 9 gives 72 | 2 = 74.
            // WriteMessage then writes the sub-message's length followed by its body.
            if (dalteLorAssetId_ != null) {
                output.WriteRawTag(10);
                output.WriteMessage(DalteLorAssetId);
            }
            if (dalteLorAssetStateId_ != null) {
                output.WriteRawTag(18);
                output.WriteMessage(DalteLorAssetStateId);
            }
            if (computerUnique_ != null) {
                output.WriteRawTag(26);
                output.WriteMessage(ComputerUnique);
            }
            if (created_ != null) {
                output.WriteRawTag(34);
                output.WriteMessage(Created);
            }
            if (lastChanged_ != null) {
                output.WriteRawTag(42);
                output.WriteMessage(LastChanged);
            }
            if (deleteddate_ != null) {
                output.WriteRawTag(50);
                output.WriteMessage(Deleteddate);
            }
            if (dalteLorGroupId_ != null) {
                output.WriteRawTag(58);
                output.WriteMessage(DalteLorGroupId);
            }
            if (dalteLorAssetStateKey_ != null) {
                output.WriteRawTag(66);
                output.WriteMessage(DalteLorAssetStateKey);
            }
            if (dalteLorGroupKey_ != null) {
                output.WriteRawTag(74);
                output.WriteMessage(DalteLorGroupKey);
            }
            if (_unknownFields != null) {
                // Unrecognised data is written after all known fields, so a round trip keeps its
                // bytes but not necessarily its original position among the fields.
                _unknownFields.WriteTo(ref output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public int CalculateSize() {
            // The total must equal the bytes InternalWriteTo produces, because callers size
            // buffers from it.
            int size = 0;
            if (dalteLorAssetId_ != null) {
                // The 1 is the tag byte, since every tag here is below 128 and fits in a single
                // varint byte. ComputeMessageSize adds the length prefix and the body. For
                // example, a sub-message with a 3-byte body counts 1 + 1 + 3 = 5 bytes.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DalteLorAssetId);
            }
            if (dalteLorAssetStateId_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DalteLorAssetStateId);
            }
            if (computerUnique_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(ComputerUnique);
            }
            if (created_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Created);
            }
            if (lastChanged_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
            }
            if (deleteddate_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Deleteddate);
            }
            if (dalteLorGroupId_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DalteLorGroupId);
            }
            if (dalteLorAssetStateKey_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DalteLorAssetStateKey);
            }
            if (dalteLorGroupKey_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DalteLorGroupKey);
            }
            if (_unknownFields != null) {
                // The unknown fields count their own tags and lengths, so nothing extra is added
                // here.
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public void MergeFrom(DalteLorAsset other) {
            // Merging from null does nothing and leaves this instance unchanged.
            if (other == null) {
                return;
            }
            // A field present in other is merged into this side's sub-message, and an empty one is
            // created first when this side has none. This instance therefore keeps its own
            // NullableString instead of taking other's reference. Fields absent in other leave
            // this side untouched, which matches what happens when the same field arrives twice in
            // a byte stream.
            if (other.dalteLorAssetId_ != null) {
                if (dalteLorAssetId_ == null) {
                    DalteLorAssetId = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                DalteLorAssetId.MergeFrom(other.DalteLorAssetId);
            }
            if (other.dalteLorAssetStateId_ != null) {
                if (dalteLorAssetStateId_ == null) {
                    DalteLorAssetStateId = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                DalteLorAssetStateId.MergeFrom(other.DalteLorAssetStateId);
            }
            if (other.computerUnique_ != null) {
                if (computerUnique_ == null) {
                    ComputerUnique = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                ComputerUnique.MergeFrom(other.ComputerUnique);
            }
            if (other.created_ != null) {
                if (created_ == null) {
                    Created = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                Created.MergeFrom(other.Created);
            }
            if (other.lastChanged_ != null) {
                if (lastChanged_ == null) {
                    LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                LastChanged.MergeFrom(other.LastChanged);
            }
            if (other.deleteddate_ != null) {
                if (deleteddate_ == null) {
                    Deleteddate = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                Deleteddate.MergeFrom(other.Deleteddate);
            }
            if (other.dalteLorGroupId_ != null) {
                if (dalteLorGroupId_ == null) {
                    DalteLorGroupId = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                DalteLorGroupId.MergeFrom(other.DalteLorGroupId);
            }
            if (other.dalteLorAssetStateKey_ != null) {
                if (dalteLorAssetStateKey_ == null) {
                    DalteLorAssetStateKey = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                DalteLorAssetStateKey.MergeFrom(other.DalteLorAssetStateKey);
            }
            if (other.dalteLorGroupKey_ != null) {
                if (dalteLorGroupKey_ == null) {
                    DalteLorGroupKey = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                DalteLorGroupKey.MergeFrom(other.DalteLorGroupKey);
            }
            // The unrecognised data of both messages is combined, and the result replaces this
            // instance's set.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
            // ReadRawMessage drives InternalMergeFrom below. Calling this on an instance that
            // already holds data overlays the input onto it rather than clearing it first.
            input.ReadRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
            uint tag;
            // ReadTag returns 0 once the input or the current length limit is used up, which ends
            // the loop.
            while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
                    default:
                        // Any tag not listed is kept rather than rejected. This covers unknown
                        // field numbers, and also known numbers sent with another wire type: field
                        // 1 sent as a varint has tag 8 and lands here.
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                    // The sub-message is created only when it is still null, and ReadMessage then
                    // reads the length-prefixed body into it. If field 1 occurs twice in the
                    // input, the second occurrence merges into the first instead of replacing it.
                    case 10: {
                        if (dalteLorAssetId_ == null) {
                            DalteLorAssetId = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(DalteLorAssetId);
                        break;
                    }
                    case 18: {
                        if (dalteLorAssetStateId_ == null) {
                            DalteLorAssetStateId = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(DalteLorAssetStateId);
                        break;
                    }
                    case 26: {
                        if (computerUnique_ == null) {
                            ComputerUnique = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(ComputerUnique);
                        break;
                    }
                    case 34: {
                        if (created_ == null) {
                            Created = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(Created);
                        break;
                    }
                    case 42: {
                        if (lastChanged_ == null) {
                            LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(LastChanged);
                        break;
                    }
                    case 50: {
                        if (deleteddate_ == null) {
                            Deleteddate = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(Deleteddate);
                        break;
                    }
                    case 58: {
                        if (dalteLorGroupId_ == null) {
                            DalteLorGroupId = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(DalteLorGroupId);
                        break;
                    }
                    case 66: {
                        if (dalteLorAssetStateKey_ == null) {
                            DalteLorAssetStateKey = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(DalteLorAssetStateKey);
                        break;
                    }
                    // The last known field, number 9, has tag 9 << 3 | 2 = 74 and follows the same
                    // create-then-merge steps as the cases above.
                    case 74: {
                        if (dalteLorGroupKey_ == null) {
                            DalteLorGroupKey = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(DalteLorGroupKey);
                        break;
                    }
                }
            }
        }
    }
}
