/*
 * Declares removing asset-user relations that match a username and domain.
 */
using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL
{
    public interface IAssetUserRelationManager
    {
        void RemoveBy(string username, string domain, IDbContext context);
    }
}
