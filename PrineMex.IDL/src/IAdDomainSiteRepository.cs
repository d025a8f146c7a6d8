using System.Collections.Generic;

using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    /// <summary>
    /// Interface for active directory domain sites.
    /// </summary>
    public interface IAdDomainSiteRepository : IRepositoryBase<AdDomainSite>
    {
        /// <summary>
        /// Gets the sites of an active directory domain.
        /// </summary>
        /// <param name="adDomainId">The active directory domain id.</param>
        /// <param name="context">The context.</param>
        /// <returns>List of sites.</returns>
        List<AdDomainSite> GetAdDomainSitesByAdDomain(int adDomainId, IDbContext context);
    }
}
