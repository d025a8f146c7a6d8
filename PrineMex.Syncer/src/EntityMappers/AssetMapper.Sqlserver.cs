/*
 * Builds a Sqlserver gRPC message from a dynamically typed entity, one field at a time. Every
 * field follows the same pattern: TypesMapper.CheckFieldExists decides whether the entity carries
 * the property, and only then is the value read and wrapped in a nullable wrapper message; an
 * absent property leaves the field null. String fields go through GetStringProperty and numeric
 * and boolean fields through GetDefaultProperty. The nested database, service and cluster data are
 * handed to other AssetMapper conversion methods. No assignment reads another field, so their
 * order carries no meaning.
 */
using Ralvorix.Asset.GRPC;
using Stream = Ralvorix.Stream;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Because entity is dynamic, each member access and each TypesMapper call that receives
        /// one is bound at run time. The values assigned to Data are therefore converted to the
        /// wrapper's type only then, and a value that cannot convert fails at that assignment
        /// rather than at compile time.
        /// </summary>
        private static Sqlserver DynamicToSqlserver(dynamic entity)
        {
            var retVal = new Sqlserver();

            // The presence check is evaluated before the branch, so entity.dataPath is read only
            // when the field exists; GetStringProperty also receives the property name alongside
            // the value.
            retVal.DataPath = TypesMapper.CheckFieldExists(entity, "dataPath")
                ? new Stream.GRPC.NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.dataPath, "dataPath")
                }
                : null;

            retVal.FileVersion = TypesMapper.CheckFieldExists(entity, "fileVersion")
                ? new Stream.GRPC.NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.fileVersion, "fileVersion")
                }
                : null;

            retVal.InstallPath = TypesMapper.CheckFieldExists(entity, "installPath")
                ? new Stream.GRPC.NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.installPath, "installPath")
                }
                : null;

            // isWow64 is carried in a 64-bit integer wrapper, not a boolean one, so whatever
            // GetDefaultProperty returns must convert to Int64 here.
            retVal.IsWow64 = TypesMapper.CheckFieldExists(entity, "isWow64")
                ? new NullableInt64()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.isWow64, "isWow64")
                }
                : null;

            retVal.SkuName = TypesMapper.CheckFieldExists(entity, "skuName")
                ? new Stream.GRPC.NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.skuName, "skuName")
                }
                : null;

            retVal.SpLevel = TypesMapper.CheckFieldExists(entity, "spLevel")
                ? new NullableInt64()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.spLevel, "spLevel")
                }
                : null;

            retVal.Version = TypesMapper.CheckFieldExists(entity, "version")
                ? new Stream.GRPC.NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.version, "version")
                }
                : null;


            retVal.DisplayVersion = TypesMapper.CheckFieldExists(entity, "displayVersion")
                ? new Stream.GRPC.NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.displayVersion, "displayVersion")
                }
                : null;

            retVal.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                ? new Stream.GRPC.NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged")
                }
                : null;

            retVal.ServiceName = TypesMapper.CheckFieldExists(entity, "serviceName")
                ? new Stream.GRPC.NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.serviceName, "serviceName")
                }
                : null;

            retVal.Authentication = TypesMapper.CheckFieldExists(entity, "authentication")
                ? new NullableInt64()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.authentication, "authentication")
                }
                : null;

            // This is the same GetDefaultProperty call as the integer fields use, but the target
            // is NullableBool, so the runtime conversion is to bool instead.
            retVal.IsClustered = TypesMapper.CheckFieldExists(entity, "isClustered")
                ? new NullableBool()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.isClustered, "isClustered")
                }
                : null;

            retVal.InstanceId = TypesMapper.CheckFieldExists(entity, "instanceId")
                ? new Stream.GRPC.NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.instanceId, "instanceId")
                }
                : null;

            retVal.InstanceName = TypesMapper.CheckFieldExists(entity, "instanceName")
                ? new Stream.GRPC.NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.instanceName, "instanceName")
                }
                : null;

            retVal.Language = TypesMapper.CheckFieldExists(entity, "language")
                ? new Stream.GRPC.NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.language, "language")
                }
                : null;

            // Nested collections and the cluster record are passed as raw dynamic values to
            // dedicated conversion methods, which build the inner Data; the wrapper itself stays
            // null when the field is missing.
            retVal.SqlDatabases = TypesMapper.CheckFieldExists(entity, "sqlDatabases")
                ? new NullableSqlDatabaseList()
                {
                    Data = DynamicToSqlDatabaseList(entity.sqlDatabases)
                }
                : null;

            retVal.SqlServerServices = TypesMapper.CheckFieldExists(entity, "sqlServerServices")
                ? new NullableSqlServerServiceList()
                {
                    Data = DynamicToSqlServerServiceList(entity.sqlServerServices)
                }
                : null;

            retVal.SqlServerCluster = TypesMapper.CheckFieldExists(entity, "sqlServerCluster")
                ? new NullableSqlServerCluster()
                {
                    Data = DynamicToSqlServerCluster(entity.sqlServerCluster)
                }
                : null;

            // Every field of retVal has been assigned by now, either to a wrapper or to null, so a
            // caller can tell a missing source field from a present one by checking the wrapper
            // for null.
            return retVal;
        }
    }
}
