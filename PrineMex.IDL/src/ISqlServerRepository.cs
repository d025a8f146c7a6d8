using PrineMex.Domain.SQL_Server;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    public interface ISqlServerRepository : IRepositoryBase<Domain.SQL_Server.SqlServer>
    {
    }
}
