/*
 * Defines the name-to-id and unique-key lookups shared by driver Uni repositories, for any type
 * implementing IDriverUni.
 */
using System.Collections.Generic;

using PrineMex.Domain.DriverScanning;

namespace PrineMex.IDL.DriverScanning
{
    /// <summary>
    /// The in modifier makes T contravariant, so an IDriverUniRepository&lt;IDriverUni&gt; can
    /// stand in where IDriverUniRepository&lt;PrinterDriverUni&gt; is expected.
    /// </summary>
    public interface IDriverUniRepository<in T> where T : IDriverUni
    {
        Dictionary<string, int> GetAllAsNameAndId(EF.Toolkit.IDbContext context);
        int GetUniqueKey(Utilities.Data.IDB db, EF.Toolkit.IDbContext dbContext, T systemDriverUni);
    }
}
