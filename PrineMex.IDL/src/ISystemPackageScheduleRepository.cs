/*
 * Deployment schedule contract with no IDbContext parameter. It returns the schedules for a scan
 * server as a raw DataTable and checks package logs.
 */
using PrineMex.Domain.Deployment;
using System.Data;

namespace PrineMex.IDL
{
    public interface ISystemPackageScheduleRepository
    {
        DataTable GetDeploymentSchedulesToHandle(string scanserver);

        bool PackageLogsContainsPackageScheduleId(int packageScheduleId);

        bool PackageLogsContainsLogForCurrentSchedule(DeploymentPackage package);
    }
}
