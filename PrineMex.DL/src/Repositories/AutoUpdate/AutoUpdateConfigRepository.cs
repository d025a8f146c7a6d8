/*
 * Changes the AutoUpdateType of the stored auto-update configuration and saves the change through
 * the base repository.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AutoUpdate;
using PrineMex.DL.Queries;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.AutoUpdate;

namespace PrineMex.DL.Repositories.AutoUpdate
{
    [System.CLSCompliant(false)]
    public class AutoUpdateConfigRepository : RepositoryBase<AutoUpdateConfig>, IAutoUpdateConfigRepository
    {
        public AutoUpdateConfigRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public void UpdateType(int type, IDbContext context)
        {
            // Only the first config row is read and changed.
            AutoUpdateConfig autoUpdateConfig = FirstOrDefault(context);

            if (autoUpdateConfig == null)
            {
                // When there is no config row, nothing is written and no row is created.
                return;
            }

            autoUpdateConfig.AutoUpdateType = type;
            UpdateAndSave(autoUpdateConfig, context);
        }
    }
}
