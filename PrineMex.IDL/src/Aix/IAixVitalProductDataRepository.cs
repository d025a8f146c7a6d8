using PrineMex.Domain.Aix;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Aix
{
    public interface IAixVitalProductDataRepository : IRepositoryBase<AixVitalProductData>
    {
    }
}
