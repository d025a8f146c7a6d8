using EntityFramework.Toolkit;

using PrineMex.Domain.vCenter;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.vCenter
{
    /// <summary>
    /// Interface representing the esxi repository.
    /// </summary>
    public interface IEsxiRepository : IRepositoryBase<Esxi>, ILsGenericRepository<Esxi>
    {
        #region Methods

        /// <summary>
        /// Get an esxi by mac address and serial
        /// </summary>
        /// <param name="macAddress">the mac address</param>
        /// <param name="serial">the serial</param>
        /// <param name="context">the database context</param>
        /// <returns>an esxi</returns>
        Esxi GetEsxiByMacAddressAndSerial(string macAddress, string serial, IDbContext context);

        /// <summary>
        /// Get esxi by UUID, Mac Address and Serial.
        /// </summary>
        /// <remarks>
        /// A join will be made between ESXI and ASSETS tables
        /// </remarks>
        /// <param name="macAddress">should not be null or empty</param>
        /// <param name="uuid">should not be null or empty</param>
        /// <param name="serial">should not be null or empty</param>
        /// <param name="context">the database context</param>
        /// <returns>matching esxi or null</returns>
        Esxi GetEsxiIncludingEsxiAssetByMacAddressAndUuidAndSerial(
            string macAddress,
            string uuid,
            string serial,
            IDbContext context);

        /// <summary>
        /// Get esxi by asset id.
        /// </summary>
        /// <param name="assetId">the asset id</param>
        /// <param name="context">the database context</param>
        /// <returns>matching esxi or null</returns>
        Esxi GetEsxiByAssetId(int assetId, IDbContext context);

        /// <summary>
        /// Get esxi by esxi id.
        /// </summary>
        /// <param name="esxiId">the esxi id</param>
        /// <param name="context">the database context</param>
        /// <returns>matching esxi or null</returns>
        Esxi GetEsxiByEsxiId(int esxiId, IDbContext context);

        /// <summary>
        /// Get esxi plus eventual child esxi assets by esxi id.
        /// </summary>
        /// <param name="esxiId">the esxi id</param>
        /// <param name="context">the database context</param>
        /// <returns>matching esxi plus assets or null</returns>
        Esxi GetEsxiIncludingAssetsById(int esxiId, IDbContext context);

        /// <summary>
        /// Get esxi by esxi id or asset id
        /// </summary>
        /// <param name="assetId">used if the esxi id is null</param>
        /// <param name="esxiId">used first to find the matching esxi</param>
        /// <param name="context">the database context</param>
        /// <returns>null or a found esxi</returns>
        Esxi GetEsxiByAssetIdOrEsxiId(int assetId, int esxiId, IDbContext context);

        /// <summary>
        /// Remove an esxi.
        /// </summary>
        /// <param name="esxiId">the id of the esxi to remove</param>
        /// <param name="context">the database context</param>
        void RemoveEsxi(int esxiId, IDbContext context);

        /// <summary>
        /// Remove an esxi.
        /// </summary>
        /// <param name="esxi">the esxi to remove</param>
        /// <param name="context">the database context</param>
        void RemoveEsxi(Esxi esxi, IDbContext context);

        /// <summary>
        /// Remove an esxi plus eventual child esxi assets.
        /// </summary>
        /// <remarks>
        /// If children assets are not loaded in advance in the domain objects,
        /// the context object will be provided with an esxi object plus child
        /// objects in advance.  A veritable marked-for-deletion family tree. 
        /// </remarks>
        /// <param name="esxiId">the esxi id</param>
        /// <param name="context">the database context</param>
        void RemoveEsxiIncludingAssets(int esxiId, IDbContext context);

        #endregion
    }
}
