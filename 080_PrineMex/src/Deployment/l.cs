using System.Threading.Tasks;
using PrineMex.BL;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;

namespace PrineMex
{
    /// <summary>
    /// The deployment schedule run of the licensed schedule job: ga.bua on a worker thread.
    /// </summary>
    public static class l
    {
        public static Task lq(IDB db, IScanConfig scanConfig, IDateTimeService dateTimeService)
        {
            return Task.Run(() => ga.bua(db, scanConfig, dateTimeService));
        }
    }
}
