using EntityFramework.Toolkit;

using PrineMex.Domain.vCenter;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.vCenter
{
    /// <summary>
    /// Interface representing the VCenter repository.
    /// </summary>
    public interface IVcenterRepository : IRepositoryBase<VCenter>, ILsGenericRepository<VCenter>
    {
        #region Methods

        /// <summary>
        /// Get VCenter based on the asset id specified.
        /// </summary>
        /// <param name="assetId">the asset id</param>
        /// <param name="context">the database context</param>
        /// <returns>found VCenter or null</returns>
        VCenter GetVCenterByAssetId(int assetId, IDbContext context);

        /// <summary>
        /// Get VCenter based on id.
        /// </summary>
        /// <param name="vCenterId">the id of the VCenter</param>
        /// <param name="context">the database context</param>
        /// <returns>found VCenter or null</returns>
        VCenter GetVCenterById(int vCenterId, IDbContext context);

        /// <summary>
        /// Get VCenter plus child assets based on id.
        /// </summary>
        /// <param name="vCenterId">the id of the VCenter</param>
        /// <param name="context">the database context</param>
        /// <returns>found VCenter or null</returns>
        VCenter GetVCenterIncludingAssetsById(int vCenterId, IDbContext context);

        /// <summary>
        /// Get VCenter by asset id or VCenter id.
        /// </summary>
        /// <param name="assetId">used if the VCenter id is null</param>
        /// <param name="vCenterId">used first to find the matching VCenter</param>
        /// <param name="context">the database context</param>
        /// <returns>null or a found VCenter</returns>
        VCenter GetVCenterByIdOrAssetId(int assetId, int vCenterId, IDbContext context);

        /// <summary>
        /// Get VCenter by asset id or VCenter id, including any child esxi and assets.
        /// </summary>
        /// <param name="assetId">used if the VCenter id is null</param>
        /// <param name="vCenterId">used first to find the matching VCenter</param>
        /// <param name="context">the database context</param>
        /// <returns>null or a found VCenter</returns>
        VCenter GetVCenterWithEsxiAssetsByIdOrAssetId(int assetId, int vCenterId, IDbContext context);

        /// <summary>
        /// Remove VCenter plus eventual child esxi's and esxi assets.
        /// </summary>
        /// <remarks>
        /// If children are not loaded in advance in the domain objects,
        /// the context object will be provided with a VCenter object plus child
        /// objects in advance.  A veritable marked-for-deletion family tree. 
        /// </remarks>
        /// <param name="vCenterId">the VCenter id</param>
        /// <param name="context">the database context</param>
        void RemoveVCenterIncludingAssets(int vCenterId, IDbContext context);

        /// <summary>
        /// Remove a VCenter.
        /// </summary>
        /// <param name="vCenterId">the id of the VCenter to remove</param>
        /// <param name="context">the database context</param>
        void RemoveVCenter(int vCenterId, IDbContext context);

        /// <summary>        
        /// Remove a VCenter.
        /// </summary>
        /// <param name="vCenter">the VCenter to remove</param>
        /// <param name="context">the database context</param>
        void RemoveVCenter(VCenter vCenter, IDbContext context);

        /// <summary>        
        /// Write vCenter.TextData to a text file.
        /// </summary>
        /// <param name="vCenter">the vCenter to write</param>        
        void WriteDataToTextFile(VCenter vCenter);

        /// <summary>        
        /// Read from textfile to vCenter text (<seealso cref="VCenter.TextData"/>).
        /// </summary>
        /// <param name="fileName">the filename to read</param>        
        /// <returns>the vCenter</returns>
        VCenter ReadDataFromTextFile(string fileName);
        #endregion
    }
}
