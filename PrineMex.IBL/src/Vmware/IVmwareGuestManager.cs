/*
 * Declares building or updating asset data for a VMware virtual machine on an ESXi host, checking
 * an asset's custom locks, and refreshing a guest's MAC addresses and tools fields.
 */
using System;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.vCenter;

namespace PrineMex.IBL.Vmware
{
    [CLSCompliant(false)]
    public interface IVmwareGuestManager
    {
        /// <summary>
        /// When scannedBy is left out, it defaults to ScanNETVirtualMachineWindows.
        /// </summary>
        void CreateOrUpdateVmAssetData(VirtualMachine vm, Esxi esxi, DateTime currentDbDateTime, AssetGroup assetGroup, EF.Toolkit.IDbContext context, ScannedBy scannedBy = ScannedBy.ScanNETVirtualMachineWindows);

        /// <summary>
        /// The model, serial and manufacturer arguments default to null when left out.
        /// </summary>
        void CheckAssetCustomLocks(
            AssetCustom assetCustom,
            DateTime dbDateTime,
            string version,
            string model = null,
            string serial = null,
            string manufacturer = null);

        void UpdateVmMacAddresses(VirtualMachine guest, EF.Toolkit.IDbContext dbContext);

        void TranslateToolsFields(VirtualMachine guest);
    }
}
