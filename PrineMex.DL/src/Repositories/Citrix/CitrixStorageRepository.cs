/*
 * Makes the generic data access of RepositoryBase available for CitrixStorage entities through
 * ICitrixStorageRepository, and adds no queries of its own.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Citrix;
using PrineMex.IDL;
using PrineMex.IDL.Citrix;

namespace PrineMex.DL.Repositories.Citrix
{
    public class CitrixStorageRepository : RepositoryBase<CitrixStorage>, ICitrixStorageRepository
    {
        public CitrixStorageRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }
    }
}
