/*
 * Gives CitrixVirtualInterfaceAddress entities the generic data access of RepositoryBase behind
 * ICitrixVirtualInterfaceAddressRepository. It defines no queries beyond the inherited ones.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Citrix;
using PrineMex.IDL;
using PrineMex.IDL.Citrix;

namespace PrineMex.DL.Repositories.Citrix
{
    public class CitrixVirtualInterfaceAddressRepository : RepositoryBase<CitrixVirtualInterfaceAddress>, ICitrixVirtualInterfaceAddressRepository
    {
        public CitrixVirtualInterfaceAddressRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }
    }
}
