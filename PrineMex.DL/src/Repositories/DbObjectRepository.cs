/*
 * Looks up DbObject rows through the shared repository base, matching on DbObjName against a
 * context the caller supplies.
 */
#nullable disable



using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;
using PrineMex.IDL.Base;

namespace PrineMex.DL.Repositories
{
    public class DbObjectRepository : RepositoryBase<DbObject>, IDbObjectsRepository
    {
		public DbObjectRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public DbObject GetDbObjectByDbObjName(string dbObjName, IDbContext context)
        {
            // FirstOrDefault returns null when no row matches and silently takes the first match
            // when several rows share the name.
            return FindBy(x => x.DbObjName == dbObjName, context).FirstOrDefault();
        }
    }
}
