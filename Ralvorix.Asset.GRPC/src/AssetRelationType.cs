/*
 * Defines a protobuf message describing an asset relation type: five optional wrapper-message
 * fields (identifier, forward and reverse verbs, key, standard flag) and one Origin enum, with
 * cloning, equality, hashing, sizing, binary writing and merging. Reading goes
 * MergeFrom(CodedInputStream) → ReadRawMessage → InternalMergeFrom, and writing goes WriteTo →
 * WriteRawMessage → InternalWriteTo. CalculateSize must count exactly the bytes InternalWriteTo
 * emits, because callers use it to size buffers and length prefixes. Every one of these methods
 * also carries _unknownFields, so tags this class does not recognise survive a parse, copy, merge
 * and rewrite.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace Ralvorix.Asset.GRPC
{

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public sealed class AssetRelationType : pb::IMessage<AssetRelationType>
        , pb::IBufferMessage
    {
        /// <summary>
        /// Shared parser whose factory yields an empty instance; parsing through Parser fills that
        /// instance via InternalMergeFrom.
        /// </summary>
        private static readonly pb::MessageParser<AssetRelationType> _parser = new pb::MessageParser<AssetRelationType>(() => new AssetRelationType());
        /// <summary>
        /// Holds fields read from the wire whose tags match none of the cases in InternalMergeFrom;
        /// stays null until such a field arrives or a merge brings one in.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pb::MessageParser<AssetRelationType> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
            // The descriptor is taken by position from the reflection class's message list, so
            // this getter depends on that list keeping this message at the same index.
            get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[692]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AssetRelationType() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AssetRelationType(AssetRelationType other) : this() {
            // Each wrapper is copied only when present, so a null field stays null in the copy
            // instead of turning into an empty instance; presence is part of equality and
            // serialization.
            assetRelationTypeId_ = other.assetRelationTypeId_ != null ? other.assetRelationTypeId_.Clone() : null;
            name_ = other.name_ != null ? other.name_.Clone() : null;
            standard_ = other.standard_ != null ? other.standard_.Clone() : null;
            assetRelationTypeKey_ = other.assetRelationTypeKey_ != null ? other.assetRelationTypeKey_.Clone() : null;
            reverseName_ = other.reverseName_ != null ? other.reverseName_.Clone() : null;
            // Origin is an enum value type, so plain assignment copies it.
            origin_ = other.origin_;
            // Unknown fields are cloned as well, so a copy writes out the same extra bytes as its
            // source.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public AssetRelationType Clone() {
            // Clone goes through the copy constructor, so any field added to the class must also
            // be copied there.
            return new AssetRelationType(this);
        }

        /// <summary>Field number for the "assetRelationTypeId" field.</summary>
        public const int AssetRelationTypeIdFieldNumber = 1;
        private global::Ralvorix.Stream.GRPC.NullableString assetRelationTypeId_;
        /// <summary>
        /// The AssetRelationTypeId
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString AssetRelationTypeId {
            get { return assetRelationTypeId_; }
            set {
                assetRelationTypeId_ = value;
            }
        }

        /// <summary>Field number for the "name" field.</summary>
        public const int NameFieldNumber = 2;
        private global::Ralvorix.Stream.GRPC.NullableString name_;
        /// <summary>
        /// The verb in the relation
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString Name {
            get { return name_; }
            set {
                name_ = value;
            }
        }

        /// <summary>Field number for the "standard" field.</summary>
        public const int StandardFieldNumber = 3;
        private global::Ralvorix.Asset.GRPC.NullableBool standard_;
        /// <summary>
        /// Whether it is a standard HW relation
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Ralvorix.Asset.GRPC.NullableBool Standard {
            get { return standard_; }
            set {
                standard_ = value;
            }
        }

        /// <summary>Field number for the "assetRelationTypeKey" field.</summary>
        public const int AssetRelationTypeKeyFieldNumber = 8;
        private global::Ralvorix.Stream.GRPC.NullableString assetRelationTypeKey_;
        /// <summary>
        /// The AssetRelationTypeKey
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString AssetRelationTypeKey {
            get { return assetRelationTypeKey_; }
            set {
                assetRelationTypeKey_ = value;
            }
        }

        /// <summary>Field number for the "reverseName" field.</summary>
        public const int ReverseNameFieldNumber = 9;
        private global::Ralvorix.Stream.GRPC.NullableString reverseName_;
        /// <summary>
        /// The verb in the reversed relation
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString ReverseName {
            get { return reverseName_; }
            set {
                reverseName_ = value;
            }
        }

        /// <summary>Field number for the "origin" field.</summary>
        public const int OriginFieldNumber = 10;
        /// <summary>
        /// Starts at Onprem (the zero value), the value that is treated as not set.
        /// </summary>
        private global::Ralvorix.Stream.GRPC.Origin origin_ = global::Ralvorix.Stream.GRPC.Origin.Onprem;
        /// <summary>
        /// Origin of asset relation type
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Ralvorix.Stream.GRPC.Origin Origin {
            get { return origin_; }
            set {
                origin_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
            // Any other type, or null, turns into a null argument for the typed overload below and
            // so compares unequal.
            return Equals(other as AssetRelationType);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(AssetRelationType other) {
            // A null argument is never equal, even when every field of this instance is unset.
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // object.Equals treats two nulls as equal but null and an empty wrapper as different,
            // so a field set to an empty value does not equal one never set.
            if (!object.Equals(AssetRelationTypeId, other.AssetRelationTypeId)) return false;
            if (!object.Equals(Name, other.Name)) return false;
            if (!object.Equals(Standard, other.Standard)) return false;
            if (!object.Equals(AssetRelationTypeKey, other.AssetRelationTypeKey)) return false;
            if (!object.Equals(ReverseName, other.ReverseName)) return false;
            // Origin compares by enum value; Onprem here and an unset field both hold zero, so
            // they match.
            if (Origin != other.Origin) return false;
            // Unknown fields take part in equality, so two messages with the same known fields but
            // different extra wire data are not equal.
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
            // Unset fields and Origin equal to Onprem (zero) are skipped. This keeps the hash consistent
            // with Equals, because equal messages then mix in the same values.
            int hash = 1;
            if (assetRelationTypeId_ != null) hash ^= AssetRelationTypeId.GetHashCode();
            if (name_ != null) hash ^= Name.GetHashCode();
            if (standard_ != null) hash ^= Standard.GetHashCode();
            if (assetRelationTypeKey_ != null) hash ^= AssetRelationTypeKey.GetHashCode();
            if (reverseName_ != null) hash ^= ReverseName.GetHashCode();
            if (Origin != global::Ralvorix.Stream.GRPC.Origin.Onprem) hash ^= Origin.GetHashCode();
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
            // Renders the message as JSON for logs and debugging; it is not the binary wire form.
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
            // WriteRawMessage hands control to InternalWriteTo below, which does the actual
            // encoding.
            output.WriteRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
            if (assetRelationTypeId_ != null) {
                // Each tag is (field number << 3) | wire type; field 1 with wire type 2
                // (length-delimited) gives 8 | 2 = 10, and the same rule gives 18, 26, 66 and 74
                // for fields 2, 3, 8 and 9.
                output.WriteRawTag(10);
                output.WriteMessage(AssetRelationTypeId);
            }
            if (name_ != null) {
                output.WriteRawTag(18);
                output.WriteMessage(Name);
            }
            if (standard_ != null) {
                output.WriteRawTag(26);
                output.WriteMessage(Standard);
            }
            if (assetRelationTypeKey_ != null) {
                output.WriteRawTag(66);
                output.WriteMessage(AssetRelationTypeKey);
            }
            if (reverseName_ != null) {
                output.WriteRawTag(74);
                output.WriteMessage(ReverseName);
            }
            // Origin equal to Onprem (zero) is never written, so a message with Origin set to Onprem
            // reads back the same as one that never set it.
            if (Origin != global::Ralvorix.Stream.GRPC.Origin.Onprem) {
                // Field 10 uses wire type 0 (varint), so its tag is (10 << 3) | 0 = 80.
                output.WriteRawTag(80);
                output.WriteEnum((int) Origin);
            }
            if (_unknownFields != null) {
                // Unknown fields are written after the known ones, in the form they were read, so
                // the bytes survive a parse and rewrite.
                _unknownFields.WriteTo(ref output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
            // Every branch here mirrors a branch of InternalWriteTo; adding a write without its
            // size term here would leave buffers and length prefixes too small.
            int size = 0;
            if (assetRelationTypeId_ != null) {
                // The leading 1 is the tag byte; every tag here is below 128 and fits in one
                // varint byte, and ComputeMessageSize adds the length prefix to the body, so a
                // wrapper with a 5-byte body adds 1 + 1 + 5 = 7.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(AssetRelationTypeId);
            }
            if (name_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Name);
            }
            if (standard_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Standard);
            }
            if (assetRelationTypeKey_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(AssetRelationTypeKey);
            }
            if (reverseName_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(ReverseName);
            }
            if (Origin != global::Ralvorix.Stream.GRPC.Origin.Onprem) {
                // ComputeEnumSize returns the varint length of the enum number; a value of 1 takes
                // one byte, so this field adds 2.
                size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Origin);
            }
            if (_unknownFields != null) {
                // Unknown fields report their own size, tags included, so no tag byte is added
                // here.
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(AssetRelationType other) {
            // Merging from null leaves this message unchanged rather than throwing.
            if (other == null) {
                return;
            }
            if (other.assetRelationTypeId_ != null) {
                // A missing wrapper is created before merging, and an existing one is merged into
                // rather than replaced, so its sub-fields that the source leaves unset are kept.
                if (assetRelationTypeId_ == null) {
                    AssetRelationTypeId = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                AssetRelationTypeId.MergeFrom(other.AssetRelationTypeId);
            }
            if (other.name_ != null) {
                if (name_ == null) {
                    Name = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                Name.MergeFrom(other.Name);
            }
            if (other.standard_ != null) {
                if (standard_ == null) {
                    Standard = new global::Ralvorix.Asset.GRPC.NullableBool();
                }
                Standard.MergeFrom(other.Standard);
            }
            if (other.assetRelationTypeKey_ != null) {
                if (assetRelationTypeKey_ == null) {
                    AssetRelationTypeKey = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                AssetRelationTypeKey.MergeFrom(other.AssetRelationTypeKey);
            }
            if (other.reverseName_ != null) {
                if (reverseName_ == null) {
                    ReverseName = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                ReverseName.MergeFrom(other.ReverseName);
            }
            // Onprem (zero) in the source never overwrites a value here, so a merge cannot reset Origin.
            if (other.Origin != global::Ralvorix.Stream.GRPC.Origin.Onprem) {
                Origin = other.Origin;
            }
            // Unknown fields from both messages are combined; UnknownFieldSet.MergeFrom may return
            // a new set, so the result is stored back.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
            // ReadRawMessage hands control to InternalMergeFrom, which reads into this instance
            // and keeps any values the stream does not overwrite.
            input.ReadRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
            uint tag;
            // ReadTag returns 0 at the end of the input or the current message limit, which ends
            // the loop.
            while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
                    default:
                        // Any tag not listed below, including field numbers 4 to 7 or a known
                        // number with an unexpected wire type, is stored whole in _unknownFields
                        // instead of being dropped.
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                    case 10: {
                        // A wrapper that is already present is read into in place, so a field that
                        // repeats in the stream merges into the earlier value rather than
                        // replacing it.
                        if (assetRelationTypeId_ == null) {
                            AssetRelationTypeId = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(AssetRelationTypeId);
                        break;
                    }
                    case 18: {
                        if (name_ == null) {
                            Name = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(Name);
                        break;
                    }
                    case 26: {
                        if (standard_ == null) {
                            Standard = new global::Ralvorix.Asset.GRPC.NullableBool();
                        }
                        input.ReadMessage(Standard);
                        break;
                    }
                    case 66: {
                        if (assetRelationTypeKey_ == null) {
                            AssetRelationTypeKey = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(AssetRelationTypeKey);
                        break;
                    }
                    case 74: {
                        if (reverseName_ == null) {
                            ReverseName = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(ReverseName);
                        break;
                    }
                    case 80: {
                        // Each later occurrence of tag 80 overwrites the earlier one, and the cast
                        // does no range check, so a number not named in Origin is stored as is.
                        Origin = (global::Ralvorix.Stream.GRPC.Origin) input.ReadEnum();
                        break;
                    }
                }
            }
        }
    }

}
#endregion Designer generated code
