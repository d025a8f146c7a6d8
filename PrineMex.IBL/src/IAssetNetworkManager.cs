/*
 * Declares looking up a MAC address string by asset id and IP address.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;

namespace PrineMex.IBL;

public interface IAssetNetworkManager
{
    string GetMacAddress(int assetId, string ipAddress, IDbContext context);
}
