/*
 * Forwards a batch of AutorunLoc entities to the repository for removal and saving, in the
 * caller's own IDbContext, adding no logic of its own.
 */
using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Autorun;
using PrineMex.IBL.Autorun;
using PrineMex.IDL.Autorun;

namespace PrineMex.BL.Autorun
{
    public class AutorunLocManager : IAutorunLocManager
    {
        private readonly IAutorunLocRepository autorunLocRepository;

        public AutorunLocManager(IAutorunLocRepository autorunLocRepository)
        {
            // A null repository fails here at construction rather than on the first call.
            this.autorunLocRepository = autorunLocRepository ?? throw new ArgumentNullException(nameof(autorunLocRepository));
        }

        public void RemoveAndSaveMultiple(IEnumerable<AutorunLoc> autorunLocs, IDbContext dbContext)
        {
            autorunLocRepository.RemoveAndSaveMultiple(autorunLocs, dbContext);
        }
    }
}
