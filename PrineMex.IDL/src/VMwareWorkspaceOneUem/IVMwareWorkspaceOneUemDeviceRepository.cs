/*
 * Data access for Workspace ONE UEM devices, found one at a time by asset id or UUID. Batch
 * lookups take a list of UUIDs and return dictionaries keyed by UUID string that hold either the
 * Asset or a DeviceAppSnapshot.
 */
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.VMwareWorkspaceOneUem;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.VMwareWorkspaceOneUem
{
    public partial interface IVMwareWorkspaceOneUemDeviceRepository : IRepositoryBase<VMwareWorkspaceOneUemDevice>
    {
        VMwareWorkspaceOneUemDevice FindByAssetId(int assetId, IDbContext context);

        VMwareWorkspaceOneUemDevice FindByUuid(string uuid, FetchType fetchType, IDbContext context);
        
        Dictionary<string, Asset> GetAssetsByUuids(List<string> uuidList, IDbContext context);
        
        /// <summary>
        /// Returns a read-only dictionary, unlike the mutable Dictionary from GetAssetsByUuids.
        /// </summary>
        IReadOnlyDictionary<string, DeviceAppSnapshot> GetApplicationSnapshotByUuids(List<string> uuidList, IDbContext context);
    }
}
