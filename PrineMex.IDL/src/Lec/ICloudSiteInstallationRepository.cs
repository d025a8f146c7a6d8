/*
 * Declares a check for an OT install and a site installation lookup by name and description.
 */
using PrineMex.Domain.Lec;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Lec;

public interface ICloudSiteInstallationRepository : IRepositoryBase<CloudSiteInstallation>
{
    bool GetHasOtInstall(IDbContext context);

    CloudSiteInstallation GetCloudSiteInstallationByNameAndDescription(string name, string description, IDbContext context);
}
