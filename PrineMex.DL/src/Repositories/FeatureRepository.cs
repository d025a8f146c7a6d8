/*
 * Finds an asset's features whose linked caption contains a search term, ignoring letter case, by
 * joining the feature set with the FeatureUni set and filtering on asset ID and caption.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;
using System.Data.SqlClient;
using Ralvorix.EF.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class FeatureRepository : RepositoryBase<Feature>, IFeatureRepository
    {
        public FeatureRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public IList<Feature> GetByAssetIdAndFeatureName(int assetId, string featureName, IDbContext context)
        {
            using (var ctxManager = new ContextManager(DbContextFactory, context))
            {
                IQueryable<Feature> features = GetDbSet(ctxManager.Context);
                IQueryable<FeatureUni> featureUnis = ctxManager.Context.Set<FeatureUni>();

                // This is an inner join, so a feature with no matching FeatureUni row is dropped.
                // Both sides are lowered before comparing, so the term "Door" matches the caption
                // "Front door lock".
                var queryJoin = features.Join(featureUnis, f => f.FeatureUniID, fu => fu.FeatUniId, (f, fu)=> new {f, fu})
                    .Where(
                        v =>
                            v.f.AssetID == assetId && v.fu.FeatureCaption.ToLower().Contains(featureName.ToLowerInvariant()))
                    .Select(v => v.f);

                // ToList runs the deferred query here, while the context from ctxManager is still
                // in scope.
                return queryJoin.ToList();
            }
        }
    }
}
