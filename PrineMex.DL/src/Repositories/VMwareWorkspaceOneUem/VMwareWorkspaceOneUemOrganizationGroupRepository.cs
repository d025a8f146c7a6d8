/*
 * Reads organization groups that match a list of UUIDs without change tracking, either as entities
 * with a chosen fetch level or as bare ids. Both methods wrap the caller's context in a
 * ContextManager built from the factory and tagged with a source name before querying.
 */
using System.Data;
using System.Data.Common;
using System.Linq.Expressions;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.VMwareWorkspaceOneUem;
using PrineMex.IDL;
using PrineMex.IDL.VMwareWorkspaceOneUem;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.VMwareWorkspaceOneUem;

public partial class VMwareWorkspaceOneUemOrganizationGroupRepository : RepositoryBase<VMwareWorkspaceOneUemOrganizationGroup>,
    IVMwareWorkspaceOneUemOrganizationGroupRepository
{
    public VMwareWorkspaceOneUemOrganizationGroupRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }

    public List<VMwareWorkspaceOneUemOrganizationGroup> GetAllOrganizationGroupsByUuid(List<string> uuids,
        FetchType fetchType, IDbContext context)
    {
        using var contextManager =
            new ContextManager(this.DbContextFactory, context, commandTimeout: 20,
                source:
                $"{nameof(VMwareWorkspaceOneUemOrganizationGroupRepository)}.{nameof(this.GetAllOrganizationGroupsByUuid)}");
        var query = this.GetDbSet(contextManager.Context).AsNoTracking();

        // Contains on the list becomes an SQL IN filter, so an empty list yields an empty result
        // and duplicate UUIDs add no rows. The fetch level applies after filtering, and ToList
        // runs the query while the manager is still in scope.
        return query.Where(g => uuids.Contains(g.Uuid)).Include(fetchType).ToList();
    }

    public List<int> GetAllOrganizationGroupIdsByUuid(List<string> uuids, IDbContext context)
    {
        using var contextManager =
            new ContextManager(this.DbContextFactory, context, commandTimeout: 32,
                source:
                $"{nameof(VMwareWorkspaceOneUemOrganizationGroupRepository)}.{nameof(this.GetAllOrganizationGroupIdsByUuid)}");
        var query = this.GetDbSet(contextManager.Context).AsNoTracking();

        // Projecting to Id reads only that column instead of whole rows.
        return query.Where(g => uuids.Contains(g.Uuid)).Select(g => g.Id).ToList();
    }
}
