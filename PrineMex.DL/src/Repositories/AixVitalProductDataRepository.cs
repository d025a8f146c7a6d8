/*
 * Exposes RepositoryBase data access for AixVitalProductData entities under
 * IAixVitalProductDataRepository and adds nothing else.
 */
namespace PrineMex.DL.Repositories;

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.Aix;
using PrineMex.Domain.Aix;

public class AixVitalProductDataRepository : RepositoryBase<AixVitalProductData>, IAixVitalProductDataRepository
{
    public AixVitalProductDataRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }
}
