/*
 * Wraps any object in a NullableConfiguration, converting it through DynamicToConfiguration.
 */
using Ralvorix.Sync.GRPC;
using Newtonsoft.Json;

namespace PrineMex.Syncer.EntityMappers;

public static partial class SyncMapper
{
    public static NullableConfiguration DynamicToNullableConfiguration(this object entity)
    {
        var c = new NullableConfiguration();
        // A null entity still yields a wrapper, just with Data unset.
        if (entity != null) c.Data = DynamicToConfiguration(entity);
        return c;
    }
}
