/*
 * Defines a protobuf message holding an int32 exclusion id, an optional nested NullableInt32
 * reason id, an int32 asset type id, a non-null string server id and two optional NullableString
 * fields for comment and cloud id. Parser and MergeFrom(CodedInputStream) reach InternalMergeFrom,
 * WriteTo reaches InternalWriteTo, and CalculateSize must count the same bytes that
 * InternalWriteTo writes. Values of 0 or "" and nested fields left null are skipped when writing,
 * hashing and merging. Unrecognised tags are kept in _unknownFields and re-emitted after the known
 * fields.
 */
using Ralvorix.Stream.GRPC;
using Google.Protobuf;
using System;

namespace Ralvorix.ScanningAPI.GRPC {
	public sealed class AssetTypeExclusion  : Google.Protobuf.IMessage<AssetTypeExclusion> , Google.Protobuf.IMessage, System.IEquatable<AssetTypeExclusion>, Google.Protobuf.IDeepCloneable<AssetTypeExclusion>, Google.Protobuf.IBufferMessage
	{
		/// <summary>
		/// Null until an unrecognised tag is parsed or unknown data arrives through MergeFrom or
		/// the copy constructor; it lets fields outside this layout pass through a parse and
		/// rewrite unchanged.
		/// </summary>
		private Google.Protobuf.UnknownFieldSet _unknownFields;
		public const int AssetTypeExclusionIdFieldNumber=1;
		private int assetTypeExclusionId_;
		public const int AssetExclusionReasonIdFieldNumber=2;
		private Ralvorix.Stream.GRPC.NullableInt32 assetExclusionReasonId_;
		/// <summary>
		/// Field 3 is a varint, so its tag is 3 times 8 plus 0, giving 24.
		/// </summary>
		public const int AssetTypeIdFieldNumber=3;
		private int assetTypeId_;
		/// <summary>
		/// Here the server id is field 4 and a plain string with tag 34, while in AssetExclusion it
		/// is field 5 and a NullableString, so the two messages cannot share parsing or writing
		/// code.
		/// </summary>
		public const int AsServerIdFieldNumber=4;
		public const int CommentFieldNumber=5;
		private NullableString comment_;
		public const int CloudIdFieldNumber=6;
		private NullableString cloudId_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static Google.Protobuf.MessageParser<AssetTypeExclusion> Parser { get { return _parser; } }
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
			// Index 15 must stay matched to this message's position in
			// ScanningReflection.Descriptor.MessageTypes, or reflection and JSON formatting would
			// use another message's field layout.
			get { return ScanningReflection.Descriptor.MessageTypes[15]; }
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		global::Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
			get { return Descriptor; }
		}
		/// <summary>
		/// Initialised to "" and guarded by the setter, so Length checks on AsServerId are always
		/// safe to evaluate.
		/// </summary>
		private string asServerId_ = "";
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public AssetTypeExclusion() {
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public AssetTypeExclusion(AssetTypeExclusion other) : this() {
			assetTypeExclusionId_ = other.assetTypeExclusionId_;
			assetExclusionReasonId_ = other.assetExclusionReasonId_ != null ? other.assetExclusionReasonId_.Clone() : null;
			assetTypeId_ = other.assetTypeId_;
			asServerId_ = other.asServerId_;
			comment_ = other.comment_ != null ? other.comment_.Clone() : null;
			cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
			_unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public AssetTypeExclusion Clone() {
			return new AssetTypeExclusion(this);
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int AssetTypeExclusionId {
			get { return assetTypeExclusionId_; }
			set {
				assetTypeExclusionId_ = value;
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
		public int AssetTypeId {
			get { return assetTypeId_; }
			set {
				assetTypeId_ = value;
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public string AsServerId {
			get { return asServerId_; }
			set {
				// A null value throws ArgumentNullException; "" is the way to leave this field out
				// of the output.
				asServerId_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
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
		public NullableString CloudId {
			get { return cloudId_; }
			set {
				cloudId_ = value;
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override bool Equals(object other) {
			return Equals(other as AssetTypeExclusion);
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public bool Equals(AssetTypeExclusion other) {
			if (other == null) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			if (AssetTypeExclusionId != other.AssetTypeExclusionId) return false;
			if (!object.Equals(AssetExclusionReasonId, other.AssetExclusionReasonId)) return false;
			if (AssetTypeId != other.AssetTypeId) return false;
			if (AsServerId != other.AsServerId) return false;
			if (!object.Equals(Comment, other.Comment)) return false;
			if (!object.Equals(CloudId, other.CloudId)) return false;
			return Equals(_unknownFields, other._unknownFields);
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public override int GetHashCode() {
			// Only non-default fields are XORed into the starting value 1, which keeps the hash
			// consistent with Equals for messages that differ only in absent fields.
			int hash = 1;
			if (AssetTypeExclusionId != 0) hash ^= AssetTypeExclusionId.GetHashCode();
			if (assetExclusionReasonId_ != null) hash ^= AssetExclusionReasonId.GetHashCode();
			if (AssetTypeId != 0) hash ^= AssetTypeId.GetHashCode();
			if (AsServerId.Length != 0) hash ^= AsServerId.GetHashCode();
			if (comment_ != null) hash ^= Comment.GetHashCode();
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
			if (AssetTypeExclusionId != 0) {
				output.WriteRawTag(8);
				output.WriteInt32(AssetTypeExclusionId);
			}
			if (assetExclusionReasonId_ != null) {
				output.WriteRawTag(18);
				output.WriteMessage(AssetExclusionReasonId);
			}
			if (AssetTypeId != 0) {
				output.WriteRawTag(24);
				output.WriteInt32(AssetTypeId);
			}
			if (AsServerId.Length != 0) {
				output.WriteRawTag(34);
				output.WriteString(AsServerId);
			}
			if (comment_ != null) {
				output.WriteRawTag(42);
				output.WriteMessage(Comment);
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
			// Mirrors InternalWriteTo field by field; for example AssetTypeId 5 adds 1 tag byte
			// plus 1 varint byte, giving 2, while a negative int32 takes 10 varint bytes.
			int size = 0;
			if (AssetTypeExclusionId != 0) {
				size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(AssetTypeExclusionId);
			}
			if (assetExclusionReasonId_ != null) {
				size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(AssetExclusionReasonId);
			}
			if (AssetTypeId != 0) {
				size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(AssetTypeId);
			}
			if (AsServerId.Length != 0) {
				size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(AsServerId);
			}
			if (comment_ != null) {
				size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Comment);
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
		public void MergeFrom(AssetTypeExclusion other) {
			if (other == null) {
				return;
			}
			if (other.AssetTypeExclusionId != 0) {
				AssetTypeExclusionId = other.AssetTypeExclusionId;
			}
			if (other.assetExclusionReasonId_ != null) {
				if (assetExclusionReasonId_ == null) {
					AssetExclusionReasonId = new Ralvorix.Stream.GRPC.NullableInt32();
				}
				AssetExclusionReasonId.MergeFrom(other.AssetExclusionReasonId);
			}
			if (other.AssetTypeId != 0) {
				AssetTypeId = other.AssetTypeId;
			}
			if (other.AsServerId.Length != 0) {
				AsServerId = other.AsServerId;
			}
			if (other.comment_ != null) {
				if (comment_ == null) {
					Comment = new NullableString();
				}
				Comment.MergeFrom(other.Comment);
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
			uint tag;
			while ((tag = input.ReadTag()) != 0)
			switch(tag) {
				// Any tag outside the known cases, including a known field number sent with
				// another wire type, is stored in _unknownFields instead of being dropped.
				default:
					_unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
					break;
				case 8: {
					AssetTypeExclusionId = input.ReadInt32();
					break;
				}
				case 18: {
					if (assetExclusionReasonId_ == null) {
						AssetExclusionReasonId = new Ralvorix.Stream.GRPC.NullableInt32();
					}
					input.ReadMessage(AssetExclusionReasonId);
					break;
				}
				case 24: {
					AssetTypeId = input.ReadInt32();
					break;
				}
				case 34: {
					AsServerId = input.ReadString();
					break;
				}
				case 42: {
					if (comment_ == null) {
						Comment = new NullableString();
					}
					input.ReadMessage(Comment);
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
		/// Parser uses this factory to start from an empty instance before merging the parsed bytes
		/// into it.
		/// </summary>
		private static readonly Google.Protobuf.MessageParser<AssetTypeExclusion> _parser = new Google.Protobuf.MessageParser<AssetTypeExclusion>(() => new AssetTypeExclusion());
	}
}
