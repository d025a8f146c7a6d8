/*
 * Repository contract for AdComputer entities that links Active Directory computers to asset ids.
 */
using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ActiveDirectory
{
    public interface IAdComputerRepository : IRepositoryBase<AdComputer>
    {
        /// <summary>
        /// The nullable int return lets the call yield no asset id. disableTracking defaults to
        /// false.
        /// </summary>
        int? GetAssetIdByObjectGuid(Guid objectGuid, IDbContext context, bool disableTracking = false);

        List<AdComputer> GetADComputersByAssetIds(List<int> assetIds, IDbContext context);
    }
}
