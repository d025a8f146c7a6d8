/*
 * Picks up exported data files from an Import folder under the application's base directory and
 * hands each one to the JSON import manager, deleting each file once its import succeeds. Execute
 * is the entry point: on its first call it blocks until the first-run helper reports completion,
 * and it imports only when a license is present, the job is not interrupted and the current server
 * is known. Import handles SCCM, Exchange, ChromeOS and AirWatch files in that order, each in its
 * own loop matched by file extension. Interrupt and Continue toggle a flag that Execute checks on
 * every run.
 */
using System;
using System.IO;
using PrineMex.IBL;
using PrineMex.IBL.Helper;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    public class JsonImportJob : JobDefinition
    {
        private readonly IFirstRunHelper _firstRunHelper;

        private readonly IScanConfig _scanConfiguration;

        private readonly IJsonImportManager _jsonImportManager;
        
        private bool _interrupted;
        /// <summary>
        /// Records that the missing-access message has already been logged, so a license without
        /// feature access logs it once rather than on every run; it is cleared again when access
        /// returns.
        /// </summary>
        private bool _noLicense;
        /// <summary>
        /// Becomes true once the first-run wait has finished, so later Execute calls skip that
        /// wait.
        /// </summary>
        private bool _neverRan;
        
        public JsonImportJob(IScanConfig scanConfiguration, IFirstRunHelper firstRunHelper, IJsonImportManager jsonImportManager) : base(TimeSpan.FromSeconds(10)) =>
            (_firstRunHelper, _scanConfiguration, _jsonImportManager) = (firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper)),
                                                                         scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration)),
                                                                         jsonImportManager ?? throw new ArgumentNullException(nameof(jsonImportManager)));

        /// <summary>
        /// Prevent Job from performing processing.
        /// </summary>
        public void Interrupt() => _interrupted = true;

        /// <summary>
        /// Allow Job to perform processing.
        /// </summary>
        public void Continue() => _interrupted = false;

        #region JobDefinition
        public override void Execute(JobExecutionResultEventArgs e)
        {
            //Prevent jobs from executing before the first run.
            if(!_neverRan)
            {
                // Wait() blocks this job thread until the task completes. A faulted task surfaces
                // here as an AggregateException, and because the next line is then never reached,
                // the following run waits again.
                _firstRunHelper.WaitForFirstRun().Wait();
                _neverRan = true;
            }

            // With no license, while interrupted, or when the cache holds no entry for this
            // server, the run ends without importing or logging anything.
            if(!_scanConfiguration.LicenseCache.HasLicense) 
                return;

            if(_interrupted || _scanConfiguration.TsysAsServersCache.ThisServer == null)
                return;

            //Just in case they deleted their license from a license which has lost access to the service
            if(_scanConfiguration.LicenseCache.License.HasAccessToFeatures())
            {
                _noLicense = false;
                Import();
            }
            else
            {
                if(!_noLicense)
                {
                    Logger.Debug("Import not performed due to no access to features");
                    _noLicense = true;
                }
            }

        }

        /// <summary>
        /// The outer catch keeps exceptions from leaving the job. For example, GetFiles throws
        /// DirectoryNotFoundException when the Import folder does not exist, and the remaining file
        /// types are then skipped for this run.
        /// </summary>
        private void Import()
        {
            try
            {
                ImportSccm();
                ImportExchange();
                ImportChromeOs();
                ImportAirWatch();
            }
            catch (Exception x)
            {
                Logger.Error(x);
            }
        }

        /// <summary>
        /// A file is deleted only after its import returns without throwing. A file that fails is
        /// logged as a warning and left in place, so the next run tries it again; the other three
        /// loops follow the same pattern.
        /// </summary>
        private void ImportSccm()
        {
            var watchFolder = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Import"));
            foreach (var file in watchFolder.GetFiles("*.sccm"))
            {
                try
                {
                    _jsonImportManager.ImportSccmFile(file.FullName);
                    File.Delete(file.FullName);
                }
                catch (Exception e)
                {
                    Logger.LogSection(LogSection.ImportSccm, LogLevel.Warning, e);
                }
            }
        }

        private void ImportExchange()
        {
            var watchFolder = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Import"));
            foreach (var file in watchFolder.GetFiles("*.exchange"))
            {
                try
                {
                    _jsonImportManager.ImportExchangeFile(file.FullName);
                    File.Delete(file.FullName);
                }
                catch (Exception e)
                {
                    Logger.LogSection(LogSection.ImportExchange, LogLevel.Warning, e);
                }
            }
        }

        private void ImportChromeOs()
        {
            var watchFolder = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Import"));
            foreach (var file in watchFolder.GetFiles("*.chromeos"))
            {
                try
                {
                    _jsonImportManager.ImportChromeOsFile(file.FullName);
                    File.Delete(file.FullName);
                }
                catch (Exception e)
                {
                    Logger.LogSection(LogSection.ImportChromeOs, LogLevel.Warning, e);
                }
            }
        }

        private void ImportAirWatch()
        {
            var watchFolder = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Import"));
            foreach (var file in watchFolder.GetFiles("*.airwatch"))
            {
                try
                {
                    _jsonImportManager.ImportAirWatchFile(file.FullName);
                    File.Delete(file.FullName);
                }
                catch (Exception e)
                {
                    Logger.LogSection(LogSection.ImportAirWatch, LogLevel.Warning, e);
                }
            }
        }
        #endregion
    }
}
