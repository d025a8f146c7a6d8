using PrineMex.Domain.Recognition;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Recognition
{
    public interface IRiskInsightDeviceRepository : IRepositoryBase<RiskInsightDevice>
    {
    }
}
