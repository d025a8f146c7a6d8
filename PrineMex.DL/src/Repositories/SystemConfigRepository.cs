#region References

using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IDL;

#endregion

namespace PrineMex.DL.Repositories
{
    public class SystemConfigRepository : RepositoryBase<SystemConfig>, ISystemConfigRepository
    {

        #region Constructors

        public SystemConfigRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }
        #endregion

        /// <summary>
        /// Get SystemConfig Item
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public SystemConfig GetConfig(IDbContext context)
        {
            // Assumes exactly one settings row. First throws when the table is empty, and when
            // there are several rows only the first one returned is used.
            return GetAll(context).First();
        }

        /// <summary>
        /// When you disable the FirstRun, or set it's value to false you should also clear UpdateCheck by 
        /// setting it to false.
        /// </summary>
        public void DisableFirstRunAndUpdate(IDbContext context)
        {
            // FirstRun and UpdateCheck are cleared together and saved in one call, so neither flag
            // is left set without the other.
            SystemConfig config = GetConfig(context);
            config.Firstrun = false;
            config.UpdateCheck = false;
            UpdateAndSave(config, context);
        }

        public void SetInstallStatus(InstallStatus installStatus, IDbContext context)
        {
            SystemConfig config = GetConfig(context);
            config.InstallStatus = installStatus;
            UpdateAndSave(config, context);
        }

        /// <summary>
        /// The value is stored as given, with no range check here.
        /// </summary>
        public void SetBlockInOnPrem(int blockInOnPrem, IDbContext context)
        {
            SystemConfig config = GetConfig(context);
            config.BlockInOnPrem = blockInOnPrem;
            UpdateAndSave(config, context);
        }
    }
}
