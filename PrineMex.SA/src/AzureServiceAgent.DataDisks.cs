/*
 * Lazily lists the disks of one virtual machine. It yields one OS-disk entry from the VM's storage
 * profile first. It then yields one managed-disk entry for each disk name in the separate
 * instance-view state that was not already reported. Each entry is matched by name against the
 * optional `disks` list to attach the managed disk details. The local name list carries the names
 * already yielded from one step to the next.
 */
using System.Collections.Generic;
using System.Linq;
using Azure.ResourceManager.Compute;
using PrineMex.Domain.AzureScanning;
using PrineMex.ISA;

namespace PrineMex.SA
{
    /// <summary>
    /// Provides functionality to interact with Azure services.
    /// </summary>
    public partial class AzureServiceAgent : IAzureServiceAgent
    {
        #region Private Members

        /// <summary>
        /// As an iterator, nothing runs until enumeration. A null vm gives an empty sequence, and a
        /// null vmState gives only the OS entry.
        /// </summary>
        private IEnumerable<DataDisk> GetDataDisksForVm(VirtualMachineResource? vm, IList<Disk>? disks, VirtualMachineResource? vmState)
        {
            if (vm is null)
            {
                yield break;
            }

            // Holds the names already yielded. An instance-view entry with a listed name is
            // skipped, so the OS disk is not reported a second time as a managed disk.
            List<string> osDisksNames = new List<string>();

            DataDisk osDisk = new DataDisk
            {
                DiskType = DataDiskType.Os.ToString(),
                CachingType = vm.Data.StorageProfile.OSDisk.Caching.ToString(),
                IsDiskEncryptionEnabled = vm.Data.StorageProfile.OSDisk.EncryptionSettings?.Enabled ?? false,
                VhdUri = vm.Data.StorageProfile.OSDisk.VhdUri?.ToString(),
                ImageUri = vm.Data.StorageProfile.OSDisk.ImageUri?.ToString(),
                IsWriteAcceleratorEnabled = vm.Data.StorageProfile.OSDisk.WriteAcceleratorEnabled ?? false,
                Disk = disks?.FirstOrDefault(d => d.Name == vm.Data.StorageProfile.OSDisk.Name)
            };

            // The OS disk name is recorded even when no matching managed disk was found in disks.
            if (vm.Data.StorageProfile.OSDisk.Name is not null)
            {
                osDisksNames.Add(vm.Data.StorageProfile.OSDisk.Name);
            }

            yield return osDisk;

            // The instance view is the only source of data-disk names, so without it the OS entry
            // is the whole result.
            if (vmState?.Data?.InstanceView?.Disks is null)
            {
                yield break;
            }

            foreach (string osDiskName in vmState.Data.InstanceView.Disks.Select(d => d.Name))
            {
                if (osDisksNames.Contains(osDiskName))
                {
                    continue;
                }

                // The instance view supplies only names, so LUN, caching, URIs and write
                // acceleration get fixed default values here.
                DataDisk dataDisk = new DataDisk
                {
                    DiskType = DataDiskType.Managed.ToString(),
                    Lun = 0,
                    VhdUri = null,
                    ImageUri = null,
                    IsWriteAcceleratorEnabled = false,
                    CachingType = "",
                    Disk = disks?.FirstOrDefault(d => d.Name == osDiskName)
                };

                // Only names with a matching managed disk are recorded. For example, with instance
                // names [os1, d1, d1] and d1 in `disks`, this yields the os1 entry and d1 once.
                if (dataDisk.Disk is not null)
                {
                    osDisksNames.Add(dataDisk.Disk.Name);
                }

                yield return dataDisk;
            }
        }

        #endregion
    }
}
