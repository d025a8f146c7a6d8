/*
 * Gives CloudPrerequisitesReason records the data access of the shared repository base and adds no
 * members of its own.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Lec;

namespace PrineMex.DL.Repositories.Lec
{
    public class CloudPrerequisitesReasonRepository : RepositoryBase<CloudPrerequisitesReason>
    {
        public CloudPrerequisitesReasonRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
