/*
 * Repository for AdGroup with no members of its own; everything it does comes from
 * RepositoryBase<AdGroup>.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.ActiveDirectory;

namespace PrineMex.DL.Repositories.ActiveDirectory;

public class AdGroupRepository(IDbContextFactory dbContextFactory) : RepositoryBase<AdGroup>(dbContextFactory), IAdGroupRepository
{
}
