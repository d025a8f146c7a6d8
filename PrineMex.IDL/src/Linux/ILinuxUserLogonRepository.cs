using PrineMex.Domain.Linux;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Linux
{
    public interface ILinuxUserLogonRepository : IRepositoryBase<LinuxUserLogon>
    {
    }
}
