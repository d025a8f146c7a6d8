/*
 * Gives access to VmwareProductInfo data through the shared repository base, adding nothing beyond
 * passing the context factory on to it.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.vCenter;

namespace PrineMex.DL.Repositories.Vmware;

public class ProductInfoRepository : RepositoryBase<VmwareProductInfo>
{
	public ProductInfoRepository(IDbContextFactory dbContextFactory)
		: base(dbContextFactory)
	{
	}
}
