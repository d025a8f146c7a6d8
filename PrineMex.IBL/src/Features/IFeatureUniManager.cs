/*
 * Declares fetching unused FeatureUni items and removing a given set of them, both through an
 * IDbContext.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Features;

namespace PrineMex.IBL.Features
{
    public interface IFeatureUniManager
    {
        IEnumerable<FeatureUni> GetAllUnusedFeatureUnis(IDbContext dbContext);
        void RemoveAndSaveMultiple(IEnumerable<FeatureUni> unusedFeatureUnis, IDbContext dbContext);
    }
}
