/*
 * Adds a lookup of one Workspace ONE UEM user by UUID.
 */
using PrineMex.Domain.VMwareWorkspaceOneUem;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.VMwareWorkspaceOneUem
{
    public interface IVMwareWorkspaceOneUemUserRepository : IRepositoryBase<VMwareWorkspaceOneUemUser>
    {
        VMwareWorkspaceOneUemUser GetUserByUuid(string uuid, IDbContext contextManagerContext);
    }
}
