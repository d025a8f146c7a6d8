using System;
using PrineMex.IBL;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Job for getting the fall back file for push scanning.
    /// It runs every second and on startup. 
    /// </summary>
    public class GetScanFallBackFileJob : JobDefinition
    {
        private readonly IPushScanning _pushScanning;

        public GetScanFallBackFileJob(IPushScanning pushScanning)
            : base(TimeSpan.FromSeconds(1))
        {
            _pushScanning = pushScanning ?? throw new ArgumentNullException(nameof(pushScanning));
            // Runs once at startup as well as every second. Any throttling is up to
            // GetScanFallBackFile.
            TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            _pushScanning.GetScanFallBackFile();
        }
    }
}
