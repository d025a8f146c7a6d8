using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.AutoUpdater;

namespace PrineMex.DL.Toolkit
{
    /// <summary>
    /// The entity sets that the jobs read off an IDbContext by name (context.AutoUpdates, context.AsServers).
    /// </summary>
    public static class DbContextSets
    {
        extension(IDbContext context)
        {
            public DbSet<AutoUpdate> AutoUpdates => context.Set<AutoUpdate>();

            public DbSet<AsServer> AsServers => context.Set<AsServer>();
        }
    }
}
