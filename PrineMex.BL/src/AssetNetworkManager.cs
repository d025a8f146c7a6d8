/*
 * Thin business-layer wrapper that passes MAC address lookups by asset id and IP address straight
 * to the network repository.
 */
using System;
using PrineMex.Domain;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.Utilities;
using PrineMex.Utilities.IpAddresses;
using Ralvorix.EF.Toolkit;

namespace PrineMex.BL
{
    public class AssetNetworkManager : IAssetNetworkManager
    {
        private readonly IAssetNetworkRepository _assetNetworkRepository;

        /// <summary>
        /// Requires a repository; a null one throws ArgumentNullException naming the parameter.
        /// </summary>
        public AssetNetworkManager(IAssetNetworkRepository networkRepository)
        {            
            _assetNetworkRepository = networkRepository ?? throw new ArgumentNullException(nameof(networkRepository));
        }
        public string GetMacAddress(int assetId, string ipAddress, IDbContext context)
        {
            return _assetNetworkRepository.GetMacAddress(assetId, ipAddress, context);
        }
    }
}
