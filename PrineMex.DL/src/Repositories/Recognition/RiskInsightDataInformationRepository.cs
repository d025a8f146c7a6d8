/*
 * Provides a repository for RiskInsightDataInformation behind
 * IRiskInsightDataInformationRepository; all of its data access comes from RepositoryBase, built
 * on the injected IDbContextFactory.
 */
using System;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Recognition;

namespace PrineMex.DL.Repositories.Recognition
{
    [CLSCompliant(false)]
    public class RiskInsightDataInformationRepository : RepositoryBase<RiskInsightDataInformation>, IRiskInsightDataInformationRepository
    {
        public RiskInsightDataInformationRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }
    }
}
