/*
 * Declares reading all distinct FeatureUni ids through an IDbContext.
 */
using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL.Features
{
    public interface IFeatureManager
    {
        IEnumerable<int> GetAllDistinctFeatureUniIds(IDbContext dbContext);
    }
}
