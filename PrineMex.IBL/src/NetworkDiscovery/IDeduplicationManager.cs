/*
 * Finds an already stored asset matching a new asset or a MAC, and saves assets.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;

namespace PrineMex.IBL.NetworkDiscovery;

public interface IDeduplicationManager
{
    Asset? GetExistingAsset(Asset newAsset);
    Asset? GetExistingAsset(string mac, IDbContext context);

    void SaveAsset(Asset asset);
}
