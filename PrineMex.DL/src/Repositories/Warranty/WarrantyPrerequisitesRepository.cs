/*
 * Finds the warranty prerequisites row for a server by name, ignoring letter case, through the
 * shared repository base and a context the caller passes in.
 */
using PrineMex.DL.Repositories.Base;
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using Ralvorix.FeatureToggles;
using PrineMex.Domain.Warranty;
using PrineMex.IDL.Warranty;

namespace PrineMex.DL.Repositories.Warranty
{
    public class WarrantyPrerequisitesRepository : RepositoryBase<WarrantyPrerequisites>, IWarrantyPrerequisitesRepository
    {
        public WarrantyPrerequisitesRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public Task<WarrantyPrerequisites?> RetrievePrerequisites(string serverName, IDbContext context)
        {
            // Both sides are lowered, so "SRV01" and "srv01" match; the result is null when no row
            // matches.
            return FirstOrDefaultAsync(x => x.ServerName.ToLower() == serverName.ToLower(), context);
        }
    }
}
