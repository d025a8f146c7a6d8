/*
 * SystemInitialNetworkInterface repository contract with a per-server listing through IDbContext
 * and a count that runs on an IDB and IDbConnection pair instead.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;
using PrineMex.Utilities.Data;
using System.Collections.Generic;
using System.Data;

namespace PrineMex.IDL
{
    public interface ISystemInitialNetworkInterfaceRepository : IRepositoryBase<SystemInitialNetworkInterface>
    {
        int GetNumberOfInitialNetworkInterfacesForServer(IDB db, IDbConnection connection, string scanServer);

        List<SystemInitialNetworkInterface> GetByServerName(string serverName, IDbContext context);
    }
}
