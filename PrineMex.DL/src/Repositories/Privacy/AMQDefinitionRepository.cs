/*
 * Repository for AmqDefinition entities that adds an in-place update of a tracked entity from
 * another instance.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Privacy;
using PrineMex.IDL.Privacy;
using Ralvorix.EF.Toolkit;

namespace PrineMex.DL.Repositories.Privacy
{
    public class AMQDefinitionRepository : RepositoryBase<AmqDefinition>, IAMQDefinitionRepository
    {
        public AMQDefinitionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public void Update(AmqDefinition reference, AmqDefinition changed, IDbContext context)
        {
            // Copies changed's property values onto reference's tracked entry, marking differing
            // ones modified; nothing is saved until the caller calls SaveChanges.
            context.Entry(reference).CurrentValues.SetValues(changed);
        }
    }
}
