/*
 * Looks up a single Workspace ONE UEM user entity by its Uuid, on top of the generic entity
 * repository base.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.VMwareWorkspaceOneUem;
using PrineMex.IDL.VMwareWorkspaceOneUem;
using System.Linq;

namespace PrineMex.DL.Repositories.VMwareWorkspaceOneUem;

public class VMwareWorkspaceOneUemUserRepository(IDbContextFactory dbContextFactory) : RepositoryBase<VMwareWorkspaceOneUemUser>(dbContextFactory), IVMwareWorkspaceOneUemUserRepository
{
    public VMwareWorkspaceOneUemUser GetUserByUuid(string uuid, IDbContext contextManagerContext)
    {
        using var contextManager = new ContextManager(DbContextFactory, contextManagerContext);
        // Matches any user whose Uuid contains uuid as a substring and takes the first one; First
        // throws when nothing matches.
        return GetDbSet(contextManager.Context).First(i => i.Uuid.Contains(uuid));
    }
}
