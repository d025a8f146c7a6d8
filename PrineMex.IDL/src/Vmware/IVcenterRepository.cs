/*
 * Data access for vCenter records. It looks them up by vCenter id or asset id, with variants that
 * also load assets or ESXi assets. It finds the vCenter asset for an instance UUID, lists vCenter
 * ids for an asset, and removes records with or without their assets. Two members write a vCenter
 * to a text file and read one back by file name, outside any IDbContext.
 */
using PrineMex.Domain;
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Base;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.Vmware
{
    public interface IVcenterRepository : IRepositoryBase<VCenter>
    {
        VCenter GetVCenterByAssetId(int assetId, IDbContext context);
        VCenter GetVCenterById(int vCenterId, IDbContext context);
        VCenter GetVCenterIncludingAssetsById(int vCenterId, IDbContext context);
        /// <summary>
        /// Parameters come as assetId then vCenterId, the reverse of the method name, so positional
        /// arguments must follow this order.
        /// </summary>
        VCenter GetVCenterByIdOrAssetId(int assetId, int vCenterId, IDbContext context);
        VCenter GetVCenterWithEsxiAssetsByIdOrAssetId(int assetId, int vCenterId, IDbContext context);
        Asset GetVCenterAssetByInstanceUuid(string instanceUuid, IDbContext context);
        List<int> GetVCenterIdsByAssetId(int assetId, IDbContext context);
        void RemoveVCenterIncludingAssets(int vCenterId, IDbContext context);
        void RemoveVCenter(int vCenterId, IDbContext context);
        void RemoveVCenter(VCenter vCenter, IDbContext context);
        void WriteDataToTextFile(VCenter vCenter);
        VCenter ReadDataFromTextFile(string fileName);
    }
}
