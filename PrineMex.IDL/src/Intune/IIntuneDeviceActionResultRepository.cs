using PrineMex.Domain.Intune;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Intune
{
    public interface IIntuneDeviceActionResultRepository : IRepositoryBase<DeviceActionResult>
    {
    }
}
