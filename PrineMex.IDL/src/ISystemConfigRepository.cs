/*
 * SystemConfig repository contract with one read of the config and three writes that each change a
 * single setting: first run, an InstallStatus, and an integer block value.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    public interface ISystemConfigRepository : IRepositoryBase<SystemConfig>
    {
        SystemConfig GetConfig(IDbContext context);

        void DisableFirstRunAndUpdate(IDbContext context);

        void SetInstallStatus(InstallStatus installStatus, IDbContext context);

        void SetBlockInOnPrem(int blockInOnPrem, IDbContext context);
    }
}
