/*
 * Starts the warranty scan on a one-minute timer that also fires at startup. The scan is skipped,
 * with only a log line, when the cloud-migration toggle is on and the scan config already holds a
 * network discovery migration value.
 */
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;
using Ralvorix.FeatureToggles;

namespace PrineMex.BL.Jobs;

public class WarrantyScanJob : JobDefinition
{
    private readonly IScanConfig scanConfiguration;
    private readonly IWarrantyScanning warrantyScanning;

    public WarrantyScanJob(IScanConfig scanConfiguration, IWarrantyScanning warrantyScanning) : base(
        TimeSpan.FromMinutes(1), timerStopsWhenJobIsRunning: false)
    {
        this.scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
        this.warrantyScanning = warrantyScanning ?? throw new ArgumentNullException(nameof(warrantyScanning));
        this.TriggerOnStartup = true;
    }

    public override void Execute(JobExecutionResultEventArgs e)
    {
        // Both conditions must hold to skip the scan; with the toggle off, && short-circuits and
        // the migration value is never read.
        if (FeatureTogglesProvider.IsMigrateToCloudEnabled && scanConfiguration.TsysConfig.Config.MigrateToNetworkDiscovery.HasValue)
        {
            Logger.LogSection(LogSection.WARRANTY_JOBS, LogLevel.INFO, string.Format(Resources.LogMessages.JobWasSkipped, "WarrantyScanJob"));
        }
        else
        {
            warrantyScanning.StartScanning();
        }
    }
}
