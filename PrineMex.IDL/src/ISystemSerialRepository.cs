/*
 * Extends the SystemSerial repository base with one query that lists the serials to scan.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    public interface ISystemSerialRepository : IRepositoryBase<SystemSerial>
    {
        IList<SystemSerial> GetSerialsToScan(IDbContext context);
    }
}
