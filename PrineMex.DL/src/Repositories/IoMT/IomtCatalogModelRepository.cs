/*
 * Repository for catalog model entities that adds nothing to the base repository's generic
 * operations and is built on the injected context factory.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.IoMT;
using PrineMex.IDL.IoMT;

namespace PrineMex.DL.Repositories.IoMT
{
    public class IomtCatalogModelRepository : RepositoryBase<IomtDeviceCatalogModel>, IIomtCatalogModelRepository
    {
        public IomtCatalogModelRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
