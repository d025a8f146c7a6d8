/*
 * Unlinks a server from the cloud. Its configuration is marked deleted with a DoNothing delete
 * action, saved, and passed to the journal manager for unlinking and removal. Success is then
 * confirmed by reading the configuration again.
 */
using System;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Logging;
using PrineMex.Utilities.Exceptions;

namespace PrineMex.LECServiceAgent.BL
{
    public class CloudUnlinkingManager : ICloudUnlinkingManager
    {
        private readonly IAssetJournalManager _assetJournalManager;
        private readonly ICloudConfigurationRepository _cloudConfigurationRepository;

        public CloudUnlinkingManager(
            IAssetJournalManager assetJournalManager,
            ICloudConfigurationRepository cloudConfigurationRepository)
        {
            _assetJournalManager = assetJournalManager ?? throw new ArgumentNullException(nameof(assetJournalManager));
            _cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
        }

        public bool Unlink(string serverName)
        {
            // A null context is passed, leaving the repository to supply its own.
            var cloudConfig = _cloudConfigurationRepository.GetCloudConfiguration(null, serverName);
            if (cloudConfig == null)
            {
                // A server with no configuration counts as already unlinked.
                return true;
            }

            try
            {
                cloudConfig.IsDeleted = true;
                cloudConfig.CloudConfigurationDeleteAction = CloudConfigurationDeleteAction.DoNothing;

                _cloudConfigurationRepository.Update(cloudConfig, null);

                _assetJournalManager.UnlinkInstallationAndRemoveCloudConfiguration(cloudConfig);

                // Reports success only if the configuration can no longer be found after the
                // journal manager has run.
                return _cloudConfigurationRepository.GetCloudConfiguration(null, serverName) == null;
            }
            catch (Exception e)
            {
                // Any failure is logged with its innermost exception message and reported as false
                // instead of being thrown.
                Logger.LogSection(LogSection.LEC, LogLevel.Error, e, "Error unlinking installation . " + e.GetInnermostExceptionMessage());
                return false;
            }
        }
    }
}
