/*
 * Contract that lists the SystemRegistry entries to scan, either all of them or only the enabled
 * ones, without extending the repository base.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;

namespace PrineMex.IDL
{
    public interface ISystemRegistryRepository
    {
        IList<SystemRegistry> GetAllRegistriesToScan(IDbContext context);

        IList<SystemRegistry> GetEnabledRegistriesToScan(IDbContext context);
    }
}
