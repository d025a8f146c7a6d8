/*
 * Builds gRPC SQL Server service and cluster node messages from a dynamic entity. Each field is
 * copied only when TypesMapper.CheckFieldExists reports it on the entity. Fields it does not
 * report stay unset on the returned message.
 */
using Ralvorix.Asset.GRPC;
namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static SqlServerService DynamicToSqlServerService(dynamic entity)
        {
            var target = new SqlServerService();

            if (TypesMapper.CheckFieldExists(entity, "state"))
                target.State = new NullableInt64 { Data = (long)TypesMapper.GetDefaultProperty(entity.state, "state") };

            if (TypesMapper.CheckFieldExists(entity, "startupType"))
                target.StartupType = new NullableInt64 { Data = (long)TypesMapper.GetDefaultProperty(entity.startupType, "startupType") };

            if (TypesMapper.CheckFieldExists(entity, "name"))
                target.Name = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") };

            return target;
        }


        private static SqlServerClusterNode DynamicToSqlServerClusterNode(dynamic entity)
        {
            var target = new SqlServerClusterNode();

            // Name is the only field mapped for a cluster node, so without it the returned node is
            // empty.
            if (TypesMapper.CheckFieldExists(entity, "name"))
                target.Name = new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") };

            return target;

        }
    }
}
