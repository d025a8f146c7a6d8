using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ActiveDirectory
{
    public interface ILdapConfigurationServerRepository : IRepositoryBase<LdapConfigurationServer>
    {
    }
}
