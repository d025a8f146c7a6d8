/*
 * Polls a private input folder under the application base directory and feeds each matching file
 * to the file import manager, deleting the file once its import succeeds. Execute skips work under
 * the cloud migration setting and blocks once until the first run completes. After that it runs
 * only when not interrupted, when this server is known to the server cache and when the license
 * grants feature access. ProcessPrivateFiles builds one ImportObject per file type, pairing a name
 * pattern with an import method and log section, and ProcessFile applies each in turn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralvorix.FeatureToggles;
using PrineMex.IBL;
using PrineMex.IBL.Helper;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;
using DirectoryInfo = System.IO.DirectoryInfo;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Job for importing files at a folder.
    /// It checks if there are new files every 10 seconds. 
    /// </summary>
    public class FileImportJob : JobDefinition
    {
        private readonly IFirstRunHelper _firstRunHelper;
        private readonly IScanConfig _scanConfiguration;
        private readonly IFileImportManager _fileImportManager;
        /// <summary>
        /// Set by Interrupt and cleared by Continue. While it is set, Execute returns after the
        /// first-run wait without importing.
        /// </summary>
        private bool _interrupted;

        /// <summary>
        /// Limits the missing-license message to once per stretch without a license, and is reset
        /// as soon as the license allows access again.
        /// </summary>
        private bool _changeMessageLogged;
        private bool _isFirstRunPerformedOnce;

        public FileImportJob(
            IScanConfig scanConfiguration,
            IFirstRunHelper firstRunHelper,
            IFileImportManager fileImportManager)
            : base(TimeSpan.FromSeconds(10))
        {
            _firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            _scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
            _fileImportManager = fileImportManager ?? throw new ArgumentNullException(nameof(fileImportManager));
        }

        public void Interrupt()
        {
            _interrupted = true;
        }

        public void Continue()
        {
            _interrupted = false;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (FeatureTogglesProvider.IsMigrateToCloudEnabled && _scanConfiguration.TsysConfig.Config.MigrateToNetworkDiscovery != null)
            {
                return;
            }

            // The wait happens before the interruption and license checks, so the first Execute
            // blocks even when no import would run.
            if (!_isFirstRunPerformedOnce)
            {
                // Wait till the first run has finished. Necessary for file import jobs
                _firstRunHelper.WaitForFirstRun().Wait();
                _isFirstRunPerformedOnce = true;
            }

            // A null ThisServer in the server cache means the current server is not initialized,
            // so the run is skipped and retried on the next execution.
            if (_interrupted || _scanConfiguration.TsysAsServersCache.ThisServer == null)
            {
                return;
            }

            //Only check if the service is not interrupted by audit mode, the service is completely initialized and the current server is initialized
            if (_scanConfiguration.LicenseCache.License.HasAccessToFeatures())
            {
                _changeMessageLogged = false;
                ProcessPrivateFiles();
            }
            else
            {
                if (!_changeMessageLogged)
                {
                    Logger.Debug("Skipping FileImportJob because there is no valid license.");
                    _changeMessageLogged = true;
                }
            }
        }

        private void ProcessPrivateFiles()
        {
            try
            {
                //define file processor
                var filesInFolder = new List<ImportObject>
                {
                    new(FileImportConstants.SccmFilter, _fileImportManager.ImportSccmFile, LogSection.ActiveDirectory),
                    new("*" + FileImportConstants.ExchangeFilter, _fileImportManager.ImportExchangeFile, LogSection.Exchange),
                    new("*" + FileImportConstants.ChromeOsFilter, _fileImportManager.ImportChromeOsFile, LogSection.ChromeOs),
                    new("*" + FileImportConstants.VMwareWorkspaceOneUemFilter, _fileImportManager.ImportVMwareWorkspaceOneUemFile, LogSection.Vmware),
                    new("*" + FileImportConstants.IntuneFilter, _fileImportManager.ImportIntuneFile, LogSection.Intune),
                    new("*" + FileImportConstants.AzureFilter, _fileImportManager.ImportAzureFile, LogSection.Azure),
                    new("*" + FileImportConstants.DalteLorFilter, _fileImportManager.ImportDalteLor, LogSection.ErrorLogDalteLor),
                    new("*" + FileImportConstants.BriviVelFilter, _fileImportManager.ImportBriviVel, LogSection.BriviVel),
                    new("*" + FileImportConstants.VCenterPatternFilter, _fileImportManager.ImportVcenter, LogSection.Vcenter)
                };
                // The types run in list order. An exception escaping ProcessFile, such as
                // DirectoryInfo.GetFiles throwing for a missing folder, skips the remaining types
                // until the next run.
                foreach (ImportObject import in filesInFolder)
                {
                    ProcessFile(import);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private static void ProcessFile(ImportObject import)
        {
            // The folder is resolved against the application base directory, not the working
            // directory.
            DirectoryInfo directoryInfo = new(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileImportConstants.PrivateInputDirectory));

            //Get all files in directory
            foreach (var file in directoryInfo.GetFiles("*" + import.FilePattern).Select(fileInfo => fileInfo.ToString()))
            {
                // Each file gets its own try block, so a failing file is logged to its type's
                // section and the other files still import.
                try
                {
                    import.Action(file);
                    // Deletion follows only a successful import. A file whose import throws stays
                    // in place and is tried again on the next run.
                    File.Delete(file);
                }
                catch (Exception ex)
                {
                    Logger.LogSection(import.LogSection, LogLevel.Error, ex);
                }
            }
        }
    }
}
