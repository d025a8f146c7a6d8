/*
 * Turns loosely typed dynamic records into gRPC SqlServerCluster messages and their typed lists.
 * The cluster mapper fills each field only when the source has it and leaves absent fields null.
 * It then derives the cluster key from the mapped Id, and nested node data goes through the
 * node-list converter. Each list converter casts its input to an enumerable and maps every element
 * through a per-item converter.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Configuration.GRPC;
using Ralvorix.Model.Configuration;
using PrineMex.Logging;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using SyncerMessages = Ralvorix.Sync.GRPC;
using Stream = Ralvorix.Stream;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        #region DeprecatedBlock
        /// <summary>
        /// Each field is wrapped in a nullable message, so an absent source field and a present
        /// field with a default value stay distinguishable.
        /// </summary>
        private static SqlServerCluster DynamicToDeprecatedSqlServerCluster(dynamic entity, string installKey)
        {
            SqlServerCluster mappedEntity = new SqlServerCluster()
            {
                Id = (TypesMapper.CheckFieldExists(entity, "id")) ? new NullableInt64() { Data = TypesMapper.GetDefaultProperty(entity.id, "id") } : null,
                Name = (TypesMapper.CheckFieldExists(entity, "name")) ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null,
                SqlServerClusterNodes = (TypesMapper.CheckFieldExists(entity, "sqlServerClusterNodes")) ? new NullableSqlServerClusterNodeList() { Data = DynamicToDeprecatedSqlServerClusterNodeList(entity.sqlServerClusterNodes) } : null
            };
            // This reads Id.Data, so the entity must carry an id field; for example, id 42 passes
            // "42" to KeyMapper.BuildKey along with the type name and installKey.
            mappedEntity.SqlServerClusterKey = new Stream.GRPC.NullableString() { Data = KeyMapper.BuildKey(mappedEntity.Id.Data.ToString(), "SqlServerCluster", installKey) };

            return mappedEntity;
        }

        private static SqlDatabaseList DynamicToDeprecatedSqlDatabaseList(dynamic entities)
        {
            SqlDatabaseList mappedEntities = new SqlDatabaseList();

            //iterate through list
            mappedEntities.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToDeprecatedSqlDatabase(e)));

            return mappedEntities;

        }

        private static SqlServerServiceList DynamicToDeprecatedSqlServerServiceList(dynamic entities)
        {
            SqlServerServiceList mappedEntities = new SqlServerServiceList();

            //iterate through list
            mappedEntities.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToDeprecatedSqlServerService(e)));

            return mappedEntities;

        }

        private static SqlServerClusterNodeList DynamicToDeprecatedSqlServerClusterNodeList(dynamic entities)
        {
            SqlServerClusterNodeList mappedEntities = new SqlServerClusterNodeList();

            //iterate through list
            mappedEntities.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToDeprecatedSqlServerClusterNode(e)));

            return mappedEntities;

        }
        #endregion
    }
}
