/*
 * A job that the base class runs on a 30-second interval. It makes sure a cloud encryption key set
 * exists. It does nothing without a live cloud configuration and completes when the cache already
 * holds a key set. Otherwise it generates new keys, saves them and sends the public key to the
 * cloud.
 */
namespace PrineMex.LECServiceAgent.BL.Jobs;

using System;
using PrineMex.BL;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;

public class CloudEncryptionJob : LecJob
{
    private readonly ICloudEncryptionManager cloudEncryptionManager;

    public CloudEncryptionJob(
        IScanConfig scanConfig,
        IDateTimeService dateTimeService,
        ICloudEncryptionManager cloudEncryptionManager,
        ILecAuthenticationManager lecAuthenticationManager,
        ICloudJobStatusManager cloudJobStatusManager)
        : base(TimeSpan.FromSeconds(30), scanConfig, dateTimeService, lecAuthenticationManager, cloudJobStatusManager)
    {
        this.cloudEncryptionManager = cloudEncryptionManager ?? throw new ArgumentNullException(nameof(cloudEncryptionManager));
    }

    protected override string ProcessName => $"LecService - CloudEncryptionJob";

    public override void ExecuteJob(JobExecutionResultEventArgs e)
    {
        if (this.CloudConfig == null || this.CloudConfig.IsDeleted)
        {
            // Returns without setting ReturnStatus, unlike the cached case below.
            return;
        }

        if (this.ScanConfig.CloudEncryptionCache.CreateCloudEncryptionFromCache() != null)
        {
            // Only this path marks the job completed; the generation path leaves ReturnStatus
            // unset.
            e.ReturnStatus = JobReturnStatus.COMPLETED;
            return;
        }

        Logger.LogSection(LogSection.SERVICE_ENCRYPTION, LogLevel.INFORMATION, $"Start new CloudEncryption", LoggingType.Message);

        var cloudEncryption = this.cloudEncryptionManager.GenerateCloudEncryption();

        // The new keys are saved before the public key is sent, so a failed send still leaves them
        // stored.
        this.cloudEncryptionManager.SaveInitialPushCurrentKeys(cloudEncryption);
        this.cloudEncryptionManager.SendPublicKeyToCloud(this.CloudConfig, cloudEncryption.PublicKey);
    }
}
