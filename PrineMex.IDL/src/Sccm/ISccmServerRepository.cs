/*
 * Adds a lookup of one SCCM server by name and domain, taking a FetchType and an optional context
 * that defaults to null.
 */
using PrineMex.Domain.Enums;
using PrineMex.Domain.Sccm;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.Sccm
{
    public interface ISccmServerRepository : IRepositoryBase<SccmServer>
    {
        SccmServer GetByNameAndDomain(string name, string domain, FetchType fetchType, IDbContext context = null);
    }
}
