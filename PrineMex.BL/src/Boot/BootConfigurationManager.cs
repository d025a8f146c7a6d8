/*
 * Business-layer pass-through that returns the distinct uni ids referenced by boot configurations,
 * delegating the query to the repository with the caller's database context.
 */
using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.IBL.Boot;
using PrineMex.IDL.Boot;

namespace PrineMex.BL.Boot
{
    public class BootConfigurationManager : IBootConfigurationManager
    {
        private readonly IBootConfigurationRepository bootConfigurationRepository;

        public BootConfigurationManager(IBootConfigurationRepository bootConfigurationRepository)
        {
            // Fails at construction, so a missing repository is not found only on the first query.
            this.bootConfigurationRepository = bootConfigurationRepository ?? throw new ArgumentNullException(nameof(bootConfigurationRepository));
        }

        public IEnumerable<int> GetAllDistinctBootConfigurationUniIds(IDbContext dbContext)
        {
            return bootConfigurationRepository.GetAllDistinctBootConfigurationUniIds(dbContext);
        }
    }
}
