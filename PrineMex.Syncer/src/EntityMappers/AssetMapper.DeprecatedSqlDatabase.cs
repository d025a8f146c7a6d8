/*
 * Builds the gRPC SqlDatabase message from a dynamic entity, copying six fields one by one. An
 * absent field leaves its property null; a present one is read through TypesMapper and wrapped in
 * a nullable message.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;
using Microsoft.Data.SqlClient;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static Ralvorix.Asset.GRPC.SqlDatabase DynamicToDeprecatedSqlDatabase(dynamic entity)
        {
            Ralvorix.Asset.GRPC.SqlDatabase result = new Ralvorix.Asset.GRPC.SqlDatabase();
            // The literal passed to the existence check and to the getter must match the dynamic
            // member accessed on the same line, since a mismatch checks one field but reads
            // another.
            result.SqlDatabaseId = TypesMapper.CheckFieldExists(entity, "sqlDatabaseId") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.sqlDatabaseId, "sqlDatabaseId") } : null;
            result.DataFilesSizeKb = TypesMapper.CheckFieldExists(entity, "dataFilesSizeKb") ? new Ralvorix.Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.dataFilesSizeKb, "dataFilesSizeKb") } : null;
            result.LogFilesSizeKb = TypesMapper.CheckFieldExists(entity, "logFilesSizeKb") ? new Ralvorix.Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.logFilesSizeKb, "logFilesSizeKb") } : null;
            result.LogFilesUsedSizeKb = TypesMapper.CheckFieldExists(entity, "logFilesUsedSizeKb") ? new Ralvorix.Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.logFilesUsedSizeKb, "logFilesUsedSizeKb") } : null;
            result.Name = TypesMapper.CheckFieldExists(entity, "name") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null;
            // The date value is carried in a NullableString, not a timestamp type.
            result.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null;
            return result;
        }
    }
}
