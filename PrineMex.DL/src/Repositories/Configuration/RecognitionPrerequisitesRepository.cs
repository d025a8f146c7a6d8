/*
 * Asynchronously looks up the recognition prerequisites stored for a server name, through the base
 * class's FirstOrDefaultAsync and the caller's context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Configuration;
using PrineMex.IDL.Configuration;
using System.Threading.Tasks;
using System.Linq;

namespace PrineMex.DL.Repositories.Configuration
{
    public class RecognitionPrerequisitesRepository : RepositoryBase<RecognitionPrerequisites>, IRecognitionPrerequisitesRepository
    {
        public RecognitionPrerequisitesRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        /// <summary>
        /// The task's result is null when no row's ServerName equals serverName. If several rows
        /// match, the first one returned is used.
        /// </summary>
        public Task<RecognitionPrerequisites?> RetrievePrerequisites(string serverName, IDbContext context)
        {
            return base.FirstOrDefaultAsync(x => x.ServerName == serverName, context);
        }
    }
}
