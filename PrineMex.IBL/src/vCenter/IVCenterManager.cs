/*
 * Contract for vCenter servers: scan, save or update returning an int, removal with or without
 * assets, and two getters that take no database context, unlike save and remove.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.vCenter;

namespace PrineMex.IBL.vCenter
{
    public interface IVCenterManager
    {
        VCenter Scan(string username, string password, string ipAddress);
        int SaveOrUpdateData(VCenter vCenter, IDbContext dbContext);
        void RemoveVCenter(int vCenterId, IDbContext dbContext);
        void RemoveVCenterIncludingAssets(int vCenterId, IDbContext dbContext);
        VCenter GetVCenter(int vCenterId);
        VCenter GetVCenterIncludingAssets(int vCenterId);
    }
}
