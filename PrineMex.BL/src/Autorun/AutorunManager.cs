/*
 * Returns the distinct autorun uni ids by delegating to the repository in the caller's database
 * context, with no filtering of its own.
 */
using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.IBL.Autorun;
using PrineMex.IDL.Autorun;

namespace PrineMex.BL.Autorun
{
    public class AutorunManager : IAutorunManager
    {
        private readonly IAutorunRepository autorunRepository;

        public AutorunManager(IAutorunRepository autorunRepository)
        {
            // Rejecting null here keeps the delegation below from reaching a null repository.
            this.autorunRepository = autorunRepository ?? throw new ArgumentNullException(nameof(autorunRepository));
        }

        public IEnumerable<int> GetAllDistinctAutorunUniIds(IDbContext dbContext)
        {
            return autorunRepository.GetAllDistinctAutorunUniIds(dbContext);
        }
    }
}
