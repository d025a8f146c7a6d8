/*
 * Gives NewFeature entities the shared RepositoryBase data access, adding no queries of its own.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    public class NewFeatureRepository : RepositoryBase<NewFeature>, INewFeatureRepository
    {
        public NewFeatureRepository(Ralvorix.EF.Toolkit.IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
