/*
 * Builds the disk list for one Azure virtual machine. The OS disk comes first, followed by any
 * further disks named in the instance view. Each entry is paired with a disk from the supplied
 * list where one matches. Names of paired disks are tracked so that a matched disk is not yielded
 * twice.
 */
using Azure.ResourceManager.Compute;
using PrineMex.Domain.AzureScanning;
using PrineMex.ISA;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.SA
{
    public class AzureServiceAgent : IAzureServiceAgent
    {
        /// <summary>
        /// This is a lazy iterator, so nothing runs until it is enumerated. The OS disk is matched
        /// to the list by resource Id, and instance-view disks are matched by name.
        /// </summary>
        private static IEnumerable<DataDisk> GetValidDataDisks(
            VirtualMachineResource? virtualMachine,
            IList<Disk>? listAzureDisks,
            VirtualMachineResource? virtualMachineInstanceView)
        {
            // A null machine gives an empty sequence instead of an exception.
            if (virtualMachine is null)
            {
                yield break;
            }

            HashSet<string> returnedDisks = [];

            var dataDisk = new DataDisk
            {
                DiskType = DataDiskType.OS.ToString(),
                CachingType = virtualMachine.Data.StorageProfile.OSDisk.Caching.ToString(),
                IsDiskEncryptionEnabled = virtualMachine.Data.StorageProfile.OSDisk.EncryptionSettings?.Enabled ?? false,
                VhdUri = virtualMachine.Data.StorageProfile.OSDisk.VhdUri?.ToString(),
                ImageUri = virtualMachine.Data.StorageProfile.OSDisk.ImageUri?.ToString(),
                IsWriteAcceleratorEnabled = virtualMachine.Data.StorageProfile.OSDisk.WriteAcceleratorEnabled ?? false,
                Disk = virtualMachine.Data.StorageProfile.OSDisk.ManagedDisk is null ? null : listAzureDisks?.FirstOrDefault(disk => disk.Id == virtualMachine.Data.StorageProfile.OSDisk.ManagedDisk.Id)
            };

            // Only a matched disk's name is recorded, so an unmatched OS disk does not hide an
            // instance-view entry with the same name.
            if (dataDisk.Disk is not null)
            {
                returnedDisks.Add(dataDisk.Disk.Name);
            }

            yield return dataDisk;

            if (virtualMachineInstanceView?.Data?.InstanceView?.Disks is not null)
            {
                foreach (var disk in virtualMachineInstanceView.Data.InstanceView.Disks.Select(d => d.Name))
                {
                    // Skips any name already paired above, such as a matched OS disk.
                    if (returnedDisks.Contains(disk))
                        continue;

                    // Instance-view entries get fixed defaults: LUN 0, no URIs and no caching.
                    // Disk stays null when no listed disk has this name.
                    var dataDiskCopy = new DataDisk
                    {
                        DiskType = DataDiskType.Data.ToString(),
                        Lun = 0,
                        VhdUri = null,
                        ImageUri = null,
                        IsWriteAcceleratorEnabled = false,
                        CachingType = ReadOnlyConstants.None,
                        Disk = listAzureDisks?.FirstOrDefault(d => d.Name == disk)
                    };

                    if (dataDiskCopy.Disk is not null)
                    {
                        returnedDisks.Add(dataDiskCopy.Disk.Name);
                    }
                    yield return dataDiskCopy;
                }
            }
        }
    }

    namespace ChromeOs
    {
        /// <summary>
        /// Because it is declared in the nested namespace, its full name is
        /// PrineMex.SA.ChromeOs.ChromeOsServiceAgent.
        /// </summary>
        [System.CLSCompliant(false)]
        public sealed class ChromeOsServiceAgent : IChromeOsServiceAgent
        {
        }
    }
}
