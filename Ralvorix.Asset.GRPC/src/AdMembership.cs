/*
 * Defines a protocol buffers message of seven optional NullableString sub-messages (child and
 * parent object ids and keys, a membership id and key, and a last-changed value), plus any
 * unrecognised fields read from the wire. Writing goes WriteTo, then WriteRawMessage, then
 * InternalWriteTo; reading goes MergeFrom(CodedInputStream), then ReadRawMessage, then
 * InternalMergeFrom. Both paths treat a null backing field as absent. CalculateSize must count
 * exactly the bytes InternalWriteTo emits, so the two methods test the same null checks in the
 * same field order. Clone and the copy constructor give deep copies, while MergeFrom(AdMembership)
 * folds another instance's present fields into this one.
 */
namespace Ralvorix.Asset.GRPC;

using Google.Protobuf;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;

#region Messages
public sealed class AdMembership : global::Google.Protobuf.IMessage<AdMembership>,
    global::Google.Protobuf.IMessage, global::System.IEquatable<AdMembership>,
    global::Google.Protobuf.IDeepCloneable<AdMembership>, global::Google.Protobuf.IBufferMessage
{
/// <summary>
/// Holds tags this class does not recognise so that re-serialising keeps them. It stays null until
/// parsing or merging meets such a field, which is why every use checks for null first.
/// </summary>
private global::Google.Protobuf.UnknownFieldSet _unknownFields;
/// <summary>
/// Each field-number constant pairs with wire type 2 (length-delimited) to form the tag bytes used
/// in reading and writing: (number &lt;&lt; 3) | 2, so field 1 gives 10 and field 7 gives 58.
/// </summary>
public const int ChildAdObjectIdFieldNumber = 1;
private global::Ralvorix.Stream.GRPC.NullableString childAdObjectId_;
public const int ParentAdObjectIdFieldNumber = 2;
private global::Ralvorix.Stream.GRPC.NullableString parentAdObjectId_;
public const int LastChangedFieldNumber = 3;
private global::Ralvorix.Stream.GRPC.NullableString lastChanged_;
public const int AdMemberShipIdFieldNumber = 4;
private global::Ralvorix.Stream.GRPC.NullableString adMemberShipId_;
public const int AdMemberShipKeyFieldNumber = 5;
private global::Ralvorix.Stream.GRPC.NullableString adMemberShipKey_;
public const int ChildAdObjectKeyFieldNumber = 6;
private global::Ralvorix.Stream.GRPC.NullableString childAdObjectKey_;
public const int ParentAdObjectKeyFieldNumber = 7;
private global::Ralvorix.Stream.GRPC.NullableString parentAdObjectKey_;

public static global::Google.Protobuf.MessageParser<AdMembership> Parser { get { return _parser; } }

public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    // Selects entry 439 of the file-level descriptor's message list, so this index must match the
    // message's position in that list.
    get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[439]; }
}

global::Google.Protobuf.Reflection.MessageDescriptor global::Google.Protobuf.IMessage.Descriptor {
    get { return Descriptor; }
}

public AdMembership() {
}

/// <summary>
/// Copies each present sub-message through its own Clone, so later edits to the copy's nested
/// values do not reach other. Absent fields stay null, and the unknown fields are cloned too.
/// </summary>
public AdMembership(AdMembership other) : this() {
    childAdObjectId_ = other.childAdObjectId_ != null ? other.childAdObjectId_.Clone() : null;
    parentAdObjectId_ = other.parentAdObjectId_ != null ? other.parentAdObjectId_.Clone() : null;
    lastChanged_ = other.lastChanged_ != null ? other.lastChanged_.Clone() : null;
    adMemberShipId_ = other.adMemberShipId_ != null ? other.adMemberShipId_.Clone() : null;
    adMemberShipKey_ = other.adMemberShipKey_ != null ? other.adMemberShipKey_.Clone() : null;
    childAdObjectKey_ = other.childAdObjectKey_ != null ? other.childAdObjectKey_.Clone() : null;
    parentAdObjectKey_ = other.parentAdObjectKey_ != null ? other.parentAdObjectKey_.Clone() : null;
    _unknownFields = global::Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
}

public AdMembership Clone() {
    return new AdMembership(this);
}

/// <summary>
/// Every setter here stores the given reference without copying or checking it. Assigning null
/// makes the field absent, so writing, sizing and merging then skip it.
/// </summary>
public global::Ralvorix.Stream.GRPC.NullableString ChildAdObjectId {
    get { return childAdObjectId_; }
    set {
        childAdObjectId_ = value;
    }
}

public global::Ralvorix.Stream.GRPC.NullableString ParentAdObjectId {
    get { return parentAdObjectId_; }
    set {
        parentAdObjectId_ = value;
    }
}

public global::Ralvorix.Stream.GRPC.NullableString LastChanged {
    get { return lastChanged_; }
    set {
        lastChanged_ = value;
    }
}

public global::Ralvorix.Stream.GRPC.NullableString AdMemberShipId {
    get { return adMemberShipId_; }
    set {
        adMemberShipId_ = value;
    }
}

public global::Ralvorix.Stream.GRPC.NullableString AdMemberShipKey {
    get { return adMemberShipKey_; }
    set {
        adMemberShipKey_ = value;
    }
}

public global::Ralvorix.Stream.GRPC.NullableString ChildAdObjectKey {
    get { return childAdObjectKey_; }
    set {
        childAdObjectKey_ = value;
    }
}

public global::Ralvorix.Stream.GRPC.NullableString ParentAdObjectKey {
    get { return parentAdObjectKey_; }
    set {
        parentAdObjectKey_ = value;
    }
}

public override bool Equals(object other) {
    return Equals(other as AdMembership);
}

/// <summary>
/// object.Equals treats two nulls as equal and a null against a value as unequal, so an absent
/// field only matches an absent field. Unknown fields take part in the comparison, so two messages
/// with the same known fields but different unrecognised data are unequal.
/// </summary>
public bool Equals(AdMembership other) {
    if (ReferenceEquals(other, null)) {
        return false;
    }
    if (ReferenceEquals(other, this)) {
        return true;
    }
    if (!object.Equals(ChildAdObjectId, other.ChildAdObjectId)) return false;
    if (!object.Equals(ParentAdObjectId, other.ParentAdObjectId)) return false;
    if (!object.Equals(LastChanged, other.LastChanged)) return false;
    if (!object.Equals(AdMemberShipId, other.AdMemberShipId)) return false;
    if (!object.Equals(AdMemberShipKey, other.AdMemberShipKey)) return false;
    if (!object.Equals(ChildAdObjectKey, other.ChildAdObjectKey)) return false;
    if (!object.Equals(ParentAdObjectKey, other.ParentAdObjectKey)) return false;
    return Equals(_unknownFields, other._unknownFields);
}

public override int GetHashCode() {
    // Starting from 1 gives an empty message a hash of 1. Each present field's hash is then XORed
    // in, and absent fields add nothing.
    int hash = 1;
    if (childAdObjectId_ != null) hash ^= ChildAdObjectId.GetHashCode();
    if (parentAdObjectId_ != null) hash ^= ParentAdObjectId.GetHashCode();
    if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
    if (adMemberShipId_ != null) hash ^= AdMemberShipId.GetHashCode();
    if (adMemberShipKey_ != null) hash ^= AdMemberShipKey.GetHashCode();
    if (childAdObjectKey_ != null) hash ^= ChildAdObjectKey.GetHashCode();
    if (parentAdObjectKey_ != null) hash ^= ParentAdObjectKey.GetHashCode();
    if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
    }
    return hash;
}

public override string ToString() {
    return global::Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
}

public void WriteTo(pb::CodedOutputStream output) {
    output.WriteRawMessage(this);
}

/// <summary>
/// Tags are written in ascending field-number order as one raw byte each, followed by the
/// length-prefixed sub-message. For example, LastChanged is field 3: (3 &lt;&lt; 3) | 2 = 26.
/// </summary>
void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (childAdObjectId_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(ChildAdObjectId);
    }
    if (parentAdObjectId_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(ParentAdObjectId);
    }
    if (lastChanged_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(LastChanged);
    }
    if (adMemberShipId_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(AdMemberShipId);
    }
    if (adMemberShipKey_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(AdMemberShipKey);
    }
    if (childAdObjectKey_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(ChildAdObjectKey);
    }
    if (parentAdObjectKey_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(ParentAdObjectKey);
    }
    // Unknown fields are written last, after all known fields, keeping any data this class could
    // not interpret.
    if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
    }
}

public int CalculateSize() {
    int size = 0;
    if (childAdObjectId_ != null) {
        // Each field value below 16 gives a one-byte tag, hence the constant 1. ComputeMessageSize
        // counts the sub-message body plus its length prefix.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ChildAdObjectId);
    }
    if (parentAdObjectId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ParentAdObjectId);
    }
    if (lastChanged_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
    }
    if (adMemberShipId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AdMemberShipId);
    }
    if (adMemberShipKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AdMemberShipKey);
    }
    if (childAdObjectKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ChildAdObjectKey);
    }
    if (parentAdObjectKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ParentAdObjectKey);
    }
    if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
    }
    return size;
}

/// <summary>
/// A null argument leaves this instance unchanged. For each field present in other, a missing local
/// value is first replaced by an empty instance and then merged into, so nested values combine
/// rather than being swapped for other's reference. Fields absent in other keep their current
/// values.
/// </summary>
public void MergeFrom(AdMembership other) {
    if (other == null) {
        return;
    }
    if (other.childAdObjectId_ != null) {
        if (childAdObjectId_ == null) {
            ChildAdObjectId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ChildAdObjectId.MergeFrom(other.ChildAdObjectId);
    }
    if (other.parentAdObjectId_ != null) {
        if (parentAdObjectId_ == null) {
            ParentAdObjectId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ParentAdObjectId.MergeFrom(other.ParentAdObjectId);
    }
    if (other.lastChanged_ != null) {
        if (lastChanged_ == null) {
            LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastChanged.MergeFrom(other.LastChanged);
    }
    if (other.adMemberShipId_ != null) {
        if (adMemberShipId_ == null) {
            AdMemberShipId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AdMemberShipId.MergeFrom(other.AdMemberShipId);
    }
    if (other.adMemberShipKey_ != null) {
        if (adMemberShipKey_ == null) {
            AdMemberShipKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AdMemberShipKey.MergeFrom(other.AdMemberShipKey);
    }
    if (other.childAdObjectKey_ != null) {
        if (childAdObjectKey_ == null) {
            ChildAdObjectKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ChildAdObjectKey.MergeFrom(other.ChildAdObjectKey);
    }
    if (other.parentAdObjectKey_ != null) {
        if (parentAdObjectKey_ == null) {
            ParentAdObjectKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ParentAdObjectKey.MergeFrom(other.ParentAdObjectKey);
    }
    // UnknownFieldSet.MergeFrom combines both sets; with nothing to merge it can return the
    // current set unchanged.
    _unknownFields = global::Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
}

public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
}

void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop. Each tag read is then
    // matched against the seven known field tags.
    while ((tag = input.ReadTag()) != 0) {
        switch (tag) {
        default:
            // Any tag not listed below, including a known field number sent with a different wire
            // type, goes into the unknown set rather than being dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
        case 10: {
            // If the same field appears more than once in the input, the existing instance is kept
            // and read into, so repeated occurrences merge. An empty instance is created only the
            // first time.
            if (childAdObjectId_ == null) {
                ChildAdObjectId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ChildAdObjectId);
            break;
        }
        case 18: {
            if (parentAdObjectId_ == null) {
                ParentAdObjectId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ParentAdObjectId);
            break;
        }
        case 26: {
            if (lastChanged_ == null) {
                LastChanged = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastChanged);
            break;
        }
        case 34: {
            if (adMemberShipId_ == null) {
                AdMemberShipId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AdMemberShipId);
            break;
        }
        case 42: {
            if (adMemberShipKey_ == null) {
                AdMemberShipKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AdMemberShipKey);
            break;
        }
        case 50: {
            if (childAdObjectKey_ == null) {
                ChildAdObjectKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ChildAdObjectKey);
            break;
        }
        case 58: {
            if (parentAdObjectKey_ == null) {
                ParentAdObjectKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ParentAdObjectKey);
            break;
        }
        }
    }
}

/// <summary>
/// The factory builds a fresh empty message for every parse, and InternalMergeFrom then fills it
/// from the input.
/// </summary>
private static readonly pb::MessageParser<AdMembership> _parser = new pb::MessageParser<AdMembership>(() => new AdMembership());
}
#endregion
