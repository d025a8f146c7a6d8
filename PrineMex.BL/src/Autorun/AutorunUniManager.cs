/*
 * Manages autorun uni records. It lists the unused ones and deletes those older than a given
 * number of days, but deletion runs only when the scan configuration marks this server for that
 * cleanup. Both operations pass the caller's database context to the repository.
 */
using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Autorun;
using PrineMex.IBL.Autorun;
using PrineMex.IBL.UniTables;
using PrineMex.IDL.Autorun;

namespace PrineMex.BL.Autorun
{
    [System.CLSCompliant(false)]
    public class AutorunUniManager : IAutorunUniManager, IUniCleanupManager
    {
        private readonly IAutorunUniRepository autorunUniRepository;
        private readonly IScanConfig scanConfig;

        public AutorunUniManager(IAutorunUniRepository autorunUniRepository, IScanConfig scanConfig)
        {
            this.autorunUniRepository = autorunUniRepository ?? throw new ArgumentNullException(nameof(autorunUniRepository));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        public IEnumerable<AutorunUni> GetUnusedAutorunUnis(IDbContext dbContext)
        {
            return autorunUniRepository.GetUnusedAutorunUnis(dbContext);
        }

        public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
        {
            // When this server's flag is off, the call returns without touching the database, so
            // numberOfDays is never checked or used.
            if (!scanConfig.TsysAsServersCache.ThisServer.ShouldCleanAutorunUnis)
            {
                return;
            }

            autorunUniRepository.RemoveAndSaveMultipleOlderThanDays(numberOfDays, dbContext);
        }
    }
}
