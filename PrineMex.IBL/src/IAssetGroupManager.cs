/*
 * Declares adding an Asset to the default asset group through an IDbContext.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;

namespace PrineMex.IBL;

public interface IAssetGroupManager
{
    void AddAssetToDefaultAssetGroup(Asset asset, IDbContext dbContext);
}
