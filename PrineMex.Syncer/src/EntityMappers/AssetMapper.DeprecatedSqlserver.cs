/*
 * Builds a Sqlserver message from a loosely typed entity for the deprecated SQL Server mapping.
 * Each known field is copied only when the entity has it, and its value is wrapped in a fresh
 * holder whose Data comes from a TypesMapper getter. Nested databases and services are handed to
 * the list helpers of this partial class. Once the fields are copied, keys are derived through
 * KeyMapper from the copied IDs and installKey. That is why the key steps must come after the
 * field blocks that fill those IDs.
 */
using Ralvorix.Asset.GRPC;
using PrineMex.Syncer.EntityMappers;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Fields the entity lacks leave the matching property unset, and the key steps at the end
        /// rely on that to tell which IDs were supplied.
        /// </summary>
        private static Sqlserver DynamicToDeprecatedSqlserver(dynamic entity, string installKey)
        {
            var rdr = new Sqlserver();

            // Each field follows the same pattern: check that it is present, then read it by the
            // same name from both the entity member and the string label passed to the getter.
            if (TypesMapper.CheckFieldExists(entity, "sqlServerId"))
                rdr.SqlServerId = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.sqlServerId, "sqlServerId")
                };

            if (TypesMapper.CheckFieldExists(entity, "dataPath"))
                rdr.DataPath = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.dataPath, "dataPath")
                };

            if (TypesMapper.CheckFieldExists(entity, "fileVersion"))
                rdr.FileVersion = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.fileVersion, "fileVersion")
                };

            if (TypesMapper.CheckFieldExists(entity, "installPath"))
                rdr.InstallPath = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.installPath, "installPath")
                };

            // isWow64, spLevel, authentication and isClustered go through GetDefaultProperty
            // instead of GetStringProperty, so their Data takes whatever type that helper returns
            // rather than a string.
            if (TypesMapper.CheckFieldExists(entity, "isWow64"))
                rdr.IsWow64 = new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.isWow64, "isWow64")
                };

            if (TypesMapper.CheckFieldExists(entity, "languageId"))
                rdr.LanguageId = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.languageId, "languageId")
                };

            if (TypesMapper.CheckFieldExists(entity, "skuName"))
                rdr.SkuName = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.skuName, "skuName")
                };

            if (TypesMapper.CheckFieldExists(entity, "spLevel"))
                rdr.SpLevel = new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.spLevel, "spLevel")
                };

            if (TypesMapper.CheckFieldExists(entity, "version"))
                rdr.Version = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.version, "version")
                };

            if (TypesMapper.CheckFieldExists(entity, "displayVersion"))
                rdr.DisplayVersion = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.displayVersion, "displayVersion")
                };

            if (TypesMapper.CheckFieldExists(entity, "lastChanged"))
                rdr.LastChanged = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged")
                };

            if (TypesMapper.CheckFieldExists(entity, "serviceName"))
                rdr.ServiceName = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.serviceName, "serviceName")
                };

            if (TypesMapper.CheckFieldExists(entity, "authentication"))
                rdr.Authentication = new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.authentication, "authentication")
                };

            if (TypesMapper.CheckFieldExists(entity, "isClustered"))
            {
                rdr.IsClustered = new()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.isClustered, "isClustered")
                };
            }

            if (TypesMapper.CheckFieldExists(entity, "instanceId"))
                rdr.InstanceId = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.instanceId, "instanceId")
                };

            if (TypesMapper.CheckFieldExists(entity, "instanceName"))
                rdr.InstanceName = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.instanceName, "instanceName")
                };

            if (TypesMapper.CheckFieldExists(entity, "clusterId"))
                rdr.ClusterId = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.clusterId, "clusterId")
                };

            if (TypesMapper.CheckFieldExists(entity, "language"))
                rdr.Language = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.language, "language")
                };

            if (TypesMapper.CheckFieldExists(entity, "assetId"))
                rdr.AssetId = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.assetId, "assetId")
                };

            // The two collections are not read by TypesMapper; they are converted element-wise by
            // the deprecated list helpers, and the result becomes Data.
            if (TypesMapper.CheckFieldExists(entity, "sqlDatabases"))
                rdr.SqlDatabases = new()
                {
                    Data = DynamicToDeprecatedSqlDatabaseList(entity.sqlDatabases)
                };

            if (TypesMapper.CheckFieldExists(entity, "sqlServerServices"))
                rdr.SqlServerServices = new()
                {
                    Data = DynamicToDeprecatedSqlServerServiceList(entity.sqlServerServices)
                };

            // The server key is built without any presence check. It combines SqlServerId.Data,
            // the type name and installKey, so this step expects sqlServerId to have been present
            // in the entity.
            rdr.SqlServerKey = new() { Data = KeyMapper.BuildKey(rdr.SqlServerId.Data, nameof(Sqlserver), installKey) };

            // ClusterId is non-null only when the clusterId block above ran, so entities without a
            // cluster get no ClusterKey. The fixed label SqlServerCluster is passed in place of a
            // type name.
            if (rdr.ClusterId != null)
            {
                rdr.ClusterKey = new() { Data = KeyMapper.BuildKey(rdr.ClusterId.Data, "SqlServerCluster", installKey) };
            }

            if (rdr.AssetId != null)
            {
                // assetCloudId is optional and read only under an existing AssetId; when it is
                // absent, null is passed to BuildKey as the named cloudId argument.
                dynamic? cloudId = TypesMapper.CheckFieldExists(entity, "assetCloudId") ? entity.assetCloudId : null;
                rdr.AssetKey = new() { Data = KeyMapper.BuildKey(rdr.AssetId.Data, "Asset", installKey, cloudId: cloudId) };
            }

            // The result carries only the wrappers for fields found in the entity, plus the keys
            // derived above.
            return rdr;
        }
    }
}
