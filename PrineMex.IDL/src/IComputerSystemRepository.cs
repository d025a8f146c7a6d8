using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;
using System;
using System.Collections.Generic;

namespace PrineMex.IDL
{
    /// <summary>
    /// Interface for computer system
    /// </summary>
    [CLSCompliant(false)]
    public interface IComputerSystemRepository : IRepositoryBase<ComputerSystem>
    {
        /// <summary>
        /// Get the computer's domain role by assets id.
        /// </summary>
        /// <param name="assetIds">The list of asset ids you want to get.</param>
        /// <param name="context">The context.</param>
        /// <returns>A dictionary containing the asset id as the key and the domain role as the value (if it is found)</returns>
        Dictionary<int, int?> GetDomainRoleByAssetIds(IEnumerable<int> assetIds, IDbContext context);
    }
}
