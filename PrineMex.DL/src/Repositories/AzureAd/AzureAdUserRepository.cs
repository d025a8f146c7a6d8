/*
 * Repository for AzureAdUser entities that declares no members beyond its constructor. Reads and
 * writes all come from RepositoryBase over the given context factory.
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
    public class AzureAdUserRepository : RepositoryBase<Domain.AzureAd.AzureAdUser>, IAzureAdUserRepository
    {
        #region Constructors

        public AzureAdUserRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {

        }

        #endregion
    }
}
