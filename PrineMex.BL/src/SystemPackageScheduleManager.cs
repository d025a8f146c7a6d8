/*
 * Passes deployment-schedule queries straight through to the schedule repository, adding no logic
 * of its own.
 */
using PrineMex.Domain.Deployment;
using PrineMex.IBL;
using PrineMex.IDL;
using System;
using System.Data;

namespace PrineMex.BL
{
    public class SystemPackageScheduleManager(ISystemPackageScheduleRepository systemPackageScheduleRepository) : ISystemPackageScheduleManager
    {
        /// <summary>
        /// The primary-constructor parameter is captured into a field whose initializer throws
        /// ArgumentNullException on null, so construction fails at once rather than at the first
        /// call.
        /// </summary>
        private readonly ISystemPackageScheduleRepository systemPackageScheduleRepository = systemPackageScheduleRepository ?? throw new ArgumentNullException(nameof(systemPackageScheduleRepository));

        public DataTable GetDeploymentSchedulesToHandle(string scanserver)
        {
            return systemPackageScheduleRepository.GetDeploymentSchedulesToHandle(scanserver);
        }

        public bool PackageLogsContainsPackageScheduleId(int packageScheduleId)
        {
            return systemPackageScheduleRepository.PackageLogsContainsPackageScheduleId(packageScheduleId);
        }

        public bool PackageLogsContainsLogForCurrentSchedule(DeploymentPackage package)
        {
            return systemPackageScheduleRepository.PackageLogsContainsLogForCurrentSchedule(package);
        }
    }
}
