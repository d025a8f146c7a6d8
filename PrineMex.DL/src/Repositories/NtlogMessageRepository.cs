/*
 * Looks up a stored NtlogMessage by its hash value.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using System.Linq;

namespace PrineMex.DL.Repositories
{
    public class NtlogMessageRepository : RepositoryBase<NtlogMessage>, INtlogMessageRepository
    {
        public NtlogMessageRepository(Ralvorix.EF.Toolkit.IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Returns the first row whose Hash equals the given value, or null when none matches. The
        /// query runs before the ContextManager is disposed.
        /// </summary>
        public NtlogMessage GetMessageByHash(string hash, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context).FirstOrDefault(x => x.Hash == hash);
            }
        }
    }
}
