/*
 * Builds a gRPC SqlServerService message from a dynamic entity, copying the four fields
 * sqlServerServiceId, state, startupType and name one at a time.
 */
using System.Collections.Concurrent;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Each field is checked by name with TypesMapper.CheckFieldExists before it is read, so a
        /// missing member is never touched on the dynamic object.
        /// </summary>
        private static Ralvorix.Asset.GRPC.SqlServerService DynamicToDeprecatedSqlServerService(dynamic entity)
        {
            var entityAsSqlServerService = new Ralvorix.Asset.GRPC.SqlServerService();

            if (TypesMapper.CheckFieldExists(entity, "sqlServerServiceId"))
            {
                // A found field is wrapped in a nullable message, so the result can tell a present
                // value apart from an absent one.
                entityAsSqlServerService.SqlServerServiceId = new Ralvorix.Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.sqlServerServiceId, "sqlServerServiceId") };
            }
            else
            {
                // A missing field leaves the wrapper null rather than filled with a default value.
                entityAsSqlServerService.SqlServerServiceId = null;
            }

            if (TypesMapper.CheckFieldExists(entity, "state"))
            {
                // The numeric fields are read through GetDefaultProperty, while the text fields
                // use GetStringProperty.
                entityAsSqlServerService.State = new Ralvorix.Asset.GRPC.NullableInt64() { Data = TypesMapper.GetDefaultProperty(entity.state, "state") };
            }
            else
            {
                entityAsSqlServerService.State = null;
            }

            if (TypesMapper.CheckFieldExists(entity, "startupType"))
            {
                entityAsSqlServerService.StartupType = new Ralvorix.Asset.GRPC.NullableInt64() { Data = TypesMapper.GetDefaultProperty(entity.startupType, "startupType") };
            }
            else
            {
                entityAsSqlServerService.StartupType = null;
            }

            if (TypesMapper.CheckFieldExists(entity, "name"))
            {
                entityAsSqlServerService.Name = new Ralvorix.Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.name, "name") };
            }
            else
            {
                entityAsSqlServerService.Name = null;
            }

            return entityAsSqlServerService;
        }
    }
}
