/*
 * Turns one Azure virtual machine into a lazily produced sequence of domain DataDisk records. The
 * OS disk comes first, then each unmanaged data disk, then each managed data disk. Each record is
 * joined to the matching entry in azureDisks by comparing the entry's Id with the VM disk's
 * managed disk Id. A null VM yields nothing, and a null azureDisks list leaves every Disk
 * reference null.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Web;
using Ralvorix.PowerShellInterface;
using PrineMex.Domain;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.Enums;
using PrineMex.ISA;
using PrineMex.Utilities.ELinq;
using Microsoft.Azure.Management.Compute.Fluent;
using Microsoft.Azure.Management.Compute.Fluent.Models;
using Microsoft.Azure.Management.Network;
using Microsoft.Azure.Management.Network.Fluent;
using Microsoft.Azure.Management.Network.Fluent.Models;
using Microsoft.Azure.Management.ResourceManager.Fluent.Core;
using Microsoft.Rest.Azure;
using DataDisk = PrineMex.Domain.AzureScanning.DataDisk;
using Disk = PrineMex.Domain.AzureScanning.Disk;

namespace PrineMex.SA
{
    public class AzureServiceAgent : IAzureServiceAgent
    {
        private static IEnumerable<DataDisk> GetAzureVmDataDisks(IVirtualMachine vm, IList<Disk> azureDisks)
        {
            // Because this is an iterator, the null check runs when the sequence is first
            // enumerated, not when the method is called, and a null VM yields an empty sequence.
            if (vm == null)
            {
                yield break;
            }

            // The OS record is always the first element for a non-null VM and has no Lun. Each
            // chained property falls back to null, or to false for the two flags, when a level of
            // the storage profile is missing.
            yield return new DataDisk
            {
                DiskType = DataDiskType.Os.ToString(),
                CachingType = vm.OSDiskCachingType.ToString(),
                IsDiskEncryptionEnabled = vm.StorageProfile?.OsDisk?.EncryptionSettings?.Enabled == true,
                VhdUri = vm.OSUnmanagedDiskVhdUri,
                ImageUri = vm.StorageProfile?.OsDisk?.Image?.Uri,
                IsWriteAcceleratorEnabled = vm.StorageProfile?.OsDisk?.WriteAcceleratorEnabled == true,
                Disk = azureDisks?.FirstOrDefault(x => x.Id == vm.StorageProfile?.OsDisk?.ManagedDisk?.Id)
            };

            // Null disk dictionaries are treated as empty, so a VM without unmanaged disks still
            // yields its OS disk and managed disks. The order within each group follows the
            // dictionary's enumeration of Values.
            foreach (IVirtualMachineUnmanagedDataDisk d in vm.UnmanagedDataDisks?.Values ?? Enumerable.Empty<IVirtualMachineUnmanagedDataDisk>())
            {
                yield return new DataDisk
                {
                    DiskType = DataDiskType.Unmanaged.ToString(),
                    Lun = d.Lun,
                    VhdUri = d.VhdUri,
                    ImageUri = d.SourceImageUri,
                    IsWriteAcceleratorEnabled = d.Inner?.WriteAcceleratorEnabled == true,
                    CachingType = d.CachingType.ToString(),
                    Disk = azureDisks?.FirstOrDefault(x => x.Id == d.Inner?.ManagedDisk?.Id)
                };
            }

            // Managed data disks read their VHD, image and managed disk Id from the Inner model.
            // When Inner or ManagedDisk is null, the lookup compares against null, so only a Disk
            // whose Id is also null would be attached.
            foreach (IVirtualMachineDataDisk d in vm.DataDisks?.Values ?? Enumerable.Empty<IVirtualMachineDataDisk>())
            {
                yield return new DataDisk
                {
                    DiskType = DataDiskType.Managed.ToString(),
                    Lun = d.Lun,
                    VhdUri = d.Inner?.Vhd?.Uri,
                    ImageUri = d.Inner?.Image?.Uri,
                    IsWriteAcceleratorEnabled = d.Inner?.WriteAcceleratorEnabled == true,
                    Disk = azureDisks?.FirstOrDefault(x => x.Id == d.Inner?.ManagedDisk?.Id),
                    CachingType = d.CachingType.ToString()
                };
            };
        }
    }
}
