/*
 * Builds a gRPC AzureVirtualMachineExtension message from a dynamic entity by copying four string
 * fields. Each field is wrapped in a NullableString only when the entity has it, so a missing
 * field leaves that message property null.
 */
namespace PrineMex.Syncer.EntityMappers
{
	public static partial class AssetMapper
	{

        private static Ralvorix.Asset.GRPC.AzureVirtualMachineExtension DynamicToAzureVirtualMachineExtension(dynamic entity)
        {
            // The existence check runs before the member access on the dynamic entity, so an
            // absent field never reaches GetStringProperty, which receives the value and its field
            // name.
            return new Ralvorix.Asset.GRPC.AzureVirtualMachineExtension()
            {
                AzureVirtualMachineExtensionId = TypesMapper.CheckFieldExists(entity, "azureVirtualMachineExtensionId") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.azureVirtualMachineExtensionId, "azureVirtualMachineExtensionId") } : null,
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null,
                Type = TypesMapper.CheckFieldExists(entity, "type") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.type, "type") } : null,
                TypeHandlerVersion = TypesMapper.CheckFieldExists(entity, "typeHandlerVersion") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.typeHandlerVersion, "typeHandlerVersion") } : null,

            };
        }

    }

}
