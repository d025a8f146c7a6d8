/*
 * Contract for ESXi hosts: scan by address and credentials, save or update returning an int, load
 * with or without assets, and remove with assets.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.vCenter;

namespace PrineMex.IBL.vCenter
{
    public interface IEsxiManager
    {
        Esxi Scan(string username, string password, string ipAddress);
        int SaveOrUpdateData(Esxi esxi, IDbContext dbContext);
        void RemoveEsxiIncludingAssets(int esxiId, IDbContext dbContext);
        Esxi GetEsxi(int esxiId, IDbContext dbContext);
        Esxi GetEsxiIncludingAssets(int esxiId, IDbContext dbContext);
    }
}
