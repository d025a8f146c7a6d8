using System;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// The local admin passwords fetched through LAPS (dbo.LapsResults), one live row per computer and domain.
    /// </summary>
    [System.CLSCompliant(false)]
    public class LapsResultRepository : RepositoryBase<LapsResult>, ILapsResultRepository
    {
        public LapsResultRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public void CleanupExpiredAndSave(DateTime olderThanDateTimeUtc, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            var set = ctm.Context.Set<LapsResult>();
            set.RemoveRange(set.Where(x => x.ExpirationUtc < olderThanDateTimeUtc));
            ctm.Context.SaveChanges();
        }

        /// <summary>
        /// The other live results of the last result's computer and domain expire when it was found; the last result
        /// (added to the context before) is written with them.
        /// </summary>
        public void SetAllButLastFoundToExpired(LapsResult lastResult, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            var others = ctm.Context.Set<LapsResult>()
                .Where(x => x.Id != lastResult.Id && x.ComputerName == lastResult.ComputerName && x.Domain == lastResult.Domain && x.ExpirationUtc > lastResult.LastChangedUtc)
                .ToList();
            foreach (var other in others)
                other.ExpirationUtc = lastResult.LastChangedUtc;
            ctm.Context.SaveChanges();
        }
    }
}
