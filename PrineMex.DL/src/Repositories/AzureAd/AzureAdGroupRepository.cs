/*
 * Exposes Azure AD group entities through the base repository's generic members alone; the
 * constructor only passes the context factory along.
 */
using System;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AzureAd;
using PrineMex.IDL.AzureAd;

namespace PrineMex.DL.Repositories.AzureAd
{
    [CLSCompliant(false)]
    public class AzureAdGroupRepository : RepositoryBase<AzureAdGroup>, IAzureAdGroupRepository
    {
        public AzureAdGroupRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
