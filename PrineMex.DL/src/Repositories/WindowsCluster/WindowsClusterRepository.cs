/*
 * Finds a Windows cluster by exact Fqdn match and loads its ClusterNodes in the same query. It
 * returns null when no cluster matches.
 */
namespace PrineMex.DL.Repositories.WindowsCluster;

using Ralvorix.EF.Toolkit;
using PrineMex.Domain.WindowsCluster;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.WindowsCluster;
using Microsoft.EntityFrameworkCore;

public class WindowsClusterRepository : RepositoryBase<WindowsCluster>, IWindowsClusterRepository
{
    public WindowsClusterRepository(IDbContextFactory dbContextFactory)
    : base(dbContextFactory)
    {
    }

    public WindowsCluster GetWindowsClusterByFQDN(string fqdn, IDbContext context)
    {
        // If several rows share the Fqdn, FirstOrDefault returns whichever one the database yields
        // first.
        return GetDbSet(context)
            .AsSingleQuery()
            .Include(x => x.ClusterNodes)
            .FirstOrDefault(x => x.Fqdn == fqdn);
    }
}
