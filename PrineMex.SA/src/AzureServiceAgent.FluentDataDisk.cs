/*
 * Flattens an Azure Fluent virtual machine into a lazy sequence of DataDisk records. The OS disk
 * comes first, then each unmanaged data disk, then each managed data disk. Each record copies the
 * caching, URI and write-accelerator settings from the machine. When a disks list is given, each
 * record also gets the matching Disk, found by a case-insensitive comparison of resource ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SourceIVirtualMachine = Microsoft.Azure.Management.Compute.Fluent.IVirtualMachine;
using PrineMex.ISA;
using PrineMex.Domain.AzureScanning;
using PrineMex.Utilities.ELinq;

namespace PrineMex.SA
{
    public partial class AzureServiceAgent : IAzureServiceAgent
    {
        #region Helpers

        /// <summary>
        /// Because this is an iterator, the null check and all property reads run only when the
        /// caller enumerates, and a null machine produces an empty sequence.
        /// </summary>
        static IEnumerable<DataDisk> GetDataDisk(SourceIVirtualMachine virtualMachine, IList<Disk> disks)
        {
            if (virtualMachine == null)
            {
                yield break;
            }

            // The OS disk entry is yielded for every non-null machine, even one without a managed
            // OS disk. In that case the id comparison receives null, string.Equals returns false,
            // and Disk stays null, as it also does when disks is null.
            yield return new DataDisk
            {
                DiskType = DataDiskType.Operating.ToString(),
                CachingType = virtualMachine.OSDiskCachingType.ToString(),
                IsDiskEncryptionEnabled = virtualMachine.StorageProfile?.OsDisk?.EncryptionSettings?.Enabled ?? false,
                VhdUri = virtualMachine.OSUnmanagedDiskVhdUri,
                ImageUri = virtualMachine.StorageProfile?.OsDisk?.Image?.Uri,
                IsWriteAcceleratorEnabled = virtualMachine.StorageProfile?.OsDisk?.WriteAcceleratorEnabled ?? false,
                Disk = disks?.FirstOrDefault(it => it.Inner.Id.Equals(virtualMachine.Inner?.StorageProfile?.OsDisk?.ManagedDisk?.Id, StringComparison.OrdinalIgnoreCase))
            };

            // If UnmanagedDataDisks is null, the lifted comparison becomes null == false, which is
            // false, so the loop is skipped instead of throwing.
            if(virtualMachine.UnmanagedDataDisks?.Values.IsNullOrEmpty() == false)
            {
                foreach(var dataDisk in virtualMachine.UnmanagedDataDisks.Values)
                {
                    yield return new DataDisk
                    {
                        DiskType = DataDiskType.Unmanaged.ToString(),
                        Lun = dataDisk.Lun,
                        VhdUri = dataDisk.VhdUri,
                        ImageUri = dataDisk.SourceImageUri,
                        IsWriteAcceleratorEnabled = dataDisk.Inner?.WriteAcceleratorEnabled == true,
                        CachingType = dataDisk.CachingType.ToString(),
                        Disk = disks?.FirstOrDefault(it => it.Inner.Id.Equals(dataDisk.Inner?.ManagedDisk?.Id, StringComparison.OrdinalIgnoreCase))
                    };
                }
            }

            if (virtualMachine.DataDisks?.Values.IsNullOrEmpty() == false)
            {
                foreach (var dataDisk in virtualMachine.DataDisks.Values)
                {
                    yield return new DataDisk
                    {
                        DiskType = DataDiskType.Managed.ToString(),
                        Lun = dataDisk.Lun,
                        VhdUri = dataDisk.Inner?.Vhd?.Uri,
                        ImageUri = dataDisk.Inner?.Image?.Uri,
                        IsWriteAcceleratorEnabled = dataDisk.Inner?.WriteAcceleratorEnabled == true,
                        Disk = disks?.FirstOrDefault(it=>it.Inner.Id.Equals(dataDisk.Inner.ManagedDisk.Id, StringComparison.OrdinalIgnoreCase)),
                        CachingType = dataDisk.CachingType.ToString()
                    };
                }
            }            
        }
        #endregion
    }
}
