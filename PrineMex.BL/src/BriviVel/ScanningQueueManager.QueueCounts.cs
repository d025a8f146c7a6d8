namespace PrineMex.BL.BriviVel
{
    public partial class ScanningQueueManager
    {
        private partial struct QueueCounts
        {
            public int DeploymentScheduleCount() => deploymentScheduleCount;

            public int DeploymentRunNowCount() => deploymentRunNowCount;

            public int PackageScheduleCount() => packageScheduleCount;

            public int PackageProcessCount() => packageProcessCount;
        }
    }
}
