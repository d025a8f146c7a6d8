/*
 * Declares AirWatch organization group data access on the shared base repository, adding one batch
 * lookup by a list of UUIDs.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AirWatch;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL.AirWatch
{
    public interface IAirWatchOrganizationGroupRepository : IRepositoryBase<AirWatchOrganizationGroup>
    {
        /// <summary>
        /// Takes the caller's context, so the lookup can share it with other repository calls.
        /// </summary>
        List<AirWatchOrganizationGroup> GetAllOrganizationGroupsByUuid(List<string> uuids, FetchType fetchType, IDbContext context);
    }
}
