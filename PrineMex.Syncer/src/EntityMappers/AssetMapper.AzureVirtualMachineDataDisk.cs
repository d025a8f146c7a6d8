 /*
  * Converts a dynamically typed entity into an Azure virtual machine data disk gRPC message. Each
  * field is copied into a nullable wrapper only when TypesMapper reports the entity has it;
  * otherwise it stays null. After all fields are copied, a present disk id replaces the disk key
  * with one built by KeyMapper from that id, the "AzureDisk" type name and the install key.
  */
 using Ralvorix.Sync.GRPC;
using Newtonsoft.Json;
using System.Dynamic;
using pb = Ralvorix.Asset.GRPC;
using stream = Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        #region Helper methods

        // Maps a dynamic entity to an AzureVirtualMachineDataDisk message
        private static pb.AzureVirtualMachineDataDisk DynamicToAzureVirtualMachineDataDisk(dynamic entity, string installKey)
        {
            var result = new pb.AzureVirtualMachineDataDisk();
            // Fields for AzureVirtualMachineDataDisk
            result.AzureVirtualMachineDataDiskId = TypesMapper.CheckFieldExists(entity, "azureVirtualMachineDataDiskId") ? new stream.NullableString { Data = TypesMapper.GetStringProperty(entity.azureVirtualMachineDataDiskId, "azureVirtualMachineDataDiskId") } : null;
            // The string fields use GetStringProperty and wrap the value in stream.NullableString.
            result.DiskType = TypesMapper.CheckFieldExists(entity, "diskType") ? new stream.NullableString { Data = TypesMapper.GetStringProperty(entity.diskType, "diskType") } : null;
            // Lun and the two boolean flags go through GetDefaultProperty instead, and their
            // values land in Int64 or bool wrappers.
            result.Lun = TypesMapper.CheckFieldExists(entity, "lun") ? new pb.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.lun, "lun") } : null;
            result.VhdUri = TypesMapper.CheckFieldExists(entity, "vhdUri") ? new stream.NullableString { Data = TypesMapper.GetStringProperty(entity.vhdUri, "vhdUri") } : null;
            result.ImageUri = TypesMapper.CheckFieldExists(entity, "imageUri") ? new stream.NullableString { Data = TypesMapper.GetStringProperty(entity.imageUri, "imageUri") } : null;
            result.IsWriteAcceleratorEnabled = TypesMapper.CheckFieldExists(entity, "isWriteAcceleratorEnabled") ? new pb.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.isWriteAcceleratorEnabled, "isWriteAcceleratorEnabled") } : null;
            result.IsDiskEncryptionEnabled = TypesMapper.CheckFieldExists(entity, "isDiskEncryptionEnabled") ? new pb.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.isDiskEncryptionEnabled, "isDiskEncryptionEnabled") } : null;
            result.CachingType = TypesMapper.CheckFieldExists(entity, "cachingType") ? new stream.NullableString { Data = TypesMapper.GetStringProperty(entity.cachingType, "cachingType") } : null;
            result.AzureDiskId = TypesMapper.CheckFieldExists(entity, "azureDiskId") ? new stream.NullableString { Data = TypesMapper.GetStringProperty(entity.azureDiskId, "azureDiskId") } : null;
            // A key read here survives only when azureDiskId is absent, because the step below
            // overwrites it.
            result.AzureDiskKey = TypesMapper.CheckFieldExists(entity, "azureDiskKey") ? new stream.NullableString { Data = TypesMapper.GetStringProperty(entity.azureDiskKey, "azureDiskKey") } : null;

            // This is the same message object as result, not a copy, so changes through it modify
            // result.
            var diskrefId = result;

            // This tests whether the wrapper exists, not its Data, so a present field with empty
            // data still triggers the rebuild.
            if (diskrefId.AzureDiskId != null)
            {
                // For example, an entity with azureDiskId "d1" and azureDiskKey "k" ends with the
                // BuildKey("d1", "AzureDisk", installKey) result, and "k" is discarded.
                diskrefId.AzureDiskKey = new stream.NullableString { Data = KeyMapper.BuildKey(diskrefId.AzureDiskId.Data, "AzureDisk", installKey) };
            }

            return diskrefId;
        }
        #endregion
    }
}
