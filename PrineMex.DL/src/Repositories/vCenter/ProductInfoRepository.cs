/*
 * Provides a repository for VmwareProductInfo whose behaviour comes entirely from RepositoryBase,
 * since this class adds no members of its own.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Repositories.vCenter;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.vCenter
{
    public class ProductInfoRepository : RepositoryBase<VmwareProductInfo>
    {
        /// <summary>
        /// The factory is only forwarded to the base constructor.
        /// </summary>
        public ProductInfoRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
