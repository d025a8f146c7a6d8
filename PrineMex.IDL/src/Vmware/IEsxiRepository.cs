/*
 * Data access for ESXi hosts. It looks them up by MAC address and serial, by MAC, UUID and serial
 * with the ESXi asset included, by asset id, by ESXi id, or by either id. Removal works by id or
 * by entity, and one variant also removes the linked assets.
 */
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.Vmware
{
    public interface IEsxiRepository : IRepositoryBase<Esxi>
    {
        Esxi GetEsxiByMacAddressAndSerial(string macAddress, string serial, IDbContext context);
        Esxi GetEsxiIncludingEsxiAssetByMacAddressAndUuidAndSerial(string macAddress, string uuid, string serial, IDbContext context);
        Esxi GetEsxiByAssetId(int assetId, IDbContext context);
        Esxi GetEsxiByEsxiId(int esxiId, IDbContext context);
        Esxi GetEsxiIncludingAssetsById(int esxiId, IDbContext context);
        Esxi GetEsxiByAssetIdOrEsxiId(int assetId, int esxiId, IDbContext context);
        void RemoveEsxi(int esxiId, IDbContext context);
        void RemoveEsxi(Esxi esxi, IDbContext context);
        void RemoveEsxiIncludingAssets(int esxiId, IDbContext context);
    }
}
