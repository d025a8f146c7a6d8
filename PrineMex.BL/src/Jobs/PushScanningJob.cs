/*
 * Scheduled job that calls PushIt on the required push-scanning service each time it executes; it
 * gives the base a one-second span and sets TriggerOnStartup.
 */
using System;
using PrineMex.IBL;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    public class PushScanningJob : JobDefinition
    {
        private readonly IPushScanning _pushScanning;

        public PushScanningJob(IPushScanning pushScanning) : base(TimeSpan.FromSeconds(1))
        {
            _pushScanning = pushScanning ?? throw new ArgumentNullException(nameof(pushScanning));
            TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e) => _pushScanning.PushIt();
    }
}
