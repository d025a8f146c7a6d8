/*
 * Converts a dynamically typed entity into an OidData gRPC message by copying six string fields.
 * Each field becomes a NullableString when present and null when absent, so a missing field stays
 * distinguishable from an empty one.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.AsServer.GRPC;
using Grpc.Core;
using PrineMex.Syncer.Extensions;
using Ralvorix.Sync.GRPC;
using static PrineMex.Syncer.EntityMappers.TypesMapper;
using Stream = Ralvorix.Stream;


namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The parameter is dynamic, so member reads such as entity.oidDataId are bound at runtime;
        /// the literal passed alongside each read names the same member.
        /// </summary>
        private static OidData DynamicToOidData(dynamic entity)
        {
            var result = new OidData();

            // Only when CheckFieldExists reports the field is it read, passed through
            // GetStringProperty with its name, and wrapped; otherwise the member stays null.
            result.OidDataId = TypesMapper.CheckFieldExists(entity, "oidDataId")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.oidDataId, "oidDataId") }
                : null;

            result.OidTargetId = TypesMapper.CheckFieldExists(entity, "oidTargetId")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.oidTargetId, "oidTargetId") }
                : null;

            result.Label = TypesMapper.CheckFieldExists(entity, "label")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.label, "label") }
                : null;

            result.Key = TypesMapper.CheckFieldExists(entity, "key")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.key, "key") }
                : null;

            result.Data = TypesMapper.CheckFieldExists(entity, "data")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.data, "data") }
                : null;

            // lastChanged is carried as a string like the other fields and is not parsed into a
            // date.
            result.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") }
                : null;

            return result;
        }
    }
}
