/*
 * Binds the generic data access of RepositoryBase to CitrixVirtualInterface entities for
 * ICitrixVirtualInterfaceRepository, with no queries beyond those the base class supplies.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Citrix;
using PrineMex.IDL;
using PrineMex.IDL.Citrix;

namespace PrineMex.DL.Repositories.Citrix
{
    public class CitrixVirtualInterfaceRepository : RepositoryBase<CitrixVirtualInterface>, ICitrixVirtualInterfaceRepository
    {
        public CitrixVirtualInterfaceRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }
    }
}
