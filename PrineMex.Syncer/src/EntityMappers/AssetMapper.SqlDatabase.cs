/*
 * Converts a dynamic SQL database entity into the gRPC SqlDatabase message, copying each known
 * field only when the entity has it and leaving absent fields null.
 */
using Stream = Ralvorix.Stream;
using Asset = Ralvorix.Asset;
namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Reads the three size fields, name and lastChanged from the dynamic entity by their
        /// lower-camel keys; fields the entity lacks stay null instead of taking a default value.
        /// </summary>
        private static Asset.GRPC.SqlDatabase DynamicToSqlDatabase(dynamic entity)
        {
            // Each field is wrapped in a Nullable message, so a receiver can tell a missing field
            // (null wrapper) from one that is present.
            Asset.GRPC.SqlDatabase result = new()
            {
                DataFilesSizeKb = TypesMapper.CheckFieldExists(entity, "dataFilesSizeKb")
                    ? new Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.dataFilesSizeKb, "dataFilesSizeKb") }
                    : null,
                LogFilesSizeKb = TypesMapper.CheckFieldExists(entity, "logFilesSizeKb")
                    ? new Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.logFilesSizeKb, "logFilesSizeKb") }
                    : null,
                LogFilesUsedSizeKb = TypesMapper.CheckFieldExists(entity, "logFilesUsedSizeKb")
                    ? new Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.logFilesUsedSizeKb, "logFilesUsedSizeKb") }
                    : null,
                Name = TypesMapper.CheckFieldExists(entity, "name")
                    ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") }
                    : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                    ? new Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") }
                    : null
            };

            return result;
        }
    }
}
