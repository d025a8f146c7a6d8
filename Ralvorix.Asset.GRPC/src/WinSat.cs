/*
 * Represents one message with nine optional slots: two hold NullableString wrappers and seven hold
 * NullableFloat wrappers, and a null slot means the field is absent, so it is not written. Bytes
 * come in through Parser or MergeFrom(CodedInputStream), which lead to InternalMergeFrom, and go
 * out through WriteTo, which leads to InternalWriteTo; CalculateSize must agree with what
 * InternalWriteTo emits. Fields the parser does not recognize are kept in _unknownFields, so they
 * survive a read-then-write round trip and take part in copying, merging, equality, hashing and
 * sizing. Clone and the copy constructor copy through each wrapper's Clone, while the property
 * setters store whatever reference they are given.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace Ralvorix.Asset.GRPC {

    /// <summary>
    /// Implementing IBufferMessage supplies the InternalMergeFrom and InternalWriteTo entry points
    /// that the library's ParseContext and WriteContext paths call.
    /// </summary>
    public sealed class WinSat : pb::IMessage<WinSat>
        , pb::IBufferMessage
        
    {
        /// <summary>
        /// One parser instance is shared by all callers; its factory builds an empty WinSat that
        /// the parser then fills from the input bytes.
        /// </summary>
        private static readonly pb::MessageParser<WinSat> _parser = new pb::MessageParser<WinSat>(() => new WinSat());
        /// <summary>
        /// Holds fields read from input whose tags this type does not handle; it stays null until
        /// the first such field arrives, and each method below either checks for that null or hands
        /// it to an UnknownFieldSet helper.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;
    
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public static pb::MessageParser<WinSat> Parser { get { return _parser; } }
    
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
            // The descriptor is looked up by position in the file-level MessageTypes list, so this
            // index has to match where this message sits in that list.
            get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[690]; }
        }
    
        /// <summary>
        /// Explicit interface member, so code that holds only an IMessage reaches the same static
        /// descriptor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        /// <summary>
        /// Leaves all nine slots and _unknownFields null, so a new instance has CalculateSize of 0
        /// and writes no bytes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public WinSat() {
        }
    
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public WinSat(WinSat other) : this() {
            // Each present slot gets the wrapper's own Clone() result rather than sharing other's
            // reference; absent slots stay null.
            winSatId_ = other.winSatId_ != null ? other.winSatId_.Clone() : null;
            cpuScore_ = other.cpuScore_ != null ? other.cpuScore_.Clone() : null;
            d3DScore_ = other.d3DScore_ != null ? other.d3DScore_.Clone() : null;
            diskScore_ = other.diskScore_ != null ? other.diskScore_.Clone() : null;
            graphicsScore_ = other.graphicsScore_ != null ? other.graphicsScore_.Clone() : null;
            memoryScore_ = other.memoryScore_ != null ? other.memoryScore_.Clone() : null;
            winSprLevel_ = other.winSprLevel_ != null ? other.winSprLevel_.Clone() : null;
            winSatAssessmentState_ = other.winSatAssessmentState_ != null ? other.winSatAssessmentState_.Clone() : null;
            lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
            // Unknown fields are copied too, so a clone keeps data this type does not recognize.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }
    
        /// <summary>
        /// Returns a new instance through the copy constructor above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public WinSat Clone() {
            return new WinSat(this);
        }

        /// <summary>Field number for the "winSat_id" field.</summary>
        public const int WinSatIdFieldNumber = 1;
        /// <summary>
        /// Null means field 1 is absent: InternalWriteTo skips it, CalculateSize adds nothing for
        /// it, and MergeFrom leaves this slot untouched when other's slot is null.
        /// </summary>
        private global::Ralvorix.Stream.GRPC.NullableString winSatId_;
        /// <summary>
        /// The win SAT id
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Stream.GRPC.NullableString WinSatId {
            get { return winSatId_; }
            // The setter stores the given reference as is, with no null check and no copy, so
            // assigning null clears the field and the caller's object stays shared with this
            // message.
            set {
                winSatId_ = value;
            }
        }
    
        /// <summary>Field number for the "cpu_score" field.</summary>
        public const int CpuScoreFieldNumber = 2;
        /// <summary>
        /// Same rules as the other NullableFloat slots: null is absent, and a present wrapper is
        /// written under tag 18.
        /// </summary>
        private global::Ralvorix.Asset.GRPC.NullableFloat cpuScore_;
        /// <summary>
        /// The CPU score
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Asset.GRPC.NullableFloat CpuScore {
            get { return cpuScore_; }
            set {
                cpuScore_ = value;
            }
        }
    
        /// <summary>Field number for the "d3d_score" field.</summary>
        public const int D3DScoreFieldNumber = 3;
        private global::Ralvorix.Asset.GRPC.NullableFloat d3DScore_;
        /// <summary>
        /// The 3 d score
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Asset.GRPC.NullableFloat D3DScore {
            get { return d3DScore_; }
            set {
                d3DScore_ = value;
            }
        }
    
        /// <summary>Field number for the "disk_score" field.</summary>
        public const int DiskScoreFieldNumber = 4;
        private global::Ralvorix.Asset.GRPC.NullableFloat diskScore_;
        /// <summary>
        /// The disk score
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Asset.GRPC.NullableFloat DiskScore {
            get { return diskScore_; }
            set {
                diskScore_ = value;
            }
        }
    
        /// <summary>Field number for the "graphics_score" field.</summary>
        public const int GraphicsScoreFieldNumber = 5;
        private global::Ralvorix.Asset.GRPC.NullableFloat graphicsScore_;
        /// <summary>
        /// The graphics score
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Asset.GRPC.NullableFloat GraphicsScore {
            get { return graphicsScore_; }
            set {
                graphicsScore_ = value;
            }
        }
    
        /// <summary>Field number for the "memory_score" field.</summary>
        public const int MemoryScoreFieldNumber = 6;
        private global::Ralvorix.Asset.GRPC.NullableFloat memoryScore_;
        /// <summary>
        /// The memory score
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Asset.GRPC.NullableFloat MemoryScore {
            get { return memoryScore_; }
            set {
                memoryScore_ = value;
            }
        }
    
        /// <summary>Field number for the "win_spr_level" field.</summary>
        public const int WinSprLevelFieldNumber = 7;
        private global::Ralvorix.Asset.GRPC.NullableFloat winSprLevel_;
        /// <summary>
        /// The win spr level
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Asset.GRPC.NullableFloat WinSprLevel {
            get { return winSprLevel_; }
            set {
                winSprLevel_ = value;
            }
        }
    
        /// <summary>Field number for the "win_sat_assessment_state" field.</summary>
        public const int WinSatAssessmentStateFieldNumber = 8;
        /// <summary>
        /// Held as a NullableFloat like the score slots and written under tag 66.
        /// </summary>
        private global::Ralvorix.Asset.GRPC.NullableFloat winSatAssessmentState_;
        /// <summary>
        /// The win sat assessment state
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::Ralvorix.Asset.GRPC.NullableFloat WinSatAssessmentState {
            get { return winSatAssessmentState_; }
            set {
                winSatAssessmentState_ = value;
            }
        }
    
        /// <summary>Field number for the "last_changed" field.</summary>
        public const int LastChangedFieldNumber = 9;
        /// <summary>
        /// Second NullableString slot, written last under tag 74 and read back under the same tag.
        /// </summary>
        private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;
        /// <summary>
        /// The last changed
        /// </summary>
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
        public override bool Equals(object other) {
            // The as cast turns any argument that is not a WinSat into null, and the typed
            // overload answers null with false.
            return Equals(other as WinSat);
        }
    
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public bool Equals(WinSat other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            // The same reference returns true before any of the nine slots are compared.
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // object.Equals counts two nulls as equal and null against a present wrapper as
            // unequal, otherwise it defers to the wrapper's Equals; the checks stop at the first
            // slot that differs.
            if (!object.Equals(WinSatId, other.WinSatId)) return false;
            if (!object.Equals(CpuScore, other.CpuScore)) return false;
            if (!object.Equals(D3DScore, other.D3DScore)) return false;
            if (!object.Equals(DiskScore, other.DiskScore)) return false;
            if (!object.Equals(GraphicsScore, other.GraphicsScore)) return false;
            if (!object.Equals(MemoryScore, other.MemoryScore)) return false;
            if (!object.Equals(WinSprLevel, other.WinSprLevel)) return false;
            if (!object.Equals(WinSatAssessmentState, other.WinSatAssessmentState)) return false;
            if (!object.Equals(LastChanged, other.LastChanged)) return false;
            // Unknown fields count as well, so two messages with the same known values but
            // different unrecognized data compare unequal.
            return Equals(_unknownFields, other._unknownFields);
        }
    
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public override int GetHashCode() {
            // Starts at 1 and XORs in the hash of each present slot, skipping null ones. Example:
            // with only cpuScore_ set and its hash h, the result is 1 ^ h.
            int hash = 1;
            if (winSatId_ != null) hash ^= WinSatId.GetHashCode();
            if (cpuScore_ != null) hash ^= CpuScore.GetHashCode();
            if (d3DScore_ != null) hash ^= D3DScore.GetHashCode();
            if (diskScore_ != null) hash ^= DiskScore.GetHashCode();
            if (graphicsScore_ != null) hash ^= GraphicsScore.GetHashCode();
            if (memoryScore_ != null) hash ^= MemoryScore.GetHashCode();
            if (winSprLevel_ != null) hash ^= WinSprLevel.GetHashCode();
            if (winSatAssessmentState_ != null) hash ^= WinSatAssessmentState.GetHashCode();
            if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
            // Unknown fields feed the hash because Equals compares them.
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }
    
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public override string ToString() {
            // Gives a JSON-style text form for logging and debugging; it is not the wire format.
            return pb::JsonFormatter.ToDiagnosticString(this);
        }
    
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
            // Hands this message to the stream, which writes it through InternalWriteTo.
            output.WriteRawMessage(this);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
            // Writes the present slots in field-number order, each as a one-byte tag followed by
            // the length-prefixed sub-message. A tag is the field number shifted left by three
            // plus wire type 2 for length-delimited data: field 1 gives (1 << 3) | 2 = 10, field 2
            // gives 18, and so on.
            if (winSatId_ != null) {
                output.WriteRawTag(10);
                output.WriteMessage(WinSatId);
            }
            if (cpuScore_ != null) {
                output.WriteRawTag(18);
                output.WriteMessage(CpuScore);
            }
            if (d3DScore_ != null) {
                output.WriteRawTag(26);
                output.WriteMessage(D3DScore);
            }
            if (diskScore_ != null) {
                output.WriteRawTag(34);
                output.WriteMessage(DiskScore);
            }
            if (graphicsScore_ != null) {
                output.WriteRawTag(42);
                output.WriteMessage(GraphicsScore);
            }
            if (memoryScore_ != null) {
                output.WriteRawTag(50);
                output.WriteMessage(MemoryScore);
            }
            if (winSprLevel_ != null) {
                output.WriteRawTag(58);
                output.WriteMessage(WinSprLevel);
            }
            if (winSatAssessmentState_ != null) {
                output.WriteRawTag(66);
                output.WriteMessage(WinSatAssessmentState);
            }
            // Field 9 gives (9 << 3) | 2 = 74, still below 128, so it fits in the single tag byte
            // that CalculateSize counts.
            if (lastChanged_ != null) {
                output.WriteRawTag(74);
                output.WriteMessage(LastChanged);
            }
            // Unrecognized fields from parsing are written after the known ones, which keeps them
            // across a round trip.
            if (_unknownFields != null) {
                _unknownFields.WriteTo(ref output);
            }
        }
    
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public int CalculateSize() {
            // Must match InternalWriteTo byte for byte, because this length is used for buffers
            // and length prefixes; a slot added to one method needs the same change in the other.
            int size = 0;
            if (winSatId_ != null) {
                // The 1 is the tag byte; ComputeMessageSize adds the length prefix plus the
                // sub-message's own size. Example: a 5-byte sub-message costs 1 + 1 + 5 = 7 bytes,
                // since a length below 128 takes one varint byte.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(WinSatId);
            }
            if (cpuScore_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(CpuScore);
            }
            if (d3DScore_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(D3DScore);
            }
            if (diskScore_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DiskScore);
            }
            if (graphicsScore_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(GraphicsScore);
            }
            if (memoryScore_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(MemoryScore);
            }
            if (winSprLevel_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(WinSprLevel);
            }
            if (winSatAssessmentState_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(WinSatAssessmentState);
            }
            if (lastChanged_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
            }
            // Unknown fields add their own encoded size, matching the write at the end of
            // InternalWriteTo.
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }
    
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public void MergeFrom(WinSat other) {
            // Merging a null message is a no-op, not an error.
            if (other == null) {
                return;
            }
            // A slot that is absent in other leaves this message's value unchanged; a present one
            // is merged into the existing wrapper instead of replacing it, and an empty wrapper is
            // created first when this slot is null.
            if (other.winSatId_ != null) {
                if (winSatId_ == null) {
                    WinSatId = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                // The result follows the wrapper type's own MergeFrom rules; a wrapper that was
                // assigned through a setter and is still held elsewhere is changed in place here.
                WinSatId.MergeFrom(other.WinSatId);
            }
            if (other.cpuScore_ != null) {
                if (cpuScore_ == null) {
                    CpuScore = new global::Ralvorix.Asset.GRPC.NullableFloat();
                }
                CpuScore.MergeFrom(other.CpuScore);
            }
            if (other.d3DScore_ != null) {
                if (d3DScore_ == null) {
                    D3DScore = new global::Ralvorix.Asset.GRPC.NullableFloat();
                }
                D3DScore.MergeFrom(other.D3DScore);
            }
            if (other.diskScore_ != null) {
                if (diskScore_ == null) {
                    DiskScore = new global::Ralvorix.Asset.GRPC.NullableFloat();
                }
                DiskScore.MergeFrom(other.DiskScore);
            }
            if (other.graphicsScore_ != null) {
                if (graphicsScore_ == null) {
                    GraphicsScore = new global::Ralvorix.Asset.GRPC.NullableFloat();
                }
                GraphicsScore.MergeFrom(other.GraphicsScore);
            }
            if (other.memoryScore_ != null) {
                if (memoryScore_ == null) {
                    MemoryScore = new global::Ralvorix.Asset.GRPC.NullableFloat();
                }
                MemoryScore.MergeFrom(other.MemoryScore);
            }
            if (other.winSprLevel_ != null) {
                if (winSprLevel_ == null) {
                    WinSprLevel = new global::Ralvorix.Asset.GRPC.NullableFloat();
                }
                WinSprLevel.MergeFrom(other.WinSprLevel);
            }
            if (other.winSatAssessmentState_ != null) {
                if (winSatAssessmentState_ == null) {
                    WinSatAssessmentState = new global::Ralvorix.Asset.GRPC.NullableFloat();
                }
                WinSatAssessmentState.MergeFrom(other.WinSatAssessmentState);
            }
            if (other.lastChanged_ != null) {
                if (lastChanged_ == null) {
                    LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                LastChanged.MergeFrom(other.LastChanged);
            }
            // Unknown fields from other are added to this message's set, which is created if it is
            // null.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }
    
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
            // Reads through InternalMergeFrom into the existing values without clearing them
            // first, so to get only the input's contents, call this on a fresh instance.
            input.ReadRawMessage(this);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
            uint tag;
            // Reads tags until ReadTag returns 0, which marks the end of the input or of the
            // enclosing length-limited sub-message.
            while ((tag = input.ReadTag()) != 0) {
                switch(tag) {
                    default:
                        // Any tag not listed below is stored in _unknownFields rather than
                        // rejected, including a known field number sent with another wire type,
                        // because the cases match exact tag values.
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                    case 10: {
                        // A field that appears more than once is read into the same wrapper, so
                        // later occurrences merge with earlier ones instead of replacing them; the
                        // wrapper is created only the first time the field is seen.
                        if (winSatId_ == null) {
                            WinSatId = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        // ReadMessage reads the length prefix and limits the nested parse to that
                        // many bytes.
                        input.ReadMessage(WinSatId);
                        break;
                    }
                    // Tags 18 through 66 follow the same pattern for fields 2 to 8, each filling a
                    // NullableFloat.
                    case 18: {
                        if (cpuScore_ == null) {
                            CpuScore = new global::Ralvorix.Asset.GRPC.NullableFloat();
                        }
                        input.ReadMessage(CpuScore);
                        break;
                    }
                    case 26: {
                        if (d3DScore_ == null) {
                            D3DScore = new global::Ralvorix.Asset.GRPC.NullableFloat();
                        }
                        input.ReadMessage(D3DScore);
                        break;
                    }
                    case 34: {
                        if (diskScore_ == null) {
                            DiskScore = new global::Ralvorix.Asset.GRPC.NullableFloat();
                        }
                        input.ReadMessage(DiskScore);
                        break;
                    }
                    case 42: {
                        if (graphicsScore_ == null) {
                            GraphicsScore = new global::Ralvorix.Asset.GRPC.NullableFloat();
                        }
                        input.ReadMessage(GraphicsScore);
                        break;
                    }
                    case 50: {
                        if (memoryScore_ == null) {
                            MemoryScore = new global::Ralvorix.Asset.GRPC.NullableFloat();
                        }
                        input.ReadMessage(MemoryScore);
                        break;
                    }
                    case 58: {
                        if (winSprLevel_ == null) {
                            WinSprLevel = new global::Ralvorix.Asset.GRPC.NullableFloat();
                        }
                        input.ReadMessage(WinSprLevel);
                        break;
                    }
                    case 66: {
                        if (winSatAssessmentState_ == null) {
                            WinSatAssessmentState = new global::Ralvorix.Asset.GRPC.NullableFloat();
                        }
                        input.ReadMessage(WinSatAssessmentState);
                        break;
                    }
                    // Field 9 (tag 74) is the last case listed; any higher field number falls
                    // through to default.
                    case 74: {
                        if (lastChanged_ == null) {
                            LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(LastChanged);
                        break;
                    }
                }
            }
        }
    
    }
}
