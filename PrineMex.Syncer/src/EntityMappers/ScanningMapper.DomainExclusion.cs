/*
 * Converts a dynamically typed entity into a gRPC DomainExclusion message. The identifier, domain
 * name and server id are copied straight across, while the reason id, comment and cloud id are
 * wrapped in nullable wrapper messages only when the entity carries that field.
 */
using Ralvorix.ScanningAPI.GRPC;
using System.Runtime.CompilerServices;
using SimpleInjector;
using System.Net.Http;
using Grpc.Core;

namespace PrineMex.Syncer.EntityMappers
{
    internal static partial class ScanningMapper
    {
        private static Ralvorix.ScanningAPI.GRPC.DomainExclusion DynamicToDomainExclusion(dynamic entity)
        {
            Ralvorix.ScanningAPI.GRPC.DomainExclusion tmp = new();
            tmp.DomainExclusionId = entity.domainExclusionId;
            // A missing field leaves the property null, so absence stays distinct from a wrapped
            // default value.
            tmp.AssetExclusionReasonId = TypesMapper.CheckFieldExists(entity, "assetExclusionReasonId") ? new Ralvorix.Stream.GRPC.NullableInt32() { Data = TypesMapper.GetDefaultProperty(entity.assetExclusionReasonId, "assetExclusionReasonId") } : null;
            tmp.DomainName = entity.domainName;
            tmp.AsServerId = entity.asServerId;
            tmp.Comment = TypesMapper.CheckFieldExists(entity, "comment") ? new Ralvorix.Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.comment, "comment") } : null;
            tmp.CloudId = TypesMapper.CheckFieldExists(entity, "cloudId") ? new Ralvorix.Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.cloudId, "cloudId") } : null;
            return tmp;
        }
    }
}
