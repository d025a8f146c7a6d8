using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Lec;

namespace PrineMex.IDL.Lec
{
    public interface ICloudPrerequisitesCheckRepository : ICanRetrievePrerequisitesCheck<CloudPrerequisitesCheck>
    {
        /// <summary>
        /// Get all prerequisites with completed activation that have not failed.
        /// </summary>
        IEnumerable<CloudPrerequisitesCheck> GetAllCloudPrerequisites(string serverName, IDbContext context);

        /// <summary>
        /// Delete cloud prerequisites by the PK.
        /// </summary>
        void DeleteCloudPrerequisitesCheck(int cloudPrerequisitesCheckId, IDbContext context);
    }
}
