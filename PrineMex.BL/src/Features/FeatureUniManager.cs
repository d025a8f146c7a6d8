namespace PrineMex.BL.Features
{
    using Ralvorix.EF.Toolkit;
    using PrineMex.Domain.Features;
    using PrineMex.IBL.Features;
    using PrineMex.IBL.UniTables;
    using PrineMex.IDL.Features;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Business logic on feature uni's.
    /// </summary>
    [System.CLSCompliant(false)]
    public class FeatureUniManager : IFeatureUniManager, IUniCleanupManager
    {
        private readonly IFeatureUniRepository _featureRepository;
        private readonly IScanConfig _scanConfig;

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureUniManager"/> class.
        /// </summary>
        /// <param name="featureUniRepository">The feature repository.</param>
        /// <param name="scanConfig">The scanconfig.</param>
        /// <exception cref="ArgumentNullException">If a parameter is <see langword="null" />.</exception>
        public FeatureUniManager(IFeatureUniRepository featureUniRepository, IScanConfig scanConfig)
        {
            _featureRepository = featureUniRepository ?? throw new ArgumentNullException(nameof(featureUniRepository));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        /// <summary>
        /// Gets all unused feature unis.
        /// </summary>
        /// <param name="dbContext">The database context.</param>
        /// <returns>All unused feature unis.</returns>
        public IEnumerable<FeatureUni> GetAllUnusedFeatureUnis(IDbContext dbContext)
            => _featureRepository.GetAllUnusedFeatureUnis(dbContext);

        /// <summary>
        /// Removes multiple feature unis and save to the database.
        /// </summary>
        /// <param name="unusedFeatureUnis">The unused feature unis.</param>
        /// <param name="dbContext">The database context.</param>
        public void RemoveAndSaveMultiple(IEnumerable<FeatureUni> unusedFeatureUnis, IDbContext dbContext)
            => _featureRepository.RemoveAndSaveMultiple(unusedFeatureUnis, dbContext);

        /// <inheritdoc />
        public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
        {
            // When this server is not allowed to clean feature catalogue entries, the method
            // returns without touching the database.
            if (_scanConfig.TsysAsServersCache.ThisServer.ShouldCleanFeatureUnis == false)
            {
                return;
            }

            // The repository decides which entries count as older than the given number of days.
            _featureRepository.RemoveAndSaveMultipleOlderThanDays(numberOfDays, dbContext);
        }
    }
}
