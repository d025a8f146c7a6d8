/*
 * Defines a Protocol Buffers message type that carries thirteen optional fields describing an O365
 * group, and converts it to and from the protobuf binary wire format. Every field holds a wrapper
 * message (NullableString, or NullableBool for the two flag fields), so a null reference means the
 * field is absent and is neither written nor counted toward the size. Serialization runs through
 * WriteTo into InternalWriteTo, and CalculateSize must report exactly the bytes that path emits.
 * Parsing runs through MergeFrom(CodedInputStream) into InternalMergeFrom. Any field number this
 * type does not recognise is kept in an unknown-field set and written back out, so unrecognised
 * data survives a round trip.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.CodeDom.Compiler;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace Ralvorix.Asset.GRPC {
	/// <summary>
	/// Sealed message class that implements both the general IMessage contract and IBufferMessage.
	/// IBufferMessage lets the protobuf runtime call the ref-context read and write methods further
	/// down instead of the stream-based ones.
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
	public sealed class O365Group : pb::IMessage<O365Group>, pb::IBufferMessage {
		/// <summary>
		/// One parser instance shared by all callers. Its factory lambda creates an empty
		/// O365Group, which the parser then fills by merging the input into it.
		/// </summary>
		private static readonly pb::MessageParser<O365Group> _parser = new pb::MessageParser<O365Group>(() => new O365Group());
		/// <summary>
		/// Stays null until parsing meets a tag that InternalMergeFrom does not handle, or until a
		/// clone or merge copies in a non-null set. Every consumer below checks for null before
		/// using it.
		/// </summary>
		private pb::UnknownFieldSet _unknownFields;

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public static pb::MessageParser<O365Group> Parser {
			get {
				return _parser;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public static pbr::MessageDescriptor Descriptor {
			// Looks up this type's descriptor from the shared reflection descriptor of the asset
			// schema. The explicit IMessage.Descriptor below returns this same object.
			get { return AssetReflection.Descriptor.MessageTypes[714]; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public O365Group() {
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public O365Group(O365Group other) : this() {
			// Copies each field by calling Clone on its wrapper, and keeps a null field as null.
			// Absent fields therefore stay absent in the copy.
			o365GroupId_ = other.o365GroupId_ != null ? other.o365GroupId_.Clone() : null;
			objectId_ = other.objectId_ != null ? other.objectId_.Clone() : null;
			o365OrganizationId_ = other.o365OrganizationId_ != null ? other.o365OrganizationId_.Clone() : null;
			displayName_ = other.displayName_ != null ? other.displayName_.Clone() : null;
			description_ = other.description_ != null ? other.description_.Clone() : null;
			mailEnabled_ = other.mailEnabled_ != null ? other.mailEnabled_.Clone() : null;
			securityEnabled_ = other.securityEnabled_ != null ? other.securityEnabled_.Clone() : null;
			mail_ = other.mail_ != null ? other.mail_.Clone() : null;
			mailNickName_ = other.mailNickName_ != null ? other.mailNickName_.Clone() : null;
			proxyAddresses_ = other.proxyAddresses_ != null ? other.proxyAddresses_.Clone() : null;
			o365GroupKey_ = other.o365GroupKey_ != null ? other.o365GroupKey_.Clone() : null;
			o365OrganizationKey_ = other.o365OrganizationKey_ != null ? other.o365OrganizationKey_.Clone() : null;
			type_ = other.type_ != null ? other.type_.Clone() : null;
			// Copies the unknown-field set through the library helper, so data preserved from
			// parsing carries over into the new instance.
			_unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public O365Group Clone() {
			// Delegates to the copy constructor, so Clone and new O365Group(x) produce the same
			// result.
			return new O365Group(this);
		}

		/// <summary>Field number for the "O365GroupId" field.</summary>
		public const int O365GroupIdFieldNumber = 1;
		/// <summary>
		/// Backing field for field number 1. Null means absent. The setter accepts null and does no
		/// checks.
		/// </summary>
		private global::Ralvorix.Stream.GRPC.NullableString o365GroupId_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public global::Ralvorix.Stream.GRPC.NullableString O365GroupId {
			get { return o365GroupId_; }
			set {
				o365GroupId_ = value;
			}
		}

		/// <summary>Field number for the "ObjectId" field.</summary>
		public const int ObjectIdFieldNumber = 2;
		private global::Ralvorix.Stream.GRPC.NullableString objectId_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public global::Ralvorix.Stream.GRPC.NullableString ObjectId {
			get { return objectId_; }
			set {
				objectId_ = value;
			}
		}

		/// <summary>Field number for the "O365OrganizationId" field.</summary>
		public const int O365OrganizationIdFieldNumber = 3;
		private global::Ralvorix.Stream.GRPC.NullableString o365OrganizationId_;
		/// <summary>
		/// Marked obsolete, so outside code that reads or writes this property gets a compiler
		/// warning. The class's own copy, equality, hash, write, size, merge and parse logic still
		/// handles field 3 like the others, so the data is not lost.
		/// </summary>
		[global::System.ObsoleteAttribute]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public global::Ralvorix.Stream.GRPC.NullableString O365OrganizationId {
			get { return o365OrganizationId_; }
			set {
				o365OrganizationId_ = value;
			}
		}

		/// <summary>Field number for the "DisplayName" field.</summary>
		public const int DisplayNameFieldNumber = 4;
		private global::Ralvorix.Stream.GRPC.NullableString displayName_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public global::Ralvorix.Stream.GRPC.NullableString DisplayName {
			get { return displayName_; }
			set {
				displayName_ = value;
			}
		}

		/// <summary>Field number for the "Description" field.</summary>
		public const int DescriptionFieldNumber = 5;
		private global::Ralvorix.Stream.GRPC.NullableString description_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public global::Ralvorix.Stream.GRPC.NullableString Description {
			get { return description_; }
			set {
				description_ = value;
			}
		}

		/// <summary>Field number for the "MailEnabled" field.</summary>
		public const int MailEnabledFieldNumber = 6;
		/// <summary>
		/// Unlike the string fields, this field and SecurityEnabled use the NullableBool wrapper
		/// from this namespace. They are serialized the same way, as length-delimited embedded
		/// messages.
		/// </summary>
		private global::Ralvorix.Asset.GRPC.NullableBool mailEnabled_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public global::Ralvorix.Asset.GRPC.NullableBool MailEnabled {
			get { return mailEnabled_; }
			set {
				mailEnabled_ = value;
			}
		}

		/// <summary>Field number for the "SecurityEnabled" field.</summary>
		public const int SecurityEnabledFieldNumber = 7;
		private global::Ralvorix.Asset.GRPC.NullableBool securityEnabled_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public global::Ralvorix.Asset.GRPC.NullableBool SecurityEnabled {
			get { return securityEnabled_; }
			set {
				securityEnabled_ = value;
			}
		}

		/// <summary>Field number for the "Mail" field.</summary>
		public const int MailFieldNumber = 8;
		private global::Ralvorix.Stream.GRPC.NullableString mail_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public global::Ralvorix.Stream.GRPC.NullableString Mail {
			get { return mail_; }
			set {
				mail_ = value;
			}
		}

		/// <summary>Field number for the "MailNickName" field.</summary>
		public const int MailNickNameFieldNumber = 9;
		private global::Ralvorix.Stream.GRPC.NullableString mailNickName_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public global::Ralvorix.Stream.GRPC.NullableString MailNickName {
			get { return mailNickName_; }
			set {
				mailNickName_ = value;
			}
		}

		/// <summary>Field number for the "ProxyAddresses" field.</summary>
		public const int ProxyAddressesFieldNumber = 10;
		private global::Ralvorix.Stream.GRPC.NullableString proxyAddresses_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public global::Ralvorix.Stream.GRPC.NullableString ProxyAddresses {
			get { return proxyAddresses_; }
			set {
				proxyAddresses_ = value;
			}
		}

		/// <summary>Field number for the "O365GroupKey" field.</summary>
		public const int O365GroupKeyFieldNumber = 11;
		private global::Ralvorix.Stream.GRPC.NullableString o365GroupKey_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public global::Ralvorix.Stream.GRPC.NullableString O365GroupKey {
			get { return o365GroupKey_; }
			set {
				o365GroupKey_ = value;
			}
		}

		/// <summary>Field number for the "O365OrganizationKey" field.</summary>
		public const int O365OrganizationKeyFieldNumber = 12;
		private global::Ralvorix.Stream.GRPC.NullableString o365OrganizationKey_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public global::Ralvorix.Stream.GRPC.NullableString O365OrganizationKey {
			get { return o365OrganizationKey_; }
			set {
				o365OrganizationKey_ = value;
			}
		}

		/// <summary>Field number for the "Type" field.</summary>
		public const int TypeFieldNumber = 13;
		/// <summary>
		/// Field 13, the highest field number in the type. Its tag (106) still fits in one byte,
		/// which CalculateSize depends on.
		/// </summary>
		private global::Ralvorix.Stream.GRPC.NullableString type_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public global::Ralvorix.Stream.GRPC.NullableString Type {
			get { return type_; }
			set {
				type_ = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public override bool Equals(object other) {
			// A null argument, or an object of another type, becomes null through the as cast, and
			// the typed overload then returns false.
			return Equals(other as O365Group);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public bool Equals(O365Group other) {
			// Two early exits. A null argument gives false, and the same reference gives true
			// without any per-field comparison.
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			// object.Equals is null-safe here. Two absent fields compare equal, and absent versus
			// present compares unequal, before the wrapper's own Equals is ever called.
			if (!object.Equals(O365GroupId, other.O365GroupId)) return false;
			if (!object.Equals(ObjectId, other.ObjectId)) return false;
			if (!object.Equals(O365OrganizationId, other.O365OrganizationId)) return false;
			if (!object.Equals(DisplayName, other.DisplayName)) return false;
			if (!object.Equals(Description, other.Description)) return false;
			if (!object.Equals(MailEnabled, other.MailEnabled)) return false;
			if (!object.Equals(SecurityEnabled, other.SecurityEnabled)) return false;
			if (!object.Equals(Mail, other.Mail)) return false;
			if (!object.Equals(MailNickName, other.MailNickName)) return false;
			if (!object.Equals(ProxyAddresses, other.ProxyAddresses)) return false;
			if (!object.Equals(O365GroupKey, other.O365GroupKey)) return false;
			if (!object.Equals(O365OrganizationKey, other.O365OrganizationKey)) return false;
			if (!object.Equals(Type, other.Type)) return false;
			// Unknown fields also take part in equality. Two messages with identical known fields
			// but different preserved unknown data are not equal.
			return Equals(_unknownFields, other._unknownFields);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public override int GetHashCode() {
			// Starts at 1 and XORs in the hash of each present field, skipping absent ones. This
			// keeps the hash consistent with Equals: instances that are equal field by field,
			// unknown fields included, produce the same value.
			int hash = 1;
			if (o365GroupId_ != null) hash ^= O365GroupId.GetHashCode();
			if (objectId_ != null) hash ^= ObjectId.GetHashCode();
			if (o365OrganizationId_ != null) hash ^= O365OrganizationId.GetHashCode();
			if (displayName_ != null) hash ^= DisplayName.GetHashCode();
			if (description_ != null) hash ^= Description.GetHashCode();
			if (mailEnabled_ != null) hash ^= MailEnabled.GetHashCode();
			if (securityEnabled_ != null) hash ^= SecurityEnabled.GetHashCode();
			if (mail_ != null) hash ^= Mail.GetHashCode();
			if (mailNickName_ != null) hash ^= MailNickName.GetHashCode();
			if (proxyAddresses_ != null) hash ^= ProxyAddresses.GetHashCode();
			if (o365GroupKey_ != null) hash ^= O365GroupKey.GetHashCode();
			if (o365OrganizationKey_ != null) hash ^= O365OrganizationKey.GetHashCode();
			if (type_ != null) hash ^= Type.GetHashCode();
			if (_unknownFields != null) {
				hash ^= _unknownFields.GetHashCode();
			}
			return hash;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public override string ToString() {
			// Returns the JSON diagnostic form from the protobuf JsonFormatter. It is meant for
			// logs and debugging, not as a parseable serialization.
			return pb::JsonFormatter.ToDiagnosticString(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public void WriteTo(pb::CodedOutputStream output) {
			// Hands this message to the output stream. WriteRawMessage calls back into
			// InternalWriteTo below, which does the actual encoding.
			output.WriteRawMessage(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
			// Writes present fields in ascending field-number order. Each field is a one-byte tag
			// followed by the wrapper message with its length prefix. The byte counts produced
			// here must match CalculateSize exactly.
			if (o365GroupId_ != null) {
				// A tag is (field number << 3) | wire type, where wire type 2 means
				// length-delimited. For field 1: (1 << 3) | 2 = 10.
				output.WriteRawTag(10);
				output.WriteMessage(O365GroupId);
			}
			if (objectId_ != null) {
				output.WriteRawTag(18);
				output.WriteMessage(ObjectId);
			}
			if (o365OrganizationId_ != null) {
				output.WriteRawTag(26);
				output.WriteMessage(O365OrganizationId);
			}
			if (displayName_ != null) {
				output.WriteRawTag(34);
				output.WriteMessage(DisplayName);
			}
			if (description_ != null) {
				output.WriteRawTag(42);
				output.WriteMessage(Description);
			}
			if (mailEnabled_ != null) {
				output.WriteRawTag(50);
				output.WriteMessage(MailEnabled);
			}
			if (securityEnabled_ != null) {
				output.WriteRawTag(58);
				output.WriteMessage(SecurityEnabled);
			}
			if (mail_ != null) {
				output.WriteRawTag(66);
				output.WriteMessage(Mail);
			}
			if (mailNickName_ != null) {
				output.WriteRawTag(74);
				output.WriteMessage(MailNickName);
			}
			if (proxyAddresses_ != null) {
				output.WriteRawTag(82);
				output.WriteMessage(ProxyAddresses);
			}
			if (o365GroupKey_ != null) {
				output.WriteRawTag(90);
				output.WriteMessage(O365GroupKey);
			}
			if (o365OrganizationKey_ != null) {
				output.WriteRawTag(98);
				output.WriteMessage(O365OrganizationKey);
			}
			if (type_ != null) {
				// Field 13: (13 << 3) | 2 = 104 + 2 = 106. Reading this value in InternalMergeFrom
				// routes it back to the Type field.
				output.WriteRawTag(106);
				output.WriteMessage(Type);
			}
			// Unknown fields are written after all known fields, re-emitting whatever parsing
			// preserved.
			if (_unknownFields != null) {
				_unknownFields.WriteTo(ref output);
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public int CalculateSize() {
			// Adds up the encoded length of every present field using the same null checks as
			// InternalWriteTo. An all-absent message with no unknown fields has size 0.
			int size = 0;
			if (o365GroupId_ != null) {
				// The 1 is the tag byte, since every tag here is below 128 and so fits in one
				// varint byte. ComputeMessageSize adds the length prefix to the body size. For
				// example, an empty wrapper contributes 1 + 1 = 2 bytes, because a zero length
				// still needs one prefix byte.
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(O365GroupId);
			}
			if (objectId_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(ObjectId);
			}
			if (o365OrganizationId_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(O365OrganizationId);
			}
			if (displayName_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(DisplayName);
			}
			if (description_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
			}
			if (mailEnabled_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(MailEnabled);
			}
			if (securityEnabled_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(SecurityEnabled);
			}
			if (mail_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(Mail);
			}
			if (mailNickName_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(MailNickName);
			}
			if (proxyAddresses_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(ProxyAddresses);
			}
			if (o365GroupKey_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(O365GroupKey);
			}
			if (o365OrganizationKey_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(O365OrganizationKey);
			}
			if (type_ != null) {
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(Type);
			}
			if (_unknownFields != null) {
				// Preserved unknown data adds its own encoded size, matching the final step of
				// InternalWriteTo.
				size += _unknownFields.CalculateSize();
			}
			return size;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public void MergeFrom(O365Group other) {
			// Merging from null changes nothing.
			if (other == null) {
				return;
			}
			if (other.o365GroupId_ != null) {
				// When the target field is absent, it first gets an empty wrapper and then merges
				// into that. When it is present, it merges into the existing wrapper. Any part of
				// the wrapper that the source leaves unset keeps its current value, instead of the
				// whole field being replaced.
				if (o365GroupId_ == null) {
					O365GroupId = new global::Ralvorix.Stream.GRPC.NullableString();
				}
				// Merges from the source's wrapper into this one, so later changes to the source's
				// field object do not touch this instance through this step.
				O365GroupId.MergeFrom(other.O365GroupId);
			}
			if (other.objectId_ != null) {
				if (objectId_ == null) {
					ObjectId = new global::Ralvorix.Stream.GRPC.NullableString();
				}
				ObjectId.MergeFrom(other.ObjectId);
			}
			if (other.o365OrganizationId_ != null) {
				if (o365OrganizationId_ == null) {
					O365OrganizationId = new global::Ralvorix.Stream.GRPC.NullableString();
				}
				O365OrganizationId.MergeFrom(other.O365OrganizationId);
			}
			if (other.displayName_ != null) {
				if (displayName_ == null) {
					DisplayName = new global::Ralvorix.Stream.GRPC.NullableString();
				}
				DisplayName.MergeFrom(other.DisplayName);
			}
			if (other.description_ != null) {
				if (description_ == null) {
					Description = new global::Ralvorix.Stream.GRPC.NullableString();
				}
				Description.MergeFrom(other.Description);
			}
			if (other.mailEnabled_ != null) {
				if (mailEnabled_ == null) {
					MailEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
				}
				MailEnabled.MergeFrom(other.MailEnabled);
			}
			if (other.securityEnabled_ != null) {
				if (securityEnabled_ == null) {
					SecurityEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
				}
				SecurityEnabled.MergeFrom(other.SecurityEnabled);
			}
			if (other.mail_ != null) {
				if (mail_ == null) {
					Mail = new global::Ralvorix.Stream.GRPC.NullableString();
				}
				Mail.MergeFrom(other.Mail);
			}
			if (other.mailNickName_ != null) {
				if (mailNickName_ == null) {
					MailNickName = new global::Ralvorix.Stream.GRPC.NullableString();
				}
				MailNickName.MergeFrom(other.MailNickName);
			}
			if (other.proxyAddresses_ != null) {
				if (proxyAddresses_ == null) {
					ProxyAddresses = new global::Ralvorix.Stream.GRPC.NullableString();
				}
				ProxyAddresses.MergeFrom(other.ProxyAddresses);
			}
			if (other.o365GroupKey_ != null) {
				if (o365GroupKey_ == null) {
					O365GroupKey = new global::Ralvorix.Stream.GRPC.NullableString();
				}
				O365GroupKey.MergeFrom(other.O365GroupKey);
			}
			if (other.o365OrganizationKey_ != null) {
				if (o365OrganizationKey_ == null) {
					O365OrganizationKey = new global::Ralvorix.Stream.GRPC.NullableString();
				}
				O365OrganizationKey.MergeFrom(other.O365OrganizationKey);
			}
			if (other.type_ != null) {
				if (type_ == null) {
					Type = new global::Ralvorix.Stream.GRPC.NullableString();
				}
				Type.MergeFrom(other.Type);
			}
			// Combines both unknown-field sets through the library helper. The result stays null
			// only when both sides were null.
			_unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		public void MergeFrom(pb::CodedInputStream input) {
			// Parses from a stream by way of the runtime, which calls InternalMergeFrom. Fields
			// that are already set get merged into, not cleared first.
			input.ReadRawMessage(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
		void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
			uint tag;
			// Reads tags until ReadTag returns 0, which signals the end of the current input or of
			// the enclosing message's length limit. Each case value is the same tag that
			// InternalWriteTo writes for that field.
			while ((tag = input.ReadTag()) != 0) {
				switch (tag) {
					default:
						// Any tag not listed below is preserved whole in the unknown-field set.
						// This includes a known field number that arrives with a different wire
						// type, such as 8 (field 1 as a varint), because only the exact
						// length-delimited tag values are matched.
						_unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
						break;
					// If field 1 appears more than once in the input, the later occurrence merges
					// into the wrapper created by the first one instead of replacing it. This
					// matches how MergeFrom(O365Group) treats an already-present field.
					case 10: {
						if (o365GroupId_ == null) {
							O365GroupId = new global::Ralvorix.Stream.GRPC.NullableString();
						}
						// ReadMessage reads the length prefix and parses exactly that many bytes
						// into the wrapper, so the loop resumes at the next tag afterwards.
						input.ReadMessage(O365GroupId);
						break;
					}
					case 18: {
						if (objectId_ == null) {
							ObjectId = new global::Ralvorix.Stream.GRPC.NullableString();
						}
						input.ReadMessage(ObjectId);
						break;
					}
					case 26: {
						if (o365OrganizationId_ == null) {
							O365OrganizationId = new global::Ralvorix.Stream.GRPC.NullableString();
						}
						input.ReadMessage(O365OrganizationId);
						break;
					}
					case 34: {
						if (displayName_ == null) {
							DisplayName = new global::Ralvorix.Stream.GRPC.NullableString();
						}
						input.ReadMessage(DisplayName);
						break;
					}
					case 42: {
						if (description_ == null) {
							Description = new global::Ralvorix.Stream.GRPC.NullableString();
						}
						input.ReadMessage(Description);
						break;
					}
					case 50: {
						if (mailEnabled_ == null) {
							MailEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
						}
						input.ReadMessage(MailEnabled);
						break;
					}
					case 58: {
						if (securityEnabled_ == null) {
							SecurityEnabled = new global::Ralvorix.Asset.GRPC.NullableBool();
						}
						input.ReadMessage(SecurityEnabled);
						break;
					}
					case 66: {
						if (mail_ == null) {
							Mail = new global::Ralvorix.Stream.GRPC.NullableString();
						}
						input.ReadMessage(Mail);
						break;
					}
					case 74: {
						if (mailNickName_ == null) {
							MailNickName = new global::Ralvorix.Stream.GRPC.NullableString();
						}
						input.ReadMessage(MailNickName);
						break;
					}
					case 82: {
						if (proxyAddresses_ == null) {
							ProxyAddresses = new global::Ralvorix.Stream.GRPC.NullableString();
						}
						input.ReadMessage(ProxyAddresses);
						break;
					}
					case 90: {
						if (o365GroupKey_ == null) {
							O365GroupKey = new global::Ralvorix.Stream.GRPC.NullableString();
						}
						input.ReadMessage(O365GroupKey);
						break;
					}
					case 98: {
						if (o365OrganizationKey_ == null) {
							O365OrganizationKey = new global::Ralvorix.Stream.GRPC.NullableString();
						}
						input.ReadMessage(O365OrganizationKey);
						break;
					}
					// Last known field (13). Any tag above 106, and any other value not handled
					// above, falls through to the default branch and is kept as unknown data.
					case 106: {
						if (type_ == null) {
							Type = new global::Ralvorix.Stream.GRPC.NullableString();
						}
						input.ReadMessage(Type);
						break;
					}
				}
			}
		}

	}
}
