using Google.Protobuf;
using Google.Protobuf.Collections;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Ralvorix.Sync.GRPC
{
    public sealed class PendingChangesRequest : IMessage<PendingChangesRequest>, IBufferMessage
    {
        private UnknownFieldSet _unknownFields;

        public const int TotalAssetsFieldNumber = 1;
        private long totalAssets_;
        public const int SyncedAtFieldNumber = 2;
        public const int PendingChangesByContextFieldNumber = 3;
        public const int TotalChangesFieldNumber = 4;
        private long totalChanges_;
        public const int SyncedEntitiesFieldNumber = 5;
        public const int TotalSyncedEntitiesFieldNumber = 6;
        private TotalSyncedEntities totalSyncedEntities_;

        private static readonly FieldCodec<PendingChanges> _repeated_pendingChangesByContext_codec = FieldCodec.ForMessage(26u, PendingChanges.Parser);
        private static readonly FieldCodec<global::Ralvorix.Sync.GRPC.SyncedEntities> _repeated_syncedEntities_codec = FieldCodec.ForMessage(42u, global::Ralvorix.Sync.GRPC.SyncedEntities.Parser);

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public static MessageParser<PendingChangesRequest> Parser { get; } = new MessageParser<PendingChangesRequest>(() => new PendingChangesRequest());

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => SyncReflection.Descriptor.MessageTypes[15];

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor => Descriptor;

        private string syncedAt_ = "";
        private readonly RepeatedField<PendingChanges> pendingChangesByContext_ = new RepeatedField<PendingChanges>();
        private readonly RepeatedField<SyncedEntities> syncedEntities_ = new RepeatedField<SyncedEntities>();

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public PendingChangesRequest()
        {
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public PendingChangesRequest(PendingChangesRequest other)
            : this()
        {
            totalAssets_ = other.totalAssets_;
            syncedAt_ = other.syncedAt_;
            pendingChangesByContext_ = other.pendingChangesByContext_.Clone();
            totalChanges_ = other.totalChanges_;
            syncedEntities_ = other.syncedEntities_.Clone();
            totalSyncedEntities_ = other.totalSyncedEntities_?.Clone();
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public PendingChangesRequest Clone()
        {
            return new PendingChangesRequest(this);
        }

        [Obsolete]
        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public long TotalAssets
        {
            get { return totalAssets_; }
            set { totalAssets_ = value; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public string SyncedAt
        {
            get { return syncedAt_; }
            set { syncedAt_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public RepeatedField<PendingChanges> PendingChangesByContext => pendingChangesByContext_;

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public long TotalChanges
        {
            get { return totalChanges_; }
            set { totalChanges_ = value; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public RepeatedField<SyncedEntities> SyncedEntities => syncedEntities_;

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public TotalSyncedEntities TotalSyncedEntities
        {
            get { return totalSyncedEntities_; }
            set { totalSyncedEntities_ = value; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override bool Equals(object other)
        {
            return Equals(other as PendingChangesRequest);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public bool Equals(PendingChangesRequest other)
        {
            if (other == null)
            {
                return false;
            }
            if ((object)other == this)
            {
                return true;
            }
            if (TotalAssets != other.TotalAssets)
            {
                return false;
            }
            if (SyncedAt != other.SyncedAt)
            {
                return false;
            }
            if (!pendingChangesByContext_.Equals(other.pendingChangesByContext_))
            {
                return false;
            }
            if (TotalChanges != other.TotalChanges)
            {
                return false;
            }
            if (!syncedEntities_.Equals(other.syncedEntities_))
            {
                return false;
            }
            if (!object.Equals(TotalSyncedEntities, other.TotalSyncedEntities))
            {
                return false;
            }
            return object.Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override int GetHashCode()
        {
            int num = 1;
            if (TotalAssets != 0L)
            {
                num ^= TotalAssets.GetHashCode();
            }
            if (SyncedAt.Length != 0)
            {
                num ^= SyncedAt.GetHashCode();
            }
            num ^= pendingChangesByContext_.GetHashCode();
            if (TotalChanges != 0L)
            {
                num ^= TotalChanges.GetHashCode();
            }
            num ^= syncedEntities_.GetHashCode();
            if (totalSyncedEntities_ != null)
            {
                num ^= TotalSyncedEntities.GetHashCode();
            }
            if (_unknownFields != null)
            {
                num ^= _unknownFields.GetHashCode();
            }
            return num;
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
            if (TotalAssets != 0L)
            {
                output.WriteRawTag(8);
                output.WriteInt64(TotalAssets);
            }
            if (SyncedAt.Length != 0)
            {
                output.WriteRawTag(18);
                output.WriteString(SyncedAt);
            }
            pendingChangesByContext_.WriteTo(ref output, _repeated_pendingChangesByContext_codec);
            if (TotalChanges != 0L)
            {
                output.WriteRawTag(32);
                output.WriteInt64(TotalChanges);
            }
            syncedEntities_.WriteTo(ref output, _repeated_syncedEntities_codec);
            if (totalSyncedEntities_ != null)
            {
                output.WriteRawTag(50);
                output.WriteMessage(TotalSyncedEntities);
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
            int num = 0;
            if (TotalAssets != 0L)
            {
                num += 1 + CodedOutputStream.ComputeInt64Size(TotalAssets);
            }
            if (SyncedAt.Length != 0)
            {
                num += 1 + CodedOutputStream.ComputeStringSize(SyncedAt);
            }
            num += pendingChangesByContext_.CalculateSize(_repeated_pendingChangesByContext_codec);
            if (TotalChanges != 0L)
            {
                num += 1 + CodedOutputStream.ComputeInt64Size(TotalChanges);
            }
            num += syncedEntities_.CalculateSize(_repeated_syncedEntities_codec);
            if (totalSyncedEntities_ != null)
            {
                num += 1 + CodedOutputStream.ComputeMessageSize(TotalSyncedEntities);
            }
            if (_unknownFields != null)
            {
                num += _unknownFields.CalculateSize();
            }
            return num;
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void MergeFrom(PendingChangesRequest other)
        {
            if (other == null)
            {
                return;
            }
            if (other.TotalAssets != 0L)
            {
                TotalAssets = other.TotalAssets;
            }
            if (other.SyncedAt.Length != 0)
            {
                SyncedAt = other.SyncedAt;
            }
            pendingChangesByContext_.Add(other.pendingChangesByContext_);
            if (other.TotalChanges != 0L)
            {
                TotalChanges = other.TotalChanges;
            }
            syncedEntities_.Add(other.syncedEntities_);
            if (other.totalSyncedEntities_ != null)
            {
                if (totalSyncedEntities_ == null)
                {
                    TotalSyncedEntities = new TotalSyncedEntities();
                }
                TotalSyncedEntities.MergeFrom(other.TotalSyncedEntities);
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
            uint num;
            while ((num = input.ReadTag()) != 0)
            {
                switch (num)
                {
                    case 8u:
                        TotalAssets = input.ReadInt64();
                        break;
                    case 18u:
                        SyncedAt = input.ReadString();
                        break;
                    case 26u:
                        pendingChangesByContext_.AddEntriesFrom(ref input, _repeated_pendingChangesByContext_codec);
                        break;
                    case 32u:
                        TotalChanges = input.ReadInt64();
                        break;
                    case 42u:
                        syncedEntities_.AddEntriesFrom(ref input, _repeated_syncedEntities_codec);
                        break;
                    case 50u:
                        if (totalSyncedEntities_ == null)
                        {
                            TotalSyncedEntities = new TotalSyncedEntities();
                        }
                        input.ReadMessage(TotalSyncedEntities);
                        break;
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                }
            }
        }
    }
}
