/*
 * Converts a dynamic entity into a WindowsCluster message, wrapping each present field in a
 * NullableString and then deriving the cluster key from the mapped id and the install key.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static WindowsCluster DynamicToWindowsCluster(dynamic entity, string installKey)
    {
        // A field is filled only when CheckFieldExists finds it on the entity, otherwise it stays
        // null; for example, an entity without "fqdn" yields Fqdn == null.
        WindowsCluster output = new()
        {
            WindowsClusterId = TypesMapper.CheckFieldExists(entity, "windowsClusterId") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.windowsClusterId, "windowsClusterId")
            } : null,
            Fqdn = TypesMapper.CheckFieldExists(entity, "fqdn") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.fqdn, "fqdn")
            } : null,
            Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.name, "name")
            } : null,
            IpAddress = TypesMapper.CheckFieldExists(entity, "ipAddress") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.ipAddress, "ipAddress")
            } : null
        };
        
        // This runs after the initializer because it reads the mapped WindowsClusterId, so the
        // entity must carry windowsClusterId; the key combines that id with the "WindowsCluster"
        // type name and installKey.
        output.WindowsClusterKey = new NullableString
        {
            Data = KeyMapper.BuildKey(
                output.WindowsClusterId!.Data,
                "WindowsCluster",
                installKey,
                null,
                null
            )
        };

        return output;
    }
}
