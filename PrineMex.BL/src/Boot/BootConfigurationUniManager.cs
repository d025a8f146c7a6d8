/*
 * Manages stored boot configuration unis by finding unused ones, deleting a given set, and
 * deleting those older than a number of days, all through the repository with the caller's
 * database context. It also acts as a cleanup manager, and its age-based deletion is gated by the
 * current server's cached scan settings, so only servers flagged for this cleanup run it.
 */
using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Boot;
using PrineMex.IBL.Boot;
using PrineMex.IBL.UniTables;
using PrineMex.IDL.Boot;

namespace PrineMex.BL.Boot
{
    [CLSCompliant(false)]
    public class BootConfigurationUniManager(IBootConfigurationUniRepository bootConfigurationUniRepository, IScanConfig scanConfig) 
        : IBootConfigurationUniManager, IUniCleanupManager
    {
        private readonly IBootConfigurationUniRepository bootConfigurationUniRepository = bootConfigurationUniRepository ?? throw new ArgumentNullException(nameof(bootConfigurationUniRepository));
        private readonly IScanConfig scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));

        public void RemoveAndSaveMultiple(IEnumerable<BootConfigurationUni> unusedBootConfigUnis, IDbContext dbContext)
        {
            bootConfigurationUniRepository.RemoveAndSaveMultiple(unusedBootConfigUnis, dbContext);
        }

        public IEnumerable<BootConfigurationUni> GetUnusedBootConfigurationUnis(IDbContext dbContext)
        {
            return bootConfigurationUniRepository.GetUnusedBootConfigurationUnis(dbContext);
        }

        public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
        {
            // The flag is checked on each call, so a server whose flag is false returns without
            // touching the database.
            if(scanConfig.TsysAsServersCache.ThisServer.ShouldCleanBootConfigurationUnis == false)
            {
                return;
            }
            bootConfigurationUniRepository.RemoveAndSaveMultipleOlderThanDays(numberOfDays, dbContext);
        }
    }
}
