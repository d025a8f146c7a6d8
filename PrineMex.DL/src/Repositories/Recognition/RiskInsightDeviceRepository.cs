/*
 * Provides a repository for RiskInsightDevice behind IRiskInsightDeviceRepository; all of its data
 * access comes from RepositoryBase and the injected IDbContextFactory.
 */
using System;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Recognition;

namespace PrineMex.DL.Repositories.Recognition
{
    [CLSCompliant(false)]
    public class RiskInsightDeviceRepository : RepositoryBase<RiskInsightDevice>, IRiskInsightDeviceRepository
    {
        public RiskInsightDeviceRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }
    }
}
