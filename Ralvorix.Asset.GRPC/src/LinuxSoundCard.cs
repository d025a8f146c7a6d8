/*
 * Holds a Linux sound card record as five optional submessages: an id, card, vendor, parent and
 * last-changed value, and moves it to and from protobuf wire format. Parsing enters through Parser
 * or MergeFrom(CodedInputStream), which hands off to InternalMergeFrom. Writing goes from WriteTo
 * to InternalWriteTo, and CalculateSize must count exactly the bytes that method emits. A null
 * field means the field is absent, so writing, sizing, hashing and merging all skip it. Fields
 * this type does not recognise are kept in _unknownFields and carried through cloning, merging,
 * equality and writing, so they survive a read-then-write round trip.
 */
using pb = global::Google.Protobuf;

namespace Ralvorix.Asset.GRPC
{
    public sealed class LinuxSoundCard : Google.Protobuf.IMessage<LinuxSoundCard>, Google.Protobuf.IMessage, System.IEquatable<LinuxSoundCard>, Google.Protobuf.IDeepCloneable<LinuxSoundCard>, Google.Protobuf.IBufferMessage
    {
        /// <summary>
        /// Stays null until a tag this type does not handle is read or merged in; the
        /// UnknownFieldSet helpers used below take and return it, so it is always reassigned rather
        /// than changed in place.
        /// </summary>
        private Google.Protobuf.UnknownFieldSet _unknownFields;
        public const int LinuxSoundCardIdFieldNumber = 1;
        /// <summary>
        /// Each backing field below may be null, meaning the field is not set; the public setters
        /// store null as given without any check.
        /// </summary>
        private Ralvorix.Stream.GRPC.NullableString linuxSoundCardId_;
        public const int CardFieldNumber = 2;
        private Ralvorix.Stream.GRPC.NullableString card_;
        public const int VendorFieldNumber = 3;
        private Ralvorix.Stream.GRPC.NullableString vendor_;
        public const int ParentFieldNumber = 4;
        private Ralvorix.Stream.GRPC.NullableString parent_;
        public const int LastChangedFieldNumber = 5;
        private Ralvorix.Stream.GRPC.NullableString lastChanged_;

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static Google.Protobuf.MessageParser<LinuxSoundCard> Parser
        {
            get { return _parser; }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            // The descriptor is found by its position in AssetReflection's message list, so this
            // index has to match that list's order.
            get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[590]; }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public LinuxSoundCard()
        {
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public LinuxSoundCard(LinuxSoundCard other) : this()
        {
            // Each submessage is cloned rather than shared, so later changes to the copy never
            // reach the source; null stays null.
            linuxSoundCardId_ = other.linuxSoundCardId_ != null ? other.linuxSoundCardId_.Clone() : null;
            card_ = other.card_ != null ? other.card_.Clone() : null;
            vendor_ = other.vendor_ != null ? other.vendor_.Clone() : null;
            parent_ = other.parent_ != null ? other.parent_.Clone() : null;
            lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
            // Unknown fields are cloned too, so the copy writes out the same bytes as the
            // original.
            _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public LinuxSoundCard Clone()
        {
            return new LinuxSoundCard(this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString LinuxSoundCardId
        {
            get { return linuxSoundCardId_; }
            set
            {
                // Assigning null clears the field, and it is then left out of the wire output, the
                // size and the hash.
                linuxSoundCardId_ = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString Card
        {
            get { return card_; }
            set
            {
                card_ = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString Vendor
        {
            get { return vendor_; }
            set
            {
                vendor_ = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString Parent
        {
            get { return parent_; }
            set
            {
                parent_ = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString LastChanged
        {
            get { return lastChanged_; }
            set
            {
                lastChanged_ = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other)
        {
            // Any object that is not a LinuxSoundCard, null included, gives null from the cast and
            // so compares unequal.
            return Equals(other as LinuxSoundCard);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(LinuxSoundCard other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            // object.Equals treats two nulls as equal and null against non-null as unequal, so an
            // unset field only matches another unset field; other fields are compared by their own
            // Equals.
            if (!object.Equals(LinuxSoundCardId, other.LinuxSoundCardId)) return false;
            if (!object.Equals(Card, other.Card)) return false;
            if (!object.Equals(Vendor, other.Vendor)) return false;
            if (!object.Equals(Parent, other.Parent)) return false;
            if (!object.Equals(LastChanged, other.LastChanged)) return false;
            // Unknown fields count as well, so two records with the same known fields but
            // different unrecognised data are not equal.
            return Equals(_unknownFields, other._unknownFields);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode()
        {
            // Hashes of set fields are XORed into a seed of 1, and unset fields add nothing; equal
            // records therefore hash alike, as Equals requires.
            int hash = 1;
            if (linuxSoundCardId_ != null) hash ^= LinuxSoundCardId.GetHashCode();
            if (card_ != null) hash ^= Card.GetHashCode();
            if (vendor_ != null) hash ^= Vendor.GetHashCode();
            if (parent_ != null) hash ^= Parent.GetHashCode();
            if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
            if (_unknownFields != null)
            {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString()
        {
            // Gives a JSON-style text for debugging and logs, not a format meant for parsing back.
            return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output)
        {
            // Hands off to the buffer-based InternalWriteTo below through the IBufferMessage path.
            output.WriteRawMessage(this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output)
        {
            // Fields are written in field-number order, and only when set.
            if (linuxSoundCardId_ != null) {
                // The tag packs the field number and wire type 2 (length-delimited) as (number <<
                // 3) | 2: field 1 gives 10, and field 3 gives (3 << 3) | 2 = 26.
                output.WriteRawTag(10);
                output.WriteMessage(LinuxSoundCardId);
            }
            if (card_ != null) {
                output.WriteRawTag(18);
                output.WriteMessage(Card);
            }
            if (vendor_ != null) {
                output.WriteRawTag(26);
                output.WriteMessage(Vendor);
            }
            if (parent_ != null) {
                output.WriteRawTag(34);
                output.WriteMessage(Parent);
            }
            if (lastChanged_ != null) {
                output.WriteRawTag(42);
                output.WriteMessage(LastChanged);
            }
            // Unknown fields are written last, in the form in which they were read.
            if (_unknownFields != null) {
                _unknownFields.WriteTo(ref output);
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize()
        {
            // Must add up exactly what InternalWriteTo writes, since the length prefix of an
            // enclosing message depends on it.
            int size = 0;
            if (linuxSoundCardId_ != null) {
                // The leading 1 is the tag byte: for field numbers 1 to 5 the tags 10 to 42 are
                // below 128 and fit in one varint byte; ComputeMessageSize already counts the
                // submessage's length prefix.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(LinuxSoundCardId);
            }
            if (card_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Card);
            }
            if (vendor_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Vendor);
            }
            if (parent_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Parent);
            }
            if (lastChanged_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(LinuxSoundCard other)
        {
            // Merging from null leaves this record unchanged.
            if (other == null)
            {
                return;
            }
            if (other.linuxSoundCardId_ != null) {
                // An empty submessage is created first so that the merge below fills it instead of
                // failing on null.
                if (linuxSoundCardId_ == null) {
                    LinuxSoundCardId = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                // Submessages are merged field by field instead of replaced, so only the parts
                // that are set in other overwrite values here.
                LinuxSoundCardId.MergeFrom(other.LinuxSoundCardId);
            }
            if (other.card_ != null) {
                if (card_ == null) {
                    Card = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                Card.MergeFrom(other.Card);
            }
            if (other.vendor_ != null) {
                if (vendor_ == null) {
                    Vendor = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                Vendor.MergeFrom(other.Vendor);
            }
            if (other.parent_ != null) {
                if (parent_ == null) {
                    Parent = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                Parent.MergeFrom(other.Parent);
            }
            if (other.lastChanged_ != null) {
                if (lastChanged_ == null) {
                    LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                LastChanged.MergeFrom(other.LastChanged);
            }
            // Unknown fields from both sides are combined, and the result is stored back because
            // the helper may return a new set.
            _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input)
        {
            // Hands off to InternalMergeFrom; it merges into the current contents rather than
            // clearing them first.
            input.ReadRawMessage(this);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input)
        {
            uint tag;
            // ReadTag returns 0 at the end of the input or the current message limit, which ends
            // the loop.
            while ((tag = input.ReadTag()) != 0)
            {
                switch(tag) {
                    default:
                        // Any tag not matched below, including a known field sent with an
                        // unexpected wire type, is kept as an unknown field instead of being
                        // dropped.
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                    case 10: {
                        // If the same field appears more than once in the input, the later copy is
                        // merged into the instance made for the first, following protobuf's rule
                        // for repeated submessage fields.
                        if (linuxSoundCardId_ == null) {
                            LinuxSoundCardId = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        // ReadMessage reads the length prefix and parses only that many bytes into
                        // the submessage.
                        input.ReadMessage(LinuxSoundCardId);
                        break;
                    }
                    case 18: {
                        if (card_ == null) {
                            Card = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(Card);
                        break;
                    }
                    case 26: {
                        if (vendor_ == null) {
                            Vendor = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(Vendor);
                        break;
                    }
                    case 34: {
                        if (parent_ == null) {
                            Parent = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(Parent);
                        break;
                    }
                    case 42: {
                        if (lastChanged_ == null) {
                            LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(LastChanged);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The parser builds each result by starting from an empty record and merging input into
        /// it, which is why all fields start out unset.
        /// </summary>
        private static readonly pb::MessageParser<LinuxSoundCard> _parser = new pb::MessageParser<LinuxSoundCard>(() => new LinuxSoundCard());
    }
}
