namespace PrineMex.BL.Features
{
    using System;
    using System.Collections.Generic;
    using Ralvorix.EF.Toolkit;
    using PrineMex.Domain.Features;
    using PrineMex.IBL.Features;
    using PrineMex.IDL.Features;
    using PrineMex.Utilities;
    using PrineMex.Utilities.Strings;

    /// <summary>
    /// Business logic on feature uni's.
    /// </summary>
    public class FeatureManager : IFeatureManager
    {
        private readonly IFeatureRepository _featureRepository;

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureManager"/> class.
        /// </summary>
        /// <param name="featureRepository">The feature repository.</param>
        /// <exception cref="ArgumentNullException">If a parameter is <see langword="null" />.</exception>
        public FeatureManager(IFeatureRepository featureRepository)
        {
            _featureRepository = featureRepository ?? throw new ArgumentNullException(nameof(featureRepository));
        }

        /// <summary>Gets the all distinct feature uni ids.</summary>
        /// <param name="dbContext">The database context.</param>
        /// <returns> A lit of all the feature ids</returns>
        public IEnumerable<int> GetAllDistinctFeatureUniIds(IDbContext dbContext)
            => _featureRepository.GetAllDistinctFeatureUniIds(dbContext);
    }
}
