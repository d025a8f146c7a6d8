/*
 * Contract for virtual machine assets: create or update from host, asset list, database time and
 * group; refresh MAC addresses; remove with asset; check custom locks against version and optional
 * model, serial and manufacturer.
 */
using PrineMex.Domain;
using PrineMex.Domain.vCenter;
using EntityFramework.Toolkit;
using System;
using System.Collections.Generic;

namespace PrineMex.IBL.vCenter
{
    public interface IVirtualMachineManager
    {
        void CreateOrUpdateVmAssetData(VirtualMachine vm, Esxi esxi, IList<Asset> assets, DateTime currentDbDateTime,
            AssetGroup assetGroup, IDbContext context);

        void RemoveVirtualMachineIncludingAsset(int vmId);
        void UpdateVmMacAddresses(VirtualMachine guest, IDbContext dbContext);
        void CheckAssetCustomLocks(AssetCustom assetCustom, string version, string model = null, string serial = null, string manufacturer = null);
    }
}
