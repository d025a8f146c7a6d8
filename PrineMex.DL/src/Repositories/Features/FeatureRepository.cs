/*
 * Reads Feature rows for one asset by caption text and lists the distinct feature uni ids in use.
 * Each query opens a ContextManager over the given context and materialises its results with
 * ToList inside the using block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Features;
using PrineMex.IDL.Features;

namespace PrineMex.DL.Repositories.Features
{
    public class FeatureRepository : RepositoryBase<Feature>, IFeatureRepository
    {
        public FeatureRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public IList<Feature> GetByAssetIdAndFeatureName(int assetId, string featureName, IDbContext context)
        {
            // Lowercasing here and inside the query makes the match case-insensitive, so "Audio"
            // finds a caption such as "Stereo AUDIO Out"; a null name throws before any context is
            // opened.
            featureName = featureName.ToLowerInvariant();
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return this.GetDbSet(contextManager.Context)
                    .Where(f => f.AssetID == assetId && f.FeatureUni.FeatureCaption.ToLower().Contains(featureName)).ToList();
            }
        }

        /// <summary>
        /// Get all unique feature uni ids, based on existing data
        /// </summary> 
        public IEnumerable<int> GetAllDistinctFeatureUniIds(IDbContext dbContext)
        {
            using (var contextManager = new ContextManager(DbContextFactory, dbContext))
            {
                // The query is executed here, before the context manager is disposed.
                return this.GetDbSet(contextManager.Context).Select(feature => feature.FeatureUniID).Distinct().ToList();
            }
        }
    }
}
