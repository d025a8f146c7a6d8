/*
 * Converts a dynamically typed record into a gRPC asset exclusion message. The id and asset name
 * are copied straight across, and the optional fields are wrapped in nullable wrapper messages.
 */
using Exclusion = Ralvorix.ScanningAPI.GRPC.AssetExclusion;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Stream = Ralvorix.Stream;

namespace PrineMex.Syncer.EntityMappers
{
    internal static partial class ScanningMapper
    {
        /// <summary>
        /// The assetExclusionId and assetName members are read without any existence check, so the
        /// entity is expected to carry both.
        /// </summary>
        private static Exclusion DynamicToAssetExclusion(dynamic entity)
        {
            // Each optional field is wrapped only when CheckFieldExists finds it. For example, a
            // record without "comment" leaves Comment null, which keeps an absent field distinct
            // from a wrapped value.
            return new Exclusion
            {
                AssetExclusionId = entity.assetExclusionId,
                AssetExclusionReasonId = TypesMapper.CheckFieldExists(entity, "assetExclusionReasonId") ? new Stream.GRPC.NullableInt32 { Data = TypesMapper.GetDefaultProperty(entity.assetExclusionReasonId, "assetExclusionReasonId") } : null,
                AssetName = entity.assetName,
                Comment = TypesMapper.CheckFieldExists(entity, "comment") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.comment, "comment") } : null,
                AsServerId = TypesMapper.CheckFieldExists(entity, "asServerId") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.asServerId, "asServerId") } : null,
                CloudId = TypesMapper.CheckFieldExists(entity, "cloudId") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.cloudId, "cloudId") } : null
            };
        }
    }
}
