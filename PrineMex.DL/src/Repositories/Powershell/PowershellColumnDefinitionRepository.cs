/*
 * Repository for PowershellColumnDefinition entities behind IPowershellColumnDefinitionRepository,
 * relying wholly on the generic RepositoryBase operations and the context factory passed to its
 * constructor.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Powershell;
using PrineMex.IDL.Powershell;
using Ralvorix.EF.Toolkit;

namespace PrineMex.DL.Repositories.Powershell
{
    public class PowershellColumnDefinitionRepository : RepositoryBase<PowershellColumnDefinition>, IPowershellColumnDefinitionRepository
    {
        public PowershellColumnDefinitionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
