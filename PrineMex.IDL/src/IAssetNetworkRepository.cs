using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;


namespace PrineMex.IDL
{
    /// <summary>
    /// Interface for assetnetwork
    /// </summary>
    public interface IAssetNetworkRepository : IRepositoryBase<AssetNetwork>
    {
        /// <summary>
        /// Gets the MAC address by asset id and IP address.
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        string GetMacAddress(int assetId, string ipAddress, IDbContext context);
    }
}
