/*
 * Declares a query for Feature records by asset id and feature name, run in a database context the
 * caller supplies.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;
using PrineMex.Domain;

namespace PrineMex.IDL
{
    public interface IFeatureRepository : IRepositoryBase<Feature>
    {
        IList<Feature> GetByAssetIdAndFeatureName(int assetId, string featureName, IDbContext context);
    }
}
