/*
 * Declares retrieval of a DataTable of deployment schedules for a scan server name, and two bool
 * checks against package logs, by schedule id or by package.
 */
using System.Data;
using PrineMex.Domain.Deployment;

namespace PrineMex.IBL
{
    public interface ISystemPackageScheduleManager
    {
        DataTable GetDeploymentSchedulesToHandle(string scanserver);
        bool PackageLogsContainsPackageScheduleId(int packageScheduleId);
        bool PackageLogsContainsLogForCurrentSchedule(DeploymentPackage package);
    }
}
