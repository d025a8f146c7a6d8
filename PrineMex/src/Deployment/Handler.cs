using System.Threading.Tasks;
using PrineMex.BL;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;

namespace PrineMex
{
    /// <summary>
    /// The schedule start of the licensed schedule starter job: DeploymentScheduler.StartNextSchedule on a worker thread.
    /// </summary>
    public static class Handler
    {
        public static Task Handle(IDB db, IScanConfig scanConfig, IDateTimeService dateTimeService, IAssetFactory assetFactory)
        {
            return Task.Run(() => DeploymentScheduler.StartNextSchedule(db, scanConfig, dateTimeService, assetFactory));
        }
    }
}
