/*
 * Holds one record of optical-disc burner details as a Protocol Buffers message. It has thirteen
 * optional fields, numbered 1 to 13, and each field is an embedded wrapper message: most are
 * NullableString, and fields 6 and 11 are NullableBool. A field that is null is absent, so it is
 * skipped when writing, sizing, hashing and merging. Writing goes from WriteTo through the runtime
 * into InternalWriteTo, and reading goes from Parser or MergeFrom(CodedInputStream) into
 * InternalMergeFrom. CalculateSize has to count exactly the bytes that InternalWriteTo emits. Tags
 * this class does not know are kept in _unknownFields, so they survive a read-then-write round
 * trip.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace Ralvorix.Asset.GRPC;

public sealed class MacDiscBurning : IMessage<MacDiscBurning>, IMessage, IEquatable<MacDiscBurning>, IDeepCloneable<MacDiscBurning>, IBufferMessage
{
    /// <summary>
    /// Holds tags read by InternalMergeFrom that match no case there. It stays null until such a
    /// tag is seen, and it is copied, compared, hashed, sized and written out with the known
    /// fields.
    /// </summary>
    private UnknownFieldSet _unknownFields;

    public static MessageParser<MacDiscBurning> Parser => _parser;

    /// <summary>
    /// Looks this type up by its position among the message types that AssetReflection describes.
    /// The index has to match that descriptor's order, or reflection and JSON formatting will pick
    /// up the wrong schema.
    /// </summary>
    public static MessageDescriptor Descriptor => AssetReflection.Descriptor.MessageTypes[599];

    MessageDescriptor IMessage.Descriptor => Descriptor;

    public MacDiscBurning()
    {
    }

    /// <summary>
    /// Makes a deep copy. Each present wrapper is cloned rather than referenced, so changing a
    /// sub-message of the copy does not touch the source. Absent fields stay null.
    /// </summary>
    public MacDiscBurning(MacDiscBurning other): this()
    {
        macDiscBurningId_ = (other.macDiscBurningId_ != null) ? other.macDiscBurningId_.Clone() : null;
        name_ = (other.name_ != null) ? other.name_.Clone() : null;
        firmware_ = (other.firmware_ != null) ? other.firmware_.Clone() : null;
        interConnect_ = (other.interConnect_ != null) ? other.interConnect_.Clone() : null;
        burnSupport_ = (other.burnSupport_ != null) ? other.burnSupport_.Clone() : null;
        burnUnderrunProtection_ = (other.burnUnderrunProtection_ != null) ? other.burnUnderrunProtection_.Clone() : null;
        cache_ = (other.cache_ != null) ? other.cache_.Clone() : null;
        cdWrite_ = (other.cdWrite_ != null) ? other.cdWrite_.Clone() : null;
        dvdWrite_ = (other.dvdWrite_ != null) ? other.dvdWrite_.Clone() : null;
        media_ = (other.media_ != null) ? other.media_.Clone() : null;
        readDvd_ = (other.readDvd_ != null) ? other.readDvd_.Clone() : null;
        writeStrategies_ = (other.writeStrategies_ != null) ? other.writeStrategies_.Clone() : null;
        lastChanged_ = (other.lastChanged_ != null) ? other.lastChanged_.Clone() : null;
        _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Relies on the copy constructor, so the result shares no wrapper instances with this message.
    /// </summary>
    public MacDiscBurning Clone()
    {
        return new MacDiscBurning(this);
    }

    /// <summary>Field number for the "macDiscBurningId" field.</summary>
    public const int MacDiscBurningIdFieldNumber = 1;

    /// <summary>
    /// Field 1. Like every field below, null means "not set", and the setter stores the given
    /// reference as it is, without copying it. Assigning null removes the field from the serialized
    /// output.
    /// </summary>
    private Ralvorix.Stream.GRPC.NullableString macDiscBurningId_;
    public Ralvorix.Stream.GRPC.NullableString MacDiscBurningId
    {
        get
        {
            return macDiscBurningId_;
        }
        set
        {
            macDiscBurningId_ = value;
        }
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 2;

    /// <summary>
    /// Field 2, written with tag 18, which is (2 &lt;&lt; 3) | 2: field number 2 with the
    /// length-delimited wire type.
    /// </summary>
    private Ralvorix.Stream.GRPC.NullableString name_;
    public Ralvorix.Stream.GRPC.NullableString Name
    {
        get
        {
            return name_;
        }
        set
        {
            name_ = value;
        }
    }

    /// <summary>Field number for the "firmware" field.</summary>
    public const int FirmwareFieldNumber = 3;

    /// <summary>
    /// Field 3, written with tag 26.
    /// </summary>
    private Ralvorix.Stream.GRPC.NullableString firmware_;
    public Ralvorix.Stream.GRPC.NullableString Firmware
    {
        get
        {
            return firmware_;
        }
        set
        {
            firmware_ = value;
        }
    }

    /// <summary>Field number for the "interConnect" field.</summary>
    public const int InterConnectFieldNumber = 4;

    /// <summary>
    /// Field 4, written with tag 34.
    /// </summary>
    private Ralvorix.Stream.GRPC.NullableString interConnect_;
    public Ralvorix.Stream.GRPC.NullableString InterConnect
    {
        get
        {
            return interConnect_;
        }
        set
        {
            interConnect_ = value;
        }
    }

    /// <summary>Field number for the "burnSupport" field.</summary>
    public const int BurnSupportFieldNumber = 5;

    /// <summary>
    /// Field 5, written with tag 42.
    /// </summary>
    private Ralvorix.Stream.GRPC.NullableString burnSupport_;
    public Ralvorix.Stream.GRPC.NullableString BurnSupport
    {
        get
        {
            return burnSupport_;
        }
        set
        {
            burnSupport_ = value;
        }
    }

    /// <summary>Field number for the "burnUnderrunProtection" field.</summary>
    public const int BurnUnderrunProtectionFieldNumber = 6;

    /// <summary>
    /// Field 6. This one uses the NullableBool wrapper rather than a string wrapper. It is still an
    /// embedded message, so its tag is 50, which is (6 &lt;&lt; 3) | 2.
    /// </summary>
    private NullableBool burnUnderrunProtection_;
    public NullableBool BurnUnderrunProtection
    {
        get
        {
            return burnUnderrunProtection_;
        }
        set
        {
            burnUnderrunProtection_ = value;
        }
    }

    /// <summary>Field number for the "cache" field.</summary>
    public const int CacheFieldNumber = 7;

    /// <summary>
    /// Field 7, written with tag 58.
    /// </summary>
    private Ralvorix.Stream.GRPC.NullableString cache_;
    public Ralvorix.Stream.GRPC.NullableString Cache
    {
        get
        {
            return cache_;
        }
        set
        {
            cache_ = value;
        }
    }

    /// <summary>Field number for the "cdWrite" field.</summary>
    public const int CdWriteFieldNumber = 8;

    /// <summary>
    /// Field 8, written with tag 66.
    /// </summary>
    private Ralvorix.Stream.GRPC.NullableString cdWrite_;
    public Ralvorix.Stream.GRPC.NullableString CdWrite
    {
        get
        {
            return cdWrite_;
        }
        set
        {
            cdWrite_ = value;
        }
    }

    /// <summary>Field number for the "dvdWrite" field.</summary>
    public const int DvdWriteFieldNumber = 9;

    /// <summary>
    /// Field 9, written with tag 74.
    /// </summary>
    private Ralvorix.Stream.GRPC.NullableString dvdWrite_;
    public Ralvorix.Stream.GRPC.NullableString DvdWrite
    {
        get
        {
            return dvdWrite_;
        }
        set
        {
            dvdWrite_ = value;
        }
    }

    /// <summary>Field number for the "media" field.</summary>
    public const int MediaFieldNumber = 10;

    /// <summary>
    /// Field 10, written with tag 82.
    /// </summary>
    private Ralvorix.Stream.GRPC.NullableString media_;
    public Ralvorix.Stream.GRPC.NullableString Media
    {
        get
        {
            return media_;
        }
        set
        {
            media_ = value;
        }
    }

    /// <summary>Field number for the "readDvd" field.</summary>
    public const int ReadDvdFieldNumber = 11;

    /// <summary>
    /// Field 11, a second NullableBool field, written with tag 90.
    /// </summary>
    private NullableBool readDvd_;
    public NullableBool ReadDvd
    {
        get
        {
            return readDvd_;
        }
        set
        {
            readDvd_ = value;
        }
    }

    /// <summary>Field number for the "writeStrategies" field.</summary>
    public const int WriteStrategiesFieldNumber = 12;

    /// <summary>
    /// Field 12, written with tag 98.
    /// </summary>
    private Ralvorix.Stream.GRPC.NullableString writeStrategies_;
    public Ralvorix.Stream.GRPC.NullableString WriteStrategies
    {
        get
        {
            return writeStrategies_;
        }
        set
        {
            writeStrategies_ = value;
        }
    }

    /// <summary>Field number for the "lastChanged" field.</summary>
    public const int LastChangedFieldNumber = 13;

    /// <summary>
    /// Field 13, the highest field number. Its tag is 106, which is (13 &lt;&lt; 3) | 2 and still
    /// below 128, so every tag in this message fits in one varint byte.
    /// </summary>
    private Ralvorix.Stream.GRPC.NullableString lastChanged_;
    public Ralvorix.Stream.GRPC.NullableString LastChanged
    {
        get
        {
            return lastChanged_;
        }
        set
        {
            lastChanged_ = value;
        }
    }

    public override bool Equals(object other)
    {
        // Any object that is not a MacDiscBurning becomes null through the 'as' cast, so the typed
        // overload returns false for it.
        return Equals(other as MacDiscBurning);
    }

    public bool Equals(MacDiscBurning other)
    {
        // A null argument is never equal.
        if (ReferenceEquals(other, null))
        {
            return false;
        }
        // The same instance is equal to itself, so the field-by-field checks can be skipped.
        if (ReferenceEquals(other, this))
        {
            return true;
        }
        // object.Equals treats two nulls as equal and a null against a non-null as different. So a
        // field that is absent here but set to an empty wrapper there counts as a difference.
        if (!object.Equals(MacDiscBurningId, other.MacDiscBurningId)) return false;
        if (!object.Equals(Name, other.Name)) return false;
        if (!object.Equals(Firmware, other.Firmware)) return false;
        if (!object.Equals(InterConnect, other.InterConnect)) return false;
        if (!object.Equals(BurnSupport, other.BurnSupport)) return false;
        if (!object.Equals(BurnUnderrunProtection, other.BurnUnderrunProtection)) return false;
        if (!object.Equals(Cache, other.Cache)) return false;
        if (!object.Equals(CdWrite, other.CdWrite)) return false;
        if (!object.Equals(DvdWrite, other.DvdWrite)) return false;
        if (!object.Equals(Media, other.Media)) return false;
        if (!object.Equals(ReadDvd, other.ReadDvd)) return false;
        if (!object.Equals(WriteStrategies, other.WriteStrategies)) return false;
        if (!object.Equals(LastChanged, other.LastChanged)) return false;
        // Unknown fields take part in equality, so two messages with the same known fields but
        // different unread extra data are not equal.
        return Equals(_unknownFields, other._unknownFields);
    }

    public override int GetHashCode()
    {
        // Starts from 1 and XORs in the hash of each present field. Equal messages have equal
        // fields, so they get the same hash, which keeps this consistent with Equals. Absent
        // fields add nothing.
        int hash = 1;
        if (macDiscBurningId_ != null) hash ^= MacDiscBurningId.GetHashCode();
        if (name_ != null) hash ^= Name.GetHashCode();
        if (firmware_ != null) hash ^= Firmware.GetHashCode();
        if (interConnect_ != null) hash ^= InterConnect.GetHashCode();
        if (burnSupport_ != null) hash ^= BurnSupport.GetHashCode();
        if (burnUnderrunProtection_ != null) hash ^= BurnUnderrunProtection.GetHashCode();
        if (cache_ != null) hash ^= Cache.GetHashCode();
        if (cdWrite_ != null) hash ^= CdWrite.GetHashCode();
        if (dvdWrite_ != null) hash ^= DvdWrite.GetHashCode();
        if (media_ != null) hash ^= Media.GetHashCode();
        if (readDvd_ != null) hash ^= ReadDvd.GetHashCode();
        if (writeStrategies_ != null) hash ^= WriteStrategies.GetHashCode();
        if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
        // Unknown fields are hashed as well, because Equals compares them.
        if (_unknownFields != null)
        {
            hash ^= _unknownFields.GetHashCode();
        }
        return hash;
    }

    public override string ToString()
    {
        // Produces JSON from the descriptor for debugging. It is not meant to be parsed back.
        return JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(CodedOutputStream output)
    {
        // WriteRawMessage calls back into InternalWriteTo through IBufferMessage, so this class
        // keeps its field logic in that one method.
        output.WriteRawMessage(this);
    }

    void IBufferMessage.InternalWriteTo(ref WriteContext output)
    {
        // Fields are written in ascending field-number order. Each one is a one-byte tag followed
        // by the wrapper as a length-prefixed message, and null fields produce no bytes at all.
        // For example, tag 10 is (1 << 3) | 2: field 1, wire type 2.
        if (macDiscBurningId_ != null)
        {
            output.WriteRawTag(10);
            output.WriteMessage(MacDiscBurningId);
        }
        if (name_ != null)
        {
            output.WriteRawTag(18);
            output.WriteMessage(Name);
        }
        if (firmware_ != null)
        {
            output.WriteRawTag(26);
            output.WriteMessage(Firmware);
        }
        if (interConnect_ != null)
        {
            output.WriteRawTag(34);
            output.WriteMessage(InterConnect);
        }
        if (burnSupport_ != null)
        {
            output.WriteRawTag(42);
            output.WriteMessage(BurnSupport);
        }
        if (burnUnderrunProtection_ != null)
        {
            output.WriteRawTag(50);
            output.WriteMessage(BurnUnderrunProtection);
        }
        if (cache_ != null)
        {
            output.WriteRawTag(58);
            output.WriteMessage(Cache);
        }
        if (cdWrite_ != null)
        {
            output.WriteRawTag(66);
            output.WriteMessage(CdWrite);
        }
        if (dvdWrite_ != null)
        {
            output.WriteRawTag(74);
            output.WriteMessage(DvdWrite);
        }
        if (media_ != null)
        {
            output.WriteRawTag(82);
            output.WriteMessage(Media);
        }
        if (readDvd_ != null)
        {
            output.WriteRawTag(90);
            output.WriteMessage(ReadDvd);
        }
        if (writeStrategies_ != null)
        {
            output.WriteRawTag(98);
            output.WriteMessage(WriteStrategies);
        }
        if (lastChanged_ != null)
        {
            output.WriteRawTag(106);
            output.WriteMessage(LastChanged);
        }
        // Unknown fields go last, after all known fields, so data this class could not interpret
        // is passed on unchanged.
        if (_unknownFields != null)
        {
            _unknownFields.WriteTo(ref output);
        }
    }

    /// <summary>
    /// Has to match InternalWriteTo field for field, because the runtime uses this total to size
    /// length prefixes and buffers. Any field added to one method but not the other would corrupt
    /// the output.
    /// </summary>
    public int CalculateSize()
    {
        int size = 0;
        if (macDiscBurningId_ != null)
        {
            // The 1 is the single tag byte, since tags 10 to 106 are all below 128.
            // ComputeMessageSize adds the length prefix and the wrapper's body. For example, a
            // wrapper with a 3-byte body costs 1 + 1 + 3 = 5 bytes.
            size += 1 + CodedOutputStream.ComputeMessageSize(MacDiscBurningId);
        }
        if (name_ != null)
        {
            size += 1 + CodedOutputStream.ComputeMessageSize(Name);
        }
        if (firmware_ != null)
        {
            size += 1 + CodedOutputStream.ComputeMessageSize(Firmware);
        }
        if (interConnect_ != null)
        {
            size += 1 + CodedOutputStream.ComputeMessageSize(InterConnect);
        }
        if (burnSupport_ != null)
        {
            size += 1 + CodedOutputStream.ComputeMessageSize(BurnSupport);
        }
        if (burnUnderrunProtection_ != null)
        {
            size += 1 + CodedOutputStream.ComputeMessageSize(BurnUnderrunProtection);
        }
        if (cache_ != null)
        {
            size += 1 + CodedOutputStream.ComputeMessageSize(Cache);
        }
        if (cdWrite_ != null)
        {
            size += 1 + CodedOutputStream.ComputeMessageSize(CdWrite);
        }
        if (dvdWrite_ != null)
        {
            size += 1 + CodedOutputStream.ComputeMessageSize(DvdWrite);
        }
        if (media_ != null)
        {
            size += 1 + CodedOutputStream.ComputeMessageSize(Media);
        }
        if (readDvd_ != null)
        {
            size += 1 + CodedOutputStream.ComputeMessageSize(ReadDvd);
        }
        if (writeStrategies_ != null)
        {
            size += 1 + CodedOutputStream.ComputeMessageSize(WriteStrategies);
        }
        if (lastChanged_ != null)
        {
            size += 1 + CodedOutputStream.ComputeMessageSize(LastChanged);
        }
        // Unknown fields report their own size, tags included, so no tag byte is added here.
        if (_unknownFields != null)
        {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    /// <summary>
    /// A null source leaves this message unchanged.
    /// </summary>
    public void MergeFrom(MacDiscBurning other)
    {
        if (other == null)
        {
            return;
        }
        // For each field set in the source, this creates an empty wrapper if this side has none
        // and then merges into it. Fields absent in the source keep their current values, and this
        // message never ends up holding the source's wrapper instances.
        if (other.macDiscBurningId_ != null)
        {
            if (macDiscBurningId_ == null)
            {
                MacDiscBurningId = new Ralvorix.Stream.GRPC.NullableString();
            }
            MacDiscBurningId.MergeFrom(other.MacDiscBurningId);
        }
        if (other.name_ != null)
        {
            if (name_ == null)
            {
                Name = new Ralvorix.Stream.GRPC.NullableString();
            }
            Name.MergeFrom(other.Name);
        }
        if (other.firmware_ != null)
        {
            if (firmware_ == null)
            {
                Firmware = new Ralvorix.Stream.GRPC.NullableString();
            }
            Firmware.MergeFrom(other.Firmware);
        }
        if (other.interConnect_ != null)
        {
            if (interConnect_ == null)
            {
                InterConnect = new Ralvorix.Stream.GRPC.NullableString();
            }
            InterConnect.MergeFrom(other.InterConnect);
        }
        if (other.burnSupport_ != null)
        {
            if (burnSupport_ == null)
            {
                BurnSupport = new Ralvorix.Stream.GRPC.NullableString();
            }
            BurnSupport.MergeFrom(other.BurnSupport);
        }
        // NullableBool fields follow the same create-then-merge pattern as the string wrappers.
        if (other.burnUnderrunProtection_ != null)
        {
            if (burnUnderrunProtection_ == null)
            {
                BurnUnderrunProtection = new NullableBool();
            }
            BurnUnderrunProtection.MergeFrom(other.BurnUnderrunProtection);
        }
        if (other.cache_ != null)
        {
            if (cache_ == null)
            {
                Cache = new Ralvorix.Stream.GRPC.NullableString();
            }
            Cache.MergeFrom(other.Cache);
        }
        if (other.cdWrite_ != null)
        {
            if (cdWrite_ == null)
            {
                CdWrite = new Ralvorix.Stream.GRPC.NullableString();
            }
            CdWrite.MergeFrom(other.CdWrite);
        }
        if (other.dvdWrite_ != null)
        {
            if (dvdWrite_ == null)
            {
                DvdWrite = new Ralvorix.Stream.GRPC.NullableString();
            }
            DvdWrite.MergeFrom(other.DvdWrite);
        }
        if (other.media_ != null)
        {
            if (media_ == null)
            {
                Media = new Ralvorix.Stream.GRPC.NullableString();
            }
            Media.MergeFrom(other.Media);
        }
        if (other.readDvd_ != null)
        {
            if (readDvd_ == null)
            {
                ReadDvd = new NullableBool();
            }
            ReadDvd.MergeFrom(other.ReadDvd);
        }
        if (other.writeStrategies_ != null)
        {
            if (writeStrategies_ == null)
            {
                WriteStrategies = new Ralvorix.Stream.GRPC.NullableString();
            }
            WriteStrategies.MergeFrom(other.WriteStrategies);
        }
        if (other.lastChanged_ != null)
        {
            if (lastChanged_ == null)
            {
                LastChanged = new Ralvorix.Stream.GRPC.NullableString();
            }
            LastChanged.MergeFrom(other.LastChanged);
        }
        // Combines both unknown-field sets, keeping this message's entries along with the
        // source's.
        _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    public void MergeFrom(CodedInputStream input)
    {
        // ReadRawMessage hands parsing to InternalMergeFrom through IBufferMessage. Because this
        // merges, reading into a message that already holds data updates it instead of resetting
        // it.
        input.ReadRawMessage(this);
    }

    void IBufferMessage.InternalMergeFrom(ref ParseContext input)
    {
        uint tag;
        // ReadTag returns 0 when the input or the current message limit is used up, which ends the
        // loop.
        while ((tag = input.ReadTag()) != 0)
        {
            switch (tag)
            {
                // Any tag not listed below, including a known field number with an unexpected wire
                // type, is stored in the unknown-field set instead of raising an error.
                default:
                    _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                    break;
                // If a field appears more than once in the input, each later occurrence merges
                // into the wrapper already created rather than replacing it, as protobuf requires
                // for embedded messages.
                case 10:
                {
                    if (macDiscBurningId_ == null)
                    {
                        MacDiscBurningId = new Ralvorix.Stream.GRPC.NullableString();
                    }
                    input.ReadMessage(MacDiscBurningId);
                    break;
                }
                case 18:
                {
                    if (name_ == null)
                    {
                        Name = new Ralvorix.Stream.GRPC.NullableString();
                    }
                    input.ReadMessage(Name);
                    break;
                }
                case 26:
                {
                    if (firmware_ == null)
                    {
                        Firmware = new Ralvorix.Stream.GRPC.NullableString();
                    }
                    input.ReadMessage(Firmware);
                    break;
                }
                case 34:
                {
                    if (interConnect_ == null)
                    {
                        InterConnect = new Ralvorix.Stream.GRPC.NullableString();
                    }
                    input.ReadMessage(InterConnect);
                    break;
                }
                case 42:
                {
                    if (burnSupport_ == null)
                    {
                        BurnSupport = new Ralvorix.Stream.GRPC.NullableString();
                    }
                    input.ReadMessage(BurnSupport);
                    break;
                }
                // Creates the NullableBool wrapper when it is missing and fills it from the
                // length-delimited bytes, the same way as the string fields.
                case 50:
                {
                    if (burnUnderrunProtection_ == null)
                    {
                        BurnUnderrunProtection = new NullableBool();
                    }
                    input.ReadMessage(BurnUnderrunProtection);
                    break;
                }
                case 58:
                {
                    if (cache_ == null)
                    {
                        Cache = new Ralvorix.Stream.GRPC.NullableString();
                    }
                    input.ReadMessage(Cache);
                    break;
                }
                case 66:
                {
                    if (cdWrite_ == null)
                    {
                        CdWrite = new Ralvorix.Stream.GRPC.NullableString();
                    }
                    input.ReadMessage(CdWrite);
                    break;
                }
                case 74:
                {
                    if (dvdWrite_ == null)
                    {
                        DvdWrite = new Ralvorix.Stream.GRPC.NullableString();
                    }
                    input.ReadMessage(DvdWrite);
                    break;
                }
                case 82:
                {
                    if (media_ == null)
                    {
                        Media = new Ralvorix.Stream.GRPC.NullableString();
                    }
                    input.ReadMessage(Media);
                    break;
                }
                // Field 11 follows the same pattern as field 6, with its own tag 90.
                case 90:
                {
                    if (readDvd_ == null)
                    {
                        ReadDvd = new NullableBool();
                    }
                    input.ReadMessage(ReadDvd);
                    break;
                }
                case 98:
                {
                    if (writeStrategies_ == null)
                    {
                        WriteStrategies = new Ralvorix.Stream.GRPC.NullableString();
                    }
                    input.ReadMessage(WriteStrategies);
                    break;
                }
                // Field 13 is the last known case. Any larger field number drops to the default
                // branch above.
                case 106:
                {
                    if (lastChanged_ == null)
                    {
                        LastChanged = new Ralvorix.Stream.GRPC.NullableString();
                    }
                    input.ReadMessage(LastChanged);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The factory returns an empty message, which the parser then fills through MergeFrom. Every
    /// field therefore starts null before reading begins.
    /// </summary>
    private static readonly MessageParser<MacDiscBurning> _parser = new MessageParser<MacDiscBurning>(() => new MacDiscBurning());
}
