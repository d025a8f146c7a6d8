/*
 * Exposes GatedMigration entities through IGatedMigrationRepository using only the shared
 * repository base, whose constructor receives the context factory.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    public class GatedMigrationRepository : RepositoryBase<GatedMigration>, IGatedMigrationRepository
    {
        public GatedMigrationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }
    }
}
