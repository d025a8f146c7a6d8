/*
 * Converts a dynamically typed entity into a CitrixHostCrashDump message by copying its id, size
 * and crash timestamp as strings, leaving any field the entity lacks null.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Configuration.GRPC;
using Microsoft.IdentityModel.Tokens;
using System.Linq.Expressions;
using DeprecatedCitrixHostCrashDump = Ralvorix.Asset.GRPC.CitrixHostCrashDump;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static DeprecatedCitrixHostCrashDump DynamicToDeprecatedCitrixHostCrashDump(dynamic entity)
        {
            // Each field is wrapped in a NullableString only when CheckFieldExists finds it on the
            // entity; otherwise that message field is null.
            var converted = new DeprecatedCitrixHostCrashDump
            {
                CitrixHostCrashDumpId = TypesMapper.CheckFieldExists(entity, "citrixHostCrashDumpId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.citrixHostCrashDumpId, "citrixHostCrashDumpId") } : null,
                Size = TypesMapper.CheckFieldExists(entity, "size") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.size, "size") } : null,
                CrashTimestamp = TypesMapper.CheckFieldExists(entity, "crashTimestamp") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.crashTimestamp, "crashTimestamp") } : null
            };

            // No further checks are made, so an entity with none of the three fields yields a
            // message whose fields are all null.
            return converted;
        }
    }
}
