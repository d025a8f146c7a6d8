// The configuration row as the Sync service's Configuration message (ConfigurationMapper.DynamicToEntityRequest calls
// it), which SyncMapper also fills from the same tsysConfig row for StartSync.

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class ConfigurationMapper
    {
        private static Ralvorix.Sync.GRPC.Configuration DynamicToConfiguration(object entity)
        {
            return entity.DynamicToNullableConfiguration().Data;
        }
    }
}
