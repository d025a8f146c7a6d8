/*
 * Builds an outgoing stream Headers message from a GrpcHeadersData record by copying its scalar
 * fields, converting its enums and timestamp, and adding the policy and changed-property lists
 * only when they hold items.
 */
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.Configuration.GRPC;
using Ralvorix.Model.AsServer;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.Configuration;
using Ralvorix.Model.Scanning;
using PrineMex.Syncer.GrpcSender;
using Microsoft.Extensions.DependencyInjection;
using Ralvorix.Asset.GRPC;
using MasterData = Ralvorix.Model.MasterData;
using Stream = Ralvorix.Stream;
using Types = PrineMex.Syncer;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class ConfigurationMapper
    {
        private static Ralvorix.Stream.GRPC.Headers ParseHeader(GrpcHeadersData headersData)
        {
            // Action is cast by numeric value, so both enums must keep matching orders; SyncType
            // is collapsed so FullSync becomes 0 and any other value becomes 1, and RetryCount is
            // wrapped in a nested message.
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

            // An empty Policies collection leaves the nullable wrapper unset rather than sending
            // one with no items.
            if (headersData.Policies.Any())
            {
                header.Policies = new Stream.GRPC.NullableStringList
                {
                    Data = new Stream.GRPC.StringList { Items = { headersData.Policies } }
                };
            }

            // Same rule as Policies: PropertiesChanged stays unset when the source list is empty.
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
