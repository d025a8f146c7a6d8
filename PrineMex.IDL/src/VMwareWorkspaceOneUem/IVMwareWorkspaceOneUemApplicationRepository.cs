using PrineMex.Domain;
using PrineMex.Domain.VMwareWorkspaceOneUem;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.VMwareWorkspaceOneUem
{
    public interface IVMwareWorkspaceOneUemApplicationRepository : IRepositoryBase<VMwareWorkspaceOneUemApplication>
    {
    }
}
