/*
 * Resolves Workspace ONE UEM organization groups from a list of UUIDs. It returns either entities
 * loaded according to a FetchType or just their integer ids.
 */
using System.Collections.Generic;
using PrineMex.Domain.Enums;
using PrineMex.Domain.VMwareWorkspaceOneUem;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.VMwareWorkspaceOneUem
{
    public partial interface IVMwareWorkspaceOneUemOrganizationGroupRepository : IRepositoryBase<VMwareWorkspaceOneUemOrganizationGroup>
    {
        List<VMwareWorkspaceOneUemOrganizationGroup> GetAllOrganizationGroupsByUuid(List<string> uuids, FetchType fetchType, IDbContext context);
        List<int> GetAllOrganizationGroupIdsByUuid(List<string> uuids, IDbContext context);
    }
}
