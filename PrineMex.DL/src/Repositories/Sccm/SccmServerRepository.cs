namespace PrineMex.DL.Repositories.Sccm
{
    using System.Linq;

    using Ralvorix.EF.Toolkit;
    using PrineMex.DL.Repositories.Base;
    using PrineMex.Domain.Enums;
    using PrineMex.Domain.Sccm;
    using PrineMex.IDL.Sccm;

    /// <summary>
    /// The stored SCCM servers: SccmScanningManager finds the server a scan came from by its name and domain;
    /// SccmServerRepositoryExtensions gives the fetch types.
    /// </summary>
    public class SccmServerRepository : RepositoryBase<SccmServer>, ISccmServerRepository
    {
        public SccmServerRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        /// <summary>
        /// The server of that name and domain (case as stored by the database's collation), with what the fetch type
        /// loads; null when none is stored.
        /// </summary>
        public SccmServer GetByNameAndDomain(string name, string domain, FetchType fetchType, IDbContext context = null)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context)
                    .Include(fetchType)
                    .FirstOrDefault(server => server.ServerName == name && server.Domain == domain);
            }
        }
    }
}
