using System.Threading.Tasks;
using PrineMex.BL;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;

namespace PrineMex
{
    /// <summary>
    /// The deployment schedule run of the licensed schedule job: DeploymentScheduler.QueueDueSchedules on a worker thread.
    /// </summary>
    public static class DeploymentScheduleHandler
    {
        public static Task Handle(IDB db, IScanConfig scanConfig, IDateTimeService dateTimeService)
        {
            return Task.Run(() => DeploymentScheduler.QueueDueSchedules(db, scanConfig, dateTimeService));
        }
    }
}
