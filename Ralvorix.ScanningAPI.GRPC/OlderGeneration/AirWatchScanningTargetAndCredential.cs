/*
 * Defines two protobuf message classes: one carries a scanning target's ids, flags, server name
 * and optional text fields, and the other links a scanning target id to a credential id with a
 * priority and two optional cloud ids. Each class writes only the fields that differ from their
 * default, in field-number order, followed by any unknown fields kept from parsing, and
 * CalculateSize must count exactly those bytes. Parsing loops over tags, sends known ones to the
 * property setters and stores the rest in _unknownFields, so data from a newer schema survives a
 * parse-and-write round trip. The optional text fields are wrapper messages, and their
 * null-versus-present state decides whether they are written, compared, hashed and merged. Field
 * numbers, tag bytes and descriptor indexes must stay in step with the schema that defines these
 * messages.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace Ralvorix.ScanningAPI.GRPC {

    /// <summary>
    /// Message for a Airwatch Scanning Target
    /// </summary>
    public sealed class AirWatchScanningTarget : pb::IMessage<AirWatchScanningTarget>, pb::IBufferMessage {
        /// <summary>
        /// Holds fields read from input whose tag this class does not recognize. It stays null
        /// until the first such field arrives and is written back after the known fields, so a
        /// round trip keeps them.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        /// <summary>
        /// A tag is the field number times eight plus the wire type, so field 1 as a varint gives
        /// tag 8. All nine field numbers here are at most 15, so every tag fits in one byte, which
        /// CalculateSize relies on.
        /// </summary>
        public const int ScanningTargetIdFieldNumber = 1;
        private int scanningTargetId_;
        public const int ScheduleIdFieldNumber = 2;
        private int scheduleId_;
        public const int EnabledFieldNumber = 3;
        private bool enabled_;
        public const int LastscannedFieldNumber = 4;
        /// <summary>
        /// Optional text is held as a wrapper message rather than a string, so null means absent. A
        /// non-null but empty instance is still written (tag 34, then length 0) and comes back
        /// non-null after parsing.
        /// </summary>
        private global::Ralvorix.Stream.GRPC.NullableString lastscanned_;
        public const int ScanNowFieldNumber = 5;
        private bool scanNow_;
        public const int DescriptionFieldNumber = 6;
        private global::Ralvorix.Stream.GRPC.NullableString description_;
        public const int ErrorTextFieldNumber = 7;
        private global::Ralvorix.Stream.GRPC.NullableString errorText_;
        public const int ServernameFieldNumber = 8;
        /// <summary>
        /// Starts empty rather than null, and the setter rejects null, so the Length checks in
        /// hashing, writing, sizing and merging never meet null.
        /// </summary>
        private string servername_ = "";
        public const int CloudIdFieldNumber = 9;
        private global::Ralvorix.Stream.GRPC.NullableString cloudId_;

        /// <summary>
        /// The factory lambda gives the parser a fresh instance for each message it parses.
        /// </summary>
        private static readonly pb::MessageParser<AirWatchScanningTarget> _parser = new pb::MessageParser<AirWatchScanningTarget>(() => new AirWatchScanningTarget());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<AirWatchScanningTarget> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            // Looks up this message's descriptor at position 8 of the reflection data's message
            // list; the credential class below reads position 9.
            get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[8]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public AirWatchScanningTarget() {
        }

        /// <summary>
        /// Scalars and the immutable string are assigned directly, and each wrapper is cloned so
        /// the copy can be changed without touching the source. A null wrapper stays null in the
        /// copy.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public AirWatchScanningTarget(AirWatchScanningTarget other) : this() {
            scanningTargetId_ = other.scanningTargetId_;
            scheduleId_ = other.scheduleId_;
            enabled_ = other.enabled_;
            lastscanned_ = other.lastscanned_ != null ? other.lastscanned_.Clone() : null;
            scanNow_ = other.scanNow_;
            description_ = other.description_ != null ? other.description_.Clone() : null;
            errorText_ = other.errorText_ != null ? other.errorText_.Clone() : null;
            servername_ = other.servername_;
            cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public AirWatchScanningTarget Clone() {
            // Goes through the copy constructor, so it gives the same depth of copy.
            return new AirWatchScanningTarget(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int ScanningTargetId {
            get { return scanningTargetId_; }
            set {
                scanningTargetId_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int ScheduleId {
            get { return scheduleId_; }
            set {
                scheduleId_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Enabled {
            get { return enabled_; }
            set {
                enabled_ = value;
            }
        }

        /// <summary>
        /// Stores the given instance as is, with no null check; assigning null clears the field so
        /// it is no longer written.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Ralvorix.Stream.GRPC.NullableString Lastscanned {
            get { return lastscanned_; }
            set {
                lastscanned_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool ScanNow {
            get { return scanNow_; }
            set {
                scanNow_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Ralvorix.Stream.GRPC.NullableString Description {
            get { return description_; }
            set {
                description_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Ralvorix.Stream.GRPC.NullableString ErrorText {
            get { return errorText_; }
            set {
                errorText_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Servername {
            get { return servername_; }
            set {
                // Passing null throws ArgumentNullException, so clear this field with an empty
                // string instead.
                servername_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Ralvorix.Stream.GRPC.NullableString CloudId {
            get { return cloudId_; }
            set {
                cloudId_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            // The as cast yields null for any other type, so the typed overload returns false.
            return Equals(other as AirWatchScanningTarget);
        }

        /// <summary>
        /// Wrappers are compared with object.Equals, so null matches only null, and a present but
        /// empty wrapper does not equal an absent one. Unknown fields take part too, so two targets
        /// with the same known fields but different preserved unknown data are unequal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(AirWatchScanningTarget other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (ScanningTargetId != other.ScanningTargetId) return false;
            if (ScheduleId != other.ScheduleId) return false;
            if (Enabled != other.Enabled) return false;
            if (!object.Equals(Lastscanned, other.Lastscanned)) return false;
            if (ScanNow != other.ScanNow) return false;
            if (!object.Equals(Description, other.Description)) return false;
            if (!object.Equals(ErrorText, other.ErrorText)) return false;
            if (Servername != other.Servername) return false;
            if (!object.Equals(CloudId, other.CloudId)) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            // Starts at 1 and XORs in each non-default field. Default values add nothing on either
            // side, so messages that Equals calls equal still get the same hash.
            int hash = 1;
            if (ScanningTargetId != 0) hash ^= ScanningTargetId.GetHashCode();
            if (ScheduleId != 0) hash ^= ScheduleId.GetHashCode();
            if (Enabled != false) hash ^= Enabled.GetHashCode();
            if (lastscanned_ != null) hash ^= Lastscanned.GetHashCode();
            if (ScanNow != false) hash ^= ScanNow.GetHashCode();
            if (description_ != null) hash ^= Description.GetHashCode();
            if (errorText_ != null) hash ^= ErrorText.GetHashCode();
            if (Servername.Length != 0) hash ^= Servername.GetHashCode();
            if (cloudId_ != null) hash ^= CloudId.GetHashCode();
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
            // Renders the message as JSON text for logs and debugging; it is not the wire format.
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          // WriteRawMessage calls back into InternalWriteTo below through the IBufferMessage
          // interface.
          output.WriteRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
            // Skips every field still at its default (0, false, null or empty), so a default
            // target writes zero bytes. Each raw tag byte here must match a case label in
            // InternalMergeFrom.
            if (ScanningTargetId != 0) {
                output.WriteRawTag(8);
                output.WriteInt32(ScanningTargetId);
            }
            if (ScheduleId != 0) {
                output.WriteRawTag(16);
                output.WriteInt32(ScheduleId);
            }
            if (Enabled != false) {
                output.WriteRawTag(24);
                output.WriteBool(Enabled);
            }
            if (lastscanned_ != null) {
                // 34 is field 4 with wire type 2 (4 × 8 + 2). WriteMessage puts the wrapper's
                // length in front of its bytes.
                output.WriteRawTag(34);
                output.WriteMessage(Lastscanned);
            }
            if (ScanNow != false) {
                output.WriteRawTag(40);
                output.WriteBool(ScanNow);
            }
            if (description_ != null) {
                output.WriteRawTag(50);
                output.WriteMessage(Description);
            }
            if (errorText_ != null) {
                output.WriteRawTag(58);
                output.WriteMessage(ErrorText);
            }
            if (Servername.Length != 0) {
                output.WriteRawTag(66);
                output.WriteString(Servername);
            }
            if (cloudId_ != null) {
                output.WriteRawTag(74);
                output.WriteMessage(CloudId);
            }
            // Unknown fields are written last, after all known fields.
            if (_unknownFields != null) {
              _unknownFields.WriteTo(ref output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            // Must count exactly the bytes InternalWriteTo emits, with one tag byte plus the
            // payload for each present field. A ScanningTargetId of 300 is a two-byte varint,
            // giving 3 bytes, while a negative int32 takes ten varint bytes, giving 11.
            int size = 0;
            if (ScanningTargetId != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScanningTargetId);
            }
            if (ScheduleId != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScheduleId);
            }
            if (Enabled != false) {
                // A bool costs one tag byte and one value byte.
                size += 1 + 1;
            }
            if (lastscanned_ != null) {
                // ComputeMessageSize counts the wrapper's length prefix as well as its content.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Lastscanned);
            }
            if (ScanNow != false) {
                size += 1 + 1;
            }
            if (description_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
            }
            if (errorText_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(ErrorText);
            }
            if (Servername.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Servername);
            }
            if (cloudId_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(CloudId);
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(AirWatchScanningTarget other) {
            // A null argument leaves this message unchanged.
            if (other == null) {
                return;
            }
            // Scalars are copied only when other holds a non-default value, so merging cannot
            // reset a field. A target with Enabled true merged with one whose Enabled is false
            // stays true, and a ScanningTargetId of 0 in other keeps the current id.
            if (other.ScanningTargetId != 0) {
                ScanningTargetId = other.ScanningTargetId;
            }
            if (other.ScheduleId != 0) {
                ScheduleId = other.ScheduleId;
            }
            if (other.Enabled != false) {
                Enabled = other.Enabled;
            }
            // Wrappers merge into the existing instance instead of replacing it, and an empty one
            // is created first if this side is null. A present but empty wrapper in other
            // therefore still makes this side non-null.
            if (other.lastscanned_ != null) {
                if (lastscanned_ == null) {
                    Lastscanned = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                Lastscanned.MergeFrom(other.Lastscanned);
            }
            if (other.ScanNow != false) {
                ScanNow = other.ScanNow;
            }
            if (other.description_ != null) {
                if (description_ == null) {
                    Description = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                Description.MergeFrom(other.Description);
            }
            if (other.errorText_ != null) {
                if (errorText_ == null) {
                    ErrorText = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                ErrorText.MergeFrom(other.ErrorText);
            }
            // Replaced whole whenever other's value is non-empty, because a string has no partial
            // merge.
            if (other.Servername.Length != 0) {
                Servername = other.Servername;
            }
            if (other.cloudId_ != null) {
                if (cloudId_ == null) {
                    CloudId = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                CloudId.MergeFrom(other.CloudId);
            }
            // Unknown fields from both messages are combined.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          // ReadRawMessage calls back into InternalMergeFrom, so fields already set are kept
          // unless the input sets them again.
          input.ReadRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
            uint tag;
            // ReadTag returns 0 at the end of the input or of the current length-limited message,
            // which ends the loop.
            while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
                default:
                    // Any tag not listed is stored in _unknownFields rather than dropped or
                    // treated as an error. This includes a known field number with an unexpected
                    // wire type: field 1 sent length-delimited has tag 10, not 8.
                    _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                    break;
                case 8: {
                    // If a scalar tag appears more than once, the later value wins.
                    ScanningTargetId = input.ReadInt32();
                    break;
                }
                case 16: {
                    ScheduleId = input.ReadInt32();
                    break;
                }
                case 24: {
                    Enabled = input.ReadBool();
                    break;
                }
                case 34: {
                    // A repeated tag 34 merges into the wrapper already read rather than replacing
                    // it.
                    if (lastscanned_ == null) {
                        Lastscanned = new global::Ralvorix.Stream.GRPC.NullableString();
                    }
                    input.ReadMessage(Lastscanned);
                    break;
                }
                case 40: {
                    ScanNow = input.ReadBool();
                    break;
                }
                case 50: {
                    if (description_ == null) {
                        Description = new global::Ralvorix.Stream.GRPC.NullableString();
                    }
                    input.ReadMessage(Description);
                    break;
                }
                case 58: {
                    if (errorText_ == null) {
                        ErrorText = new global::Ralvorix.Stream.GRPC.NullableString();
                    }
                    input.ReadMessage(ErrorText);
                    break;
                }
                case 66: {
                    // ReadString decodes UTF-8 and does not return null, so the setter's null
                    // check passes.
                    Servername = input.ReadString();
                    break;
                }
                case 74: {
                    if (cloudId_ == null) {
                        CloudId = new global::Ralvorix.Stream.GRPC.NullableString();
                    }
                    input.ReadMessage(CloudId);
                    break;
                }
                }
            }
        }
    }

    /// <summary>
    /// Message for a Airwatch Scanning Target Credencial
    /// </summary>
    public sealed class AirWatchScanningTargetCredential : pb::IMessage<AirWatchScanningTargetCredential>, pb::IBufferMessage {
        /// <summary>
        /// Plays the same role as in the target class, keeping unrecognized fields so they are
        /// written back after the known ones.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        /// <summary>
        /// Field numbers run from 1 to 6. The four int32 fields use tags 8, 16, 24 and 32, and the
        /// two wrappers use 42 (5 × 8 + 2) and 50 (6 × 8 + 2).
        /// </summary>
        public const int ScanningTargetCredentialIdFieldNumber = 1;
        private int scanningTargetCredentialId_;
        public const int ScanningTargetIdFieldNumber = 2;
        private int scanningTargetId_;
        public const int CredIdFieldNumber = 3;
        private int credId_;
        public const int PriorityFieldNumber = 4;
        /// <summary>
        /// Any int32 is accepted here with no range check. A value of 0 is the default and is not
        /// written.
        /// </summary>
        private int priority_;
        public const int ScanningTargetCloudIdFieldNumber = 5;
        /// <summary>
        /// As in the target class, null means absent, while an empty wrapper is still written and
        /// read back as present.
        /// </summary>
        private global::Ralvorix.Stream.GRPC.NullableString scanningTargetCloudId_;
        public const int CredentialCloudIdFieldNumber = 6;
        private global::Ralvorix.Stream.GRPC.NullableString credentialCloudId_;

        private static readonly pb::MessageParser<AirWatchScanningTargetCredential> _parser = new pb::MessageParser<AirWatchScanningTargetCredential>(() => new AirWatchScanningTargetCredential());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<AirWatchScanningTargetCredential> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            // Index 9 is this message's position in the descriptor's message list, and it must
            // track any reordering there.
            get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[9]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public AirWatchScanningTargetCredential() {
        }

        /// <summary>
        /// Copies the four ints directly and clones both wrappers, so edits to the copy leave the
        /// source untouched.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public AirWatchScanningTargetCredential(AirWatchScanningTargetCredential other) : this() {
            scanningTargetCredentialId_ = other.scanningTargetCredentialId_;
            scanningTargetId_ = other.scanningTargetId_;
            credId_ = other.credId_;
            priority_ = other.priority_;
            scanningTargetCloudId_ = other.scanningTargetCloudId_ != null ? other.scanningTargetCloudId_.Clone() : null;
            credentialCloudId_ = other.credentialCloudId_ != null ? other.credentialCloudId_.Clone() : null;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public AirWatchScanningTargetCredential Clone() {
            return new AirWatchScanningTargetCredential(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int ScanningTargetCredentialId {
            get { return scanningTargetCredentialId_; }
            set {
                scanningTargetCredentialId_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int ScanningTargetId {
            get { return scanningTargetId_; }
            set {
                scanningTargetId_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CredId {
            get { return credId_; }
            set {
                credId_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Priority {
            get { return priority_; }
            set {
                priority_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Ralvorix.Stream.GRPC.NullableString ScanningTargetCloudId {
            get { return scanningTargetCloudId_; }
            set {
                scanningTargetCloudId_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Ralvorix.Stream.GRPC.NullableString CredentialCloudId {
            get { return credentialCloudId_; }
            set {
                credentialCloudId_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            return Equals(other as AirWatchScanningTargetCredential);
        }

        /// <summary>
        /// Wrapper equality uses object.Equals, so absent and present-but-empty cloud ids differ.
        /// Preserved unknown fields must also match.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(AirWatchScanningTargetCredential other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            if (ScanningTargetCredentialId != other.ScanningTargetCredentialId) return false;
            if (ScanningTargetId != other.ScanningTargetId) return false;
            if (CredId != other.CredId) return false;
            if (Priority != other.Priority) return false;
            if (!object.Equals(ScanningTargetCloudId, other.ScanningTargetCloudId)) return false;
            if (!object.Equals(CredentialCloudId, other.CredentialCloudId)) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            // XORs in only non-default fields, starting from 1, so messages that Equals calls
            // equal hash alike.
            int hash = 1;
            if (ScanningTargetCredentialId != 0) hash ^= ScanningTargetCredentialId.GetHashCode();
            if (ScanningTargetId != 0) hash ^= ScanningTargetId.GetHashCode();
            if (CredId != 0) hash ^= CredId.GetHashCode();
            if (Priority != 0) hash ^= Priority.GetHashCode();
            if (scanningTargetCloudId_ != null) hash ^= ScanningTargetCloudId.GetHashCode();
            if (credentialCloudId_ != null) hash ^= CredentialCloudId.GetHashCode();
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          output.WriteRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
            // Writes in field-number order and skips defaults, so a credential link with all zeros
            // and null wrappers writes nothing.
            if (ScanningTargetCredentialId != 0) {
                output.WriteRawTag(8);
                output.WriteInt32(ScanningTargetCredentialId);
            }
            if (ScanningTargetId != 0) {
                output.WriteRawTag(16);
                output.WriteInt32(ScanningTargetId);
            }
            if (CredId != 0) {
                output.WriteRawTag(24);
                output.WriteInt32(CredId);
            }
            if (Priority != 0) {
                // Tag 32 is field 4 as a varint (4 × 8 + 0). In the target class field 4 is a
                // wrapper with tag 34, because each class has its own tag table.
                output.WriteRawTag(32);
                output.WriteInt32(Priority);
            }
            if (scanningTargetCloudId_ != null) {
                output.WriteRawTag(42);
                output.WriteMessage(ScanningTargetCloudId);
            }
            if (credentialCloudId_ != null) {
                output.WriteRawTag(50);
                output.WriteMessage(CredentialCloudId);
            }
            if (_unknownFields != null) {
              _unknownFields.WriteTo(ref output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            // Mirrors InternalWriteTo byte for byte. A CredId of 5 costs 1 + 1 = 2 bytes, and a
            // Priority of -1 costs 1 + 10 = 11.
            int size = 0;
            if (ScanningTargetCredentialId != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScanningTargetCredentialId);
            }
            if (ScanningTargetId != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScanningTargetId);
            }
            if (CredId != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(CredId);
            }
            if (Priority != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Priority);
            }
            if (scanningTargetCloudId_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(ScanningTargetCloudId);
            }
            if (credentialCloudId_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(CredentialCloudId);
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(AirWatchScanningTargetCredential other) {
            // A null argument leaves this message unchanged.
            if (other == null) {
                return;
            }
            // A zero in other never overwrites, so merging cannot lower an existing Priority to 0
            // or clear an id.
            if (other.ScanningTargetCredentialId != 0) {
                ScanningTargetCredentialId = other.ScanningTargetCredentialId;
            }
            if (other.ScanningTargetId != 0) {
                ScanningTargetId = other.ScanningTargetId;
            }
            if (other.CredId != 0) {
                CredId = other.CredId;
            }
            if (other.Priority != 0) {
                Priority = other.Priority;
            }
            // Merges into the existing wrapper, or into a newly created empty one, rather than
            // replacing it.
            if (other.scanningTargetCloudId_ != null) {
                if (scanningTargetCloudId_ == null) {
                    ScanningTargetCloudId = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                ScanningTargetCloudId.MergeFrom(other.ScanningTargetCloudId);
            }
            if (other.credentialCloudId_ != null) {
                if (credentialCloudId_ == null) {
                    CredentialCloudId = new global::Ralvorix.Stream.GRPC.NullableString();
                }
                CredentialCloudId.MergeFrom(other.CredentialCloudId);
            }
            // Combines the unknown fields of both messages.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          // Fields set before this call survive unless the input sets them again.
          input.ReadRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
            uint tag;
            // Reads until ReadTag returns 0 at the end of the input or message.
            while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
                default:
                    // Unlisted tags, including known numbers sent with another wire type, are kept
                    // in _unknownFields and not rejected.
                    _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                    break;
                case 8: {
                    ScanningTargetCredentialId = input.ReadInt32();
                    break;
                }
                case 16: {
                    ScanningTargetId = input.ReadInt32();
                    break;
                }
                case 24: {
                    CredId = input.ReadInt32();
                    break;
                }
                case 32: {
                    // A repeated tag 32 overwrites, so the last Priority in the input wins.
                    Priority = input.ReadInt32();
                    break;
                }
                case 42: {
                    // A second occurrence of tag 42 merges into the wrapper already created.
                    if (scanningTargetCloudId_ == null) {
                        ScanningTargetCloudId = new global::Ralvorix.Stream.GRPC.NullableString();
                    }
                    input.ReadMessage(ScanningTargetCloudId);
                    break;
                }
                case 50: {
                    // Creating the wrapper before reading marks this field present even when its
                    // body is empty.
                    if (credentialCloudId_ == null) {
                        CredentialCloudId = new global::Ralvorix.Stream.GRPC.NullableString();
                    }
                    input.ReadMessage(CredentialCloudId);
                    break;
                }
                }
            }
        }
    }
}
#endregion Messages
#endregion Designer generated code
