/*
 * Repository for Office365Contact records with no members of its own; its operations are inherited
 * from RepositoryBase, which is built from the injected context factory.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Office365;
using PrineMex.IDL.Office365;

namespace PrineMex.DL.Repositories.Office365;

public class Office365ContactRepository : RepositoryBase<Office365Contact>, IOffice365ContactRepository
{
    public Office365ContactRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }
}
