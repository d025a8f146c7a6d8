/*
 * Declares Feature queries on top of the shared repository base: features matched by asset id and
 * name, and the distinct uni ids in use.
 */
using PrineMex.Domain.Features;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Features;

public interface IFeatureRepository : IRepositoryBase<Feature>
{
    IList<Feature> GetByAssetIdAndFeatureName(int assetId, string featureName, IDbContext context);
    IEnumerable<int> GetAllDistinctFeatureUniIds(IDbContext dbContext);
}
