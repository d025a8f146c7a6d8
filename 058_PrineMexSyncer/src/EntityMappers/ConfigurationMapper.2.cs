using Ralvorix.AssetCommon.GRPC;
using Ralvorix.AsServer.GRPC;
// using Ralvorix.AsService.Sync.Common.Messages; (no file holds this name)
// using Ralvorix.AsService.Sync.Common.Types; (no file holds this name)
// using Ralvorix.Common.Asset; (no file holds this name)
using Ralvorix.Configuration.GRPC;
// using Ralvorix.Logging.Common; (no file holds this name)
using Ralvorix.Model.AsServer;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.Configuration;
// using Ralvorix.Model.Enums; (no file holds this name)
using Ralvorix.Model.Scanning;
// using Ralvorix.Scanning.GRPC; (no file holds this name)
// using PrineMex.Common; (no file holds this name)
using PrineMex.Syncer.GrpcSender;
using Microsoft.Extensions.DependencyInjection;
// using static Ralvorix.Serializer.PropertyNameMapping.AssetPropertyNameMapping; (no file holds this name)
// using PrineMex.Common.PropertiesExtractors; (no file holds this name)
// using PrineMex.Syncer.RefreshSender; (no file holds this name)
using Ralvorix.Asset.GRPC;
// using Ralvorix.Scanning.Grpc; (no file holds this name)
// using Ralvorix.Exceptions; (no file holds this name)
// using Ralvorix.Serializer.PropertyNameMapping; (no file holds this name)
// using PrineMex.Syncer.RetryHolder; (no file holds this name)
// using Signals = PrineMex.Syncer.EntityMappers.SignalMappers; (no file holds this name)
using MasterData = Ralvorix.Model.MasterData;
using Stream = Ralvorix.Stream;
using Types = PrineMex.Syncer;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class ConfigurationMapper
    {
        /// <summary>
        /// Builds the stream header for one outgoing message. Policies and PropertiesChanged are
        /// set only when the source lists have items, so an empty list leaves the wrapper unset
        /// rather than sending an empty list.
        /// </summary>
        private static Ralvorix.Stream.GRPC.Headers ParseHeader(GrpcHeadersData headersData)
        {
            Ralvorix.Stream.GRPC.Headers header = new()
            {
                Action = (Ralvorix.Stream.GRPC.Action)headersData.Action,
                EntityId = headersData.EntityId.ToString(),
                EntityKey = headersData.EntityKey,
                EntityName = headersData.EntityName,
                SyncType = (Stream.GRPC.SyncType)(headersData.SyncType.Equals(Types.SyncType.FullSync) ? 0 : 1),
                RetryNumber = new() { Data = headersData.RetryCount },
                LastSynced = TypesMapper.GetDateTimeProperty(headersData.LastSynced, "lastSynced")
            };

            if (headersData.Policies.Any())
            {
                // The list is wrapped in a nullable message, so a receiver can tell "no policies
                // sent" apart from an empty list.
                header.Policies = new Stream.GRPC.NullableStringList
                {
                    Data = new Stream.GRPC.StringList { Items = { headersData.Policies } }
                };
            }

            if (headersData.PropertiesChanged.Any())
            {
                header.PropertiesChanged = new Stream.GRPC.NullableStringList
                {
                    Data = new Stream.GRPC.StringList { Items = { headersData.PropertiesChanged } }
                };
            }

            return header;
        }
    }
}
