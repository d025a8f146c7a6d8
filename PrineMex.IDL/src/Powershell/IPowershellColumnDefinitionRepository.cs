using PrineMex.Domain.Powershell;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Powershell
{
    public interface IPowershellColumnDefinitionRepository : IRepositoryBase<PowershellColumnDefinition>
    {
    }
}
