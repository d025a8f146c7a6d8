using PrineMex.Domain.Warranty;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Warranty
{
    public interface IInvalidWarrantySerialRepository : IRepositoryBase<InvalidWarrantySerial>
    {
    }
}
