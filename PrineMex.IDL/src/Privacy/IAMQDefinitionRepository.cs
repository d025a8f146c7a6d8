using PrineMex.Domain.Privacy;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Privacy
{
    public interface IAMQDefinitionRepository : IRepositoryBase<AmqDefinition>
    {
        /// <summary>Writes one property of the definition (its stored result) and saves.</summary>
        void UpdateProperty<TProperty>(AmqDefinition entity, System.Linq.Expressions.Expression<System.Func<AmqDefinition, TProperty>> property, TProperty value, Ralvorix.EF.Toolkit.IDbContext context);

        /// <summary>Gives the stored definition the values of the changed one (saved with the context's other changes).</summary>
        void Update(AmqDefinition reference, AmqDefinition changed, Ralvorix.EF.Toolkit.IDbContext context);
    }
}
