/*
 * Turns a dynamically typed entity into an Asset.GRPC.AzureDisk message for one install. Each
 * known field is copied only when TypesMapper.CheckFieldExists finds it, wrapped in the matching
 * nullable wrapper, and set to null otherwise. After the copy, the disk key is always rebuilt with
 * KeyMapper.BuildKey from the disk id and installKey. The resource group key is rebuilt only when
 * a resource group id was found.
 */
using Stream = Ralvorix.Stream;
using Asset = Ralvorix.Asset;
namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Members of entity bind at run time, so the compiler does not check the field names used
        /// below; installKey feeds both generated keys.
        /// </summary>
        private static Asset.GRPC.AzureDisk DynamicToAzureDisk(dynamic entity, string installKey)
        {
            Asset.GRPC.AzureDisk grpcEntity = new();

            // Each block names a field twice, once as the string passed to CheckFieldExists and
            // once as the dynamic member that is read, so renaming a field means changing both.
            grpcEntity.AzureDiskId = TypesMapper.CheckFieldExists(entity, "azureDiskId")
                                 ? new Stream.GRPC.NullableString
                                    { Data = TypesMapper.GetStringProperty(entity.azureDiskId, "azureDiskId") }
                                 : null;

            grpcEntity.AzureResourceGroupId = TypesMapper.CheckFieldExists(entity, "azureResourceGroupId")
                                 ? new Stream.GRPC.NullableString
                                    { Data = TypesMapper.GetStringProperty(entity.azureResourceGroupId, "azureResourceGroupId") }
                                 : null;

            grpcEntity.AzureId = TypesMapper.CheckFieldExists(entity, "azureId")
                                 ? new Stream.GRPC.NullableString
                                    { Data = TypesMapper.GetStringProperty(entity.azureId, "azureId") }
                                 : null;

            grpcEntity.Name = TypesMapper.CheckFieldExists(entity, "name")
                                 ? new Stream.GRPC.NullableString
                                    { Data = TypesMapper.GetStringProperty(entity.name, "name") }
                                 : null;
            grpcEntity.Region = TypesMapper.CheckFieldExists(entity, "region")
                     ? new Stream.GRPC.NullableString
                        { Data = TypesMapper.GetStringProperty(entity.region, "region") }
                     : null;

            grpcEntity.Tags = TypesMapper.CheckFieldExists(entity, "tags")
                     ? new Stream.GRPC.NullableString
                        { Data = TypesMapper.GetStringProperty(entity.tags, "tags") }
                     : null;

            grpcEntity.ProvisioningState = TypesMapper.CheckFieldExists(entity, "provisioningState")
                     ? new Stream.GRPC.NullableString
                        { Data = TypesMapper.GetStringProperty(entity.provisioningState, "provisioningState") }
                     : null;

            grpcEntity.CreationMethod = TypesMapper.CheckFieldExists(entity, "creationMethod")
                     ? new Stream.GRPC.NullableString
                        { Data = TypesMapper.GetStringProperty(entity.creationMethod, "creationMethod") }
                     : null;

            grpcEntity.OsType = TypesMapper.CheckFieldExists(entity, "osType")
                     ? new Stream.GRPC.NullableString
                        { Data = TypesMapper.GetStringProperty(entity.osType, "osType") }
                     : null;

            // DiskSizeGb is the only numeric field here: it uses the Asset NullableInt64 wrapper
            // and GetDefaultProperty instead of the Stream string wrapper and GetStringProperty.
            grpcEntity.DiskSizeGb = TypesMapper.CheckFieldExists(entity, "diskSizeGb")
                     ? new Asset.GRPC.NullableInt64
                        { Data = TypesMapper.GetDefaultProperty(entity.diskSizeGb, "diskSizeGb") }
                     : null;

            grpcEntity.StorageAccountType = TypesMapper.CheckFieldExists(entity, "storageAccountType")
                     ? new Stream.GRPC.NullableString
                        { Data = TypesMapper.GetStringProperty(entity.storageAccountType, "storageAccountType") }
                     : null;

            grpcEntity.CreationSourceType = TypesMapper.CheckFieldExists(entity, "creationSourceType")
                     ? new Stream.GRPC.NullableString
                        { Data = TypesMapper.GetStringProperty(entity.creationSourceType, "creationSourceType") }
                     : null;

            // timeCreated is read through GetDateTimeProperty but still stored in a
            // NullableString's Data, so the message carries the time as text.
            grpcEntity.TimeCreated = TypesMapper.CheckFieldExists(entity, "timeCreated")
                     ? new Stream.GRPC.NullableString
                        { Data = TypesMapper.GetDateTimeProperty(entity.timeCreated, "timeCreated") }
                     : null;

            grpcEntity.Zone = TypesMapper.CheckFieldExists(entity, "zone")
                     ? new Stream.GRPC.NullableString
                        { Data = TypesMapper.GetStringProperty(entity.zone, "zone") }
                     : null;

             // Whatever is read here is overwritten by the key-building step below, so an incoming
             // azureDiskKey never reaches the result.
             grpcEntity.AzureDiskKey = TypesMapper.CheckFieldExists(entity, "azureDiskKey")
                                 ? new Stream.GRPC.NullableString
                                    { Data = TypesMapper.GetStringProperty(entity.azureDiskKey, "azureDiskKey") }
                                 : null;

            // Unlike the disk key, this incoming value is kept when azureResourceGroupId is
            // absent, because the rebuild below is skipped in that case.
            grpcEntity.AzureResourceGroupKey = TypesMapper.CheckFieldExists(entity, "azureResourceGroupKey")
                                 ? new Stream.GRPC.NullableString
                                    { Data = TypesMapper.GetStringProperty(entity.azureResourceGroupKey, "azureResourceGroupKey") }
                                 : null;

            Asset.GRPC.AzureDisk azureDiskGRPCEntity = grpcEntity;
            // The key combines the disk id's Data, the type name "AzureDisk" and installKey, with
            // null for the last two arguments. AzureDiskId is dereferenced with no null check, so
            // the entity is expected to carry azureDiskId.
            azureDiskGRPCEntity.AzureDiskKey = new Stream.GRPC.NullableString { Data = KeyMapper.BuildKey(azureDiskGRPCEntity.AzureDiskId.Data,
                                                                                                  "AzureDisk",
                                                                                                  installKey,
                                                                                                  null,
                                                                                                  null) };

            // The check is on the wrapper, not its Data, so a present field whose value read as
            // null still leads to a rebuilt key.
            if (azureDiskGRPCEntity.AzureResourceGroupId is not null)
            {
                azureDiskGRPCEntity.AzureResourceGroupKey = new Stream.GRPC.NullableString { Data = KeyMapper.BuildKey(azureDiskGRPCEntity.AzureResourceGroupId.Data,
                                                                                                  "AzureResourceGroup",
                                                                                                  installKey,
                                                                                                  null,
                                                                                                  null) };
            }

            // The result holds every copied field plus the rebuilt keys; fields absent from the
            // entity remain null.
            return azureDiskGRPCEntity;
        }
    }
}
