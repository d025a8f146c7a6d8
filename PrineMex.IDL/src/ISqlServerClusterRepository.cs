using PrineMex.Domain.SQL_Server;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    public interface ISqlServerClusterRepository : IRepositoryBase<Domain.SQL_Server.SqlServerCluster>
    {
    }
}
