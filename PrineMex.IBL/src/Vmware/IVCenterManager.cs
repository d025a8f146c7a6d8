using PrineMex.Domain.vCenter;

namespace PrineMex.IBL.Vmware
{
    /// <summary>
    /// Contract for scanning a vCenter server and saving the result.
    /// </summary>
    public interface IVCenterManager
    {
        VCenter Scan(string username, string password, string ipAddress);
        /// <summary>
        /// Returns an integer result from the save, the same shape as the ESXi save.
        /// </summary>
        int SaveOrUpdateData(VCenter vCenter, EF.Toolkit.IDbContext dbContext);
        /// <summary>
        /// Saves a scanned (or imported) vCenter as a scan's result (FileImportManager's call).
        /// </summary>
        void HandleScanResult(VCenter vCenter);
    }
}
