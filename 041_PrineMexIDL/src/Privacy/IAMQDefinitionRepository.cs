using PrineMex.Domain.Privacy;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Privacy
{
    public interface IAMQDefinitionRepository : IRepositoryBase<AmqDefinition>
    {
    }
}
