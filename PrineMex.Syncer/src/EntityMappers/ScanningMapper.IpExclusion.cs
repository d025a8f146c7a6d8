/*
 * Builds a ScanningAPI gRPC IpExclusion message from a dynamic entity, as one part of the partial
 * ScanningMapper class. AsServerId, IpAddress and IPExcludeId are read straight from the entity,
 * while the reason id, comment and cloud id are each wrapped in a nullable Stream message or left
 * null.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.Asset;
using Ralvorix.Model.AsServer;
using Ralvorix.Model.MasterData;
using Ralvorix.Model.User;
using Ralvorix.Sync.GRPC;

using Ralvorix.Configuration.GRPC;
using Ralvorix.Model.Configuration;
using PrineMex.Logging;
using Ralvorix.Stream.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Model.Scanning;
using Ralvorix.ScanningAPI.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    internal static partial class ScanningMapper
    {
        /// <summary>
        /// Because the entity is dynamic, its member lookups and the conversions into the message's
        /// property types are resolved at run time, not at compile time.
        /// </summary>
        private static Ralvorix.ScanningAPI.GRPC.IpExclusion DynamicToIpExclusion(dynamic entity)
        {
            // Each optional field is left null unless TypesMapper.CheckFieldExists returns true
            // for its name, so an absent field stays distinct from a present one.
            return new Ralvorix.ScanningAPI.GRPC.IpExclusion()
            {
                AsServerId = entity.asServerId,
                AssetExclusionReasonId = TypesMapper.CheckFieldExists(entity, "assetExclusionReasonId") ? new Ralvorix.Stream.GRPC.NullableInt32() { Data = TypesMapper.GetDefaultProperty(entity.assetExclusionReasonId, "assetExclusionReasonId") } : null,
                IpAddress = entity.ipAddress,
                Comment = TypesMapper.CheckFieldExists(entity, "comment") ? new Ralvorix.Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.comment, "comment") } : null,
                IPExcludeId = entity.iPExcludeId,
                CloudId = TypesMapper.CheckFieldExists(entity, "cloudId") ? new Ralvorix.Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.cloudId, "cloudId") } : null,
            };
        }
    }
}
