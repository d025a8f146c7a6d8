using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace Ralvorix.AsServer.GRPC
{
    public sealed partial class NullableInt64 : IMessage<NullableInt64>, IEquatable<NullableInt64>, IDeepCloneable<NullableInt64>, IBufferMessage
    {
        private static readonly MessageParser<NullableInt64> _parser = new MessageParser<NullableInt64>(() => new NullableInt64());

        private UnknownFieldSet _unknownFields;

        public const int DataFieldNumber = 1;

        private object kind_;

        private KindOneofCase kindCase_ = KindOneofCase.None;

        public enum KindOneofCase
        {
            None = 0,
            Data = 1,
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public static MessageParser<NullableInt64> Parser
        {
            get { return _parser; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public static MessageDescriptor Descriptor
        {
            get { return AsserverReflection.Descriptor.MessageTypes[0]; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableInt64()
        {
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableInt64(NullableInt64 other) : this()
        {
            if (other.KindCase == KindOneofCase.Data)
            {
                Data = other.Data;
            }
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public NullableInt64 Clone()
        {
            return new NullableInt64(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public long Data
        {
            get { return kindCase_ == KindOneofCase.Data ? (long)kind_ : 0L; }
            set
            {
                kind_ = value;
                kindCase_ = KindOneofCase.Data;
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public KindOneofCase KindCase
        {
            get { return kindCase_; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void ClearKind()
        {
            kindCase_ = KindOneofCase.None;
            kind_ = null;
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override bool Equals(object other)
        {
            return Equals(other as NullableInt64);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public bool Equals(NullableInt64 other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (Data != other.Data) return false;
            if (KindCase != other.KindCase) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override int GetHashCode()
        {
            int hash = 1;
            if (kindCase_ == KindOneofCase.Data) hash ^= Data.GetHashCode();
            hash ^= (int)kindCase_;
            if (_unknownFields != null)
            {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void WriteTo(CodedOutputStream output)
        {
            output.WriteRawMessage(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        void IBufferMessage.InternalWriteTo(ref WriteContext output)
        {
            if (kindCase_ == KindOneofCase.Data)
            {
                output.WriteRawTag(8);
                output.WriteInt64(Data);
            }
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(ref output);
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public int CalculateSize()
        {
            int size = 0;
            if (kindCase_ == KindOneofCase.Data)
            {
                size += 1 + CodedOutputStream.ComputeInt64Size(Data);
            }
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void MergeFrom(NullableInt64 other)
        {
            if (other == null)
            {
                return;
            }
            switch (other.KindCase)
            {
                case KindOneofCase.Data:
                    Data = other.Data;
                    break;
            }
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void MergeFrom(CodedInputStream input)
        {
            input.ReadRawMessage(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        void IBufferMessage.InternalMergeFrom(ref ParseContext input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                    case 8:
                        Data = input.ReadInt64();
                        break;
                }
            }
        }
    }
}
