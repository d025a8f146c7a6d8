/*
 * Reads the passive-protocol scan records stored for one IoMT device, using the generic queries of
 * the shared repository base and returning the matching rows as a list.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.IoMT;
using PrineMex.IDL.IoMT;
using System.Collections.Generic;
using System.Linq;
using IDbContext = Ralvorix.EF.Toolkit.IDbContext;
using IDbContextFactory = Ralvorix.EF.Toolkit.IDbContextFactory;

namespace PrineMex.DL.Repositories.IoMT
{
    public class IomtScannedByPassiveProtocolRepository(IDbContextFactory dbContextFactory)
        : RepositoryBase<IomtScannedByPassiveProtocol>(dbContextFactory), IIomtScannedByPassiveProtocolRepository
    {
        /// <summary>
        /// ToList enumerates the filtered sequence before returning, so callers get a fixed list
        /// rather than a query that runs later.
        /// </summary>
        public IList<IomtScannedByPassiveProtocol> GetByDeviceId(int deviceId, IDbContext context)
            => FindByAsEnumerable(x => x.IomtDeviceId == deviceId, context).ToList();

    }
}
