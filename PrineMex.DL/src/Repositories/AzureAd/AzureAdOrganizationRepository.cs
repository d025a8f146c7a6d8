/*
 * Repository for AzureAdOrganization entities that adds no queries of its own. All its data access
 * comes from RepositoryBase, built on the given context factory.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AzureAd;
using PrineMex.IDL;
using PrineMex.IDL.AzureAd;
using System;

namespace PrineMex.DL.Repositories.AzureAd
{
    [CLSCompliant(false)]
    public class AzureAdOrganizationRepository : RepositoryBase<Domain.AzureAd.AzureAdOrganization>, IAzureAdOrganizationRepository
    {
        #region Constructors

        public AzureAdOrganizationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {

        }

        #endregion
    }
}
