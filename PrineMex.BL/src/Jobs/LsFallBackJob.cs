/*
 * Runs the push-scanning fallback on a one-second job interval, with TriggerOnStartup set so that
 * a run is also requested at startup.
 */
using PrineMex.Utilities.Jobs;
using System;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Runs push-scan fallback every second, starting at service startup.
    /// </summary>
    public class LsFallBackJob : JobDefinition
    {
        private readonly PrineMex.IBL.IPushScanning _pushScanning;

        public LsFallBackJob(PrineMex.IBL.IPushScanning pushScanning)
            : base(TimeSpan.FromSeconds(1))
        {
            _pushScanning = pushScanning ?? throw new ArgumentNullException("pushScanning");
            TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            // No exception is caught here, so any failure from the fallback reaches the job
            // framework.
            _pushScanning.ScanFallBack();
        }
    }
}
