using System.Collections.Generic;

using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    /// <summary>
    /// Interface for active directory domain organizational units.
    /// </summary>
    public interface IAdDomainOuRepository : IRepositoryBase<AdDomainOu>
    {
        /// <summary>
        /// Gets the organizational units of an active directory domain.
        /// </summary>
        /// <param name="adDomainId">The active directory domain id.</param>
        /// <param name="context">The context.</param>
        /// <returns>List of organizational units.</returns>
        List<AdDomainOu> GetAdDomainOusByAdDomain(int adDomainId, IDbContext context);
    }
}
