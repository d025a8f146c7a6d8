/*
 * Extends the Host repository base with a lookup by host id string and a query for hosts that have
 * no instances.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AWS.EC2;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL.AWS
{
    public interface IHostRepository : IRepositoryBase<Host>
    {
        Host FindByHostId(string hostId, IDbContext context);

        List<Host> GetHostsThatHaveNoInstances(IDbContext context);
    }
}
