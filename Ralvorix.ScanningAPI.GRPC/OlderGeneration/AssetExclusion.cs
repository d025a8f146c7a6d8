/*
 * Defines a protobuf message holding an int32 id, an optional nested NullableInt32 reason id, a
 * non-null string asset name and three optional NullableString fields for comment, server id and
 * cloud id. Parsing enters through Parser or MergeFrom(CodedInputStream), which the library routes
 * to InternalMergeFrom. Writing enters through WriteTo, which is routed to InternalWriteTo, and
 * CalculateSize must report exactly the bytes InternalWriteTo emits. A scalar equal to 0 or "" and
 * a nested field left null count as absent, so they are not written, hashed or merged. Tags the
 * parser does not recognise are kept in _unknownFields and written back after the known fields.
 */
using Ralvorix.Stream.GRPC;
using Google.Protobuf;
using System;

namespace Ralvorix.ScanningAPI.GRPC {
	public sealed class AssetExclusion  : Google.Protobuf.IMessage<AssetExclusion> , Google.Protobuf.IMessage, System.IEquatable<AssetExclusion>, Google.Protobuf.IDeepCloneable<AssetExclusion>, Google.Protobuf.IBufferMessage {
		/// <summary>
		/// Stays null until InternalMergeFrom meets a tag outside its cases or a merge or clone
		/// brings unknown data in; it then keeps those fields so they survive a parse and rewrite
		/// unchanged.
		/// </summary>
		private Google.Protobuf.UnknownFieldSet _unknownFields;
		/// <summary>
		/// A field's wire tag is its number times 8 plus the wire type; field 1 as a varint gives
		/// tag 8, which is the case label InternalMergeFrom and InternalWriteTo use.
		/// </summary>
		public const int AssetExclusionIdFieldNumber=1;
		private int assetExclusionId_;
		public const int AssetExclusionReasonIdFieldNumber=2;
		/// <summary>
		/// A null reference here means the field is absent on the wire, while an instance holding
		/// any value, even an empty one, is written.
		/// </summary>
		private Ralvorix.Stream.GRPC.NullableInt32 assetExclusionReasonId_;
		public const int AssetNameFieldNumber=3;
		public const int CommentFieldNumber=4;
		private NullableString comment_;
		public const int AsServerIdFieldNumber=5;
		private NullableString asServerId_;
		public const int CloudIdFieldNumber=6;
		private NullableString cloudId_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static Google.Protobuf.MessageParser<AssetExclusion> Parser { get { return _parser; } }
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
			// Index 14 must stay matched to this message's position in
			// ScanningReflection.Descriptor.MessageTypes, or reflection and JSON formatting would
			// use another message's field layout.
			get { return ScanningReflection.Descriptor.MessageTypes[14]; }
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		global::Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
			get { return Descriptor; }
		}
		/// <summary>
		/// Starts as "" rather than null, and the setter rejects null, so the Length checks in
		/// GetHashCode, InternalWriteTo, CalculateSize and MergeFrom never see a null string.
		/// </summary>
		private string assetName_ = "";
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public AssetExclusion() {
		}
		/// <summary>
		/// Nested messages are cloned so later edits to the copy do not reach the original; the
		/// string is shared because .NET strings are immutable.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public AssetExclusion(AssetExclusion other) : this() {
			assetExclusionId_ = other.assetExclusionId_;
			assetExclusionReasonId_ = other.assetExclusionReasonId_ != null ? other.assetExclusionReasonId_.Clone() : null;
			assetName_ = other.assetName_;
			comment_ = other.comment_ != null ? other.comment_.Clone() : null;
			asServerId_ = other.asServerId_ != null ? other.asServerId_.Clone() : null;
			cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
			_unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public AssetExclusion Clone() {
			return new AssetExclusion(this);
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int AssetExclusionId {
			get { return assetExclusionId_; }
			set {
				assetExclusionId_ = value;
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public Ralvorix.Stream.GRPC.NullableInt32 AssetExclusionReasonId {
			get { return assetExclusionReasonId_; }
			set {
				assetExclusionReasonId_ = value;
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public string AssetName {
			get { return assetName_; }
			set {
				// Assigning null throws ArgumentNullException; assign "" to clear the name, which
				// then drops it from output.
				assetName_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public NullableString Comment {
			get { return comment_; }
			set {
				comment_ = value;
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public NullableString AsServerId {
			get { return asServerId_; }
			set {
				asServerId_ = value;
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public NullableString CloudId {
			get { return cloudId_; }
			set {
				cloudId_ = value;
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override bool Equals(object other) {
			// The as-cast turns any non-AssetExclusion argument, or null, into null, which the
			// typed overload answers with false.
			return Equals(other as AssetExclusion);
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public bool Equals(AssetExclusion other) {
			if (other == null) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			if (AssetExclusionId != other.AssetExclusionId) return false;
			// object.Equals treats two nulls as equal but a null field and an empty nested
			// instance as different, matching how InternalWriteTo writes the second and skips the
			// first.
			if (!object.Equals(AssetExclusionReasonId, other.AssetExclusionReasonId)) return false;
			if (AssetName != other.AssetName) return false;
			if (!object.Equals(Comment, other.Comment)) return false;
			if (!object.Equals(AsServerId, other.AsServerId)) return false;
			if (!object.Equals(CloudId, other.CloudId)) return false;
			return Equals(_unknownFields, other._unknownFields);
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override int GetHashCode() {
			// Fields at their default are left out of the XOR, so a fresh message hashes to 1 and
			// two equal messages always get the same hash.
			int hash = 1;
			if (AssetExclusionId != 0) hash ^= AssetExclusionId.GetHashCode();
			if (assetExclusionReasonId_ != null) hash ^= AssetExclusionReasonId.GetHashCode();
			if (AssetName.Length != 0) hash ^= AssetName.GetHashCode();
			if (comment_ != null) hash ^= Comment.GetHashCode();
			if (asServerId_ != null) hash ^= AsServerId.GetHashCode();
			if (cloudId_ != null) hash ^= CloudId.GetHashCode();
			if (_unknownFields != null) {
				hash ^= _unknownFields.GetHashCode();
			}
			return hash;
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override string ToString() {
			return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void WriteTo(Google.Protobuf.CodedOutputStream output) {
			output.WriteRawMessage(this);
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		void Google.Protobuf.IBufferMessage.InternalWriteTo(ref Google.Protobuf.WriteContext output) {
			if (AssetExclusionId != 0) {
				output.WriteRawTag(8);
				output.WriteInt32(AssetExclusionId);
			}
			if (assetExclusionReasonId_ != null) {
				output.WriteRawTag(18);
				output.WriteMessage(AssetExclusionReasonId);
			}
			if (AssetName.Length != 0) {
				output.WriteRawTag(26);
				output.WriteString(AssetName);
			}
			if (comment_ != null) {
				output.WriteRawTag(34);
				output.WriteMessage(Comment);
			}
			if (asServerId_ != null) {
				output.WriteRawTag(42);
				output.WriteMessage(AsServerId);
			}
			if (cloudId_ != null) {
				output.WriteRawTag(50);
				output.WriteMessage(CloudId);
			}
			if (_unknownFields != null) {
				_unknownFields.WriteTo(ref output);
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int CalculateSize() {
			int size = 0;
			if (AssetExclusionId != 0) {
				// Every field number here is below 16, so each tag costs one byte; for example
				// AssetExclusionId 300 adds 1 plus a 2-byte varint, giving 3, and AssetName "abc"
				// adds 1 plus 1 length byte plus 3, giving 5.
				size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(AssetExclusionId);
			}
			if (assetExclusionReasonId_ != null) {
				size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(AssetExclusionReasonId);
			}
			if (AssetName.Length != 0) {
				size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(AssetName);
			}
			if (comment_ != null) {
				size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Comment);
			}
			if (asServerId_ != null) {
				size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(AsServerId);
			}
			if (cloudId_ != null) {
				size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(CloudId);
			}
			if (_unknownFields != null) {
				size += _unknownFields.CalculateSize();
			}
			return size;
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(AssetExclusion other) {
			if (other == null) {
				return;
			}
			if (other.AssetExclusionId != 0) {
				AssetExclusionId = other.AssetExclusionId;
			}
			if (other.assetExclusionReasonId_ != null) {
				if (assetExclusionReasonId_ == null) {
					AssetExclusionReasonId = new Ralvorix.Stream.GRPC.NullableInt32();
				}
				AssetExclusionReasonId.MergeFrom(other.AssetExclusionReasonId);
			}
			if (other.AssetName.Length != 0) {
				AssetName = other.AssetName;
			}
			if (other.comment_ != null) {
				if (comment_ == null) {
					Comment = new NullableString();
				}
				Comment.MergeFrom(other.Comment);
			}
			if (other.asServerId_ != null) {
				if (asServerId_ == null) {
					AsServerId = new NullableString();
				}
				AsServerId.MergeFrom(other.AsServerId);
			}
			if (other.cloudId_ != null) {
				if (cloudId_ == null) {
					CloudId = new NullableString();
				}
				CloudId.MergeFrom(other.CloudId);
			}
			_unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(Google.Protobuf.CodedInputStream input) {
			input.ReadRawMessage(this);
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		void Google.Protobuf.IBufferMessage.InternalMergeFrom(ref Google.Protobuf.ParseContext input) {
			// ReadTag returns 0 at the end of the input, which ends the loop. A scalar tag seen
			// twice keeps the last value, while a repeated nested tag merges into the instance
			// already read.
			uint tag;
			while ((tag = input.ReadTag()) != 0)
			switch(tag) {
				default:
					_unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
					break;
				case 8: {
					AssetExclusionId = input.ReadInt32();
					break;
				}
				case 18: {
					if (assetExclusionReasonId_ == null) {
						AssetExclusionReasonId = new Ralvorix.Stream.GRPC.NullableInt32();
					}
					input.ReadMessage(AssetExclusionReasonId);
					break;
				}
				case 26: {
					AssetName = input.ReadString();
					break;
				}
				case 34: {
					if (comment_ == null) {
						Comment = new NullableString();
					}
					input.ReadMessage(Comment);
					break;
				}
				case 42: {
					if (asServerId_ == null) {
						AsServerId = new NullableString();
					}
					input.ReadMessage(AsServerId);
					break;
				}
				case 50: {
					if (cloudId_ == null) {
						CloudId = new NullableString();
					}
					input.ReadMessage(CloudId);
					break;
				}
			}
		}
		/// <summary>
		/// Parser uses this factory to create an empty message and then fills it through the merge
		/// path.
		/// </summary>
		private static readonly Google.Protobuf.MessageParser<AssetExclusion> _parser = new Google.Protobuf.MessageParser<AssetExclusion>(() => new AssetExclusion());
	}
}
