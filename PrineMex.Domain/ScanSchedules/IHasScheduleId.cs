using System.Runtime.InteropServices;

namespace PrineMex.Domain.ScanSchedules
{
    [ComVisible(false)]
    public interface IHasScheduleId
    {
        int ScheduleId { get; set; }
    }
}
